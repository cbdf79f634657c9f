// The host's bingo-family scenes (Bingo): six tickets of cells "1".."26", the five number reels and the bonus reel, the double-up card and the jackpot stars.
using System.Linq;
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
}
