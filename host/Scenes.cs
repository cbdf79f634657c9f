// The host's scene list: build index and builder of each scene that the scripts load.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public static void Register(GameHost host)
		{
			Engine.RegisterScene("Login", () => LoginScene.Build(host));
			Engine.RegisterScene("MainMenu", () => LobbyScene.Build(host));
			Engine.RegisterScene("ERoulette", RouletteScenes.ERoulette);
			Engine.RegisterScene("ERouletteTimer", RouletteScenes.ERouletteTimer);
			Engine.RegisterScene("ERouletteMiniTimer", RouletteScenes.ERouletteMiniTimer);
			Engine.RegisterScene("RouletteNeighbours", NeighbourScenes.Plain);
			Engine.RegisterScene("RouletteNeighboursTimer", NeighbourScenes.Timer);
			Engine.RegisterScene("RouletteNeighboursMiniTimer", NeighbourScenes.MiniTimer);
			Engine.RegisterScene("WheelOfRiches", WheelOfRichesScenes.WheelOfRiches);
			Engine.RegisterScene("DiceColor", WheelOfRichesScenes.DiceColor);
			Engine.RegisterScene("SicBo", DiceScenes.SicBo);
			Engine.RegisterScene("SicBoTimer", DiceScenes.SicBoTimer);
			Engine.RegisterScene("DiceTwister", DiceScenes.DiceTwister);
			Engine.RegisterScene("DiceTwisterTimer", DiceScenes.DiceTwisterTimer);
			Engine.RegisterScene("Bingo", BingoScenes.Bingo);
			LobbyScene.RegisterPictures();
		}
	}
}
