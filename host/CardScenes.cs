// The host's card table scenes: AndarBaharTimer, MiniFlush (the table list) with MiniFlushLobby (the table), and CasinoWar.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Builds four card-table scenes (Andar Bahar with a timer, the Mini Flush table list and
	/// table, and Casino War) out of SceneKit objects under one canvas. Each scene method creates a
	/// Roulette, its canvas and main camera, adds the game components, and fills r.Parts with the
	/// objects, sprites and prefabs those components need. It calls r.Wire() last, after r.Parts
	/// and r.Scripts are complete. The small helpers give blank sprites, textures and prefabs,
	/// named by card or chip value, and the shared arrays fix the chip values and the seat, deck
	/// and result counts.
	/// </summary>
	public static class CardScenes
	{
		/// <summary>
		/// Suits are paired with ranks by CardNames in suit-then-rank order, so the clubs come
		/// first and within a suit the ranks run 2 up to A.
		/// </summary>
		private static readonly string[] Suits = { "C", "D", "H", "S" };
		private static readonly string[] Ranks = { "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" };
		/// <summary>The Andar Bahar chips: the values its chip stacks are drawn in (AndharBaharGameManager.FindChips).</summary>
		private static readonly string[] AndarBaharChips = { "10", "20", "50", "100", "500", "1000", "3000" };
		/// <summary>
		/// These strings serve two uses: they name the chip objects, and they are parsed with
		/// double.Parse into each CWChip's ChipValue, so "25" becomes 25.0.
		/// </summary>
		private static readonly string[] CasinoWarChips = { "5", "25", "100", "500", "1000" };
		/// <summary>The Mini Flush chip buttons in the order of their AddChip methods, and the values its chip stacks are drawn in.</summary>
		private static readonly string[] MiniFlushChipButtons = { "2", "5", "10", "20", "50", "100", "500", "1k", "2k", "3k", "5k" };
		/// <summary>
		/// Only the SpriteChips list is drawn from this array. It has 7 entries against 11 chip
		/// buttons, so a button's index does not line up with a stack sprite's index.
		/// </summary>
		private static readonly string[] MiniFlushStacks = { "10", "100", "500", "1000", "2000", "3000", "5000" };
		/// <summary>
		/// Seats sizes every per-seat array in MiniFlushTable, which gives 15 bet regions and 6
		/// deck slots, and CasinoWarDecks gives spots and decks 0..15.
		/// </summary>
		private const int PastResults = 6, Seats = 5, CasinoWarDecks = 16;

		/// <summary>The card names (suit then rank, as Custom.beans.Card names them) and the back "xx".</summary>
		private static List<string> CardNames()
		{
			// The back "xx" goes in first, so it sits at index 0, and the 52 card names follow at
			// 1..52, for 53 names in all.
			List<string> names = new List<string> { "xx" };
			foreach (string suit in Suits)
			{
				foreach (string rank in Ranks)
				{
					// For example, suit "H" and rank "10" give "H10", and suit "S" with rank "A"
					// gives "SA".
					names.Add(suit + rank);
				}
			}
			return names;
		}

		/// <summary>
		/// Makes one blank sprite per name, in input order, so sprites[i] is always named names[i].
		/// </summary>
		private static List<Sprite> Sprites(IEnumerable<string> names)
		{
			List<Sprite> sprites = new List<Sprite>();
			foreach (string name in names)
			{
				sprites.Add(RouletteScenes.Blank(name));
			}
			return sprites;
		}

		/// <summary>
		/// Makes a 1x1 texture per name and sets only its name. This is how SpriteManager receives
		/// the chip and card lists in the Andar Bahar scene.
		/// </summary>
		private static Texture2D[] Textures(IEnumerable<string> names)
		{
			List<Texture2D> textures = new List<Texture2D>();
			foreach (string name in names)
			{
				Texture2D texture = new Texture2D(1, 1);
				texture.name = name;
				textures.Add(texture);
			}
			return textures.ToArray();
		}

		/// <summary>
		/// This bare prefab, with a RectTransform and an Image, serves both as the placed-chip
		/// prefab and as the card prefab.
		/// </summary>
		private static GameObject ChipPrefab(string name)
		{
			GameObject chip = Engine.NewPrefab(name);
			chip.AddComponent<RectTransform>();
			chip.AddComponent<Image>();
			return chip;
		}

		/// <summary>
		/// The timer table: the game manager first (its Awake sets the Instance that the card and timer controllers'
		/// OnEnable read), then the UiManager (its Start shows what the manager's Start read), the Andar (BetPos 0)
		/// and Bahar (1) spots, chips named by their value, the house card and the two card rows, the clock,
		/// the past result items and the history window.
		/// </summary>
		public static void AndarBaharTimer()
		{
			Roulette r = new Roulette();
			Transform canvas = r.Canvas = SceneKit.Canvas();
			Dictionary<string, object> parts = r.Parts;
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";
			GameObject logic = SceneKit.Make("GameManager");
			logic.tag = "GameController";
			AndharBaharGameManager manager = logic.AddComponent<AndharBaharGameManager>();
			UiManager ui = SceneKit.Make<UiManager>("UiManager", canvas);
			GameObject sprites = SceneKit.Make("SpriteManager");
			// The chip textures follow the AndarBaharChips order, and the card textures are the 53
			// from CardNames with the back first.
			RouletteScenes.Set(sprites.AddComponent<SpriteManager>(), "chipsSprite", Textures(AndarBaharChips));
			RouletteScenes.Set(sprites.GetComponent<SpriteManager>(), "cardsSprite", Textures(CardNames()));

			RouletteScenes.Labels(r, canvas, "playerName", "balance", "playAmount", "winAmount");
			GameObject alert = SceneKit.Make("AlertBox", canvas);
			parts["alertBox"] = alert;
			RouletteScenes.Labels(r, alert.transform, "alertMessage");
			// The alert box starts inactive.
			alert.SetActive(false);
			parts["rebetButton"] = RouletteScenes.Press(canvas, "Rebet", manager, "Rebet").gameObject;
			Button clear = SceneKit.NewButton("Clear", canvas, null);
			// Clear passes true to ClearAllBets.
			clear.onClick.AddPersistentListener(manager, "ClearAllBets", true);
			parts["clearButton"] = clear.gameObject;
			Button history = SceneKit.NewButton("History", canvas, null);
			// One manager method both opens and closes the history: this button passes true, and
			// the window's close button passes false.
			history.onClick.AddPersistentListener(manager, "TurnHistoyWindowOn", true);
			// Both spellings of the key point at the same button, so a field under either name
			// gets it.
			parts["historyButton"] = parts["Historybutton"] = history.gameObject;
			parts["exitButton"] = RouletteScenes.Press(canvas, "Exit", manager, "Close").gameObject;
			parts["RaycastBlocker"] = SceneKit.Make<Image>("RaycastBlocker", canvas).gameObject;

			// Andar is BetPos 0 and Bahar is 1, and both lists below keep that Andar-then-Bahar
			// order.
			GameObject andar = AndarBaharSpot(canvas, "Andar", 0);
			GameObject bahar = AndarBaharSpot(canvas, "Bahar", 1);
			parts["ActiveChips"] = new List<Transform> { andar.transform, bahar.transform };
			parts["andarBaharBetregion"] = new List<Transform> { andar.transform, bahar.transform };
			parts["pfChipPlaced"] = ChipPrefab("pfChipPlaced");
			parts["SpriteChips"] = Sprites(AndarBaharChips);

			ChipsController chips = SceneKit.Make<ChipsController>("Chips", canvas);
			Transform[] chipButtons = new Transform[AndarBaharChips.Length];
			for (int i = 0; i < chipButtons.Length; i++)
			{
				Button chip = SceneKit.NewButton(AndarBaharChips[i], chips.transform, null);
				// Each chip button carries two listeners: its index into AndarBaharChips (for
				// example "500" gives 4) and its own GameObject.
				chip.onClick.AddPersistentListener(chips, "SetChipIndex", i);
				chip.onClick.AddPersistentListener(chips, "SelectedChip", chip.gameObject);
				chipButtons[i] = chip.transform;
			}
			parts["BetChips"] = chipButtons;

			CardsController cards = SceneKit.Make<CardsController>("Cards", canvas);
			parts["houseCard"] = SceneKit.Make<Image>("HouseCard", canvas).gameObject;
			// Here index 0 is the Bahar row and index 1 the Andar row, which is the reverse of the
			// spots' BetPos numbering.
			parts["AndarBaharPos"] = new[] { SceneKit.Make("BaharCards", canvas).transform, SceneKit.Make("AndarCards", canvas).transform };
			GameObject card = ChipPrefab("Card");
			parts["CardPrefab"] = card;
			TimerController timer = SceneKit.Make<TimerController>("Timer", canvas);
			parts["countTxt"] = SceneKit.Make<TMPro.TextMeshProUGUI>("TimerText", canvas).gameObject;

			// Six result items are built. Each gets its CardImage and AndarOrBaharTag set by field
			// name, while previousResults keeps only their Text labels.
			Text[] results = new Text[PastResults];
			for (int i = 0; i < PastResults; i++)
			{
				AndarBaharResult item = SceneKit.Make<AndarBaharResult>("PastResult" + i, canvas);
				RouletteScenes.Set(item, "CardImage", SceneKit.Make<Image>("CardImage", item.transform));
				RouletteScenes.Set(item, "AndarOrBaharTag", SceneKit.Make<Image>("AndarOrBaharTag", item.transform));
				results[i] = SceneKit.NewText("pastResult" + i, item.transform);
			}
			parts["previousResults"] = results;

			GameObject historyWindow = SceneKit.Make("HistoryWindow", canvas);
			parts["HistoryWindow"] = historyWindow;
			RouletteScenes.Labels(r, historyWindow.transform, "m_Result", "m_lPlayLabel", "m_lWonLabel", "m_lNoLabel", "m_lHandIDLabel");
			Button close = SceneKit.NewButton("CloseHistory", historyWindow.transform, null);
			close.onClick.AddPersistentListener(manager, "TurnHistoyWindowOn", false);
			// The five scripts are added in this order and only then wired.
			r.Scripts.AddRange(new Component[] { manager, ui, chips, cards, timer });
			r.Wire();
		}

		private static GameObject AndarBaharSpot(Transform canvas, string name, int betPos)
		{
			AndharBaharBetRegion spot = SceneKit.Make<AndharBaharBetRegion>(name, canvas);
			spot.gameObject.AddComponent<RectTransform>();
			// BetPos is set by field name through RouletteScenes.Set rather than by direct
			// assignment.
			RouletteScenes.Set(spot, "BetPos", betPos);
			spot.gameObject.AddComponent<Image>();
			spot.gameObject.AddComponent<Button>().onClick.AddPersistentListener(spot, "OnClick");
			return spot.gameObject;
		}

		/// <summary>
		/// The local table: the logic first (the spots, chips and decks look it up in Awake), spots "Bet0".."Bet15"
		/// (BetPos, a hidden selection marker, a click selects, a right click takes the last chip back) over the
		/// decks "0".."15" (their chip stack and the total "Total0".."Total15"), and the chips "Chip5".."Chip1000".
		/// </summary>
		public static void CasinoWar()
		{
			Roulette r = new Roulette();
			Transform canvas = r.Canvas = SceneKit.Canvas();
			Dictionary<string, object> parts = r.Parts;
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";
			GameObject logic = SceneKit.Make("GameLogic");
			logic.tag = "GameController";
			CWGameLogic game = logic.AddComponent<CWGameLogic>();
			parts["pfChipPlaced"] = ChipPrefab("pfChipPlaced");
			parts["SpriteChips"] = Sprites(CasinoWarChips);

			GameObject region = SceneKit.Make("BetRegion", canvas);
			region.tag = "BetRegion";
			Transform decks = SceneKit.Make("Decks", canvas).transform;
			// One pass builds both halves of index i, the spot "Bet"+i with BetPos i and the deck
			// named i, so a spot and its deck always share a number.
			for (int i = 0; i < CasinoWarDecks; i++)
			{
				CWBetRegion spot = SceneKit.Make<CWBetRegion>("Bet" + i, region.transform);
				spot.BetPos = i;
				spot.gameObject.AddComponent<Image>();
				spot.gameObject.AddComponent<Button>().onClick.AddPersistentListener(spot, "OnClicked");
				spot.gameObject.AddComponent<RightClick>().rightClick.AddPersistentListener(spot, "OnRightClicked");
				// The selection marker starts disabled.
				SceneKit.Make<SpriteRenderer>("Selected", spot.transform).enabled = false;

				CWDeckRegion deck = SceneKit.Make<CWDeckRegion>(i.ToString(), decks);
				deck.chipsPlacement = SceneKit.Make("Stack", deck.transform).transform;
				// chipsInitPos is the very same Transform as chipsPlacement, not a separate
				// object.
				deck.chipsInitPos = deck.chipsPlacement;
				deck.panelChipsTotal = SceneKit.NewText("Total" + i, deck.transform).gameObject;
				// The chip total starts hidden.
				deck.panelChipsTotal.SetActive(false);
			}

			GameObject chips = SceneKit.Make("Chips", canvas);
			chips.tag = "Chips";
			foreach (string value in CasinoWarChips)
			{
				CWChip chip = SceneKit.Make<CWChip>("Chip" + value, chips.transform);
				chip.ChipValue = double.Parse(value);
				chip.gameObject.AddComponent<Animator>();
				chip.gameObject.AddComponent<Image>();
				chip.gameObject.AddComponent<Button>().onClick.AddPersistentListener(chip, "OnClicked");
			}
			// The logic joins r.Scripts only after all spots, decks and chips exist.
			r.Scripts.Add(game);
			r.Wire();
		}
		/// <summary>
		/// The table list (scene "MiniFlush"): MiniFlushLobby with the player's name and chips, the rows' parent
		/// "Tables" and the row prefab (TableIds; a click lists the table's players), the players list, the
		/// lobby's hover icon "BtnTop" and "Leave".
		/// </summary>
		public static void MiniFlushList()
		{
			Roulette r = new Roulette();
			Transform canvas = r.Canvas = SceneKit.Canvas();
			Dictionary<string, object> parts = r.Parts;
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";
			// The lobby's hover icon is an Animator object created before the lobby itself.
			SceneKit.Make<Animator>("BtnTop", canvas);
			MiniFlushLobby lobby = SceneKit.Make<MiniFlushLobby>("MiniFlushLobby", canvas);
			RouletteScenes.Labels(r, canvas, "playerName", "realChips");
			parts["content"] = SceneKit.Make("Tables", canvas);
			parts["playerViewer"] = SceneKit.Make("Players", canvas);

			GameObject row = Engine.NewPrefab("TableRow");
			TableIds ids = row.AddComponent<TableIds>();
			// This second Roulette only collects the row prefab's four labels, which are then
			// wired straight onto TableIds. As a result they never enter the scene's own r.Parts.
			Roulette tableRow = new Roulette();
			RouletteScenes.Labels(tableRow, row.transform, "tableid", "playerCount", "stake", "minMaxBetAmout");
			RouletteScenes.Wire(ids, tableRow.Parts);
			row.AddComponent<Image>();
			row.AddComponent<Button>().onClick.AddPersistentListener(ids, "tableSelected");
			parts["tableContent"] = row;
			GameObject player = Engine.NewPrefab("PlayerRow");
			// Unlike the table row's labels, the player row's labels are added to the scene's
			// r.Parts.
			RouletteScenes.Labels(r, player.transform, "playername", "position", "status");
			parts["playerinfo"] = player;
			RouletteScenes.Press(canvas, "Leave", lobby, "leaveGameScreen");
			r.Scripts.Add(lobby);
			r.Wire();
		}

		/// <summary>
		/// The table (scene "MiniFlushLobby"): the logic, then per seat 0..4 the seat button "Seat0".., the avatar
		/// (name "pname", worth), the turn timer, the win effect and info, the cards' spot "Deck0".. and the bet area
		/// "BetArea0".. with the ante, low and high regions "0", "1", "2" (betRegions seat * 3 + type); the dealer's
		/// spot "delear", the Low and High side bet buttons, the action buttons, chips "Chip2".."Chip5k", the alert
		/// box, the countdown, the history and rules windows and the card atlas.
		/// </summary>
		public static void MiniFlushTable()
		{
			Roulette r = new Roulette();
			Transform canvas = r.Canvas = SceneKit.Canvas();
			Dictionary<string, object> parts = r.Parts;
			SceneKit.Make<Camera>("Main Camera").tag = "MainCamera";
			GameObject logic = SceneKit.Make("GameLogic");
			logic.tag = "GameController";
			MiniFlushGameLogic game = logic.AddComponent<MiniFlushGameLogic>();
			logic.AddComponent<AudioSource>();
			// Both distribution times are fixed at 0.3, and the player count equals Seats, which
			// is 5.
			parts["cardDistributionTime"] = 0.3f;
			parts["chipDistributionTime"] = 0.3f;
			parts["totPlayers"] = Seats;

			RouletteScenes.Labels(r, canvas, "userid", "pchips", "handid", "winText", "totalBetLabel", "statusMsg");
			parts["betText"] = SceneKit.NewText("BetText", canvas).gameObject;
			GameObject table = SceneKit.Make("Table", canvas);
			SceneKit.Make("CardPlayer", table.transform).tag = "CardPlayer";
			Transform region = SceneKit.Make("BetRegion", canvas).transform;
			List<GameObject> seats = new List<GameObject>(), avatars = new List<GameObject>(), areas = new List<GameObject>();
			List<GameObject> timers = new List<GameObject>(), timerBgs = new List<GameObject>();
			// decks has one slot more than the seats: indices 0..4 hold "Deck0".."Deck4", and
			// index 5 is filled after the loop with the dealer's "delear".
			GameObject[] decks = new GameObject[Seats + 1], effects = new GameObject[Seats], infos = new GameObject[Seats];
			TMPro.TextMeshProUGUI[] infoTexts = new TMPro.TextMeshProUGUI[Seats];
			// Three regions per seat give 15 in all.
			MiniFlushBets[] regions = new MiniFlushBets[Seats * 3];
			for (int i = 0; i < Seats; i++)
			{
				Button seat = SceneKit.NewButton("Seat" + i, canvas, null);
				seat.onClick.AddPersistentListener(game, "takeSeat", i);
				SceneKit.NewText("Seat" + i + "Label", seat.transform);
				seats.Add(seat.gameObject);
				GameObject avatar = SceneKit.Make<Image>("Avatar" + i, canvas).gameObject;
				SceneKit.NewText("pname", avatar.transform);
				SceneKit.NewText("worth", avatar.transform);
				// The avatar, win effect and info panel all start inactive.
				avatar.SetActive(false);
				avatars.Add(avatar);
				GameObject timer = SceneKit.Make("Timer" + i, canvas);
				SceneKit.NewText("Timer" + i + "Text", timer.transform);
				timers.Add(timer);
				timerBgs.Add(SceneKit.Make<Image>("TimerBg" + i, timer.transform).gameObject);
				effects[i] = SceneKit.Make("WinEffect" + i, canvas);
				effects[i].SetActive(false);
				infos[i] = SceneKit.Make("Info" + i, canvas);
				infoTexts[i] = SceneKit.Make<TMPro.TextMeshProUGUI>("Info" + i + "Text", infos[i].transform);
				infos[i].SetActive(false);
				decks[i] = SceneKit.Make<RectTransform>("Deck" + i, table.transform).gameObject;
				// Besides its deck spot, each seat gets a separate object tagged PlayerDeck.
				SceneKit.Make("PlayerDeck" + i, table.transform).tag = "PlayerDeck";
				GameObject area = SceneKit.Make("BetArea" + i, region);
				areas.Add(area);
				for (int type = 0; type < 3; type++)
				{
					// Regions are stored at seat * 3 + type, so seat 2's low region (type 1) lands
					// at index 7. Only type 0, the ante, gets a click.
					regions[i * 3 + type] = MiniFlushSpot(area.transform, type.ToString(), (MiniFlushBets.BetType)type, type == 0);
				}
			}
			decks[Seats] = SceneKit.Make<RectTransform>("delear", table.transform).gameObject;
			parts["openSeats"] = seats;
			parts["avatars"] = avatars;
			parts["betArea"] = areas;
			parts["timerOnPosition"] = timers;
			parts["timerbg"] = timerBgs;
			parts["availDeckArray"] = decks;
			parts["winEffect"] = effects;
			parts["InfoStatus"] = infos;
			parts["InfoStatusTxt"] = infoTexts;
			parts["betRegions"] = regions;
			// The Low and High side bets sit on the canvas and, unlike the per-seat low and high
			// regions, are clickable.
			parts["lowButton"] = MiniFlushSpot(canvas, "Low", MiniFlushBets.BetType.BETLOW, true).gameObject;
			parts["highButton"] = MiniFlushSpot(canvas, "High", MiniFlushBets.BetType.BETHIGH, true).gameObject;
			// The array is read as triplets of key, button name and method, so "foldButton"
			// becomes a "Fold" button that calls foldRequest.
			string[] buttons = { "dealButton", "Deal", "dealRequest", "playButton", "Play", "playRequest", "foldButton", "Fold", "foldRequest",
				"lfButton", "LowFold", "lowNFoldRequest", "clearButton", "Clear", "clearAllBets", "rejoinButton", "Rejoin", "rejoinRequest" };
			for (int i = 0; i < buttons.Length; i += 3)
			{
				parts[buttons[i]] = RouletteScenes.Press(canvas, buttons[i + 1], game, buttons[i + 2]).gameObject;
			}
			((GameObject)parts["rejoinButton"]).SetActive(false);
			RouletteScenes.Press(canvas, "Leave", game, "leaveGameScreen");
			Button[] chips = new Button[MiniFlushChipButtons.Length];
			for (int i = 0; i < chips.Length; i++)
			{
				// The button and method names share the chip string, so "Chip1k" calls AddChip1k.
				chips[i] = RouletteScenes.Press(canvas, "Chip" + MiniFlushChipButtons[i], game, "AddChip" + MiniFlushChipButtons[i]);
			}
			parts["betChips"] = chips;
			parts["SpriteChips"] = Sprites(MiniFlushStacks);
			parts["pfChipPlaced"] = ChipPrefab("pfChipPlaced");
			GameObject card = ChipPrefab("Card");
			// The card prefab starts showing the back "xx".
			card.GetComponent<Image>().sprite = RouletteScenes.Blank("xx");
			parts["cardPrefab"] = card;

			GameObject alert = SceneKit.Make("AlertBox", canvas);
			RouletteScenes.Labels(r, alert.transform, "alert");
			// The AlertMsg text is created alongside the "alert" label but is not stored in
			// r.Parts.
			SceneKit.NewText("AlertMsg", alert.transform);
			GameObject announcement = SceneKit.Make("announcementBG", canvas);
			parts["announcementBG"] = announcement;
			RouletteScenes.Labels(r, announcement.transform, "announcementMsg", "startGameCount");
			GameObject history = SceneKit.Make("HistoryWindow", canvas);
			parts["HistoryWindow"] = history;
			RouletteScenes.Labels(r, history.transform, "m_lNoLabel", "m_lHandIDLabel", "m_lPlayLabel", "m_lWonLabel");
			RouletteScenes.Press(history.transform, "CloseHistory", game, "HideHistory");
			RouletteScenes.Press(canvas, "History", game, "ShowHistory");
			GameObject rules = SceneKit.Make("RulesWindow", canvas);
			parts["RulesWindow"] = rules;
			RouletteScenes.Press(rules.transform, "CloseRules", game, "HideRules");
			RouletteScenes.Press(canvas, "Rules", game, "ShowRules");
			GameObject atlas = SceneKit.Make("otherScript");
			// The atlas receives the 53 card sprites, with the back at index 0.
			RouletteScenes.Set(atlas.AddComponent<BingoAtlas>(), "Textures", Sprites(CardNames()).ToArray());
			parts["otherScript"] = atlas;
			r.Scripts.Add(game);
			r.Wire();
		}

		/// <summary>A bet region named as its position key, with the table's limits (MiniFlushGameLogic.AnteBetPlacement); a click places the selected chip.</summary>
		private static MiniFlushBets MiniFlushSpot(Transform parent, string name, MiniFlushBets.BetType type, bool clickable)
		{
			MiniFlushBets spot = SceneKit.Make<MiniFlushBets>(name, parent);
			spot.betType = type;
			// Every region gets the same limits, 20 and 10000, whatever its type.
			spot.minBetLimit = 20;
			spot.maxBetLimit = 10000;
			// Without clickable the region gets no Image or Button, so nothing on it reacts to a
			// click.
			if (clickable)
			{
				spot.gameObject.AddComponent<Image>();
				spot.gameObject.AddComponent<Button>().onClick.AddPersistentListener(spot, "OnClick");
			}
			return spot;
		}
	}
}
