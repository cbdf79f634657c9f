/*
 * Plays the Andar Bahar timer table, the Mini Flush table and the Casino War chip spots through a
 * HostRun, with the test sending the operator's TIME, PMR, MR, E83 and E307 messages. AtAndarBahar
 * and SeatedAtMiniFlush bring a logged-in player to the point where bets are taken. Move, Player
 * and Tables build the operator's JSON, and jmd and rtd carry inner JSON serialised again as a
 * string. Checks read the screen text, the lines the table sends (such as PLAY, R2 and R4) and the
 * sprites of dealt cards and chip stacks.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class CardTableTests
	{
		/// <summary>Opens the Andar Bahar table from the lobby; it joins mid-hand, asks the time and the operator starts the betting at the given second.</summary>
		private static HostRun AtAndarBahar(int timer)
		{
			HostRun run = HostRun.LoggedIn("AndarBaharNew");
			run.Do("click AndarBaharNew");
			// The table opens with the 10000 balance and a wait alert, which stays until the
			// operator's time arrives.
			run.Until(() => run.Scene == "AndarBaharTimer" && run.Show().Contains("balance: 10000.00"));
			Assert.Contains("alertMessage: Please Wait!", run.Show());
			run.Until(() => run.Received("GET_TIME"), 6);
			// The clock shows 40 less the operator's timer, so timer 32 leaves 8 seconds of
			// betting and 33 leaves 7.
			run.Do("send TIME {\"game_name\": \"AndarBaharTimer\", \"timer\": " + timer + ", \"nextHandStart\": 1000}");
			run.Until(() => run.Show().Contains("TimerText: " + (40 - timer)));
			// The house card is shown and the table takes bets.
			run.Until(() => GameObject.Find("RaycastBlocker") == null, 3);
			return run;
		}

		private static string[] Dealt()
		{
			Transform cards = GameObject.Find("Cards").transform;
			// Sprite names of the children of Cards, in their order in the hierarchy.
			return Enumerable.Range(0, cards.childCount).Select(i => cards.GetChild(i).GetComponent<Image>().sprite.name).ToArray();
		}

		[Fact]
		public void AndarBaharTimerPlaysARoundAndRebetsItInTheNext()
		{
			using (HostRun run = AtAndarBahar(32))
			{
				string screen = run.Show();
				Assert.Contains("playerName: player1", screen);
				Assert.Contains("pastResult0: H2 (A)\n", screen);
				Assert.Contains("pastResult5: D9 (B)\n", screen);
				// Two 100 chips on Andar and a 500 on Bahar cost 700, and nothing is sent while
				// the clock runs.
				run.Do("click 100", "click Andar", "click 500", "click Bahar", "click 100", "click Andar");
				Assert.Contains("balance: 9300.00", run.Show());
				Assert.Contains("playAmount: 700", run.Show());
				Assert.Empty(run.Sent("PLAY"));

				run.Until(() => run.Sent("PLAY").Length == 1, 8);
				// The cards are dealt once the betting time is over.
				run.Until(() => !run.Show().Contains("TimerText"), 8);
				// PLAY goes out once, with each side's chips summed: Andar (betpos 0) 200 and
				// Bahar (betpos 1) 500.
				Assert.Equal("PLAY {\"MDOS\":[{\"bettype\":1,\"betpos\":\"0\",\"betamount\":200.0},{\"bettype\":1,\"betpos\":\"1\",\"betamount\":500.0}]}", run.Sent("PLAY")[0]);
				// PMR gives each side's cards and MR the result. The cards are dealt alternately
				// starting with Bahar (S5 C2 C6 D3 H4), and the 400 won takes 9300 to 9700.
				run.Do("send PMR {\"cardsForAndar\": \"C2|D3|H4\", \"cardsForBahar\": \"S5|C6\"}",
					"send MR {\"winamount\": \"400\", \"nextHandStart\": \"1000\", \"result\": \"0\", \"dealerCard\": \"H8\", \"handid\": \"5001\", \"nextHandDealerCard\": \"DK\"}");
				run.Until(() => run.Show().Contains("balance: 9700.00"), 8);
				Assert.Contains("winAmount: 400", run.Show());
				Assert.Equal(new[] { "S5", "C2", "C6", "D3", "H4" }, Dealt());
				// The hand's dealer card H8 with result 0 heads the past results as (A), pushing
				// H2 down one place.
				run.Until(() => run.Show().Contains("pastResult0: H8 (A)\n"), 3);
				Assert.Contains("pastResult1: H2 (A)\n", run.Show());
				run.Do("click History");
				screen = run.Show();
				Assert.Contains("m_Result: \nH8 (A)", screen);
				Assert.Contains("m_lPlayLabel: \n700", screen);
				Assert.Contains("m_lWonLabel: \n400", screen);
				Assert.Contains("m_lHandIDLabel: \n5001", screen);
				run.Do("click CloseHistory");
				Assert.DoesNotContain("m_Result", run.Show());

				// The next round: the operator's time starts the clock, the last bets are taken again, a clear gives them back.
				run.Until(() => run.Host.Server.Received.Count(line => line.StartsWith("GET_TIME")) == 2, 4);
				run.Do("send TIME {\"game_name\": \"AndarBaharTimer\", \"timer\": 20, \"nextHandStart\": 1000}");
				run.Until(() => run.Show().Contains("TimerText: 20"));
				// Rebet stakes last round's 700 again (9700 - 700 = 9000), and Clear returns it.
				run.Do("click Rebet");
				Assert.Contains("balance: 9000.00", run.Show());
				Assert.Contains("playAmount: 700", run.Show());
				run.Do("click Clear");
				Assert.Contains("balance: 9700.00", run.Show());
				// Exit goes back to MainMenu and sends getchips to the server.
				run.Do("click Exit");
				run.Until(() => run.Scene == "MainMenu");
				Assert.True(run.Received("getchips"));
			}
		}

		[Fact]
		public void AndarBaharRefusesABetOverTheBalanceAndOverTheTableLimit()
		{
			using (HostRun run = AtAndarBahar(33))
			{
				// 3000 on Andar is taken three times, making 9000. The fourth is refused because
				// only 1000 is left.
				run.Do("click 3000", "click Andar", "click Andar", "click Andar", "click Andar");
				Assert.Contains("alertMessage: Insufficient Balance To Place Bet", run.Show());
				Assert.Contains("balance: 1000.00", run.Show());
				Assert.Contains("playAmount: 9000", run.Show());

				run.Until(() => run.Sent("PLAY").Length == 1, 8);
				run.Until(() => !run.Show().Contains("TimerText"), 8);
				run.Do("send PMR {\"cardsForAndar\": \"C2\", \"cardsForBahar\": \"S5\"}",
					"send MR {\"winamount\": \"60000\", \"nextHandStart\": \"1000\", \"result\": \"0\", \"dealerCard\": \"H8\", \"handid\": \"5002\", \"nextHandDealerCard\": \"DK\"}");
				// A win of 60000 on top of the 1000 left gives 61000.
				run.Until(() => run.Show().Contains("balance: 61000.00"), 8);
				run.Until(() => run.Host.Server.Received.Count(line => line.StartsWith("GET_TIME")) == 2, 4);
				// Another game's time is not this table's.
				run.Do("send TIME {\"game_name\": \"ERouletteTimer\", \"timer\": 20}", "wait 0.3");
				Assert.DoesNotContain("TimerText", run.Show());
				run.Do("send TIME {\"game_name\": \"AndarBaharTimer\", \"timer\": 20, \"nextHandStart\": 1000}");
				run.Until(() => run.Show().Contains("TimerText: 20"));
				// After a played hand the table takes the last bets again first; chips add to them up to the limit.
				run.Do("click Rebet", "click 1000");
				Assert.Contains("balance: 52000.00", run.Show());
				// Forty-one chips of 1000 bring Andar from 9000 to exactly 50000 and the balance
				// to 11000.
				for (int i = 0; i < 41; i++)
				{
					run.Do("click Andar");
				}
				Assert.Contains("playAmount: 50000", run.Show());
				// One more chip would pass 50000, so it is refused and neither the stake nor the
				// balance moves.
				run.Do("click Andar");
				Assert.Contains("alertMessage: Max Bet Limit Reached!", run.Show());
				Assert.Contains("playAmount: 50000", run.Show());
				Assert.Contains("balance: 11000.00", run.Show());
			}
		}

		[Fact]
		public void AndarBaharAfterAClearAddsEachChipToItsOwnSide()
		{
			using (HostRun run = AtAndarBahar(33))
			{
				// Clear removes the Andar 100, but the chip stays chosen. Bahar then gets 100 and
				// Andar 200, and PLAY lists the sides in the order they were bet after the clear.
				run.Do("click 100", "click Andar", "click Clear", "click Bahar", "click Andar", "click Andar");
				run.Until(() => run.Sent("PLAY").Length == 1, 8);
				Assert.Equal("PLAY {\"MDOS\":[{\"bettype\":1,\"betpos\":\"1\",\"betamount\":100.0},{\"bettype\":1,\"betpos\":\"0\",\"betamount\":200.0}]}", run.Sent("PLAY")[0]);
				run.Do("send PMR {\"cardsForAndar\": \"C2\", \"cardsForBahar\": \"S5\"}",
					"send MR {\"winamount\": \"0\", \"nextHandStart\": \"1000\", \"result\": \"1\", \"dealerCard\": \"H8\", \"handid\": \"5003\", \"nextHandDealerCard\": \"DK\"}");
				run.Until(() => run.Show().Contains("Exit"), 8);
				run.Do("click Exit");
				run.Until(() => run.Scene == "MainMenu");
			}
		}

		/// <summary>The operator's table move (E307): a MoveResponse as jmd, for player1 alone at seat 2.</summary>
		private static string Move(int msgType, bool gameon, JObject user, string dealer = "xx|xx|xx", int nextPos = -1, int nextId = 0,
			int prevType = 0, string last = "", int timer = 0, int resetTO = 0, string hand = "7001")
		{
			// Table 7 takes bets from 20 to 10000, and a null user gives an empty users array.
			JObject table = new JObject { ["id"] = 7, ["msgType"] = msgType, ["gameon"] = gameon, ["users"] = user == null ? new JArray() : new JArray(user), ["mfDealerCards"] = dealer,
				["timerNG"] = timer, ["timebank"] = -1, ["timePend"] = 0, ["lastMvStr"] = last, ["resetTO"] = resetTO, ["minBet"] = 20, ["maxBet"] = 10000 };
			// handId and gameHandId both take hand, and the previous move is always at seat 2.
			JObject move = new JObject { ["handDetails"] = new JObject { ["handId"] = hand, ["gameHandId"] = hand }, ["tableDetails"] = table,
				["moveInfo"] = new JObject { ["nextMovePos"] = nextPos, ["nextMoveId"] = nextId, ["prevMovePos"] = 2, ["prevMoveType"] = prevType } };
			// jmd carries the whole move as a JSON string inside the E307 object, not as a nested
			// object.
			return "send E307 " + new JObject { ["jmd"] = move.ToString(Newtonsoft.Json.Formatting.None) }.ToString(Newtonsoft.Json.Formatting.None);
		}

		private static JObject Player(int state, string cards = "", double worth = 10000, int ante = 0, int low = 0, int play = 0, int playWin = 0, int lowWin = 0)
		{
			// Always player1 at seat 2. The tests pass state 1024 when seated or at game over and
			// 2 during a hand.
			return new JObject { ["position"] = 2, ["name"] = "player1", ["cards"] = cards, ["playerWorth"] = worth, ["state"] = state, ["mfAnteBet"] = ante,
				["mfLowBet"] = low, ["mfPlayBet"] = play, ["mfPlayWinAmt"] = playWin, ["mfLowWinAmt"] = lowWin };
		}

		private static string Tables(int players, string details)
		{
			// One table, id 7, with five seats and an ante of 500; currentPlayersDetails is passed
			// through as given, for example player2`2`0.
			JArray tables = new JArray(new JObject { ["id"] = 7, ["maxPlayers"] = 5, ["currentPlayersCount"] = players, ["currentPlayersDetails"] = details,
				["minBet"] = 20, ["maxBet"] = 10000, ["ante"] = 500 });
			return "send E83 " + new JObject { ["rtd"] = tables.ToString(Newtonsoft.Json.Formatting.None) }.ToString(Newtonsoft.Json.Formatting.None);
		}

		/// <summary>The cards on the table (the dealt clones), by the picture each shows.</summary>
		private static string[] TableCards()
		{
			Transform table = GameObject.Find("Table").transform;
			// Only the dealt clones, named from Card(, are read. Tests filter out xx where the
			// faces matter.
			return Enumerable.Range(0, table.childCount).Select(i => table.GetChild(i)).Where(card => card.name.StartsWith("Card("))
				.Select(card => card.GetComponent<Image>().sprite.name).ToArray();
		}

		/// <summary>From the lobby's Mini Flush room through the operator's table list to the table, seated at seat 2 for a hand whose deal is this player's turn.</summary>
		private static HostRun SeatedAtMiniFlush()
		{
			HostRun run = HostRun.LoggedIn("AndarBaharNew");
			run.Do("click miniflush");
			// The room sends R83 for the table list, and after the E83 reply the lobby opens and
			// sends RC.
			run.Until(() => run.Scene == "MiniFlush" && run.Received("R83"));
			run.Do(Tables(0, ""));
			run.Until(() => run.Scene == "MiniFlushLobby" && run.Received("RC"));
			// Move 16 with no players and no dealer cards shows the empty table. Seat2 then sends
			// move 64 for seat 2 of table 7.
			run.Do(Move(16, false, null, ""), "click Seat2");
			run.Until(() => run.Received("R64 {\"md\":\"7,2,64,-1,player1\"}"), 3);
			// The answer seats player1 in state 1024, shown as Took Seat Done.
			run.Do(Move(64, false, Player(1024), "", timer: 2));
			run.Until(() => run.Show().Contains("statusMsg: Took Seat Done"));
			// Move 2048 starts the hand with this seat next on move 2, which shows Deal.
			run.Do(Move(2048, true, Player(2), nextPos: 2, nextId: 2));
			run.Until(() => run.Show().Contains("Deal, "));
			return run;
		}

		[Fact]
		public void MiniFlushTableListShowsTheOperatorsTablesAndOpensOne()
		{
			using (HostRun run = HostRun.LoggedIn("AndarBaharNew"))
			{
				run.Do("click miniflush");
				run.Until(() => run.Scene == "MiniFlush" && run.Received("R83"));
				Assert.Contains("realChips: 10000.00", run.Show());
				// One other player is listed. The screen that lists TABLE7 is kept because the
				// scene moves on to MiniFlushLobby without a click.
				run.Do(Tables(1, "player2`2`0"));
				string listed = null;
				run.Until(() =>
				{
					string screen = run.Show();
					listed = screen.Contains("tableid: TABLE7") ? screen : listed;
					return run.Scene == "MiniFlushLobby";
				});
				Assert.NotNull(listed);
				Assert.Contains("playerCount: 1/5", listed);
				Assert.Contains("stake: 500", listed);
				Assert.Contains("minMaxBetAmout: 20/10000", listed);
				run.Until(() => run.Received("RC"));
				// Before a seat is taken, the client's RC names seat -1.
				run.Until(() => run.Received("RC {\"md\":\"7,-1,0,-1,player1\"}"), 3);
				Assert.Contains("userid: player1", run.Show());
				Assert.Contains("Seat2Label: Take Seat", run.Show());
			}
		}

		[Fact]
		public void MiniFlushPlaysAHandToGameOverAndLeavesWithTheServersBalance()
		{
			using (HostRun run = SeatedAtMiniFlush())
			{
				// Chip500 on spot 0 is the ante and Chip100 on Low a side bet: 600 staked, 9400
				// left.
				run.Do("click Chip500", "click 0", "click Chip100", "click Low");
				Assert.Contains("pchips: 9400.00", run.Show());
				Assert.Contains("totalBetLabel: 600", run.Show());
				run.Do("click Deal");
				// The deal move joins each bet as position`amount, separated by a dash:
				// 0`500-1`100.
				run.Until(() => run.Received("R2 {\"md\":\"7,2,2,0`500-1`100,player1\"}"), 3);

				JObject dealt = Player(2, "HA|HK|HQ", ante: 500, low: 100);
				// Moves 2 and 8 give player1 three hearts and make it next on move 4, which shows
				// Play, Fold and LowFold.
				run.Do(Move(2, true, dealt, nextPos: 2, nextId: 4, prevType: 2), Move(8, true, dealt, nextPos: 2, nextId: 4, prevType: 2));
				run.Until(() => run.Show().Contains("Play, Fold, LowFold"), 8);
				run.Until(() => TableCards().Count(card => card != "xx") == 3, 4);
				Assert.Equal(new[] { "HA", "HK", "HQ" }, TableCards().Where(card => card != "xx"));
				Assert.Contains("handid: 7001", run.Show());
				// Play sends move 4 with 500, the same as the ante, leaving 8900.
				run.Do("click Play");
				run.Until(() => run.Received("R4 {\"md\":\"7,2,4,500,player1\"}"), 3);
				Assert.Contains("pchips: 8900.00", run.Show());

				// The closing move ends the game with worth 11100, a play win of 1000 and a low
				// win of 700. winText shows their sum, 1700, and resetTO of 10 brings the reset
				// announcement.
				run.Do(Move(4, true, Player(2, "HA|HK|HQ", ante: 500, low: 100, play: 500), prevType: 4, last: "Play"),
					Move(0, false, Player(1024, "HA|HK|HQ", 11100, 500, 100, 500, 1000, 700), "S2|D5|C9", prevType: 4, last: "Play", resetTO: 10));
				run.Until(() => run.Show().Contains("winText: 1700"), 5);
				string screen = run.Show();
				Assert.Contains("pchips: 11100.00", screen);
				Assert.Contains("statusMsg:  Won on Low 700 Won on Play 1000", screen);
				Assert.Contains("announcementMsg: Game will reset in:", screen);
				// The dealer's S2, D5 and C9 then lie face up beside the player's three cards.
				run.Until(() => string.Join(" ", TableCards().OrderBy(card => card)) == "C9 D5 HA HK HQ S2", 3);
				run.Do("click History");
				Assert.Contains("m_lHandIDLabel: \n7001", run.Show());
				Assert.Contains("m_lWonLabel: \n1700", run.Show());
				run.Do("click CloseHistory", "click Leave");
				run.Until(() => run.Received("R32 {\"md\":\"7,2,32,-1,player1\"}"), 3);
				// The lobby's balance is the playerWorth of the last move.
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 11100"));
			}
		}

		[Fact]
		public void MiniFlushRefundsOnClearAndFoldsAHand()
		{
			using (HostRun run = SeatedAtMiniFlush())
			{
				// A 100 ante is charged, and Clear refunds it and removes the total.
				run.Do("click Chip100", "click 0");
				Assert.Contains("pchips: 9900.00", run.Show());
				run.Do("click Clear");
				Assert.Contains("pchips: 10000.00", run.Show());
				Assert.DoesNotContain("totalBetLabel", run.Show());

				run.Do("click Chip500", "click 0", "click Deal");
				// Only the ante is sent this time: 0`500.
				run.Until(() => run.Received("R2 {\"md\":\"7,2,2,0`500,player1\"}"), 3);
				JObject dealt = Player(2, "C3|D7|S9", ante: 500);
				run.Do(Move(2, true, dealt, nextPos: 2, nextId: 4, prevType: 2), Move(8, true, dealt, nextPos: 2, nextId: 4, prevType: 2));
				run.Until(() => TableCards().Count(card => card != "xx") == 3, 8);
				// Fold sends move 3 with 0 and turns the player's cards back to xx.
				run.Do("click Fold");
				run.Until(() => run.Received("R4 {\"md\":\"7,2,3,0,player1\"}"), 3);
				Assert.DoesNotContain("Play, Fold", run.Show());
				run.Until(() => TableCards().All(card => card == "xx"), 4);

				// Play is -1 and worth is 9500, the 500 ante lost, so winText shows 0.
				run.Do(Move(0, false, Player(1024, "C3|D7|S9", 9500, 500, play: -1), "S2|D5|C9", prevType: 4, last: "Fold", resetTO: 10));
				run.Until(() => run.Show().Contains("winText: 0"), 5);
				Assert.Contains("pchips: 9500.00", run.Show());
			}
		}

		[Fact]
		public void MiniFlushTakesNoSideBetAfterTheAnteIsCleared()
		{
			using (HostRun run = SeatedAtMiniFlush())
			{
				// Once the ante is cleared, the Low bet is refused with this message and nothing
				// is charged.
				run.Do("click Chip500", "click 0", "click Clear", "click Chip100", "click Low");
				Assert.Contains("Please Place Ante Bet First!", run.Show());
				Assert.Contains("pchips: 10000.00", run.Show());
			}
		}

		[Fact]
		public void CasinoWarPlacesChipsOnTheSelectedDeckAndTakesTheLastOneBack()
		{
			using (HostRun run = HostRun.LoggedIn("AndarBaharNew"))
			{
				run.Do("join CasinoWar");
				run.Until(() => run.Scene == "CasinoWar" && run.Show().Contains("Chip25"));
				// Chips go on the deck chosen by the last Bet click: 25 + 5 + 5 = 35, stacked in
				// that order.
				run.Do("click Bet3", "click Chip25", "click Chip5", "click Chip5");
				Assert.Contains("Total3: 35", run.Show());
				Assert.Equal(new[] { "25", "5", "5" }, Stack(3));
				// A right click takes back the chip placed last, a 5.
				run.Do("rclick Bet3");
				Assert.Contains("Total3: 30", run.Show());
				Assert.Equal(new[] { "25", "5" }, Stack(3));

				// A chip goes to the spot selected last; a spot without chips takes none back.
				run.Do("click Bet9", "click Chip100", "rclick Bet12", "rclick Bet3", "rclick Bet3");
				string screen = run.Show();
				// Bet9 takes the 100, and deck 12 has nothing to give back. The two right clicks
				// on deck 3 remove 5 and then 25, so its total label disappears.
				Assert.Contains("Total9: 100", screen);
				Assert.DoesNotContain("Total3", screen);
				Assert.Empty(Stack(3));
			}
		}

		private static string[] Stack(int deck)
		{
			Transform stack = GameObject.Find("Canvas/Decks/" + deck + "/Stack").transform;
			// Counts only active chips, in child order, each named by its sprite.
			return Enumerable.Range(0, stack.childCount).Select(i => stack.GetChild(i))
				.Where(chip => chip.gameObject.activeSelf).Select(chip => chip.GetComponent<Image>().sprite.name).ToArray();
		}
	}
}
