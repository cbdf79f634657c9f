// The host's card tables (Blackjack, JokerPoker): seats and decks, chips, the hand's buttons, card slots, and the blank card pictures named as the servers' cards.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class BlackjackScenes
	{
		/// <summary>The deck positions of GameEnums.BJDeckPosition: five seats, each with its split deck, and the dealer at 15.</summary>
		private static readonly int[] Seats = { (int)GameEnums.BJDeckPosition.DECK1, (int)GameEnums.BJDeckPosition.DECK2, (int)GameEnums.BJDeckPosition.DECK3, (int)GameEnums.BJDeckPosition.DECK4, (int)GameEnums.BJDeckPosition.DECK5 };
		private const int Dealer = (int)GameEnums.BJDeckPosition.DEALER;
		private static readonly int[] BlackjackChips = { 1, 5, 10, 25, 100, 500, 1000, 5000 };
		private static readonly int[] PokerChips = { 1, 5, 10, 25, 100 };

		/// <summary>
		/// The logic on "GameLogic" (tagged GameController); the seats "Seat0".."Seat12" (tagged BetRegion: a click selects,
		/// a right click takes the last chip back); the decks named by position with their cards, chips, insurance, total
		/// ("Total" + position), stake ("Stake" + position) and result; the chips (tagged Chips); the hand's buttons; the
		/// history, rules, win and alert panels.
		/// </summary>
		public static void Blackjack()
		{
			Roulette r = Begin<BlackjackGameLogic>();
			Transform canvas = r.Canvas;

			GameObject seats = SceneKit.Make("BetRegion", canvas);
			seats.tag = "BetRegion";
			foreach (int position in Seats)
			{
				GameObject seat = SceneKit.Make("Seat" + position, seats.transform);
				seat.AddComponent<Image>();
				seat.AddComponent<Button>();
				SceneKit.Make<SpriteRenderer>("Highlight", seat.transform);
				BlackjackBetRegion region = seat.AddComponent<BlackjackBetRegion>();
				region.BetPos = position;
				seat.GetComponent<Button>().onClick.AddPersistentListener(region, "OnClicked");
				seat.AddComponent<RightClick>().rightClick.AddPersistentListener(region, "OnRightClicked");
			}
			Transform decks = SceneKit.Make("Decks", canvas).transform;
			foreach (int position in Seats.SelectMany(seat => new[] { seat, seat + 1 }).Concat(new[] { Dealer }))
			{
				Deck(decks, position);
			}

			GameObject chips = SceneKit.Make("Chips", canvas);
			chips.tag = "Chips";
			foreach (int value in BlackjackChips)
			{
				Button chip = SceneKit.NewButton("Chip" + value, chips.transform, null);
				BJChipScript script = chip.gameObject.AddComponent<BJChipScript>();
				script.ChipValue = value;
				chip.onClick.AddPersistentListener(script, "OnClicked");
			}
			r.Parts["SpriteChips"] = BlackjackChips.Select(value => RouletteScenes.Blank(value.ToString())).ToList();
			GameObject placed = Engine.NewPrefab("pfChipPlaced");
			placed.AddComponent<Image>();
			placed.AddComponent<ChipAnimationScript>();
			r.Parts["pfChipPlaced"] = placed;
			GameObject card = Engine.NewPrefab("pfCard");
			card.AddComponent<Image>();
			card.AddComponent<BJCardScript>().scaleCurve = Flip();
			r.Parts["pfCard"] = card;
			r.Parts["cardSprites"] = Cards().Concat(new[] { "emptyWLG" }).Select(RouletteScenes.Blank).ToArray();
			r.Parts["resultSprites"] = System.Enum.GetNames(typeof(GameEnums.BJResult)).Select(RouletteScenes.Blank).ToArray();

			Transform panel = SceneKit.Make("Controls", canvas).transform;
			RouletteScenes.Buttons(r, panel, "BtnDeal", "Deal", "OnDealClicked", "BtnHit", "Hit", "OnHitClicked", "BtnStand", "Stand", "OnStandClicked",
				"BtnDouble", "Double", "OnDoubleClicked", "BtnSplit", "Split", "OnSplitClicked", "BtnSurrender", "Surrender", "OnSurrenderClicked",
				"BtnInsurance", "Insurance", "OnInsuranceClicked", "BtnClear", "Clear", "OnClearClicked", "BtnRebet", "Rebet", "OnRebetClicked",
				"BtnLeave", "Leave", "OnLeaveClicked", "BtnHistory", "History", "ShowHistory", "BtnRules", "Rules", "ShowGameRules");

			GameObject history = SceneKit.Make("HistoryWindow", canvas);
			BJHistory columns = history.AddComponent<BJHistory>();
			columns.lblContents = new[] { "HistHandId", "HistBet", "HistWin" }.Select(name => SceneKit.NewText(name, history.transform)).ToArray();
			RouletteScenes.Press(history.transform, "CloseHistory", columns, "CloseHistory");
			r.Parts["historyPanel"] = history;
			GameObject rules = SceneKit.Make("RulesWindow", canvas);
			RouletteScenes.Press(rules.transform, "CloseRules", rules.AddComponent<BJGameRules>(), "CloseGameRules");
			r.Parts["rulesPanel"] = rules;
			GameObject winning = SceneKit.Make("WinPanel", canvas);
			r.Parts["panelWinning"] = winning;
			r.Parts["txtWinAmount"] = SceneKit.NewText("WinAmount", winning.transform).gameObject;
			GameObject alert = SceneKit.Make("AlertBox", canvas);
			SceneKit.NewText("AlertMsg", alert.transform);
			r.Parts["AlertBox"] = alert;
			r.Parts["txtName"] = SceneKit.NewText("PlayerName", canvas).gameObject;
			r.Parts["txtBalance"] = SceneKit.NewText("Balance", canvas).gameObject;
			r.Parts["txtHandId"] = SceneKit.NewText("HandId", canvas).gameObject;
			r.Wire();
		}

		/// <summary>
		/// The logic with its JokerResult on "GameLogic" (tagged GameController); the chips "Chip1".."Chip100", the bet spot
		/// "Bet", the buttons; the five card slots, all named "Card" (so that `show` lists them by their card and a click on
		/// a card holds it), with their "Held1".."Held5" labels.
		/// </summary>
		public static void JokerPoker()
		{
			Roulette r = Begin<JokerPokerLogic>();
			Transform canvas = r.Canvas;
			r.Logic.AddComponent<JokerResult>();

			Transform panel = SceneKit.Make("Controls", canvas).transform;
			foreach (int value in PokerChips)
			{
				SceneKit.NewButton("Chip" + value, panel, null).onClick.AddPersistentListener(r.Scripts[0], "OnChipClicked", value);
			}
			RouletteScenes.Buttons(r, panel, "betSpot", "Bet", "PlaceBet", "dealButton", "Deal", "Deal", "drawButton", "Draw", "Draw", "leaveButton", "Leave", "LeaveTable");

			Transform table = SceneKit.Make("Cards", canvas).transform;
			GameObject[] slots = new GameObject[5];
			Text[] held = new Text[slots.Length];
			for (int i = 0; i < slots.Length; i++)
			{
				slots[i] = SceneKit.Make("Card", table);
				slots[i].AddComponent<Image>().sprite = RouletteScenes.Blank("back");
				slots[i].AddComponent<CardFlipper>().scaleCurve = Flip();
				slots[i].AddComponent<Button>().onClick.AddPersistentListener(r.Scripts[0], "HoldCard", i);
				held[i] = SceneKit.NewText("Held" + (i + 1), table);
			}
			r.Parts["cards"] = slots;
			r.Parts["heldLabels"] = held;
			r.Parts["cardSprites"] = Cards().Concat(new[] { "Joker" }).Select(RouletteScenes.Blank).ToArray();

			GameObject alert = SceneKit.Make("AlertBox", canvas);
			SceneKit.NewText("AlertMsg", alert.transform);
			r.Parts["alertBox"] = alert;
			RouletteScenes.Labels(r, canvas, "txtName", "txtBalance", "txtBet", "txtWin", "txtHandId");
			r.Wire();
		}

		/// <summary>The canvas, the main camera, and the logic with its audio on "GameLogic", tagged GameController.</summary>
		private static Roulette Begin<TLogic>() where TLogic : MonoBehaviour
		{
			Roulette r = new Roulette();
			r.Canvas = SceneKit.Canvas();
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";
			r.Logic = SceneKit.Make("GameLogic", r.Canvas);
			r.Logic.tag = "GameController";
			r.Scripts.Add(r.Logic.AddComponent<TLogic>());
			r.Logic.AddComponent<AudioSource>();
			return r;
		}

		/// <summary>A deck named by its position: its cards and chips (which move when a deck splits), insurance, total, stake and result.</summary>
		private static void Deck(Transform decks, int position)
		{
			GameObject go = SceneKit.Make(position.ToString(), decks);
			go.transform.localPosition = new Vector3(position * 100, position == Dealer ? 300 : 0, 0);
			BJDeckRegion deck = go.AddComponent<BJDeckRegion>();
			deck.cardsPlacement = SceneKit.Make<MoveAnimationScript>("Cards" + position, go.transform).transform;
			deck.chipsPlacement = SceneKit.Make<MoveAnimationScript>("Chips" + position, go.transform).transform;
			deck.panelCardsTotal = SceneKit.NewText("Total" + position, go.transform).gameObject;
			deck.panelChipsTotal = SceneKit.NewText("Stake" + position, go.transform).gameObject;
			deck.panelInsurance = SceneKit.NewText("Insured" + position, go.transform).gameObject;
			deck.resultImage = SceneKit.Make<Image>("Result" + position, go.transform);
			SceneKit.Fill(deck, go.transform);
		}

		/// <summary>The 52 cards as the servers name them: rank (A, 2..10, J, Q, K) then suit (S, H, D, C), e.g. "10H".</summary>
		private static IEnumerable<string> Cards()
		{
			string[] ranks = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
			return new[] { "S", "H", "D", "C" }.SelectMany(suit => ranks.Select(rank => rank + suit));
		}

		/// <summary>A card turns by narrowing to nothing halfway and widening back.</summary>
		private static AnimationCurve Flip()
		{
			return new AnimationCurve { keys = new[] { new Keyframe { time = 0f, value = 1f }, new Keyframe { time = 0.5f, value = 0f }, new Keyframe { time = 1f, value = 1f } } };
		}
	}
}
