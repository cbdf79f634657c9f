// The host's twelve-number roulette scenes (SpecialRoulette12, SpecialRoulette12Timer) and the CR table, built from the roulette family's table and wheel.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Roulette12Scenes
	{
		/// <summary>The pockets of the twelve-number wheel, clockwise from zero, odd (red) and even (black) in turn.</summary>
		private static readonly int[] WheelOrder = { 0, 1, 8, 3, 10, 5, 12, 7, 2, 9, 4, 11, 6 };
		/// <summary>The outside bets at positions 1 to 4, and the dozens of six (1-6, 4-9, 7-12), as getnos covers them.</summary>
		private static readonly string[] Outside = { "Red", "Black", "Even", "Odd" };
		private static readonly string[] Dozens = { "1to6", "4to9", "7to12" };
		/// <summary>The ball's local scale that the twelve-number ball managers set, and its height over the ring, within their release distance.</summary>
		private const float BallScale = 18f, BallHeight = 0.2f;

		public static void Plain()
		{
			Roulette r = Table<Roulette12GameLogic, Roulette12CloseCam, Roulette12ShowResults, Roulette12AllBets>(false);
			RouletteScenes.Windows(r);
			SceneKit.NewText("SpinLabel", ((GameObject)r.Parts["spinButton"]).transform, "Spin");
			RouletteScenes.Wheel<Roulette12BaseRotation, Roulette12BallSpeedManager, Roulette12BallCollisionForce>(r, WheelOrder, BallScale, BallHeight);
			Wire(r);
		}

		public static void Timer()
		{
			Roulette r = Table<Roulette12TimerGameLogic, Roulette12TimerCloseCam, Roulette12TimerShowResults, Roulette12TimerAllBets>(true);
			RouletteScenes.Wheel<Roulette12TimerBaseRotation, Roulette12TimerBallSpeedManager, Roulette12TimerBallCollisionForce>(r, WheelOrder, BallScale, BallHeight);
			Wire(r);
		}

		/// <summary>The European table of CRGameLogic, in a scene of its own named "CR".</summary>
		public static void CR()
		{
			Roulette r = RouletteScenes.Table<CRGameLogic, CRCloseCam, CRShowResults, CRAllBets, CRAndroidAppLink>(false);
			RouletteScenes.Wheel<CRBaseRotation, CRBallSpeedManager, CRBallCollisionForce>(r);
			r.Wire();
		}

		/// <summary>Wires the scene, with zero's pocket as the ball's first target, which its manager measures from the first step.</summary>
		private static void Wire(Roulette r)
		{
			r.Parts["_basePos"] = ((GameObject)r.Parts["innerWheel"]).transform.Find("0").gameObject;
			r.Wire();
		}

		/// <summary>
		/// The table of the numbers 0 to 12 with the spoken numbers of Resources "Roulette12"; each spot has the
		/// collider that a placed chip is centred on, and the placed chip ("ChipObj") shows its stake.
		/// </summary>
		private static Roulette Table<TLogic, TCam, TResults, TSpot>(bool timer)
			where TLogic : MonoBehaviour where TCam : MonoBehaviour where TResults : MonoBehaviour where TSpot : MonoBehaviour
		{
			RouletteScenes.RegisterClips("Roulette12", 12);
			Roulette r = RouletteScenes.Table<TLogic, TCam, TResults, TSpot>(timer, 12, Outside, Dozens);
			foreach (TSpot spot in r.Region.GetComponentsInChildren<TSpot>())
			{
				spot.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			}
			GameObject chip = Engine.NewPrefab("ChipObj");
			chip.AddComponent<Text>();
			r.Parts["ChipObj"] = chip;
			return r;
		}
	}
}
