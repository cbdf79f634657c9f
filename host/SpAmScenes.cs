// The host's special American roulette scenes (SpecialAmRoulette, SpecialAmRouletteTimer, SpecialAmRouletteMiniTimer): the roulette table with a double zero (37) on a 38-pocket wheel.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class SpAmScenes
	{
		/// <summary>The pockets of a double-zero wheel, clockwise from zero; 37 is the double zero.</summary>
		private static readonly int[] WheelOrder = { 0, 28, 9, 26, 30, 11, 7, 20, 32, 17, 5, 22, 34, 15, 3, 24, 36, 13, 1, 37, 27, 10, 25, 29, 12, 8, 19, 31, 18, 6, 21, 33, 16, 4, 23, 35, 14, 2 };
		/// <summary>The chips the family's logics select (AddChip + name).</summary>
		public static readonly string[] Chips = { "2", "5", "10", "50", "100", "500", "1k", "5k" };
		/// <summary>The ball's scale on the spinner after the family's OnBallAddVelocity.</summary>
		public const float BallScale = 16f;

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

		/// <summary>GlobalToolTip, which the bet spots that show their stake call, with its Resources "tooltip" (registered once per run).</summary>
		public static void ToolTip()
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
		public static void Finish<TSpot, TWheel, TBalls, TPocket>(Roulette r, int[] wheelOrder) where TSpot : MonoBehaviour where TWheel : MonoBehaviour where TBalls : MonoBehaviour where TPocket : MonoBehaviour
		{
			foreach (TSpot spot in r.Region.GetComponentsInChildren<TSpot>())
			{
				spot.gameObject.AddComponent<BoxCollider>();
			}
			RouletteScenes.Wheel<TWheel, TBalls, TPocket>(r, wheelOrder, BallScale);
			GameObject chip = Engine.NewPrefab("ChipObj");
			chip.AddComponent<Image>();
			SceneKit.NewText("amount", chip.transform);
			r.Parts["ChipObj"] = chip;
			Transform wheel = ((GameObject)r.Parts["innerWheel"]).transform;
			r.Scripts.Add(wheel.GetComponent<TWheel>());
			r.Parts["results"] = r.Canvas.Find("Results").gameObject;
			r.Parts["_basePos"] = wheel.GetChild(0).gameObject;
			r.Wire();
		}
	}
}
