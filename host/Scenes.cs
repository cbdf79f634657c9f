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
			LobbyScene.RegisterPictures();
		}
	}
}
