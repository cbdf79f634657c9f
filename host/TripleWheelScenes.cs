// The host's triple wheel scenes: TripleWheel and TripleWheelTimer (three digit wheels over a board of two-digit and three-digit bets) and THREETIMESINONEROULETTE (a roulette wheel with two number reels).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class TripleWheelScenes
	{
		private static readonly string[] ChipNames = { "2", "5", "10", "20", "50", "100", "500", "1k", "3k" };
		private static readonly int[] ChipValues = { 2, 5, 10, 20, 50, 100, 500, 1000, 3000 };
		/// <summary>The pockets of the roulette wheel and its reels, clockwise from zero.</summary>
		private static readonly int[] WheelOrder = { 0, 32, 15, 19, 4, 21, 2, 25, 17, 34, 6, 27, 13, 36, 11, 30, 8, 23, 10, 5, 24, 16, 33, 1, 20, 14, 31, 9, 22, 18, 29, 7, 28, 12, 35, 3, 26 };
		/// <summary>Ring radius of the roulette's pockets and reel items, and the depth of the pocket triggers under them.</summary>
		private const float Radius = 5f, Depth = 100000f;

		public static void TripleWheel()
		{
			Roulette r = Board<TripleWheelGameLogic>();
			Transform panel = ((GameObject)r.Parts["Controls"]).transform;
			RouletteScenes.Buttons(r, panel, "spinButton", "Spin", "sendBetsInfo", "stopButton", "Stop", "stopAutoSpin");
			RouletteScenes.Press(panel, "AutoMinus", r.Scripts[0], "autoSpinMinus");
			RouletteScenes.Press(panel, "AutoPlus", r.Scripts[0], "autoSpinPlus");
			SceneKit.Make<Toggle>("Toggle", panel);
			RouletteScenes.Labels(r, panel, "autospinvalue", "bonusLabel");
			r.Wire();
		}

		public static void TripleWheelTimer()
		{
			Roulette r = Board<TripleWheelTimerLogic>();
			SceneKit.Make<Image>("pink_circle", r.Canvas);
			RouletteScenes.Labels(r, r.Canvas, "TimerLabel");
			r.Wire();
		}

		/// <summary>
		/// The logic on "GameLogic" (tagged GameController), the board under "BetRegion": inner digits "Inner/0".."9" (type 2),
		/// two-digit spots "Combo/0".."99" (3) with their rows and columns "Row/0".."9" (4) and "Col/0".."9" (5), the
		/// triple board "Triple/0".."99" (6) with "TripleRow" (7) and "TripleCol" (8), its hundreds "Range0".."Range900",
		/// and the random five "LuckyCombo" and "LuckyTriple";
		/// chips and buttons on a "Disable"-tagged panel, windows, the result cells the logic looks up by tag, and the
		/// three wheels with digits "0".."9" around a common centre and a stop marker above it.
		/// </summary>
		private static Roulette Board<TLogic>() where TLogic : MonoBehaviour
		{
			RouletteScenes.RegisterClips();
			Tooltip();
			Roulette r = new Roulette();
			r.Canvas = SceneKit.Canvas();
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";
			r.Logic = SceneKit.Make("GameLogic");
			r.Logic.tag = "GameController";
			r.Scripts.Add(r.Logic.AddComponent<TLogic>());
			r.Logic.AddComponent<AudioSource>();
			foreach (string clip in new[] { "clipSound", "SpinSounds", "trySound", "winSound" })
			{
				r.Parts[clip] = AudioClip.Create(clip, 0, 1, 44100, false);
			}
			SceneKit.Make<GlobalToolTip>("GlobalToolTip");
			GameObject atlas = SceneKit.Make("otherScript");
			r.Parts["otherScript"] = atlas;
			r.Scripts.Add(atlas.AddComponent<BingoAtlas>());

			GameObject region = SceneKit.Make("BetRegion", r.Canvas);
			region.tag = "BetRegion";
			r.Region = region.transform;
			Spots(r, "Inner", 2, 10, 10000);
			r.Parts["sample"] = Spots(r, "Combo", 3, 100, 1000);
			Spots(r, "Row", 4, 10, 1000);
			Spots(r, "Col", 5, 10, 1000);
			RectTransform[] triple = Spots(r, "Triple", 6, 100, 100);
			r.Parts["tripleBets"] = triple;
			Spots(r, "TripleRow", 7, 10, 100);
			Spots(r, "TripleCol", 8, 10, 100);
			Lucky(r, "LuckyCombo", 3, "makeBetRandom");
			Lucky(r, "LuckyTriple", 6, "makeTripleRandom");
			GameObject chip = Engine.NewPrefab("ChipObj");
			chip.AddComponent<Image>();
			SceneKit.NewText("chipAmount", chip.transform);
			r.Parts["ChipObj"] = chip;

			GameObject ranges = SceneKit.Make("BetPositions");
			ChangeBetPositions changer = ranges.AddComponent<ChangeBetPositions>();
			changer.otherScript = atlas;
			changer.lblContents = Array.ConvertAll(triple, spot => spot.GetComponentInChildren<Text>());
			changer.numberbg = new[] { SceneKit.Make<Image>("numberbg", r.Region).gameObject };
			for (int hundred = 0; hundred < 10; hundred++)
			{
				Button range = SceneKit.NewButton("Range" + hundred * 100, r.Region, null);
				range.onClick.AddPersistentListener(changer, hundred == 0 ? "InitialBetsRange" : "BetNumbersRange", hundred * 100);
			}
			GameObject results = SceneKit.Make("Results", r.Canvas);
			results.AddComponent<AudioSource>();
			TripleResults tripleResults = results.AddComponent<TripleResults>();
			tripleResults.numParent = r.Region.Find("Combo");
			ResultCells(r.Canvas);

			GameObject controls = SceneKit.Make("Controls", r.Canvas);
			controls.tag = "Disable";
			r.Parts["Controls"] = controls;
			Transform panel = controls.transform;
			Button[] chips = new Button[ChipNames.Length];
			for (int i = 0; i < chips.Length; i++)
			{
				chips[i] = RouletteScenes.Press(panel, "Chip" + ChipNames[i], r.Scripts[0], "AddChip" + ChipNames[i]);
			}
			r.Parts["betChips"] = chips;
			RouletteScenes.Buttons(r, panel, "clearButton", "Clear", "ClearAllBet", "rebetButton", "Rebet", "Rebet", "doubleButton", "Double", "DoubleBet",
				"RefreshButton", "Refresh", "RefreshChips", "ButtonHistory", "History", "ShowHistory", "ButtonRules", "Rules", "ShowRules",
				"leaveTable", "Leave", "LevelSelect");
			RouletteScenes.Labels(r, r.Canvas, "playerIDLabel", "balanceLabel", "totalBetLabel", "winLabel", "hid", "resultlabel",
				"OuterResultLabel", "Inner1ResultLabel", "Inner2ResultLabel");
			GameObject history = SceneKit.Make("HistoryWindow", r.Canvas);
			RouletteScenes.Labels(r, history.transform, "m_lBallPosLabel", "m_lPlayLabel", "m_lWonLabel", "m_lNoLabel", "m_lHandIDLabel");
			RouletteScenes.Press(history.transform, "CloseHistory", r.Scripts[0], "HideHistory");
			GameObject rules = SceneKit.Make("RulesWindow", r.Canvas);
			r.Parts["m_gRulesWindow"] = rules;
			RouletteScenes.Press(rules.transform, "CloseRules", r.Scripts[0], "HideRules");
			GameObject alert = SceneKit.Make("AlertBox", r.Canvas);
			r.Parts["AlertBox"] = alert;
			RouletteScenes.Labels(r, alert.transform, "alert");
			SceneKit.NewText("AlertMsg", alert.transform);
			GameObject resultAnimation = SceneKit.Make("m_gResultAnimation", r.Canvas);
			r.Parts["m_gResultAnimation"] = resultAnimation;
			RouletteScenes.Labels(r, resultAnimation.transform, "TextResult");
			GameObject frame = SceneKit.Make("wheelResultHigh");
			frame.AddComponent<SpriteRenderer>();
			r.Parts["wheelResultHigh"] = frame;
			r.Parts["spriteName"] = SceneKit.Make<Image>("spriteName", r.Canvas).gameObject;
			Wheels(r);
			return r;
		}

		/// <summary>The registered "tooltip" that GlobalToolTip instantiates; once per run.</summary>
		private static void Tooltip()
		{
			if (Resources.Load("tooltip") != null)
			{
				return;
			}
			GameObject tooltip = Engine.NewPrefab("tooltip");
			SceneKit.NewText("tooltipText", tooltip.transform);
			Engine.RegisterResource("tooltip", tooltip);
		}

		/// <summary>Spots "0".."count-1" of one bet type under a group; each shows "Group" + its number and has a collider and a label for the chip.</summary>
		private static RectTransform[] Spots(Roulette r, string group, int betType, int count, int maxBet)
		{
			Transform parent = SceneKit.Make(group, r.Region).transform;
			RectTransform[] spots = new RectTransform[count];
			for (int n = 0; n < count; n++)
			{
				GameObject go = SceneKit.Make(n.ToString(), parent);
				spots[n] = go.AddComponent<RectTransform>();
				go.AddComponent<Image>().sprite = RouletteScenes.Blank(group + n);
				go.AddComponent<BoxCollider>();
				SceneKit.NewText("label", go.transform);
				TripleWheelBets spot = go.AddComponent<TripleWheelBets>();
				RouletteScenes.Set(spot, "betType", betType);
				spot.minBetLimit = 2;
				spot.maxBetLimit = maxBet;
				go.AddComponent<Button>().onClick.AddPersistentListener(spot, "OnClick");
			}
			return spots;
		}

		/// <summary>A button that puts the chosen chip on five numbers at random, in place of the board's bets of that kind.</summary>
		private static void Lucky(Roulette r, string name, int betType, string method)
		{
			Button button = SceneKit.NewButton(name, r.Region, null);
			TripleWheelBets spot = button.gameObject.AddComponent<TripleWheelBets>();
			RouletteScenes.Set(spot, "betType", betType);
			spot.minBetLimit = 2;
			spot.maxBetLimit = betType == 3 ? 1000 : 100;
			button.onClick.AddPersistentListener(spot, method, 5);
		}

		/// <summary>The result board that the plain logic lights by tag and name: "00".."99", "inner0".."inner9", "str00".."str99".</summary>
		private static void ResultCells(Transform canvas)
		{
			Transform board = SceneKit.Make("ResultBoard", canvas).transform;
			for (int n = 0; n < 100; n++)
			{
				SceneKit.Make<Image>(n.ToString("00"), board).tag = "OuterResult";
				SceneKit.Make<Image>("str" + n.ToString("00"), board).tag = "StraightResult";
			}
			for (int n = 0; n < 10; n++)
			{
				SceneKit.Make<Image>("inner" + n, board).tag = "InnerResult";
			}
		}

		/// <summary>
		/// The outer, middle and inner wheels turn in the screen plane about a common "BasePosition"; each has its digits
		/// "0".."9" a tenth of a turn apart, and the number that a wheel stops on faces "StopPosition" above the centre.
		/// </summary>
		private static void Wheels(Roulette r)
		{
			GameObject panel = SceneKit.Make("WheelPanel");
			r.Parts["wheelPanel"] = panel;
			Transform center = SceneKit.Make("BasePosition", panel.transform).transform;
			Transform stop = SceneKit.Make("StopPosition", panel.transform).transform;
			stop.localPosition = new Vector3(0f, 4f, 0f);
			r.Parts["baseWheel1"] = Wheel<TripleWheelOuterSpin>(panel.transform, "OuterWheel", 3f, center, stop);
			r.Parts["baseWheel2"] = Wheel<TripleWheelInner1Spin>(panel.transform, "Inner1Wheel", 2f, center, stop);
			GameObject inner0 = Wheel<TripleWheelInner0Spin>(panel.transform, "Inner0Wheel", 1f, center, stop);
			inner0.AddComponent<AudioSource>();
			r.Parts["baseWheel3"] = inner0;
		}

		private static GameObject Wheel<TSpin>(Transform panel, string name, float radius, Transform center, Transform stop) where TSpin : MonoBehaviour
		{
			GameObject wheel = SceneKit.Make(name, panel);
			Transform[] digits = new Transform[10];
			for (int n = 0; n < 10; n++)
			{
				digits[n] = SceneKit.Make(n.ToString(), wheel.transform).transform;
				double angle = n * Math.PI / 5;
				digits[n].localPosition = new Vector3(radius * (float)Math.Sin(angle), radius * (float)Math.Cos(angle), 0f);
			}
			Dictionary<string, object> parts = new Dictionary<string, object>();
			parts["childObjects"] = digits;
			parts["BasePosition"] = center;
			parts["StopPosition"] = stop;
			parts["NumberPositions"] = wheel.transform;
			RouletteScenes.Wire(wheel.AddComponent<TSpin>(), parts);
			return wheel;
		}

		/// <summary>
		/// THREETIMESINONEROULETTE: the table (straight "0".."36", then "Other", "Dozen", "Column" and "ColorUp" spots, a
		/// right click takes a bet back), chips, buttons, windows and alert box; the wheel "BaseWheel" with pockets "0".."36"
		/// (child index = number) whose deep triggers catch the falling ball (tagged Player), and the reels "Reel2" and
		/// "Reel3" whose items (tagged Reel2, Reel3) sweep through the caught pocket's trigger under the wheel.
		/// </summary>
		public static void ThreeTimes()
		{
			RouletteScenes.RegisterClips();
			foreach (string clip in new[] { "spin", "click_sound" })
			{
				if (Resources.Load<AudioClip>("AudioClips/" + clip) == null)
				{
					Engine.RegisterResource("AudioClips/" + clip, AudioClip.Create(clip, 0, 1, 44100, false));
				}
			}
			Dictionary<string, object> parts = new Dictionary<string, object>();
			Transform canvas = SceneKit.Canvas();
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";
			GameObject logicObject = SceneKit.Make("GameLogic");
			logicObject.tag = "GameController";
			TW_GameLogic logic = logicObject.AddComponent<TW_GameLogic>();
			parts["gameLogic"] = logicObject;

			GameObject region = SceneKit.Make("BetRegion", canvas);
			parts["BetinfoparentGo"] = region;
			Transform straight = SceneKit.Make("Straight", region.transform).transform;
			for (int n = 0; n <= 36; n++)
			{
				RouletteSpot(straight, n.ToString(), TW_AllBetsButton.BetType.STRAIGHT, 50, n.ToString());
			}
			RouletteSpots(region.transform, "Other", TW_AllBetsButton.BetType.OTHER, "Red", "Black", "Even", "Odd", "1to18", "19to36");
			RouletteSpots(region.transform, "Dozen", TW_AllBetsButton.BetType.DOZEN, "1st12", "2nd12", "3rd12");
			RouletteSpots(region.transform, "Column", TW_AllBetsButton.BetType.COLUMN, "Column1", "Column2", "Column3");
			RouletteSpots(region.transform, "ColorUp", TW_AllBetsButton.BetType.COLORUP, "ColorUp");
			GameObject chip = Engine.NewPrefab("pfChipPlaced");
			chip.AddComponent<Image>();
			SceneKit.NewText("chipAmount", chip.transform);
			parts["chipPlacedPrefab"] = chip;

			Transform panel = SceneKit.Make("Controls", canvas).transform;
			Button[] chips = new Button[ChipNames.Length];
			for (int i = 0; i < chips.Length; i++)
			{
				chips[i] = SceneKit.NewButton("Chip" + ChipNames[i], panel, null);
				chips[i].onClick.AddPersistentListener(logic, "UI_ChipButtonAction", i);
			}
			parts["chipButton"] = chips;
			parts["chipBtnAmount"] = ChipValues;
			Button spin = RouletteScenes.Press(panel, "Spin", logic, "StartWheelRotation");
			SceneKit.NewText("spinLabel", spin.transform, Constraints.SPIN_BtnName);
			parts["spinButton"] = spin.gameObject;
			parts["clearButton"] = RouletteScenes.Press(panel, "Clear", logic, "ClearAllBet").gameObject;
			parts["doubleButton"] = RouletteScenes.Press(panel, "Double", logic, "DoubleBet").gameObject;
			parts["gameRulesButton"] = RouletteScenes.Press(panel, "Rules", logic, "RulesUIAction").gameObject;
			parts["historyButton"] = RouletteScenes.Press(panel, "History", logic, "HistoryUIAction").gameObject;
			parts["exitButton"] = RouletteScenes.Press(panel, "Leave", logic, "LeaveRoom").gameObject;
			Texts(parts, canvas, "totalBetTxt", "balanceTxt", "playerNameIDTxt", "paidTxt", "handidTxt");

			GameObject windows = SceneKit.Make("HistoryRules", canvas);
			parts["commonHisRulesUI_Parent"] = windows;
			Texts(parts, windows.transform, "commonHisRulesTitleTxt");
			RouletteScenes.Press(windows.transform, "Close", logic, "CloseHistoryRuleUIAction");
			GameObject history = SceneKit.Make("HistoryUI", windows.transform);
			parts["HistoryUI_Parent"] = history;
			Texts(parts, history.transform, "h_NoLabel", "h_HandIDLabel", "h_BallPosLabel", "h_PlayLabel", "h_WonLabel");
			GameObject rules = SceneKit.Make("RulesUI", windows.transform);
			parts["ResultUI_Parent"] = rules;
			Texts(parts, rules.transform, "RulesPayoutTxt");
			WireNested(logic, parts, "historyRulesUI", "inGameTextUI", "inGameButtonUI", "historyInfo", "chipButtonUI");

			GameObject alert = SceneKit.Make("AlertBox", canvas);
			parts["AlertManagerUI_ParentGo"] = alert;
			Texts(parts, alert.transform, "alertTitleTxt", "alertInfoTxt");
			WireNested(SceneKit.Make<AlertManager>("AlertManager"), parts, "alertManagerUI");

			GameObject results = SceneKit.Make("Results", canvas);
			results.AddComponent<AudioSource>();
			parts["ResultShowparentGo"] = region;
			parts["winResultUITxt"] = new[] { SceneKit.NewText("winResult1", canvas), SceneKit.NewText("winResult2", canvas), SceneKit.NewText("winResult3", canvas) };
			parts["prevResultUITxt"] = new[] { SceneKit.NewText("prevResult1", canvas), SceneKit.NewText("prevResult2", canvas), SceneKit.NewText("prevResult3", canvas) };
			GameObject marker = Engine.NewPrefab("ResultMarker");
			marker.AddComponent<Image>();
			parts["resultsAnim"] = marker;
			parts["numParent"] = straight;
			TW_ShowResults showResults = results.AddComponent<TW_ShowResults>();
			parts["TwResults"] = results;
			RouletteScenes.Wire(showResults, parts);
			WireNested(showResults, parts, "showResultsUI");
			Camera close = SceneKit.Make<Camera>("CloseCam");
			RouletteScenes.Set(close.gameObject.AddComponent<TW_CloseCam>(), "twCloseCamSpeed", 1f);
			ThreeWheels(parts);
			RouletteScenes.Wire(logic, parts);
		}

		/// <summary>The wheel, its reels and the ball spinner, all about the panel's centre.</summary>
		private static void ThreeWheels(Dictionary<string, object> parts)
		{
			Transform panel = SceneKit.Make("WheelPanel").transform;
			GameObject wheel = Ring(panel, "BaseWheel", 0f, null);
			TW_BaseRotation baseRotation = wheel.AddComponent<TW_BaseRotation>();
			baseRotation.innerWheel = wheel.transform;
			for (int n = 0; n <= 36; n++)
			{
				GameObject pocket = wheel.transform.GetChild(n).gameObject;
				BoxCollider catcher = pocket.AddComponent<BoxCollider>();
				catcher.isTrigger = true;
				catcher.center = new Vector3(0f, 0.14f - Depth / 2, 0f);
				catcher.size = new Vector3(0.8f, Depth, 0.8f);
				SceneKit.Make("BallRest", pocket.transform).transform.localPosition = new Vector3(0f, 0.1f, 0f);
				pocket.AddComponent<TW_CollisionForce>();
			}
			GameObject reel2 = Ring(panel, "Reel2", -3f, "Reel2");
			reel2.AddComponent<TW_WheelRotationReel2>().innerWheel = reel2.transform;
			GameObject reel3 = Ring(panel, "Reel3", -10f, "Reel3");
			reel3.AddComponent<TW_WheelRotation>().innerWheel = reel3.transform;

			GameObject spinner = SceneKit.Make("BallSpinner", panel);
			GameObject ball = SceneKit.Make("Ball", spinner.transform);
			ball.tag = Constraints.PlayerBallTag;
			ball.AddComponent<SphereCollider>().radius = 0.2f;
			Rigidbody body = ball.AddComponent<Rigidbody>();
			body.useGravity = false;
			ball.transform.localPosition = Quaternion.Euler(0f, 180f / WheelOrder.Length, 0f) * new Vector3(0f, 0.5f, Radius);
			GameObject[] highlights = new GameObject[37];
			for (int n = 0; n <= 36; n++)
			{
				highlights[n] = SceneKit.Make("Highlight" + n, panel);
			}
			parts["centerOfBallGo"] = spinner.transform;
			parts["ballRB"] = body;
			parts["_ball"] = ball.transform;
			parts["childshowHilightWheel"] = highlights;
			parts["TwBWRotation"] = wheel;
			RouletteScenes.Wire(spinner.AddComponent<TW_BallSpinManager>(), parts);
		}

		/// <summary>
		/// A wheel of items "0".."36" (child index = number) placed in wheel order a 37th of a turn apart, each at its yaw;
		/// reel items carry a small collider with the reel's tag, and the reel a kinematic body so they meet the pockets.
		/// </summary>
		private static GameObject Ring(Transform panel, string name, float height, string tag)
		{
			GameObject ring = SceneKit.Make(name, panel);
			for (int n = 0; n <= 36; n++)
			{
				GameObject item = SceneKit.Make(n.ToString(), ring.transform);
				item.transform.localPosition = Quaternion.Euler(0f, Array.IndexOf(WheelOrder, n) * 360f / WheelOrder.Length, 0f) * new Vector3(0f, height, Radius);
				if (tag != null)
				{
					item.tag = tag;
					item.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
				}
			}
			if (tag != null)
			{
				ring.AddComponent<Rigidbody>().isKinematic = true;
			}
			return ring;
		}

		private static void RouletteSpot(Transform parent, string position, TW_AllBetsButton.BetType betType, int maxBet, string picture)
		{
			GameObject go = SceneKit.Make(position, parent);
			go.AddComponent<Image>().sprite = RouletteScenes.Blank(picture);
			go.AddComponent<Button>();
			TW_AllBetsButton spot = go.AddComponent<TW_AllBetsButton>();
			spot.betType = betType;
			spot.maxBetLimit = maxBet;
			go.AddComponent<RightClick>().rightClick.AddPersistentListener(spot, "RemoveBet");
		}

		/// <summary>Outside spots of one bet type at positions 1, 2, ... under a group object.</summary>
		private static void RouletteSpots(Transform region, string group, TW_AllBetsButton.BetType betType, params string[] pictures)
		{
			Transform parent = SceneKit.Make(group, region).transform;
			for (int i = 0; i < pictures.Length; i++)
			{
				RouletteSpot(parent, (i + 1).ToString(), betType, 250, pictures[i]);
			}
		}

		private static void Texts(Dictionary<string, object> parts, Transform parent, params string[] names)
		{
			foreach (string name in names)
			{
				parts[name] = SceneKit.NewText(name, parent);
			}
		}

		/// <summary>Sets the fields of a script's serialized inner objects (its UI groups) from the parts, as the inspector would.</summary>
		private static void WireNested(Component script, Dictionary<string, object> parts, params string[] fields)
		{
			foreach (string name in fields)
			{
				FieldInfo field = script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				RouletteScenes.Wire(field.GetValue(script), parts);
			}
		}
	}
}
