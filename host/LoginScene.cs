// The host's login scene (build index 0): what NetworkManager's Start and Update look up.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class LoginScene
	{
		public static void Build(GameHost host)
		{
			if (host.LegacyServer != null)
			{
				LegacyLoginScene.Build(host);
				return;
			}
			Transform canvas = SceneKit.Canvas();
			GameObject managerObject = SceneKit.Make("NetworkManager");
			managerObject.tag = "NetworkManager";
			NetworkManager manager = managerObject.AddComponent<NetworkManager>();
			manager.serverIP = host.Settings.ServerIP;
			manager.serverPort = host.Server.Port;
			manager.gameLaunchUrl = host.Settings.GameLaunchUrl;

			GameObject login = SceneKit.Make("Ticket", canvas);
			login.tag = "Ticket";
			// One under the other, so that Tab (InputNavigator) goes from the user name to the password and the button.
			login.AddComponent<InputNavigator>();
			manager.userName = SceneKit.Make<InputField>("userName", login.transform);
			manager.userName.transform.localPosition = new Vector3(0f, 60f, 0f);
			manager.password = SceneKit.Make<InputField>("password", login.transform);
			SceneKit.NewButton("login", login.transform, manager.LoginUser).transform.localPosition = new Vector3(0f, -60f, 0f);

			GameObject updates = SceneKit.Make("Disable", canvas);
			updates.tag = "Disable";
			manager.updateslabel = SceneKit.NewText("updateslabel", updates.transform);
			manager.buttonok = SceneKit.NewButton("buttonok", updates.transform, manager.takeUpdates);
			manager.quitapp = SceneKit.NewButton("quitapp", updates.transform, manager.quitApp).gameObject;

			manager.errorLabel = SceneKit.NewText("errorLabel", canvas);
			manager.Netcheck = SceneKit.NewText("Netcheck", canvas);
		}
	}
}
