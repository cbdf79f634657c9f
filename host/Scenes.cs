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
			Engine.RegisterScene("RashiWheel", WheelScenes.RashiWheel);
			Engine.RegisterScene("LuckyCricket", WheelScenes.LuckyCricket);
			Engine.RegisterScene("LuckyCricketTimer", WheelScenes.LuckyCricketTimer);
			Engine.RegisterScene("CardRoulette", WheelScenes.CardRoulette);
			Engine.RegisterScene("CardRouletteTimer", WheelScenes.CardRouletteTimer);
			Engine.RegisterScene("SingleChance", WheelScenes.SingleChance);
			Engine.RegisterScene("SingleChanceTimer", WheelScenes.SingleChanceTimer);
			LobbyScene.RegisterPictures();
		}
	}
}
