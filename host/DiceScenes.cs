// The host's dice scenes (SicBo, SicBoTimer, DiceTwister, DiceTwisterTimer): bet spots, chips, three dice, history and rules, and the UI elements that the logic finds by name under its view.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class DiceScenes
	{
		private static readonly double[] ChipValues = { 1, 5, 10, 50, 100, 500, 1000 };
		/// <summary>The chip pictures that DiceTwister's stacks are drawn with (BetRegion.FindChips, and "0" for one chip).</summary>
		private static readonly string[] StackChips = { "0", "1", "2", "5", "10", "50", "100", "500", "1000", "3000" };
		private static readonly string[] Sprites = { "Refresh_Green", "Refresh_Red", "rebet1", "rebet2", "Roll1", "Roll2" };
		private static readonly string[] HistoryColumns = { "HistNo", "HistHandId", "HistDice", "HistBet", "HistWin" };

		public static void SicBo()
		{
			SicBoSpots(Table<SicBoGameLogic, SicboUiView, SicboUiElement, SicboBetRegionChipScript, SicboDiceRollScript, SicBoAndroidAppLink>(typeof(GameEnums.SicBoElements), true, 22));
		}

		public static void SicBoTimer()
		{
			Roulette r = Table<SicBoGameLogicTimer, SicboUiView, SicboUiElement, SicboBetRegionChipScript, SicboDiceRollScript, SicBoAndroidAppLink>(typeof(GameEnums.SicBoElements), false, 22);
			Clock<SicboTimer>(r);
			SicBoSpots(r);
		}

		public static void DiceTwister()
		{
			TwisterSpots(Table<DiceTwisterGameLogic, UiView, UiElement, BetRegionChipScript, DiceRollScript, DiceTwisterAndroidAppLink>(typeof(GameEnums.DiceTwisterElements), true, 25));
		}

		public static void DiceTwisterTimer()
		{
			Roulette r = Table<DiceTwisterTimerGameLogic, UiView, UiElement, BetRegionChipScript, DiceRollScript, DiceTwisterAndroidAppLink>(typeof(GameEnums.DiceTwisterElements), false, 25);
			RouletteScenes.Set(Clock<TimerScript>(r), "isTimeEnabledFlag", true);
			TwisterSpots(r);
		}

		/// <summary>
		/// The logic on "GameLogic" (tagged GameController, under the canvas) with its view, atlas and audio; under the
		/// view one element per member of the elements enum (the messages inside AlertBox and WinScreen; no Play button
		/// on a timer table), the rules window and its payout labels. Beside it the chips, the three dice, the history
		/// window, the tooltips and the android icon.
		/// </summary>
		private static Roulette Table<TLogic, TView, TElement, TChip, TDie, TTip>(Type elements, bool play, int payouts)
			where TLogic : MonoBehaviour where TView : MonoBehaviour where TElement : MonoBehaviour where TChip : MonoBehaviour where TDie : MonoBehaviour where TTip : MonoBehaviour
		{
			Roulette r = new Roulette();
			Transform canvas = r.Canvas = SceneKit.Canvas();
			r.Parts["parentCanvas"] = canvas.gameObject;
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";
			r.Logic = SceneKit.Make("GameLogic", canvas);
			r.Logic.tag = "GameController";
			r.Scripts.Add(r.Logic.AddComponent<TLogic>());
			r.Logic.AddComponent<TView>();
			r.Logic.AddComponent<AudioSource>();
			RouletteScenes.Set(r.Logic.AddComponent<SpriteAtlas>(), "sprites", Sprites.Select(RouletteScenes.Blank).ToArray());
			r.Parts["gameLogic"] = r.Logic;
			Transform view = r.Logic.transform;

			foreach (string box in new[] { "AlertBox", "WinScreen", "looseScreen" }.Where(name => Enum.IsDefined(elements, name)))
			{
				SceneKit.Make<Image>(box, view).gameObject.AddComponent<TElement>();
			}
			foreach (string name in Enum.GetNames(elements).Where(name => name.StartsWith("Btn_") && (play || name != "Btn_PlayGame")))
			{
				SceneKit.NewButton(name, view, null).gameObject.AddComponent<TElement>();
			}
			foreach (string name in Enum.GetNames(elements).Where(name => name.StartsWith("Lbl_")))
			{
				Transform parent = name == "Lbl_AlertMsg" ? view.Find("AlertBox") : name == "Lbl_WinMsg" ? view.Find("WinScreen") : view;
				SceneKit.NewText(name, parent).gameObject.AddComponent<TElement>();
			}

			GameObject rules = SceneKit.Make("RulesWindow", view);
			r.Parts["GameRules"] = rules;
			rules.AddComponent<GameRules>().payoutDetails = SceneKit.Make("Payouts", rules.transform).transform;
			for (int i = 0; i < payouts; i++)
			{
				SceneKit.NewText("Payout" + i.ToString("00"), rules.GetComponent<GameRules>().payoutDetails).gameObject.AddComponent<TElement>();
			}
			RouletteScenes.Press(rules.transform, "CloseRules", r.Scripts[0], "HideGameRules");

			Transform chips = SceneKit.Make("Chips", canvas).transform;
			r.Parts["Chips"] = chips.gameObject;
			foreach (double value in ChipValues)
			{
				Button chip = SceneKit.NewButton("Chip" + value, chips, null);
				TChip script = chip.gameObject.AddComponent<TChip>();
				RouletteScenes.Set(script, "ChipValue", value);
				chip.onClick.AddPersistentListener(script, "OnClick");
			}
			GameObject placed = Engine.NewPrefab("pfChipPlaced");
			placed.AddComponent<Image>();
			SceneKit.NewText("Amount", placed.transform).enabled = false;
			r.Parts["pfChipPlaced"] = placed;
			r.Parts["ChipScale"] = Vector3.one;
			r.Parts["SpriteChips"] = StackChips.Select(RouletteScenes.Blank).ToList();
			r.Parts["Dice"] = Enumerable.Range(1, 3).Select(n => SceneKit.Make<TDie>("Die" + n, canvas).transform).ToArray();
			r.Parts["PreviousResultsLabel"] = new[] { "PrevDice1", "PrevDice2", "PrevDice3", "PrevTotal" }.Select(name => SceneKit.NewText(name, canvas)).ToArray();

			GameObject history = SceneKit.Make("HistoryWindow", canvas);
			history.AddComponent<GameHistory>().lblContents = HistoryColumns.Select(name => SceneKit.NewText(name, history.transform)).ToArray();
			r.Parts["History"] = history;
			RouletteScenes.Press(history.transform, "CloseHistory", r.Scripts[0], "HideHistory");

			GameObject tooltip = SceneKit.Make("tooltip", canvas);
			SceneKit.NewText("tooltipText", tooltip.transform);
			tooltip.SetActive(false);
			r.Parts["tooltip"] = tooltip;
			GameObject appTip = SceneKit.Make("appTooltip", canvas);
			r.Parts["m_tooltip"] = appTip;
			r.Parts["appMessage"] = SceneKit.NewText("appMessage", appTip.transform).gameObject;
			GameObject icon = RouletteScenes.Press(canvas, "androidIcon", r.Scripts[0], "downloadApp").gameObject;
			r.Parts["androidIcon"] = icon;
			r.Scripts.Add(icon.AddComponent<TTip>());
			r.Region = SceneKit.Make("BetRegion", canvas).transform;
			return r;
		}

		/// <summary>The round clock: its overlay ring and the seconds left.</summary>
		private static TClock Clock<TClock>(Roulette r) where TClock : MonoBehaviour
		{
			GameObject clock = SceneKit.Make("Clock", r.Canvas);
			r.Parts["overlay"] = clock.AddComponent<Image>().gameObject;
			r.Parts["lblTimeLeft"] = SceneKit.NewText("TimeLeft", clock.transform).gameObject;
			TClock script = clock.AddComponent<TClock>();
			r.Parts["timer"] = clock;
			r.Scripts.Add(script);
			return script;
		}

		/// <summary>
		/// The Sic Bo spots by type: one dice and double 1-6, the fifteen pairs (positions 0-14), triple 1-6, any
		/// triple 0, small 0 and big 1, and the totals 4-17 at positions 0-13; then the chip art that placed chips show.
		/// </summary>
		private static void SicBoSpots(Roulette r)
		{
			string[] faces = Enumerable.Range(1, 6).Select(n => n.ToString()).ToArray();
			Spots<SicBoBetRegion>(r, "OneDice", 0, 1, faces.Select(n => "One" + n));
			Spots<SicBoBetRegion>(r, "Double", 1, 1, faces.Select(n => "Double" + n));
			Spots<SicBoBetRegion>(r, "Pair", 2, 0, faces.SelectMany(a => faces.Where(b => string.CompareOrdinal(a, b) < 0).Select(b => "Pair" + a + b)));
			Spots<SicBoBetRegion>(r, "Triple", 3, 1, faces.Select(n => "Triple" + n));
			Spots<SicBoBetRegion>(r, "AnyTriple", 4, 0, new[] { "AnyTriple" });
			Spots<SicBoBetRegion>(r, "SmallBig", 5, 0, new[] { "Small", "Big" });
			Spots<SicBoBetRegion>(r, "Total", 6, 0, Enumerable.Range(4, 14).Select(n => "Total" + n));
			SpriteManager art = SceneKit.Make<SpriteManager>("SpriteManager");
			RouletteScenes.Set(art, "chipsSprite", ChipValues.Select(value => new Texture2D(1, 1) { name = value.ToString() }).ToArray());
			RouletteScenes.Set(art, "cardsSprite", new[] { new Texture2D(1, 1) { name = "card" } });
			r.Wire();
		}

		/// <summary>The Dice Twister spots by type: straight faces 1-6, high 0, mid 1, low 2, all even 0, all odd 1, mix 2, totals 3-18 at positions 0-15.</summary>
		private static void TwisterSpots(Roulette r)
		{
			Spots<DiceTwisterBetRegion>(r, "Straight", 1, 1, Enumerable.Range(1, 6).Select(n => "Face" + n));
			Spots<DiceTwisterBetRegion>(r, "HighMidLow", 2, 0, new[] { "High", "Mid", "Low" });
			Spots<DiceTwisterBetRegion>(r, "EvenOddMix", 3, 0, new[] { "AllEven", "AllOdd", "Mix" });
			Spots<DiceTwisterBetRegion>(r, "Total", 4, 0, Enumerable.Range(3, 16).Select(n => "Total" + n));
			r.Wire();
		}

		/// <summary>Spots of one bet type at positions first, first + 1, ... under a group; a Dice Twister spot takes its own right click and lights its hover image.</summary>
		private static void Spots<TSpot>(Roulette r, string group, int betType, int first, IEnumerable<string> pictures) where TSpot : MonoBehaviour
		{
			Transform parent = SceneKit.Make(group, r.Region).transform;
			int position = first;
			foreach (string picture in pictures)
			{
				bool twister = typeof(TSpot) == typeof(DiceTwisterBetRegion);
				TSpot spot = RouletteScenes.Spot<TSpot>(parent, (position++).ToString(), betType, picture, 0, twister ? null : "OnRightClick");
				if (twister)
				{
					GameObject hover = SceneKit.Make("Hover", spot.transform);
					hover.SetActive(false);
					RouletteScenes.Set(spot, "moImage", hover);
				}
			}
		}
	}
}
