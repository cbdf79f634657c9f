// The host's wheel-game scenes (RashiWheel, LuckyCricket, LuckyCricketTimer, CardRoulette, CardRouletteTimer, SingleChance, SingleChanceTimer): a table of numbered spots and a wheel that turns until the result number reaches the stop marker.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class WheelScenes
	{
		/// <summary>How many numbers each family's table and wheel carry (their history strips hold 12 results).</summary>
		private const int Twelve = 12, Ten = 10, History = 12;
		/// <summary>The wheel's radius, and the seconds it turns at speed before it looks for the result.</summary>
		private const float Radius = 2f, StopDuration = 1f;

		public static void RashiWheel()
		{
			Roulette r = Table<RWLogic, RWBetRegion, RWResults, RWWinScreen, RWHistoryResult, RWAndroidAppLink>(Twelve);
			Spin<RWSpin>(r, Twelve);
			r.Wire();
		}

		public static void LuckyCricket()
		{
			Roulette r = Table<LCLogic, LCBetRegion, LCResults, LCWinScreen, LCHistoryResult, LCAndroidAppLink>(Twelve);
			Spin<LCSpin>(r, Twelve);
			Cricket<LCTeamSelector>(r, Twelve);
			r.Wire();
		}

		public static void LuckyCricketTimer()
		{
			Roulette r = Table<LCTimerLogic, LCBetRegion, LCResults, LCWinScreen, LCHistoryResult, LCAndroidAppLink>(Twelve);
			Spin<LCSpin>(r, Twelve);
			Cricket<LCTeamSelectorTimer>(r, Twelve);
			r.Wire();
		}

		public static void CardRoulette()
		{
			Roulette r = Table<JQKLogic, JQKBetRegion, JQKResults, JQKWinScreen, JQKHistoryResult, JQKAndroidAppLink>(Twelve);
			Spin<JQKSpin>(r, Twelve);
			r.Wire();
		}

		public static void CardRouletteTimer()
		{
			Roulette r = Table<JQKTimerLogic, JQKBetRegion, JQKResults, JQKWinScreen, JQKHistoryResult, JQKAndroidAppLink>(Twelve);
			Spin<JQKSpin>(r, Twelve);
			r.Wire();
		}

		public static void SingleChance()
		{
			Roulette r = Table<SingleChanceLogic, SingleChanceBetRegion, SingleChanceResults, SingleChanceWinScreen, SCHistoryResult, AndroidAppLink>(Ten);
			Spin<SingleChanceSpin>(r, Ten);
			Ball(r);
			r.Wire();
		}

		public static void SingleChanceTimer()
		{
			Roulette r = Table<SingleChanceTimerLogic, SingleChanceBetRegion, SingleChanceResults, SingleChanceWinScreen, SCHistoryResult, AndroidAppLink>(Ten);
			Spin<SingleChanceSpin>(r, Ten);
			Ball(r);
			r.Wire();
		}

		/// <summary>
		/// Everything but the wheel: the main camera, the logic on "GameLogic" (tagged GameController) with its
		/// results and audio, the bet spots "0".."n-1" (each with its number picture and the "BetPos" that holds the
		/// placed chip), the chips (one per AddChip method, in order) and buttons under a "Disable"-tagged panel,
		/// the labels, history and rules windows, alert box, win screens, past-results strip, the bet spots'
		/// GlobalToolTip with its Resources "tooltip", the app link and the atlas of the numbers' pictures.
		/// </summary>
		private static Roulette Table<TLogic, TSpot, TResults, TWin, THistory, TTip>(int numbers)
			where TLogic : MonoBehaviour where TSpot : MonoBehaviour where TResults : MonoBehaviour where TWin : MonoBehaviour where THistory : MonoBehaviour where TTip : MonoBehaviour
		{
			Roulette r = new Roulette();
			Transform canvas = r.Canvas = SceneKit.Canvas();
			r.Parts["m_Canvas"] = r.Parts["parentCanvas"] = canvas.gameObject;
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";

			r.Logic = SceneKit.Make("GameLogic");
			r.Logic.tag = "GameController";
			r.Parts["gameLogic"] = r.Parts["logicHolder"] = r.Logic;
			r.Scripts.Add(r.Logic.AddComponent<TLogic>());
			r.Logic.AddComponent<AudioSource>();
			r.Parts["results"] = r.Logic;
			r.Scripts.Add(r.Logic.AddComponent<TResults>());
			foreach (string clip in new[] { "clickSound", "spinSound", "trySound", "winSound" })
			{
				r.Parts[clip] = AudioClip.Create(clip, 0, 1, 44100, false);
			}
			r.Parts["maxTotalBetLimit"] = 10000.0;

			// The table before the wheel, so that a number names its bet spot before the wheel's number of that name.
			Transform region = SceneKit.Make("BetRegion", canvas).transform;
			TSpot[] spots = new TSpot[numbers];
			List<Sprite> pictures = new List<Sprite>();
			for (int n = 0; n < numbers; n++)
			{
				spots[n] = Spot<TSpot>(region, n);
				pictures.Add(spots[n].GetComponent<Image>().sprite);
			}
			r.Parts["betRegions"] = spots;
			r.Parts["numberColors"] = Enumerable.Repeat(Color.white, numbers).ToArray();
			GameObject chip = Engine.NewPrefab("pfChipPlaced");
			chip.AddComponent<Image>();
			SceneKit.NewText("chipAmount", chip.transform);
			r.Parts["chipPlacedPrefab"] = chip;
			if (Resources.Load("tooltip") == null)
			{
				GameObject tip = Engine.NewPrefab("tooltip");
				SceneKit.NewText("tooltipText", tip.transform);
				Engine.RegisterResource("tooltip", tip);
			}
			SceneKit.Make<GlobalToolTip>("GlobalToolTip", canvas);

			GameObject controls = SceneKit.Make("Controls", canvas);
			controls.tag = "Disable";
			Transform panel = controls.transform;
			List<Button> chips = new List<Button>();
			List<Sprite> chipSprites = new List<Sprite>();
			foreach (MethodInfo add in typeof(TLogic).GetMethods().Where(m => m.Name.StartsWith("AddChip") && m.GetParameters().Length == 0).OrderBy(m => m.MetadataToken))
			{
				string value = add.Name.Substring("AddChip".Length);
				chips.Add(RouletteScenes.Press(panel, "Chip" + value, r.Scripts[0], add.Name));
				chipSprites.Add(RouletteScenes.Blank("Chip" + value));
			}
			r.Parts["betChips"] = chips.ToArray();
			r.Parts["chips"] = chipSprites.ToArray();
			r.Parts["bonusSprites"] = new[] { RouletteScenes.Blank("N"), RouletteScenes.Blank("2X"), RouletteScenes.Blank("3X") };
			RouletteScenes.Buttons(r, panel, "clearButton", "Clear", "ClearAllBet", "rebetButton", "Rebet", "Rebet", "doubleButton", "Double", "DoubleBet",
				"RefreshButton", "Refresh", "RefreshChips", "Historybutton", "History", "ShowHistory", "Rulesbutton", "Rules", "ShowRules",
				"leaveTable", "Leave", "LevelSelect");
			// A plain table spins on request, and again by itself as many times as its auto-spin count says.
			if (typeof(TLogic).GetField("spinButton", BindingFlags.Instance | BindingFlags.NonPublic) != null)
			{
				RouletteScenes.Buttons(r, panel, "spinButton", "Spin", "SendBetInfo", "stopAutoSpinButton", "StopAutoSpin", "StopAutoSpin",
					"autoIncreaseButton", "AutoPlus", "IncreaseAutoSpin", "autoDecreaseButton", "AutoMinus", "DecreaseAutoSpin");
				RouletteScenes.Labels(r, panel, "txtAutoSpinAmount");
				((GameObject)r.Parts["txtAutoSpinAmount"]).GetComponent<Text>().text = "1";
			}
			SceneKit.NewButton("Odd", panel, null).onClick.AddPersistentListener(r.Scripts[0], "OddEvenBet", true);
			SceneKit.NewButton("Even", panel, null).onClick.AddPersistentListener(r.Scripts[0], "OddEvenBet", false);
			r.Parts["androidIcon"] = SceneKit.Make<Image>("androidIcon", canvas).gameObject;

			RouletteScenes.Labels(r, canvas, "winLabel", "previousResultsLabel", "balanceLabel", "playerIDLabel", "HandIdLabel", "LblMessage",
				"totalBetLabel", "lastWin", "txtBonus", "m_timerLabel", "multiplierText");
			foreach (string image in new[] { "highlightBG", "imageBonus", "m_clockTimer" })
			{
				r.Parts[image] = SceneKit.Make<Image>(image, canvas).gameObject;
			}
			GameObject wheelPanel = SceneKit.Make("wheelPanel", canvas);
			wheelPanel.AddComponent<RectTransform>();
			r.Parts["wheelPanel"] = wheelPanel;
			r.Parts["effect"] = SceneKit.Make<RectTransform>("effect", canvas).gameObject;
			GameObject lights = SceneKit.Make("LightAnimation", canvas);
			for (int i = 0; i < 4; i++)
			{
				SceneKit.Make<Image>("light" + i, lights.transform);
			}
			r.Parts["LightAnimation"] = lights;

			GameObject history = SceneKit.Make("HistoryWindow", canvas);
			r.Parts["HistoryWindow"] = history;
			RouletteScenes.Labels(r, history.transform, "LblWinningHand", "m_lPlayLabel", "m_lWonLabel", "m_lNoLabel", "LbHandId");
			RouletteScenes.Press(history.transform, "CloseHistory", r.Scripts[0], "HideHistory");
			GameObject rules = SceneKit.Make("RulesWindow", canvas);
			r.Parts["RulesWindow"] = rules;
			r.Parts["payoutLabels"] = new[] { SceneKit.NewText("payout", rules.transform) };
			RouletteScenes.Press(rules.transform, "CloseRules", r.Scripts[0], "HideRules");
			GameObject alert = SceneKit.Make("alertBox", canvas);
			SceneKit.NewText("AlertMsg", alert.transform);
			r.Parts["alertBox"] = alert;
			GameObject appTip = SceneKit.Make("appTooltip", canvas);
			SceneKit.NewText("appMessage", appTip.transform, "Download the app");
			r.Parts["m_tooltip"] = appTip;
			r.Scripts.Add(((GameObject)r.Parts["androidIcon"]).AddComponent<TTip>());

			r.Parts["winScreen"] = WinScreen<TWin>(canvas, "winScreen");
			r.Parts["bonuWinScreen"] = r.Parts["bonusWinScreen"] = r.Parts["bonusScreen"] = WinScreen<TWin>(canvas, "bonusWinScreen");
			Transform strip = SceneKit.Make("PastResults", canvas).transform;
			r.Parts["historyHolderParent"] = strip.gameObject;
			THistory[] past = new THistory[History];
			for (int i = 0; i < History; i++)
			{
				GameObject cell = SceneKit.Make("past" + i, strip);
				Dictionary<string, object> parts = new Dictionary<string, object>
				{
					["background"] = cell.AddComponent<Image>().gameObject,
					["textResult"] = SceneKit.NewText("pastResult" + i, cell.transform).gameObject,
					["textBonusResult"] = SceneKit.NewText("pastBonus" + i, cell.transform).gameObject,
					["bonusTextBg"] = SceneKit.Make<Image>("pastBonusBg" + i, cell.transform).gameObject
				};
				past[i] = cell.AddComponent<THistory>();
				RouletteScenes.Wire(past[i], parts);
			}
			r.Parts["m_prevResults"] = past;
			GameObject marker = Engine.NewPrefab("ResultMarker");
			marker.AddComponent<Image>();
			r.Parts["resultsAnim"] = marker;

			GameObject atlas = SceneKit.Make("otherScript");
			r.Parts["otherScript"] = atlas;
			r.Parts["Textures"] = pictures.ToArray();
			r.Scripts.Add(atlas.AddComponent<BingoAtlas>());
			return r;
		}

		/// <summary>A bet spot: its name is its number; child 0 its picture, child 1 "BetPos" where the placed chip goes. A click places a chip, a right click takes one back.</summary>
		private static TSpot Spot<TSpot>(Transform parent, int number) where TSpot : MonoBehaviour
		{
			GameObject go = SceneKit.Make(number.ToString(), parent);
			go.AddComponent<Image>().sprite = RouletteScenes.Blank("Bet" + number);
			SceneKit.Make<Image>("picture", go.transform);
			SceneKit.Make("BetPos", go.transform);
			TSpot spot = go.AddComponent<TSpot>();
			RouletteScenes.Set(spot, "betType", 1);
			RouletteScenes.Set(spot, "minBetLimit", 1);
			RouletteScenes.Set(spot, "maxBetLimit", 5000);
			go.AddComponent<Button>().onClick.AddPersistentListener(spot, "OnClick");
			return spot;
		}

		/// <summary>A win screen with its animator and its own labels.</summary>
		private static GameObject WinScreen<TWin>(Transform canvas, string name) where TWin : MonoBehaviour
		{
			GameObject screen = SceneKit.Make(name, canvas);
			screen.AddComponent<Animator>();
			Dictionary<string, object> parts = new Dictionary<string, object>();
			foreach (string label in new[] { "m_winAmountLabel", "m_bonusLabel", "m_gameWinAmountLabel", "m_bonusWinLabel" })
			{
				parts[label] = SceneKit.NewText(name + label.Substring(1), screen.transform).gameObject;
			}
			RouletteScenes.Wire(screen.AddComponent<TWin>(), parts);
			return screen;
		}

		/// <summary>
		/// The wheel "baseWheel" in the wheel panel: its numbers "0".."n-1" on a ring in the screen plane, clockwise,
		/// turning about its centre BasePosition; StopPosition is the fixed marker above the centre.
		/// </summary>
		private static void Spin<TSpin>(Roulette r, int numbers) where TSpin : MonoBehaviour
		{
			Transform panel = ((GameObject)r.Parts["wheelPanel"]).transform;
			GameObject wheel = SceneKit.Make("baseWheel", panel);
			Transform[] children = new Transform[numbers];
			for (int n = 0; n < numbers; n++)
			{
				double angle = 2 * Math.PI * n / numbers;
				children[n] = SceneKit.Make(n.ToString(), wheel.transform).transform;
				children[n].localPosition = new Vector3(Radius * (float)Math.Sin(angle), Radius * (float)Math.Cos(angle), 0f);
			}
			r.Parts["childObjects"] = children;
			r.Parts["NumberPositions"] = wheel;
			r.Parts["BasePosition"] = SceneKit.Make("BasePosition", panel);
			GameObject stop = SceneKit.Make("StopPosition", panel);
			stop.transform.localPosition = new Vector3(0f, Radius, 0f);
			r.Parts["StopPosition"] = stop;
			r.Parts["m_stopDuration"] = StopDuration;
			TSpin spin = wheel.AddComponent<TSpin>();
			r.Parts["baseWheel"] = wheel;
			r.Scripts.Add(spin);
		}

		/// <summary>SingleChance's rolling ball (its picture shows the bonus) and the blinking cursor and clock ring.</summary>
		private static void Ball(Roulette r)
		{
			GameObject ball = SceneKit.Make<Image>("ballRolling", r.Canvas).gameObject;
			ball.AddComponent<Animator>();
			r.Parts["ballRollingAnimation"] = ball;
			r.Parts["bonusImgs"] = new[] { RouletteScenes.Blank("ball2X"), RouletteScenes.Blank("ball3X") };
			r.Parts["normalImgs"] = new[] { RouletteScenes.Blank("ball"), RouletteScenes.Blank("ballAlt") };
			foreach (string blinker in new[] { "cursor", "timerBg" })
			{
				GameObject go = SceneKit.Make<Image>(blinker, r.Canvas).gameObject;
				go.AddComponent<BlinkEffect>();
				r.Parts[blinker] = go;
			}
		}

		/// <summary>
		/// LuckyCricket's multipliers (each a picture with its value's text) and the team selector: two teams, each
		/// with a player per number (the atlas takes their pictures, named as the spots' pictures), a team button,
		/// wheel and flag picture; "TeamSwitch" switches.
		/// </summary>
		private static void Cricket<TSelector>(Roulette r, int numbers) where TSelector : MonoBehaviour
		{
			Transform canvas = r.Canvas;
			Transform multipliers = SceneKit.Make("Multipliers", canvas).transform;
			Transform[] slots = new Transform[5];
			for (int i = 0; i < slots.Length; i++)
			{
				slots[i] = SceneKit.Make<Image>("multiplier" + i, multipliers).transform;
				SceneKit.NewText("multiplierValue" + i, slots[i]);
			}
			r.Parts["m_Multipliers"] = slots;
			r.Parts["m_UsedMultipliers"] = new List<int> { 1, 2, 3, 4, 5 };
			r.Parts["m_SelectionSprite"] = new[] { RouletteScenes.Blank("multiplier"), RouletteScenes.Blank("multiplierSelected") };

			GameObject selectorObject = SceneKit.Make("TeamSelector", canvas);
			TSelector selector = selectorObject.AddComponent<TSelector>();
			r.Parts["TeamSelector"] = selectorObject;
			Image[] players = new Image[numbers];
			for (int n = 0; n < numbers; n++)
			{
				players[n] = ((MonoBehaviour[])r.Parts["betRegions"])[n].transform.GetChild(0).GetComponent<Image>();
			}
			Image teamButton = SceneKit.NewButton("TeamSwitch", canvas, null).GetComponent<Image>();
			teamButton.GetComponent<Button>().onClick.AddPersistentListener(selector, "TeamSwitch");
			LCBlinkEffect blinker = teamButton.gameObject.AddComponent<LCBlinkEffect>();
			TeamDataHolders holder = new TeamDataHolders
			{
				otherScript = ((GameObject)r.Parts["otherScript"]).GetComponent<BingoAtlas>(),
				playerImgs = players,
				BtnImgs = new[] { teamButton },
				BtnBlinkers = new[] { blinker },
				BottomImgs = new[] { SceneKit.Make<Image>("bottom", canvas) },
				wheelImg = SceneKit.Make<Image>("wheelPicture", ((GameObject)r.Parts["wheelPanel"]).transform),
				flagImg = SceneKit.Make<Image>("flag", canvas),
				historyHolderParent = (GameObject)r.Parts["historyHolderParent"]
			};
			r.Parts["DataHolder"] = holder;
			r.Parts["teamData"] = new List<TeamData> { Team("India", numbers), Team("Australia", numbers) };
			r.Scripts.Add(selector);
		}

		/// <summary>A team's pictures (each named for what it shows) and its players' names.</summary>
		private static TeamData Team(string name, int numbers)
		{
			TeamData team = new TeamData();
			team.teamName = name;
			team.playerImgSprites = Enumerable.Range(0, numbers).Select(n => RouletteScenes.Blank("Bet" + n)).ToArray();
			team.playerNames = Enumerable.Range(0, numbers).Select(n => name + " " + (n + 1)).ToArray();
			team.BtnSprites = RouletteScenes.Blank(name + "Button");
			team.highLightSprite = RouletteScenes.Blank(name + "ButtonLit");
			team.BottomImgSprite = RouletteScenes.Blank(name + "Bottom");
			team.WheelSprite = RouletteScenes.Blank(name + "Wheel");
			team.flagSprite = RouletteScenes.Blank(name + "Flag");
			return team;
		}
	}
}
