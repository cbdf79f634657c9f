// The host's special American roulette scenes: SpecialAmRoulette, SpecialAmRouletteTimer, SpecialAmRouletteMiniTimer (a double zero, 37, on a 38-pocket wheel) and SpecialAmRoulette18, SpecialAmRoulette18Timer, SpecialAmRoulette18MiniTimer (numbers 0..18 and the double zero, 19, on 20 pockets).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class SpAmScenes
	{
		/// <summary>The pockets of a double-zero wheel, clockwise from zero; 37 is the double zero.</summary>
		private static readonly int[] WheelOrder = { 0, 28, 9, 26, 30, 11, 7, 20, 32, 17, 5, 22, 34, 15, 3, 24, 36, 13, 1, 37, 27, 10, 25, 29, 12, 8, 19, 31, 18, 6, 21, 33, 16, 4, 23, 35, 14, 2 };
		/// <summary>The pockets of the 18-number wheel, clockwise from zero; 19 is the double zero (no file gives an order).</summary>
		private static readonly int[] WheelOrder18 = { 0, 11, 4, 15, 2, 17, 6, 13, 8, 19, 9, 14, 7, 16, 1, 12, 5, 18, 3, 10 };
		/// <summary>The chips the family's logics select (AddChip + name).</summary>
		private static readonly string[] Chips = { "2", "5", "10", "50", "100", "500", "1k", "5k" };
		/// <summary>The ball's scale on the spinner after the family's OnBallAddVelocity.</summary>
		private const float BallScale = 16f;

		public static void Plain()
		{
			Roulette r = RouletteScenes.Table<SpAmGameLogic, SpAmCloseCam, SpAmShowResults, SpAmAllBets, MonoBehaviour>(false, Chips, 37);
			Finish<SpAmAllBets, SpAmBaseRotation, SpAmBallSpeedManager, SpAmBallCollisionForce>(r, WheelOrder);
		}

		public static void Timer()
		{
			Roulette r = RouletteScenes.Table<SpAmGameLogicTimer, SpAmCloseCamTimer, SpAmShowResultsTimer, SpAmAllBetsTimer, MonoBehaviour>(true, Chips, 37);
			ToolTip();
			Finish<SpAmAllBetsTimer, SpAmBaseRotationTimer, SpAmBallSpeedManagerTimer, SpAmBallCollisionForceTimer>(r, WheelOrder);
		}

		public static void MiniTimer()
		{
			Roulette r = RouletteScenes.Table<SpAmGameLogicMiniTimer, SpAmCloseCamMiniTimer, SpAmShowResultsMiniTimer, SpAmAllBetsMiniTimer, MonoBehaviour>(true, Chips, 37);
			Finish<SpAmAllBetsMiniTimer, SpAmBaseRotationMiniTimer, SpAmBallSpeedManagerMiniTimer, SpAmBallCollisionForceMiniTimer>(r, WheelOrder);
		}

		public static void Plain18()
		{
			Roulette r = RouletteScenes.Table<SpAm18GameLogic, SpAm18CloseCam, SpAm18ShowResults, SpAm18AllBets, MonoBehaviour>(false, Chips, 19);
			Finish<SpAm18AllBets, SpAm18BaseRotation, SpAm18BallSpeedManager, SpAm18BallCollisionForce>(r, WheelOrder18);
		}

		public static void Timer18()
		{
			Roulette r = RouletteScenes.Table<SpAm18TimerGameLogic, SpAm18TimerCloseCam, SpAm18TimerShowResults, SpAm18TimerAllBets, MonoBehaviour>(true, Chips, 19);
			Finish<SpAm18TimerAllBets, SpAm18TimerBaseRotation, SpAm18TimerBallSpeedManager, SpAm18TimerBallCollisionForce>(r, WheelOrder18);
		}

		public static void MiniTimer18()
		{
			Roulette r = RouletteScenes.Table<SpAm18MiniTimerGameLogic, SpAm18MiniTimerCloseCam, SpAm18MiniTimerShowResults, SpAm18MiniTimerAllBets, MonoBehaviour>(true, Chips, 19);
			Finish<SpAm18MiniTimerAllBets, SpAm18MiniTimerBaseRotation, SpAm18MiniTimerBallSpeedManager, SpAm18MiniTimerBallCollisionForce>(r, WheelOrder18);
		}

		/// <summary>GlobalToolTip, which the bet spots that show their stake call, with its Resources "tooltip" (registered once per run).</summary>
		private static void ToolTip()
		{
			if (Resources.Load("tooltip") == null)
			{
				GameObject tooltip = Engine.NewPrefab("tooltip");
				SceneKit.NewText("tooltipText", tooltip.transform);
				Engine.RegisterResource("tooltip", tooltip);
			}
			SceneKit.Make<GlobalToolTip>("GlobalToolTip");
		}

		/// <summary>
		/// The bet spots' colliders (the logic places a chip at a spot's collider), the wheel of the given pockets, the chip
		/// the logic places (ChipObj, with its amount text), the results the wheel reports to, the ball's first target
		/// (zero's pocket), then wires the scene, the wheel included.
		/// </summary>
		private static void Finish<TSpot, TWheel, TBalls, TPocket>(Roulette r, int[] wheelOrder) where TSpot : MonoBehaviour where TWheel : MonoBehaviour where TBalls : MonoBehaviour where TPocket : MonoBehaviour
		{
			foreach (TSpot spot in r.Region.GetComponentsInChildren<TSpot>())
			{
				spot.gameObject.AddComponent<BoxCollider>();
			}
			RouletteScenes.Wheel<TWheel, TBalls, TPocket>(r, wheelOrder, BallScale, bowlTop: 0.145f);
			GameObject chip = Engine.NewPrefab("ChipObj");
			chip.AddComponent<Image>();
			SceneKit.NewText("amount", chip.transform);
			r.Parts["ChipObj"] = chip;
			Transform wheel = ((GameObject)r.Parts["innerWheel"]).transform;
			r.Scripts.Add(wheel.GetComponent<TWheel>());
			r.Parts["results"] = r.Canvas.Find("Results").gameObject;
			r.Parts["_basePos"] = wheel.GetChild(0).gameObject;
			// The ball manager finds the close camera it aims (each family's flag by its own name).
			TBalls balls = ((GameObject)r.Parts["wheelPanel"]).GetComponentInChildren<TBalls>();
			RouletteScenes.Set(balls, "bIsSpAm18Roulette", true);
			RouletteScenes.Set(balls, "bIsSpAmTimerRoulette", true);
			r.Wire();
		}
	}
}
