// The host's neighbours roulette scenes (RouletteNeighbours, RouletteNeighboursTimer, RouletteNeighboursMiniTimer): the European table and wheel with a racetrack of neighbours spots.
using UnityEngine;

namespace Host
{
	public static class NeighbourScenes
	{
		/// <summary>What the racetrack shows on its grouped spots 37 to 39.</summary>
		private static readonly string[] Groups = { "Tiers", "Orphelins", "Voisins" };

		public static void Plain()
		{
			Roulette r = RouletteScenes.Table<NERGameLogic, NERCloseCam, NERShowResults, NERAllBets, NERAndroidAppLink>(false);
			RouletteScenes.Wheel<NERBaseRotation, NERBallSpeedManager, NERBallCollisionForce>(r);
			Racetrack<NERAllBets>(r);
		}

		public static void Timer()
		{
			Roulette r = RouletteScenes.Table<NERGameLogicTimer, NERCloseCamTimer, NERShowResultsTimer, NERAllBetsTimer, NERTimerAndroid>(true);
			RouletteScenes.Wheel<NERBaseRotationTimer, NERBallSpeedManagerTimer, NERBallCollisionForceTimer>(r);
			Racetrack<NERAllBetsTimer>(r);
		}

		public static void MiniTimer()
		{
			Roulette r = RouletteScenes.Table<NERGameLogicMiniTimer, NERCloseCamMiniTimer, NERShowResultsMiniTimer, NERAllBetsMiniTimer, NERMiniTimerAndroid>(true);
			RouletteScenes.Wheel<NERBaseRotationMiniTimer, NERBallSpeedManagerMiniTimer, NERBallCollisionForceMiniTimer>(r);
			Racetrack<NERAllBetsMiniTimer>(r);
		}

		/// <summary>
		/// betRegions, the straight spots in number order that the neighbours bets land on, and the racetrack
		/// "Neighbours": spots 0..36 (a number and its wheel neighbours) and the groups 37..39; then wires the scene.
		/// </summary>
		private static void Racetrack<TSpot>(Roulette r) where TSpot : MonoBehaviour
		{
			TSpot[] straights = new TSpot[37];
			for (int n = 0; n <= 36; n++)
			{
				straights[n] = r.Straight.GetChild(n).GetComponent<TSpot>();
			}
			r.Parts["betRegions"] = straights;
			Transform track = SceneKit.Make("Neighbours", r.Region).transform;
			for (int n = 0; n <= 39; n++)
			{
				RouletteScenes.Spot<TSpot>(track, n.ToString(), 10, n <= 36 ? "Track" + n : Groups[n - 37], 10000);
			}
			r.Wire();
		}
	}
}
