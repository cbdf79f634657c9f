// The host's slot machines (JungleWildSlots, MahaBharatSlots): five reels of three rows, 20 pay lines, the double-up card, history, help and the portal window.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Host
{
	/// <summary>
	/// Builds the two slot scenes from one generic machine layout, filling a Roulette's Parts by
	/// name and wiring it last.
	/// </summary>
	public static class SlotScenes
	{
		/// <summary>
		/// Thirteen ranks, which with four suits index the 52 double-up card sprites.
		/// </summary>
		private static readonly string[] Ranks = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
		/// <summary>
		/// Twenty pay line images, and the number of portal items placed among the five portal
		/// slots.
		/// </summary>
		private const int Lines = 20, Portals = 3;

		public static void JungleWildSlots()
		{
			Roulette r = Machine<SlotGameLogic, SlotsResults, SlotAnimation, SlotsHistory, SlotsHelpScript, SlotInventory, InventorySlots>(typeof(SlotAnimation.UtilConstants));
			// Nothing extra is added for this machine, so it is wired straight after the shared
			// layout.
			r.Wire();
		}

		/// <summary>The machine with its video screens: the full-screen movie, one player per symbol, the wild and line animations.</summary>
		public static void MahaBharatSlots()
		{
			// The shared layout comes first, and every part added below must be in r.Parts before
			// Wire runs at the end.
			Roulette r = Machine<MSlotGameLogic, MSlotsResults, MSlotAnimation, MSlotsHistory, MSlotsHelpScript, Inventory, InventorySlot>(typeof(MSlotAnimation.UtilConstants));
			GameObject movie = SceneKit.Make("movieFullScreen", r.Canvas);
			SceneKit.Make<RawImage>("movie", movie.transform);
			r.Parts["movieFullScreen"] = movie;
			// One player per name of the same enum that supplies the symbol icons, so the players
			// and icons always have equal counts.
			VideoPlayer[] movies = new VideoPlayer[Enum.GetNames(typeof(MSlotAnimation.UtilConstants)).Length];
			for (int i = 0; i < movies.Length; i++)
			{
				// Parented to the movie's parent, the canvas, so the players are siblings of the
				// movie object rather than its children.
				movies[i] = SceneKit.Make<VideoPlayer>("Movie" + i, movie.transform.parent);
			}
			r.Parts["movies"] = movies;
			// Fifteen of each, the same count as the face slots P1..P15.
			r.Parts["WildAnim"] = Objects(r.Canvas, "WildAnim", 15);
			r.Parts["LineSymbolAnim"] = Objects(r.Canvas, "LineSymbolAnim", 15);
			r.Parts["videoSlots"] = Objects(r.Canvas, "VideoSlot", 15);
			// Reads back the help object that Machine stored under this key; the cast fails if
			// that part is renamed.
			GameObject help = (GameObject)r.Parts["helpWindow"];
			r.Parts["Slides"] = Objects(help.transform, "Slide", 2);
			Component pages = help.GetComponent<MSlotsHelpScript>();
			// The page buttons call GoLeft and GoRight on the help script that Machine added to
			// this object.
			r.Parts["btnLeft"] = RouletteScenes.Press(help.transform, "Left", pages, "GoLeft").gameObject;
			r.Parts["btnRight"] = RouletteScenes.Press(help.transform, "Right", pages, "GoRight").gameObject;
			r.Wire();
		}

		/// <summary>
		/// The logic on "GameLogic" (tagged GameController) with its results and the card atlas of the double-up, the
		/// machine ("SlotMachine") with the face slots "P1".."P15", the reels "Reel1".."Reel5" and the icon prefab, the
		/// pay lines "Line1".."Line20", the buttons and labels, and the history, help and portal windows (three portal
		/// items in the slots "1".."3" of five).
		/// </summary>
		private static Roulette Machine<TLogic, TResults, TAnim, THistory, THelp, TInventory, TSlot>(Type symbols)
			where TLogic : MonoBehaviour where TResults : MonoBehaviour where TAnim : MonoBehaviour where THistory : MonoBehaviour
			where THelp : MonoBehaviour where TInventory : MonoBehaviour where TSlot : MonoBehaviour
		{
			Roulette r = new Roulette();
			Transform canvas = r.Canvas = SceneKit.Canvas();
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";
			r.Logic = SceneKit.Make("GameLogic");
			r.Logic.tag = "GameController";
			// The logic is added first, so it is r.Scripts[0], the target of the Portal and Help
			// buttons at the end of Machine.
			r.Scripts.Add(r.Logic.AddComponent<TLogic>());
			r.Scripts.Add(r.Logic.AddComponent<TResults>());
			r.Scripts.Add(r.Logic.AddComponent<CardsAtlas>());
			r.Logic.AddComponent<AudioSource>();
			Sprite[] cards = new Sprite[Ranks.Length * 4];
			for (int i = 0; i < cards.Length; i++)
			{
				// Rank cycles fastest and suit changes with each block of 13: i = 14 gives rank
				// index 1 and suit index 1, the sprite "2D".
				cards[i] = RouletteScenes.Blank(Ranks[i % Ranks.Length] + "HDCS"[i / Ranks.Length]);
			}
			r.Parts["cardSprites"] = cards;
			// Three portal indices, all starting at zero.
			r.Parts["portalIndices"] = new int[Portals];

			GameObject machine = SceneKit.Make("SlotMachine", canvas);
			r.Parts["m_SlotAnimation"] = machine;
			r.Scripts.Add(machine.AddComponent<TAnim>());
			GameObject[] faces = new GameObject[15];
			for (int i = 0; i < faces.Length; i++)
			{
				// Fifteen face slots, P1..P15, each a RectTransform carrying a RawImage.
				faces[i] = SceneKit.Make<RectTransform>("P" + (i + 1), machine.transform).gameObject;
				faces[i].AddComponent<RawImage>();
			}
			r.Parts["slots"] = faces;
			GameObject[] reels = new GameObject[5];
			for (int i = 0; i < reels.Length; i++)
			{
				reels[i] = SceneKit.Make<RectTransform>("Reel" + (i + 1), machine.transform).gameObject;
			}
			r.Parts["goReels"] = reels;
			GameObject icon = Engine.NewPrefab("SlotIcon");
			icon.AddComponent<Image>();
			// The cell's highlight, off until its winning line blinks it.
			Image highlight = SceneKit.Make<Image>("Image", icon.transform);
			highlight.enabled = false;
			highlight.gameObject.AddComponent<Animator>().enabled = false;
			r.Parts["pfSlotIcon"] = icon;
			string[] names = Enum.GetNames(symbols);
			Sprite[] icons = new Sprite[names.Length];
			for (int i = 0; i < icons.Length; i++)
			{
				// One blank sprite per enum name, in the order Enum.GetNames returns them.
				icons[i] = RouletteScenes.Blank(names[i]);
			}
			r.Parts["Icons"] = icons;
			r.Parts["iconsPerReel"] = 15;
			r.Parts["iconDiffPerReel"] = 5;
			r.Parts["go"] = new GameObject[0];
			foreach (string part in new[] { "LineSymbols", "m_gWildCommet1", "m_gWildCommet2" })
			{
				// Three empty holders under the machine, each stored under its own name.
				r.Parts[part] = SceneKit.Make(part, machine.transform);
			}

			GameObject[] lines = new GameObject[Lines];
			Transform linePanel = SceneKit.Make("Lines", canvas).transform;
			for (int i = 0; i < lines.Length; i++)
			{
				lines[i] = SceneKit.Make<Image>("Line" + (i + 1), linePanel).gameObject;
				// Each line gets its own sprite, "line1" through "line20".
				lines[i].GetComponent<Image>().sprite = RouletteScenes.Blank("line" + (i + 1));
			}
			r.Parts["lines"] = lines;
			r.Parts["resLine"] = SceneKit.Make<Image>("resLine", canvas).gameObject;
			r.Parts["doubleUpCard"] = SceneKit.Make<Image>("doubleUpCard", canvas).gameObject;
			RouletteScenes.Labels(r, canvas, "playerLabel", "balanceLabel", "betLabel", "winLabel", "lblHandId", "scatterlabel", "WinLine", "alertLabel");
			// The strings come in threes, one triple per button, seven buttons in all.
			RouletteScenes.Buttons(r, canvas, "spinButton", "Spin", "Spin", "betUp", "BetUp", "BetUp", "betDown", "BetDown", "BetDown",
				"m_gClearBetbutton", "Clear", "ClearBet", "doubleButton", "Double", "DoubleUp", "historyButton", "History", "ShowHistory",
				"leaveButton", "Leave", "LevelSelect");

			GameObject history = SceneKit.Make("History", canvas);
			// The history script goes into r.Scripts, and its close button below targets the same
			// component.
			r.Scripts.Add(history.AddComponent<THistory>());
			r.Parts["historyPanel"] = history;
			Text[] columns = new Text[5];
			for (int i = 0; i < columns.Length; i++)
			{
				columns[i] = SceneKit.NewText("historyColumn" + (i + 1), history.transform);
			}
			r.Parts["lblContents"] = columns;
			RouletteScenes.Press(history.transform, "CloseHistory", history.GetComponent<THistory>(), "CloseHistory");

			GameObject help = SceneKit.Make("Help", canvas);
			r.Parts["helpWindow"] = help;
			// The help script is added inline as the back button's target, then fetched again so
			// it can be added to r.Scripts.
			RouletteScenes.Press(help.transform, "BackHelp", help.AddComponent<THelp>(), "BackHome");
			r.Scripts.Add(help.GetComponent<THelp>());

			GameObject portal = SceneKit.Make("PortalWindow", canvas);
			r.Parts["portalWindow"] = portal;
			TInventory inventory = portal.AddComponent<TInventory>();
			r.Scripts.Add(inventory);
			GameObject holder = SceneKit.Make("PortalSlots", portal.transform);
			// The inventory's slots field is set to the holder of the five slots built below.
			RouletteScenes.Set(inventory, "slots", holder.transform);
			for (int i = 1; i <= 5; i++)
			{
				GameObject slot = SceneKit.Make<Image>(i.ToString(), holder.transform).gameObject;
				slot.AddComponent<TSlot>();
				// Only slots 1..3 get a draggable portal item, so slots 4 and 5 stay empty. Each
				// item's index is its slot number minus one, 0..2, the same range as the three
				// entries of portalIndices.
				if (i <= Portals)
				{
					GameObject item = SceneKit.Make<Image>("Portal" + i, slot.transform).gameObject;
					item.AddComponent<CanvasGroup>();
					item.AddComponent<LayoutElement>();
					item.AddComponent<InventoryItemDragHandler>().index = i - 1;
				}
			}
			RouletteScenes.Press(portal.transform, "BackPortal", inventory, "BackHome");
			// Both open buttons target r.Scripts[0], the logic.
			r.Parts["m_portalOpenButton"] = Open(canvas, "Portal", r.Scripts[0], "ShowPortalSelectionWindow");
			r.Parts["m_gPayTablebutton"] = Open(canvas, "Help", r.Scripts[0], "ShowHelpWindow");
			return r;
		}

		/// <summary>A button that calls the method with true, as one set up in the inspector with a bool.</summary>
		private static GameObject Open(Transform parent, string name, Component target, string method)
		{
			Button button = SceneKit.NewButton(name, parent, null);
			// The persistent listener passes true to the named method on every click.
			button.onClick.AddPersistentListener(target, method, true);
			return button.gameObject;
		}

		/// <summary>
		/// Creates count RawImage objects named name1..nameN under the parent, in order.
		/// </summary>
		private static GameObject[] Objects(Transform parent, string name, int count)
		{
			GameObject[] objects = new GameObject[count];
			for (int i = 0; i < count; i++)
			{
				objects[i] = SceneKit.Make<RawImage>(name + (i + 1), parent).gameObject;
			}
			return objects;
		}
	}
}
