// The host's lobby scene "MainMenu": what LobbyScript and Lobby look up, and the two prefabs the lobby instantiates.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	public static class LobbyScene
	{
		/// <summary>The catalogue's category and room pictures (LobbyScript.ParseJson).</summary>
		private static readonly string[] Pictures =
		{
			"LobbyImages/Draw",
			"LobbyImages/Lobby/LuckyExtraChance",
			"LobbyImages/Lobby/LuckyTripleChance",
			"LobbyImages/Lobby/LuckyTripleChanceTimer",
			"LobbyImages/Lobby/Lucky Double Chance",
			"LobbyImages/Lobby/LuckyDoubleChanceTimer",
			"LobbyImages/Lobby/LuckyCricket",
			"LobbyImages/Lobby/LuckyCricketTimer",
			"LobbyImages/Lobby/LuckyRashiWheel",
			"LobbyImages/Lobby/LuckyRashiWheelTimer",
			"LobbyImages/Lucky36miniTimerwlg1",
			"LobbyImages/Lobby/Win36MiniTimer",
			"LobbyImages/Lobby/Win36Timer",
			"LobbyImages/Lobby/Win36",
			"LobbyImages/LuckyJQKNew",
			"LobbyImages/Lobby/Lucky36NeighbourMiniTimer",
			"LobbyImages/Lobby/Lucky36NeighbourTimer",
			"LobbyImages/LuckyJQKTimerNew",
			"LobbyImages/WheelOfRiches",
			"LobbyImages/Lucky36wlg1",
			"LobbyImages/3 Wheel Roule",
			"LobbyImages/miniflush",
			"LobbyImages/MahaBharat",
			"LobbyImages/jw",
			"LobbyImages/BlackJack",
			"LobbyImages/SicBo",
			"LobbyImages/SicBoTimer",
			"LobbyImages/Lobby/FunRoulette",
			"LobbyImages/Lobby/FunTarget",
			"LobbyImages/Lobby/AndarBaharNew"
		};

		/// <summary>
		/// Each catalogue picture path is registered with SceneKit.
		/// </summary>
		public static void RegisterPictures()
		{
			foreach (string path in Pictures)
			{
				SceneKit.Picture(path);
			}
		}

		/// <summary>
		/// Fields are set directly here; nothing goes through Wire.
		/// </summary>
		public static void Build(GameHost host)
		{
			Transform canvas = SceneKit.Canvas();
			GameObject root = SceneKit.Make("Lobby", canvas);
			LobbyScript lobbyScript = root.AddComponent<LobbyScript>();
			Lobby lobby = root.AddComponent<Lobby>();

			// LobbyScript and Lobby share the same two labels.
			lobbyScript.playerName = lobby.playerName = SceneKit.NewText("playerName", canvas);
			lobbyScript.realChips = lobby.realChips = SceneKit.NewText("realChips", canvas);
			lobbyScript.catLayout = SceneKit.Make<VerticalLayoutGroup>("CategoryList", canvas);
			lobbyScript.gameGrid = SceneKit.Make<GridLayoutGroup>("GameList", canvas);
			lobbyScript.gameGrid.gameObject.AddComponent<RectTransform>();
			lobbyScript._ScrollBar = SceneKit.Make<Scrollbar>("_ScrollBar", canvas);

			GameObject changepass = SceneKit.Make("changepass", canvas);
			lobbyScript.changepass = changepass;
			lobbyScript.currentpassword = SceneKit.Make<InputField>("currentpassword", changepass.transform);
			lobbyScript.newpassword = SceneKit.Make<InputField>("newpassword", changepass.transform);
			lobbyScript.confirmnewpassword = SceneKit.Make<InputField>("confirmnewpassword", changepass.transform);
			lobbyScript.passupdatetext = SceneKit.NewText("passupdatetext", changepass.transform);
			SceneKit.NewButton("submitpass", changepass.transform, lobbyScript.updatePassword);
			SceneKit.NewButton("cancelpass", changepass.transform, lobbyScript.cancelPass);
			// The password panel starts hidden.
			changepass.SetActive(false);
			SceneKit.NewButton("changePassword", canvas, lobbyScript.changePassword);
			SceneKit.NewButton("exit", canvas, lobby.Exit);
			lobbyScript.androidIcon = SceneKit.Make("androidIcon", canvas);
			GameObject appTip = SceneKit.Make("appTooltip", canvas);
			SceneKit.NewText("appMessage", appTip.transform, "Download the Android app");
			appTip.SetActive(false);
			// The link gets the lobby root as gameLogic, the tooltip and the canvas.
			RouletteScenes.Wire(lobbyScript.androidIcon.AddComponent<LobbyAndroidAppLink>(), new Dictionary<string, object>
			{
				{ "gameLogic", root }, { "m_tooltip", appTip }, { "parentCanvas", canvas.gameObject }
			});
			// The icon and its tooltip start hidden.
			lobbyScript.androidIcon.SetActive(false);

			HoverIcon("BtnTop", canvas, lobby.OnHoverEnter, lobby.OnHoverExit);
			HoverIcon("BtnTop1", canvas, lobby.OnHoverEnter1, lobby.OnHoverExit1);

			// Prefabs made through Engine.NewPrefab; the lobby instantiates them.
			GameObject category = Engine.NewPrefab("pfCategory");
			category.AddComponent<Image>();
			category.AddComponent<CategoryBtnScript>();
			SceneKit.Make<Text>("Text", category.transform);
			SceneKit.Make<Image>("catIcon", category.transform);
			lobbyScript.pfCategory = category;

			GameObject game = Engine.NewPrefab("pfGame");
			game.AddComponent<Image>();
			SceneKit.Make<Text>("Text", game.transform);
			lobbyScript.pfGame = game;
		}

		/// <summary>
		/// An EventTrigger calls the given handlers on pointer enter and exit, which the host's
		/// hover and unhover commands send.
		/// </summary>
		private static void HoverIcon(string name, Transform parent, UnityEngine.Events.UnityAction enter, UnityEngine.Events.UnityAction exit)
		{
			GameObject icon = SceneKit.Make(name, parent);
			icon.AddComponent<Animator>();
			EventTrigger trigger = icon.AddComponent<EventTrigger>();
			EventTrigger.Entry onEnter = new EventTrigger.Entry();
			onEnter.eventID = EventTriggerType.PointerEnter;
			onEnter.callback.AddListener(data => enter());
			EventTrigger.Entry onExit = new EventTrigger.Entry();
			onExit.eventID = EventTriggerType.PointerExit;
			onExit.callback.AddListener(data => exit());
			trigger.triggers.Add(onEnter);
			trigger.triggers.Add(onExit);
		}
	}
}
