// The host's bingo family scenes: Bingo (six tickets of cells "1".."26", the five number reels and the bonus reel, the double-up card and the jackpot stars) and RashiBday (chips on the rashis, the birthday numbers and a tabbed combo board; two result reels that fall onto their stops).
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class BingoScenes
	{
		private static readonly string[] Tables = { "One", "Two", "Three", "Four", "Five", "Six" };
		private static readonly string[] Sprites = { "jack-pot", "Btn_Yellow", "Btn_Pink", "Btn_Green", "Star_Enable", "Red_Star", "devup" };
		private const string Ranks = "A23456789TJQK", Suits = "CDHS";

		/// <summary>
		/// The logic on "BingoGameLogic" (tagged GameController) with its sounds; the tickets "Ticket1".."Ticket6" (tagged
		/// Ticket, a click stakes, a right click takes one off) with their cells, stake and win labels, amount fields and
		/// clear buttons; the stars tagged "0".."9"; the buttons under a "Disable"-tagged panel; the rules, history and alert
		/// windows; the double-up card; and "otherScript" with the reels, the card and bingo atlases.
		/// </summary>
		public static void Bingo()
		{
			Roulette r = new Roulette();
			Transform canvas = r.Canvas = SceneKit.Canvas();
			r.Parts["parentCanvas"] = canvas.gameObject;
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";
			r.Logic = SceneKit.Make("BingoGameLogic");
			r.Logic.tag = "GameController";
			r.Parts["gameLogic"] = r.Logic;
			r.Scripts.Add(r.Logic.AddComponent<BingoGameLogic>());
			r.Logic.AddComponent<AudioSource>();
			foreach (string clip in new[] { "bingBell", "clipSound", "trySound", "winSound", "takeSound" })
			{
				r.Parts[clip] = AudioClip.Create(clip, 0, 1, 44100, false);
			}

			Transform tickets = SceneKit.Make("Tickets", canvas).transform;
			for (int n = 1; n <= Tables.Length; n++)
			{
				Ticket(r, tickets, n);
			}
			Transform stars = SceneKit.Make("Stars", canvas).transform;
			for (int i = 0; i < 10; i++)
			{
				SceneKit.Make<Image>("Star" + i, stars).tag = i.ToString();
			}

			GameObject controls = SceneKit.Make("Controls", canvas);
			controls.tag = "Disable";
			Transform panel = controls.transform;
			RouletteScenes.Buttons(r, panel, "startButton", "Start", "SendSpinDetails", "clearButton", "Clear", "ClearAllBets", "takeButton", "Take", "TakeMoney",
				"bigButton", "Big", "BigMoney", "smallButton", "Small", "SmallMoney", "jackpotButton", "Jackpot", "TakeJackpot", "RefreshButton", "Refresh", "RefreshChips",
				"ButtonHistory", "History", "ShowHistory", "ButtonRules", "Rules", "ShowRules", "leaveTable", "Leave", "LevelSelect", "androidIcon", "androidIcon", "downloadApp");
			r.Parts["m_tStartButton"] = r.Parts["startButton"];
			r.Parts["m_tClearButton"] = r.Parts["clearButton"];
			r.Parts["m_tTakeButton"] = r.Parts["takeButton"];
			r.Parts["m_tBigButton"] = r.Parts["bigButton"];
			r.Parts["m_tSmallButton"] = r.Parts["smallButton"];
			RouletteScenes.Labels(r, canvas, "balanceLabel", "paidAmt", "winLabel", "DoubleLable", "playerName", "handidtext", "totalBetLabel");
			Image card = SceneKit.Make<Image>("Card", canvas);
			card.sprite = RouletteScenes.Blank("--");
			r.Parts["Card"] = r.Parts["m_tCard"] = card.gameObject;

			GameObject rules = SceneKit.Make("BingoRules", canvas);
			RouletteScenes.Press(rules.transform, "CloseRules", r.Scripts[0], "HideRules");
			GameObject history = SceneKit.Make("HistoryWindow", canvas);
			RouletteScenes.Labels(r, history.transform, "hist_NoLabel", "hist_HandIDLabel", "hist_ResultLabel", "hist_PlayPositionLabel", "hist_TotalBetLabel", "hist_WonLabel");
			RouletteScenes.Press(history.transform, "CloseHistory", r.Scripts[0], "HideHistory");
			GameObject alert = SceneKit.Make("AlertBox", canvas);
			SceneKit.NewText("AlertMsg", alert.transform);
			GameObject appTip = SceneKit.Make("appTooltip", canvas);
			r.Parts["m_tooltip"] = appTip;
			RouletteScenes.Labels(r, appTip.transform, "appMessage");
			r.Scripts.Add(((GameObject)r.Parts["androidIcon"]).AddComponent<BingoAndroidAppLink>());

			GameObject other = SceneKit.Make("otherScript", canvas);
			r.Parts["otherScript"] = other;
			r.Scripts.Add(other.AddComponent<ResultPlaneAnimation>());
			r.Parts["Slot"] = Enumerable.Range(1, 6).Select(n => Reel(canvas, n)).ToArray();
			SceneKit.NewText("bonus_HighlightTxt", canvas, "BONUS");
			RouletteScenes.Set(other.AddComponent<CardsAtlas>(), "cardSprites", new[] { "--" }.Concat(Ranks.SelectMany(rank => Suits.Select(suit => rank + "" + suit))).Select(RouletteScenes.Blank).ToArray());
			RouletteScenes.Set(other.AddComponent<BingoAtlas>(), "Textures", Sprites.Select(RouletteScenes.Blank).ToArray());
			SceneKit.Make<Jackpot>("Jackpot", canvas);
			SceneKit.Make<AnimateTexture>("ResultPlanes", canvas);
			r.Wire();
		}

		/// <summary>
		/// Ticket n: its button (table n; a right click is a click too, whose stake ClearOneBet has the logic skip), the cells "1".."26" whose number and mark show once drawn, the stake and win labels,
		/// the amount field ("input" + n, staked when the edit ends) and "Clear" + n, which refunds the ticket.
		/// </summary>
		private static void Ticket(Roulette r, Transform parent, int n)
		{
			string table = "table" + n;
			Button ticket = RouletteScenes.Press(parent, "Ticket" + n, r.Scripts[0], "BetOnTable" + Tables[n - 1]);
			ticket.gameObject.tag = "Ticket";
			RightClick right = ticket.gameObject.AddComponent<RightClick>();
			right.rightClick.AddPersistentListener(r.Scripts[0], "ClearOneBet", table);
			right.rightClick.AddPersistentListener(r.Scripts[0], "BetOnTable" + Tables[n - 1]);
			r.Parts[table] = ticket.gameObject;
			for (int cell = 1; cell <= 26; cell++)
			{
				Text number = SceneKit.NewText(cell.ToString(), ticket.transform, cell.ToString());
				number.enabled = false;
				SceneKit.Make<Image>("mark", number.transform).enabled = false;
			}
			RouletteScenes.Labels(r, ticket.transform, "betLable" + Tables[n - 1], "WinAmtLable" + n);
			InputField input = SceneKit.Make<InputField>("input" + n, ticket.transform);
			input.onEndEdit.AddPersistentListener(r.Scripts[0], "makeInputBetOne", table);
			r.Parts["input" + n] = input.gameObject;
			SceneKit.NewButton("Clear" + n, ticket.transform, null).onClick.AddPersistentListener(r.Scripts[0], "ClearBetField", table);
		}

		/// <summary>
		/// Reel n at its place in the row: its strip (tagged Finish, a kinematic Rigidbody2D) holds the incoming text, one that
		/// rolls by and the shown one; released, the strip falls onto the reel's stop collider below it. Reel 6 is the bonus reel.
		/// </summary>
		private static GameObject Reel(Transform parent, int n)
		{
			GameObject reel = SceneKit.Make("Reel" + n, parent);
			reel.transform.localPosition = new Vector3(3f * n, 0f, 0f);
			BoxCollider2D stop = reel.AddComponent<BoxCollider2D>();
			stop.offset = new Vector2(0f, -1.5f - 0.5f * n);
			SlotScript slot = reel.AddComponent<SlotScript>();
			slot.bonusSlotList = n == 6;
			GameObject strip = SceneKit.Make("Strip", reel.transform);
			strip.tag = "Finish";
			strip.AddComponent<RectTransform>();
			strip.AddComponent<Rigidbody2D>().isKinematic = true;
			strip.AddComponent<BoxCollider2D>();
			foreach (string text in new[] { "Next", "Rolling", "Shown" })
			{
				SceneKit.NewText("Reel" + n + text, strip.transform);
			}
			return reel;
		}
	}

	public static class RashiBdayScenes
	{
		private static readonly string[] ChipNames = { "2", "5", "10", "20", "50", "100", "500", "1k", "3k" };
		/// <summary>The twelve rashis, bet positions and pictures alike.</summary>
		private static readonly string[] Rashis = { "Mesh", "Vrishabh", "Mithun", "Kark", "Singh", "Kanya", "Tula", "Vrishchik", "Dhanu", "Makar", "Kumbh", "Meen" };
		/// <summary>How far a reel's strip falls before its stop meets the reel's window.</summary>
		private const float Fall = 20f;

		/// <summary>
		/// The logic on "GameLogic" (tagged GameController); under "BetRegion" the rashis "Rashi/Mesh".."Rashi/Meen" (type 2),
		/// the birthday numbers "Birthday/0".."99" (1), the combo board "Combo/0".."99" (0) with its tabs "Range100".."Range1200"
		/// and the random five "LuckyCombo"; chips, buttons, labels, windows and alert box; the last results and the two
		/// result reels.
		/// </summary>
		public static void RashiBday()
		{
			Roulette r = new Roulette();
			r.Canvas = SceneKit.Canvas();
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";
			r.Logic = SceneKit.Make("GameLogic");
			r.Logic.tag = "GameController";
			RBGameLogic logic = r.Logic.AddComponent<RBGameLogic>();
			r.Scripts.Add(logic);
			r.Logic.AddComponent<AudioSource>();
			r.Parts["_clipSound"] = AudioClip.Create("clipSound", 0, 1, 44100, false);
			GameObject atlas = SceneKit.Make("otherScript");
			r.Parts["_otherScript"] = atlas;
			r.Parts["Textures"] = Array.ConvertAll(Rashis, RouletteScenes.Blank);
			r.Scripts.Add(atlas.AddComponent<BingoAtlas>());

			GameObject region = SceneKit.Make("BetRegion", r.Canvas);
			r.Parts["_betRegion"] = region;
			Transform rashi = SceneKit.Make("Rashi", region.transform).transform;
			foreach (string name in Rashis)
			{
				Spot(rashi, name, RBBets.BetType.RASHI, 10000);
			}
			r.Parts["_birthdayBets"] = Spots(region.transform, "Birthday", RBBets.BetType.BIRTHDAY, 1000);
			RectTransform[] combo = Spots(region.transform, "Combo", RBBets.BetType.COMBO, 100);
			r.Parts["_comboBets"] = combo;
			Button lucky = SceneKit.NewButton("LuckyCombo", region.transform, null);
			RBBets random = lucky.gameObject.AddComponent<RBBets>();
			RouletteScenes.Set(random, "betType", (int)RBBets.BetType.COMBO);
			RouletteScenes.Set(random, "maxBetLimit", 100);
			lucky.onClick.AddPersistentListener(random, "makeBetRandom", 5);
			r.Parts["_selectedTab"] = SceneKit.Make("SelectedTab", region.transform);
			r.Parts["_numberBackground"] = SceneKit.Make<Image>("numberBackground", region.transform).gameObject;

			RBChangeBetPositions changer = SceneKit.Make<RBChangeBetPositions>("BetPositions");
			changer.otherScript = atlas;
			changer.lblContents = new Text[0];
			changer.numberbg = Array.ConvertAll(combo, cell => cell.gameObject);
			Transform[] tabs = new Transform[12];
			for (int month = 1; month <= tabs.Length; month++)
			{
				Button tab = SceneKit.NewButton("Range" + month * 100, region.transform, null);
				RBBetRange range = tab.gameObject.AddComponent<RBBetRange>();
				RouletteScenes.Set(range, "_range", month * 100);
				RouletteScenes.Set(range, "_betPositions", changer);
				tab.onClick.AddPersistentListener(range, "SetBetRange");
				tabs[month - 1] = tab.transform;
			}
			RouletteScenes.Set(changer, "_initialTabPosition", tabs[0]);
			RouletteScenes.Set(changer, "_tabPositions", tabs);

			GameObject chip = Engine.NewPrefab("ChipObj");
			chip.AddComponent<Image>();
			SceneKit.NewText("chipAmount", chip.transform);
			r.Parts["chipPlacedPrefab"] = chip;
			Transform panel = SceneKit.Make("Controls", r.Canvas).transform;
			Button[] chips = new Button[ChipNames.Length];
			for (int i = 0; i < chips.Length; i++)
			{
				chips[i] = RouletteScenes.Press(panel, "Chip" + ChipNames[i], logic, "AddChip" + ChipNames[i]);
			}
			r.Parts["betChips"] = chips;
			RouletteScenes.Press(panel, "Spin", logic, "sendBetsInfo");
			RouletteScenes.Buttons(r, panel, "_clearButton", "Clear", "ClearAllBet", "_rebetButton", "Rebet", "Rebet", "_refreshButton", "Refresh", "RefreshChips",
				"History", "History", "ShowHistory", "Rules", "Rules", "ShowRules", "Leave", "Leave", "LevelSelect");
			Labels(r, r.Canvas, "totalBetLabel", "totalBetLabel", "_balanceLabel", "balanceLabel", "_playerIdLabel", "playerIDLabel", "_winLabel", "winLabel",
				"_handIdLabel", "hid", "_resultLabel", "resultLabel");
			Windows(r, logic);
			AppLink(r);
			Reels(r);
			r.Wire();
		}

		/// <summary>A bet spot: its name is the bet position; a click places the chip, a right click (its own handler) takes the bet back.</summary>
		private static RBBets Spot(Transform parent, string position, RBBets.BetType betType, int maxBet)
		{
			RBBets spot = RouletteScenes.Spot<RBBets>(parent, position, (int)betType, position, maxBet, null);
			spot.gameObject.AddComponent<BoxCollider>();
			return spot;
		}

		/// <summary>Spots "0".."99" of one bet type under a group.</summary>
		private static RectTransform[] Spots(Transform region, string group, RBBets.BetType betType, int maxBet)
		{
			Transform parent = SceneKit.Make(group, region).transform;
			RectTransform[] spots = new RectTransform[100];
			for (int n = 0; n < spots.Length; n++)
			{
				RBBets spot = Spot(parent, n.ToString(), betType, maxBet);
				spots[n] = spot.gameObject.AddComponent<RectTransform>();
			}
			return spots;
		}

		/// <summary>TextMeshPro labels given as (field, name) pairs.</summary>
		private static void Labels(Roulette r, Transform parent, params string[] pairs)
		{
			for (int i = 0; i < pairs.Length; i += 2)
			{
				r.Parts[pairs[i]] = SceneKit.Make<TextMeshProUGUI>(pairs[i + 1], parent);
			}
		}

		/// <summary>The history window (RBHistoryWindow's columns and rashi pictures), the rules window, the alert box and the last results.</summary>
		private static void Windows(Roulette r, RBGameLogic logic)
		{
			GameObject history = SceneKit.Make("HistoryWindow", r.Canvas);
			r.Parts["_historyWindow"] = history;
			Dictionary<string, object> columns = new Dictionary<string, object>();
			columns["_rashiResult"] = SceneKit.Make("RashiResults", history.transform);
			GameObject picture = Engine.NewPrefab("HistoryRashi");
			picture.AddComponent<Image>();
			columns["_prefabResult"] = picture;
			foreach (string field in new[] { "_serialNoLabel", "_handIdLabel", "_birthdayResult", "_playLabel", "_wonLabel" })
			{
				columns[field] = SceneKit.NewText("history" + field, history.transform);
			}
			RouletteScenes.Wire(history.AddComponent<RBHistoryWindow>(), columns);
			RouletteScenes.Press(history.transform, "CloseHistory", logic, "HideHistory");
			GameObject rules = SceneKit.Make("RulesWindow", r.Canvas);
			r.Parts["_rulesWindow"] = rules;
			RouletteScenes.Press(rules.transform, "CloseRules", logic, "HideRules");

			GameObject alert = SceneKit.Make("AlertBox", r.Canvas);
			r.Parts["_alertBox"] = alert;
			r.Parts["_alertLabel"] = SceneKit.NewText("AlertMsg", alert.transform);

			GameObject last = SceneKit.Make("LastResults", r.Canvas);
			GameObject entry = Engine.NewPrefab("LastResult");
			entry.AddComponent<Image>();
			SceneKit.Make<TextMeshProUGUI>("lastBirthday", entry.transform);
			RouletteScenes.Set(last.AddComponent<RBResults>(), "prefabResult", entry);
			r.Parts["_lastResults"] = last;
		}

		/// <summary>The family's app link on "androidIcon": hovering shows its tooltip.</summary>
		private static void AppLink(Roulette r)
		{
			GameObject icon = SceneKit.NewButton("androidIcon", r.Canvas, null).gameObject;
			GameObject tooltip = SceneKit.Make("appTooltip", r.Canvas);
			SceneKit.NewText("appMessage", tooltip.transform, "Download the app");
			Dictionary<string, object> parts = new Dictionary<string, object>();
			parts["gameLogic"] = r.Logic;
			parts["m_tooltip"] = tooltip;
			parts["parentCanvas"] = r.Canvas.gameObject;
			RouletteScenes.Wire(icon.AddComponent<RBAndroidAppLink>(), parts);
		}

		/// <summary>
		/// The result reels under "ResultPlane": the rashi reel (pictures) and the birthday reel (numbers). Each reel's strip
		/// (a kinematic Rigidbody2D) holds the target item first, then a stop tagged Finish at the strip's top, then the items
		/// down to the one shown in the reel's window; let fall, the strip drops until its stop meets the window's collider.
		/// </summary>
		private static void Reels(Roulette r)
		{
			GameObject plane = SceneKit.Make("ResultPlane", r.Canvas);
			RBResultPlaneAnimation animation = plane.AddComponent<RBResultPlaneAnimation>();
			animation.Slot = new[] { Reel(plane.transform, "RashiReel", -10f, true, r), Reel(plane.transform, "BirthdayReel", 10f, false, r) };
			r.Parts["_resultPlane"] = plane;
		}

		private static RBSlotScript Reel(Transform plane, string name, float x, bool pictures, Roulette r)
		{
			GameObject reel = SceneKit.Make(name, plane);
			reel.transform.localPosition = new Vector3(x, 0f, 0f);
			reel.AddComponent<BoxCollider2D>();
			GameObject strip = SceneKit.Make("Strip", reel.transform);
			strip.AddComponent<RectTransform>();
			strip.AddComponent<Rigidbody2D>().isKinematic = true;
			const int items = 10;
			for (int i = 0; i < items; i++)
			{
				GameObject item = SceneKit.Make("Item" + i, strip.transform);
				item.transform.localPosition = new Vector3(0f, Fall * (items - 1 - i) / (items - 1), 0f);
				if (pictures)
				{
					item.AddComponent<Image>().sprite = RouletteScenes.Blank(Rashis[i]);
				}
				else
				{
					item.AddComponent<Text>().text = i.ToString();
				}
				if (i == 0)
				{
					GameObject stop = SceneKit.Make("Stop", strip.transform);
					stop.tag = "Finish";
					stop.transform.localPosition = new Vector3(0f, Fall, 0f);
					stop.AddComponent<BoxCollider2D>();
				}
			}
			RBSlotScript slot = reel.AddComponent<RBSlotScript>();
			RouletteScenes.Set(slot, "_gameLogic", r.Scripts[0]);
			return slot;
		}
	}
}
