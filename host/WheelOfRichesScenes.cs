// The host's Wheel of Riches and Dice Color scenes: a colour wheel of 39 segments (0-36, 37 free spins, 38 bonus) with its table, and three colour dice with their six spots.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class WheelOfRichesScenes
	{
		private static readonly string[] WheelChips = { "2", "5", "10", "25", "50", "100", "500" };
		private static readonly string[] DiceChips = { "1", "5", "10", "25", "100", "500", "1k", "3k" };
		/// <summary>The dice faces 1-6 as the table names them.</summary>
		private static readonly string[] Faces = { "Yellow", "Green", "Black", "Red", "White", "Blue" };
		private const float Radius = 2f;

		/// <summary>
		/// The logic on "GameLogic" (tagged GameController) with its results, the numbers 0..38 under "Numbers" (0..36 straight
		/// spots coloured in turn red, yellow, cyan, pink; 37 and 38 the free-spin and bonus segments), four colour spots, the
		/// chips and buttons under a "Disable"-tagged panel, the windows, the bonus and free-spin screens, and the wheel whose
		/// segments "0".."38" turn under the stop marker at its top.
		/// </summary>
		public static void WheelOfRiches()
		{
			Roulette r = Begin<WheelOfRichesLogic>();
			Transform canvas = r.Canvas;
			r.Scripts.Add(r.Logic.AddComponent<WheelOfRichesResults>());
			r.Scripts.Add(r.Logic.AddComponent<SpriteAtlas>());
			r.Parts["sprites"] = new[] { RouletteScenes.Blank("MsgBoxWon"), RouletteScenes.Blank("MsgBox") };
			r.Parts["results"] = r.Logic;
			SceneKit.Make<GlobalToolTip>("GlobalToolTip");
			if (Resources.Load("WheelofRichesAudio/0") == null)
			{
				GameObject tip = Engine.NewPrefab("tooltip");
				SceneKit.NewText("tooltipText", tip.transform);
				Engine.RegisterResource("tooltip", tip);
				for (int n = 0; n <= 38; n++)
				{
					Engine.RegisterResource("WheelofRichesAudio/" + n, AudioClip.Create(n.ToString(), 0, 1, 44100, false));
				}
			}

			Transform numbers = SceneKit.Make("Numbers", canvas).transform;
			Transform[] all = new Transform[39];
			for (int n = 0; n <= 38; n++)
			{
				all[n] = n <= 36 ? Spot(numbers, n.ToString(), WheelOfRichesBetRegion.BetType.STRAIGHT, 500, n == 0 ? 0 : (n - 1) % 4).transform : SceneKit.Make(n.ToString(), numbers).transform;
			}
			r.Parts["allNumbers"] = all;
			Transform colours = SceneKit.Make("Colours", canvas).transform;
			string[] names = { "Red", "Yellow", "Cyan", "Pink" };
			for (int i = 0; i < names.Length; i++)
			{
				Spot(colours, names[i], WheelOfRichesBetRegion.BetType.OTHER, 5000, i);
			}
			GameObject marker = Engine.NewPrefab("ResultMarker");
			marker.AddComponent<Image>();
			r.Parts["resultsAnim"] = marker;

			Transform panel = Controls(r, WheelChips);
			RouletteScenes.Buttons(r, panel, "spinButton", "Spin", "SendBetInfo", "clearButton", "Clear", "ClearAllBet", "rebetButton", "Rebet", "Rebet",
				"doubleButton", "Double", "DoubleBet", "undoButton", "Undo", "UndoBet", "redoButton", "Redo", "RedoBet", "RefreshButton", "Refresh", "RefreshChips",
				"Historybutton", "History", "ShowHistory", "Rulesbutton", "Rules", "ShowRules", "leaveTable", "Leave", "LevelSelect");
			GameObject history = Window(r, "HistoryWindow", "CloseHistory", "HideHistory", "LblWinningHand", "m_lPlayLabel", "m_lWonLabel", "m_lNoLabel", "LbHandId");
			GameObject rules = Window(r, "RulesWindow", "CloseRules", "HideRules");
			Text[] payouts = new Text[10];
			for (int i = 0; i < payouts.Length; i++)
			{
				payouts[i] = SceneKit.NewText("payout" + i, rules.transform);
			}
			r.Parts["payoutLabels"] = payouts;
			RouletteScenes.Labels(r, canvas, "lastWin", "winLabel", "previousResultsLabel", "balanceLabel", "playerIDLabel", "HandIdLabel", "totalBetLabel", "resultsLabel");
			Image widget = SceneKit.Make<Image>("widgetFreeSpinsRemaining", canvas);
			SceneKit.NewText("freeSpinsRemaining", widget.transform);
			r.Parts["widgetFreeSpinsRemaining"] = widget.gameObject;
			r.Parts["winScreen"] = SceneKit.Make<Image>("winScreen", canvas).gameObject;

			GameObject bonus = SceneKit.Make("Bonus", canvas);
			r.Scripts.Add(bonus.AddComponent<WheelOfRichesBonusLogic>());
			r.Parts["BonusLogic"] = bonus;
			RouletteScenes.Labels(r, bonus.transform, "bonusLabel");
			GameObject freeSpins = SceneKit.Make("FreeSpins", canvas);
			r.Scripts.Add(freeSpins.AddComponent<WheelOfRichesFreeSpinsLogic>());
			r.Parts["FreeSpinsLogic"] = freeSpins;
			RouletteScenes.Labels(r, freeSpins.transform, "freeSpinsLabel", "freeSpinsResultLabel");

			GameObject wheel = SceneKit.Make("Wheel");
			r.Scripts.Add(wheel.AddComponent<WheelOfRichesSpin>());
			r.Parts["baseWheel"] = wheel;
			Transform[] segments = new Transform[39];
			for (int n = 0; n <= 38; n++)
			{
				double angle = 2 * Mathf.PI * n / segments.Length;
				segments[n] = SceneKit.Make(n.ToString(), wheel.transform).transform;
				segments[n].localPosition = new Vector3(Radius * (float)System.Math.Sin(angle), Radius * (float)System.Math.Cos(angle), 0f);
			}
			r.Parts["childObjects"] = segments;
			r.Parts["BasePosition"] = SceneKit.Make("BasePosition");
			GameObject stop = SceneKit.Make("StopPosition");
			stop.transform.position = new Vector3(0f, Radius, 0f);
			r.Parts["StopPosition"] = stop;
			r.Wire();
		}

		/// <summary>
		/// The logic on "GameLogic" (tagged GameController), the spots "Yellow".."Blue" (faces 1-6) under "BetRegion" that also
		/// holds the chips placed, the face highlights "face1".."face6", the 27 history markers "1".."27" (tagged Respawn),
		/// the three dice, the chips and buttons under a "Disable"-tagged panel and the windows.
		/// </summary>
		public static void DiceColor()
		{
			Roulette r = Begin<DiceColorLogic>();
			Transform canvas = r.Canvas;
			r.Scripts.Add(r.Logic.AddComponent<ShowResults>());
			GameObject region = SceneKit.Make("BetRegion", canvas);
			region.tag = "BetRegion";
			r.Parts["numParent"] = region;
			for (int face = 1; face <= Faces.Length; face++)
			{
				GameObject go = SceneKit.Make(Faces[face - 1], region.transform);
				go.AddComponent<Image>();
				go.AddComponent<BoxCollider>();
				DiceColorAllBets spot = go.AddComponent<DiceColorAllBets>();
				spot.betPos = face.ToString();
				spot.maxBetLimit = 1000;
				go.AddComponent<Button>().onClick.AddPersistentListener(spot, "OnClick");
				go.AddComponent<RightClick>().rightClick.AddPersistentListener(spot, "RCRemoveBet");
				SceneKit.Make<Image>("face" + face, canvas);
			}
			Transform markers = SceneKit.Make("Markers", canvas).transform;
			for (int i = 1; i <= 27; i++)
			{
				SceneKit.Make<Image>(i.ToString(), markers).tag = "Respawn";
			}
			for (int i = 1; i <= 3; i++)
			{
				r.Parts["Dice" + i + i] = SceneKit.Make("Dice" + i);
			}
			GameObject atlas = SceneKit.Make("otherScript");
			r.Parts["otherScript"] = atlas;
			r.Parts["Textures"] = new[] { RouletteScenes.Blank("refresh"), RouletteScenes.Blank("refresh2") };
			r.Scripts.Add(atlas.AddComponent<BingoAtlas>());

			Transform panel = Controls(r, DiceChips);
			RouletteScenes.Buttons(r, panel, "spinButton", "Roll", "StartDiceRotation", "clearButton", "Clear", "ClearAllBet", "doubleButton", "Double", "DoubleBet",
				"RefreshButton", "Refresh", "RefreshChips", "ButtonHistory", "History", "ShowHistory", "ButtonRules", "Rules", "ShowRules", "leaveTable", "Leave", "LevelSelect");
			Window(r, "HistoryWindow", "CloseHistory", "HideHistory", "m_lResultLabel", "m_lPlayLabel", "m_lWonLabel", "m_lNoLabel", "m_lHandIDLabel");
			Window(r, "RulesWindow", "CloseRules", "HideRules");
			GameObject alert = SceneKit.Make("AlertBox", canvas);
			SceneKit.NewText("AlertMsg", alert.transform);
			RouletteScenes.Labels(r, canvas, "balanceLabel", "paidAmt", "handIDText", "playerName", "totalBetLabel");
			r.Parts["tryAgainSprite"] = SceneKit.Make<Image>("tryAgain", canvas).gameObject;
			r.Parts["youWinSprite"] = SceneKit.Make<Image>("youWin", canvas).gameObject;
			r.Wire();
		}

		/// <summary>The canvas, the main camera, and the logic with its audio on "GameLogic", tagged GameController.</summary>
		private static Roulette Begin<TLogic>() where TLogic : MonoBehaviour
		{
			Roulette r = new Roulette();
			r.Canvas = SceneKit.Canvas();
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";
			r.Logic = SceneKit.Make("GameLogic");
			r.Logic.tag = "GameController";
			r.Scripts.Add(r.Logic.AddComponent<TLogic>());
			r.Logic.AddComponent<AudioSource>();
			GameObject chip = Engine.NewPrefab("pfChipPlaced");
			SceneKit.NewText("amount", chip.transform);
			r.Parts["chipPlacedPrefab"] = chip;
			return r;
		}

		/// <summary>The chip buttons ("Chip" + value, calling AddChip + value) under the "Disable"-tagged panel, and the alert box.</summary>
		private static Transform Controls(Roulette r, string[] chipNames)
		{
			GameObject controls = SceneKit.Make("Controls", r.Canvas);
			controls.tag = "Disable";
			Button[] chips = new Button[chipNames.Length];
			for (int i = 0; i < chips.Length; i++)
			{
				chips[i] = RouletteScenes.Press(controls.transform, "Chip" + chipNames[i], r.Scripts[0], "AddChip" + chipNames[i]);
			}
			r.Parts["betChips"] = chips;
			GameObject alert = SceneKit.Make("alertBox", r.Canvas);
			SceneKit.NewText("alert", alert.transform);
			r.Parts["alertBox"] = alert;
			return controls.transform;
		}

		/// <summary>A window with its labels and the close button that calls the logic.</summary>
		private static GameObject Window(Roulette r, string name, string close, string method, params string[] labels)
		{
			GameObject window = SceneKit.Make(name, r.Canvas);
			r.Parts[name] = window;
			RouletteScenes.Labels(r, window.transform, labels);
			RouletteScenes.Press(window.transform, close, r.Scripts[0], method);
			return window;
		}

		/// <summary>A Wheel of Riches bet spot: its name is the bet position; a click places a chip, a right click takes it back.</summary>
		private static WheelOfRichesBetRegion Spot(Transform parent, string position, WheelOfRichesBetRegion.BetType type, int maxBet, int colour)
		{
			GameObject go = SceneKit.Make(position, parent);
			go.AddComponent<Image>();
			WheelOfRichesBetRegion spot = go.AddComponent<WheelOfRichesBetRegion>();
			spot.betType = type;
			spot.betColor = (WheelOfRichesBetRegion.NumberColor)colour;
			spot.minBetLimit = 2;
			spot.maxBetLimit = maxBet;
			return spot;
		}
	}
}
