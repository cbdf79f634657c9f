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
			Engine.RegisterScene("SpecialAmRoulette", SpAmScenes.Plain);
			Engine.RegisterScene("SpecialAmRouletteTimer", SpAmScenes.Timer);
			Engine.RegisterScene("SpecialAmRouletteMiniTimer", SpAmScenes.MiniTimer);
			Engine.RegisterScene("SpecialAmRoulette18", SpAmScenes.Plain18);
			Engine.RegisterScene("SpecialAmRoulette18Timer", SpAmScenes.Timer18);
			Engine.RegisterScene("SpecialAmRoulette18MiniTimer", SpAmScenes.MiniTimer18);
			LobbyScene.RegisterPictures();
		}
	}
}
