// The host's legacy login scene (build index 0 on the legacy start): what CSharpSocket's Awake and Start look up.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class LegacyLoginScene
	{
		public static void Build(GameHost host)
		{
			Transform canvas = SceneKit.Canvas();
			// Built inactive, so that its fields are set before Awake connects, as a scene's are.
			GameObject socketObject = SceneKit.Make("CSharpSocket");
			socketObject.SetActive(false);
			CSharpSocket socket = socketObject.AddComponent<CSharpSocket>();
			socket.url = host.Settings.ServerIP;
			socket.port = host.LegacyServer.Port;

			GameObject login = SceneKit.Make("Login", canvas);
			socket.userName = SceneKit.Make<InputField>("userName", login.transform);
			socket.password = SceneKit.Make<InputField>("password", login.transform);
			socket.loginbutton = SceneKit.NewButton("loginbutton", login.transform, socket.sendLoginRequest).gameObject;

			GameObject updates = SceneKit.Make("Disable", canvas);
			updates.tag = "Disable";
			socket.updateslabel = SceneKit.NewText("updateslabel", updates.transform);
			socket.buttonok = SceneKit.NewButton("buttonok", updates.transform, socket.takeUpdates).gameObject;
			socket.quitapp = SceneKit.NewButton("quitapp", updates.transform, socket.quitApp).gameObject;

			socket.errorLabel = SceneKit.NewText("errorLabel", canvas);
			socketObject.SetActive(true);
		}
	}
}
