// The host's double chance scenes (DoubleChance, DoubleChanceTimer): a board of the numbers 00-99 with digit and group spots, and the outer and inner wheel of digits.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class DoubleChanceScenes
	{
		private static readonly string[] ChipNames = { "2", "5", "10", "20", "50", "100", "500", "1k", "3k" };
		private static readonly string[] ChipValues = { "2", "5", "10", "20", "50", "100", "500", "1000", "3000" };
		/// <summary>The digit spots: (group, bet type, limit); a row spot bets the ten numbers of its tens digit, a column spot those of its units digit.</summary>
		private static readonly object[] DigitSpots = { "Andar", 2, 5000, "Bahar", 5, 5000, "Row", 3, 1000, "Column", 4, 1000 };

		public static void Plain()
		{
			Roulette r = Board<DCGameLogic>(false);
			r.Wire();
		}

		public static void Timer()
		{
			Roulette r = Board<DCTimerGameLogic>(true);
			r.Wire();
		}

		/// <summary>
		/// The result marks first (the logic finds them by name: "0".."9" outer, "Inner0".., "Straight00".."Straight99"),
		/// then the logic on "GameLogic" (tagged GameController), the board under "BetRegion": "Straight" spots 0..99
		/// (shown as 00..99, the logic's dccolliders) and the digit spots, the chips and buttons on a "Disable" panel,
		/// windows, messages, tooltip, results, the atlas and the two wheels. A timer table has the clock and no spin.
		/// </summary>
		private static Roulette Board<TLogic>(bool timer) where TLogic : DCGameManager
		{
			Roulette r = new Roulette();
			Transform canvas = r.Canvas = SceneKit.Canvas();
			r.Parts["parentCanvas"] = canvas.gameObject;
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";
			Marks(canvas, "OuterResult", "", 10, "0");
			Marks(canvas, "InnerResult", "Inner", 10, "0");
			Marks(canvas, "StraightResult", "Straight", 100, "00");

			r.Logic = SceneKit.Make("GameLogic");
			r.Parts["gameLogic"] = r.Logic;
			r.Logic.tag = "GameController";
			r.Scripts.Add(r.Logic.AddComponent<TLogic>());
			r.Logic.AddComponent<AudioSource>();
			r.Parts["clipSound"] = AudioClip.Create("chip", 0, 1, 44100, false);
			r.Parts["SpinSounds"] = AudioClip.Create("spin", 0, 1, 44100, false);

			GameObject region = SceneKit.Make("BetRegion", canvas);
			region.tag = "BetRegion";
			r.Region = region.transform;
			r.Straight = SceneKit.Make("Straight", r.Region).transform;
			RectTransform[] straights = new RectTransform[100];
			for (int n = 0; n < 100; n++)
			{
				straights[n] = Spot(r.Straight, n.ToString(), 1, n.ToString("00"), 1000);
			}
			r.Parts["dccolliders"] = straights;
			for (int i = 0; i < DigitSpots.Length; i += 3)
			{
				Transform group = SceneKit.Make((string)DigitSpots[i], r.Region).transform;
				for (int d = 0; d < 10; d++)
				{
					Spot(group, d.ToString(), (int)DigitSpots[i + 1], (string)DigitSpots[i] + d, (int)DigitSpots[i + 2]);
				}
			}
			GameObject chip = Engine.NewPrefab("pfChipPlaced");
			chip.AddComponent<Image>();
			SceneKit.NewText("chip", chip.transform);
			r.Parts["pfChipPlaced"] = r.Parts["chipPlacedPrefab"] = chip;

			GameObject controls = SceneKit.Make("Controls", canvas);
			controls.tag = "Disable";
			Transform panel = controls.transform;
			Button[] chips = new Button[ChipNames.Length];
			List<Sprite> chipSprites = new List<Sprite>();
			for (int i = 0; i < chips.Length; i++)
			{
				chips[i] = RouletteScenes.Press(panel, "Chip" + ChipNames[i], r.Scripts[0], "AddChip" + ChipNames[i]);
				chipSprites.Add(RouletteScenes.Blank(ChipValues[i]));
			}
			r.Parts["betChips"] = chips;
			r.Parts["SpriteChips"] = chipSprites;
			RouletteScenes.Buttons(r, panel, "clearButton", "Clear", "ClearAllBet", "rebetButton", "Rebet", "Rebet", "doubleButton", "Double", "DoubleBet",
				"RefreshButton", "Refresh", "RefreshChips", "ButtonHistory", "History", "ShowHistory", "ButtonRules", "Rules", "ShowRules",
				"leaveTable", "Leave", "LevelSelect");
			if (timer)
			{
				RouletteScenes.Buttons(r, panel, "androidIcon", "androidIcon", "downloadApp");
				SceneKit.Make<Image>("pink_circle", canvas);
			}
			else
			{
				r.Parts["androidIcon"] = SceneKit.Make<Image>("androidIcon", panel).gameObject;
				RouletteScenes.Buttons(r, panel, "spinButton", "Spin", "SendBetDetails");
			}

			GameObject history = SceneKit.Make("HistoryWindow", canvas);
			RouletteScenes.Labels(r, history.transform, "m_lBallPosLabel", "m_lPlayLabel", "m_lWonLabel", "m_lNoLabel", "m_lHandIDLabel");
			RouletteScenes.Press(history.transform, "CloseHistory", r.Scripts[0], "HideHistory");
			GameObject rules = SceneKit.Make("RulesWindow", canvas);
			r.Parts["m_gRulesWindow"] = rules;
			SceneKit.NewText("rulesText", rules.transform, "Rules");
			RouletteScenes.Press(rules.transform, "CloseRules", r.Scripts[0], "HideRules");
			GameObject alert = SceneKit.Make("AlertBox", canvas);
			RouletteScenes.Labels(r, alert.transform, "alert");
			SceneKit.NewText("AlertMsg", alert.transform);
			GameObject win = SceneKit.Make("WinScreen", canvas);
			r.Parts["WinScreen"] = win;
			RouletteScenes.Labels(r, win.transform, "LblWinScreen");
			GameObject tooltip = SceneKit.Make("tooltip", canvas);
			SceneKit.NewText("tooltipText", tooltip.transform);
			r.Parts["tooltip"] = tooltip;
			GameObject appTip = SceneKit.Make("appTooltip", canvas);
			r.Parts["m_tooltip"] = appTip;
			SceneKit.NewText("appMessage", appTip.transform, "Download the app");
			r.Scripts.Add(((GameObject)r.Parts["androidIcon"]).AddComponent<DCAndroidAppLink>());

			GameObject results = SceneKit.Make("Results", canvas);
			results.AddComponent<AudioSource>();
			r.Scripts.Add(results.AddComponent<DCShowResults>());
			r.Parts["numParent"] = r.Straight.gameObject;
			GameObject marker = Engine.NewPrefab("ResultMarker");
			marker.AddComponent<Image>();
			r.Parts["resultsAnim"] = marker;

			GameObject atlas = SceneKit.Make("otherScript");
			r.Parts["otherScript"] = atlas;
			List<Sprite> textures = new List<Sprite>(chipSprites);
			textures.Add(RouletteScenes.Blank("Btnbgspin"));
			textures.Add(RouletteScenes.Blank("BtnHighlight"));
			r.Parts["Textures"] = textures.ToArray();
			r.Scripts.Add(atlas.AddComponent<BingoAtlas>());

			GameObject wheels = SceneKit.Make("WheelPanel");
			r.Parts["wheelPanel"] = wheels;
			r.Parts["BasePosition"] = SceneKit.Make("WheelCentre", wheels.transform);
			GameObject stop = SceneKit.Make("StopPosition", wheels.transform);
			stop.transform.localPosition = new Vector3(0f, 3f, 0f);
			r.Parts["StopPosition"] = stop;
			r.Parts["baseWheel"] = Wheel<DCTimerWheelSpin>(r, wheels.transform, "OuterWheel", 2f);
			r.Parts["baseInnerWheel"] = Wheel<DCTimerInnerWheelSpin>(r, wheels.transform, "InnerWheel", 1f);
			return r;
		}

		/// <summary>Result marks with a picture, named prefix + number and tagged as the logic finds them.</summary>
		private static void Marks(Transform canvas, string tag, string prefix, int count, string format)
		{
			Transform parent = SceneKit.Make(tag + "s", canvas).transform;
			for (int n = 0; n < count; n++)
			{
				GameObject mark = SceneKit.Make(prefix + n.ToString(format), parent);
				mark.AddComponent<Image>();
				mark.tag = tag;
			}
		}

		/// <summary>
		/// A bet spot: its name is the bet position, its picture what the board shows there; its collider carries the chip
		/// and its label. A click places a chip, a right click takes the bet back, the pointer over it shows the stake.
		/// </summary>
		private static RectTransform Spot(Transform parent, string position, int betType, string picture, int maxBet)
		{
			GameObject go = SceneKit.Make(position, parent);
			RectTransform rect = go.AddComponent<RectTransform>();
			go.AddComponent<Image>().sprite = RouletteScenes.Blank(picture);
			go.AddComponent<BoxCollider>();
			SceneKit.NewText("label", go.transform);
			DCAllBets spot = go.AddComponent<DCAllBets>();
			RouletteScenes.Set(spot, "betType", betType);
			RouletteScenes.Set(spot, "minBetLimit", 2);
			RouletteScenes.Set(spot, "maxBetLimit", maxBet);
			go.AddComponent<Button>().onClick.AddPersistentListener(spot, "OnClick");
			return rect;
		}

		/// <summary>A wheel of the digits "0".."9" on a ring round the centre, turning in the plane of the board, with its spin sound.</summary>
		private static TSpin Wheel<TSpin>(Roulette r, Transform panel, string name, float radius) where TSpin : MonoBehaviour
		{
			GameObject wheel = SceneKit.Make(name, panel);
			wheel.AddComponent<AudioSource>();
			Transform[] digits = new Transform[10];
			for (int d = 0; d < 10; d++)
			{
				double angle = d * Math.PI / 5;
				digits[d] = SceneKit.Make(d.ToString(), wheel.transform).transform;
				digits[d].localPosition = new Vector3(radius * (float)Math.Sin(angle), radius * (float)Math.Cos(angle), 0f);
			}
			TSpin spin = wheel.AddComponent<TSpin>();
			RouletteScenes.Set(spin, "childObjects", digits);
			RouletteScenes.Set(spin, "NumberPositions", wheel.transform);
			r.Scripts.Add(spin);
			return spin;
		}
	}
}
