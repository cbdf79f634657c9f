// The host's bingo family scenes: RashiBday (chips on the rashis, the birthday numbers and a tabbed combo board; two result reels that fall onto their stops).
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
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
