/*
 * Plays Blackjack and Joker Poker hands through a HostRun, with the test sending the operator's
 * refreshChips and MR replies. It checks the moves the table sends: MD for the bets, then HIT,
 * STAND, DOUBLEDOWN, SPLIT, INSURANCE or DRAW. AtTable sets the account balance before entering,
 * so every balance check starts from a known amount. Deck, Reply and Final build MR messages deck
 * by deck, and Final adds the fields that settle the hand.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class CardTests
	{
		/// <summary>Logs in, gives the account the balance (the server keeps the last realchips it sent) and opens a card table.</summary>
		private static HostRun AtTable(string enter, string scene, string balance = "10000")
		{
			HostRun run = HostRun.LoggedIn("BlackJack");
			// The refresh goes before entering so that the table opens with that balance. The wait
			// matches both Balance and txtBalance labels through their shared ending.
			run.Do("send refreshChips {\"realchips\": " + balance + ".0}", enter);
			run.Until(() => run.Scene == scene && run.Show().Contains("alance: " + balance + ".00"));
			return run;
		}

		private static string Clickable(HostRun run)
		{
			string screen = run.Show();
			// Everything from the clickable list onward, so Contains checks only what can be
			// clicked.
			return screen.Substring(screen.IndexOf("clickable: "));
		}

		/// <summary>Waits until the alert box has hidden itself, so that the next alert shows.</summary>
		private static void AlertGone(HostRun run)
		{
			run.Until(() => !run.Show().Contains("AlertMsg"), 3);
		}

		private static string Deck(int position, string cards, string total, string actions, int result = 5, string win = "")
		{
			// Space-separated cards become a JSON array. result defaults to 5, and win is pasted
			// as it is, so it must be empty or start with a comma.
			return "{\"deckpos\": " + position + ", \"cards\": [\"" + cards.Replace(" ", "\", \"") + "\"], \"total\": \"" + total + "\", \"validactions\": [" + actions
				+ "], \"result\": " + result + win + "}";
		}

		private static string Reply(params string[] decks)
		{
			return "send MR {\"decks\": [" + string.Join(", ", decks) + "]}";
		}

		private static string Final(string end, params string[] decks)
		{
			return "send MR {\"decks\": [" + string.Join(", ", decks) + "], " + end + "}";
		}

		private static string[] Cards(string deck)
		{
			return GameObject.Find("Cards" + deck).GetComponentsInChildren<Image>().Select(card => card.sprite.name).ToArray();
		}

		[Fact]
		public void BlackjackPlaysAHandOnTwoSeatsAndLeavesWithTheServersBalance()
		{
			using (HostRun run = AtTable("click BlackJack", "Blackjack"))
			{
				Assert.Contains("PlayerName: player1", run.Show());
				// The first chip goes on seat 3. The 25 placed there is taken back by the right
				// click, then seat 6 gets the 100, so 110 leaves 9890.
				run.Do("click Chip10", "click Chip25", "rclick Seat3", "click Seat6", "click Chip100");
				Assert.Contains("Stake3: 10\n", run.Show());
				Assert.Contains("Stake6: 100\n", run.Show());
				Assert.Contains("Balance: 9890.00", run.Show());
				run.Do("click Deal");
				run.Until(() => run.Received("MD"));
				Assert.True(run.Received("MD {\"MDOS\":[{\"bettype\":0,\"betpos\":3,\"betamount\":10.0},{\"bettype\":0,\"betpos\":6,\"betamount\":100.0}]}"));

				// Deck 15 is the dealer's: one card and emptyWLG in place of the second.
				// validactions 2, 3, 4 show Hit, Stand and Double for seat 3.
				run.Do(Reply(Deck(3, "AS 7H", "8/18", "2, 3, 4"), Deck(6, "9D 2C", "11", "2, 3, 4"), Deck(15, "10C", "10", "")));
				run.Until(() => Clickable(run).Contains("Hit, Stand, Double, Leave"));
				Assert.Contains("Total3: 8/18\n", run.Show());
				Assert.Contains("Total15: 10\n", run.Show());
				Assert.Equal(new[] { "10C", "emptyWLG" }, Cards("15"));
				// After the hit, seat 3 offers only 2 and 3, so Double goes. Standing with no
				// actions passes play to seat 6.
				run.Do("click Hit", Reply(Deck(3, "AS 7H 2D", "20", "2, 3")));
				run.Until(() => run.Show().Contains("Total3: 20\n") && Clickable(run).Contains("Hit, Stand, Leave"));
				run.Do("click Stand", Reply(Deck(3, "AS 7H 2D", "20", "")));
				run.Until(() => Clickable(run).Contains("Hit, Stand, Double, Leave"));
				// Double adds another 100 on seat 6 at once: 200 staked, 9790 left.
				run.Do("click Double");
				Assert.Contains("Stake6: 200\n", run.Show());
				Assert.Contains("Balance: 9790.00", run.Show());
				run.Until(() => run.Received("HIT {\"betpos\":3}") && run.Received("STAND {\"betpos\":3}") && run.Received("DOUBLEDOWN {\"betpos\":6}"));

				// 20 won on seat 3 plus 400 on seat 6 make 420, and 9790 + 420 = 10210. Result 2
				// shows WIN, and the dealer's three cards replace the placeholder.
				run.Do(Final("\"winamount\": 420.0, \"realchips\": 10210.0, \"handid\": \"7001\"", Deck(3, "AS 7H 2D", "20", "", 2, ", \"winamount\": 20.0"),
					Deck(6, "9D 2C KS", "21", "", 2, ", \"winamount\": 400.0"), Deck(15, "10C 6H 3S", "19", "", 5)));
				run.Until(() => run.Show().Contains("HandId: 7001"), 5);
				string screen = run.Show();
				Assert.Contains("Total15: 19\n", screen);
				Assert.Contains("WinAmount: 420.00", screen);
				Assert.Contains("Balance: 10210.00", screen);
				Assert.Equal(new[] { "10C", "6H", "3S" }, Cards("15"));
				Assert.Equal("WIN", GameObject.Find("Result6").GetComponent<Image>().sprite.name);

				// After settling, the stakes are cleared until Rebet, and history shows the 210
				// staked (10 + 200).
				run.Until(() => Clickable(run).Contains("Rebet"), 5);
				Assert.DoesNotContain("Stake3", run.Show());
				run.Do("click History");
				Assert.Contains("HistHandId: 7001\n  HistBet: 210\n  HistWin: 420", run.Show());
				run.Do("click CloseHistory", "click Rules");
				Assert.Contains("CloseRules", run.Show());
				run.Do("click CloseRules", "click Leave");
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 10210"));
			}
		}

		[Fact]
		public void BlackjackInsuresSplitsAndRebetsTheLastHandsBets()
		{
			using (HostRun run = AtTable("click BlackJack", "Blackjack"))
			{
				// 8S 8H with validactions 2, 3, 5, 7 against a dealer ace also offers Split and
				// Insurance.
				run.Do("click Chip10", "click Deal", Reply(Deck(3, "8S 8H", "16", "2, 3, 5, 7"), Deck(15, "AC", "11", "")));
				run.Until(() => Clickable(run).Contains("Hit, Stand, Split, Insurance, Leave"));
				// Insurance costs half the 10 stake.
				run.Do("click Insurance", Reply(Deck(3, "8S 8H", "16", "2, 3, 5")));
				Assert.Contains("Insured3: 5\n", run.Show());
				run.Until(() => Clickable(run).Contains("Hit, Stand, Split, Leave"));
				// Split puts another 10 on seat 4 together with the second eight: 10000 - 10 - 5 -
				// 10 = 9975.
				run.Do("click Split");
				Assert.Contains("Stake4: 10\n", run.Show());
				Assert.Contains("Balance: 9975.00", run.Show());
				Assert.Equal(new[] { "8H" }, Cards("4"));
				run.Do(Reply(Deck(3, "8S 3D", "11", "2, 3"), Deck(4, "8H KD", "18", "2, 3")));
				run.Until(() => run.Show().Contains("Total4: 18\n") && Clickable(run).Contains("Hit, Stand, Leave"));
				// Seat 3 stands, leaving seat 4. Its hit takes it to 23, settled with result 4 as
				// BURST.
				run.Do("click Stand", Reply(Deck(3, "8S 3D", "11", "")));
				run.Until(() => Clickable(run).Contains("Hit, Stand, Leave"));
				run.Do("click Hit");
				run.Until(() => run.Received("SPLIT {\"betpos\":3}") && run.Received("INSURANCE {\"betpos\":3}") && run.Received("HIT {\"betpos\":4}"));
				run.Do(Final("\"winamount\": 0.0, \"realchips\": 9975.0, \"handid\": \"7002\"", Deck(3, "8S 3D", "11", "", 3), Deck(4, "8H KD 5S", "23", "", 4),
					Deck(15, "AC 9C", "20", "", 5)));
				run.Until(() => run.Show().Contains("HandId: 7002"), 5);
				Assert.Equal("BURST", GameObject.Find("Result4").GetComponent<Image>().sprite.name);

				run.Until(() => Clickable(run).Contains("Rebet"), 5);
				// After a hand, a chip is refused until Rebet is clicked.
				run.Do("click Seat0", "click Chip5");
				Assert.Contains("AlertMsg: Please Click On Rebet", run.Show());
				// Rebet stakes only the 10 on seat 3 again, without the insurance or the split:
				// 9975 - 10 = 9965.
				run.Do("click Rebet");
				Assert.Contains("Stake3: 10\n", run.Show());
				Assert.Contains("Balance: 9965.00", run.Show());
				// Chip5 adds 5, and Clear returns both chips, back to 9975, and removes Deal.
				run.Do("click Chip5", "click Clear");
				Assert.Contains("Balance: 9975.00", run.Show());
				Assert.DoesNotContain("Deal", Clickable(run));
			}
		}

		[Fact]
		public void BlackjackRefusesBetsOverTheSeatLimitOrTheBalanceOrDuringAHand()
		{
			using (HostRun run = AtTable("click BlackJack", "Blackjack", "30000"))
			{
				// Four 5000 chips and four 1000 chips put 24000 on seat 3.
				run.Do("click Chip5000", "click Chip5000", "click Chip5000", "click Chip5000", "click Chip1000", "click Chip1000", "click Chip1000", "click Chip1000");
				// Another 5000 would pass the seat's 25000 limit, so it is refused with this hint.
				run.Do("click Chip5000");
				Assert.Contains("AlertMsg: With this chip it wil reach max bet try with another chip", run.Show());
				AlertGone(run);
				// 1000 brings the seat to 25000, and then even 1 is over the limit.
				run.Do("click Chip1000", "click Chip1");
				Assert.Contains("AlertMsg: Max bet limit reached", run.Show());
				Assert.Contains("Stake3: 25000\n", run.Show());
				AlertGone(run);
				// Seat 9 takes 5000, the last of the 30000, so the 1 is refused for balance.
				run.Do("click Seat9", "click Chip5000", "click Chip1");
				Assert.Contains("AlertMsg: Not enough balance", run.Show());
				Assert.Contains("Balance: 0.00", run.Show());
				AlertGone(run);

				// Seat 9 is cleared first, so only the 25000 on seat 3 is sent. Chips and Leave
				// are then refused while the hand is on.
				run.Do("rclick Seat9", "click Deal", "click Chip1");
				Assert.Contains("AlertMsg: Please wait!", run.Show());
				run.Until(() => run.Received("MD {\"MDOS\":[{\"bettype\":0,\"betpos\":3,\"betamount\":25000.0}]}"));
				AlertGone(run);
				run.Do("click Leave");
				Assert.Contains("AlertMsg: Please wait!", run.Show());
				Assert.Equal("Blackjack", run.Scene);
			}
		}

		[Fact]
		public void JokerPokerDealsHoldsTwoCardsAndDraws()
		{
			using (HostRun run = AtTable("join JokerPoker", "JokerPoker"))
			{
				Assert.Contains("txtName: player1", run.Show());
				// Each Bet click adds the chosen 25, so two make 50.
				run.Do("click Chip25", "click Bet", "click Bet");
				Assert.Contains("txtBalance: 9950.00", run.Show());
				run.Do("click Deal");
				run.Until(() => run.Received("MD"));
				Assert.True(run.Received("MD {\"MDOS\":[{\"betpos\":0,\"betamount\":50.0}]}"));
				// The cards come as one string split by apostrophes.
				run.Do("send MR {\"cards\": \"AS'KD'7H'7C'Joker\"}");
				run.Until(() => Clickable(run).Contains("Draw"), 5);
				Assert.Contains("Leave, AS, KD, 7H, 7C, Joker", Clickable(run));

				// The Joker is clicked twice, held and then released, so only positions 3 and 4
				// stay held.
				run.Do("click 7H", "click Joker", "click 7C", "click Joker");
				Assert.Contains("Held3: HELD\n  Held4: HELD\n", run.Show());
				Assert.DoesNotContain("Held5", run.Show());
				run.Do("click Draw");
				// hold has one digit per card, 1 for held: 00110.
				run.Until(() => run.Received("DRAW {\"hold\":\"00110\"}"));
				// The held 7H and 7C stay, and the 25 won gives 10025.
				run.Do("send MR {\"cards\": \"2D'QC'7H'7C'9S\", \"winamount\": 25.0, \"realchips\": 10025.0, \"handid\": \"8001\"}");
				run.Until(() => run.Show().Contains("txtWin: 25.00"), 5);
				Assert.Contains("Leave, 2D, QC, 7H, 7C, 9S", Clickable(run));
				Assert.Contains("txtBalance: 10025.00", run.Show());
				Assert.Contains("txtHandId: 8001", run.Show());
			}
		}

		[Fact]
		public void JokerPokerRefusesABetWithoutAChipOverTheLimitOrTheBalanceOrDuringAHand()
		{
			using (HostRun run = AtTable("join JokerPoker", "JokerPoker", "1050"))
			{
				run.Do("click Bet");
				Assert.Contains("AlertMsg: Please select a chip", run.Show());
				AlertGone(run);
				run.Do("click Chip100");
				// Ten 100 chips reach the 1000 limit, so the 25 is refused.
				for (int i = 0; i < 10; i++)
				{
					run.Do("click Bet");
				}
				run.Do("click Chip25", "click Bet");
				Assert.Contains("AlertMsg: Max bet limit reached", run.Show());
				Assert.Contains("txtBet: 1000\n", run.Show());
				AlertGone(run);
				// With 50 left, a 100 chip brings the balance message, although it would also pass
				// the limit.
				run.Do("click Chip100", "click Bet");
				Assert.Contains("AlertMsg: Not enough balance", run.Show());
				AlertGone(run);
				// Once dealt, Bet is refused with Please wait and the balance stays at 50.
				run.Do("click Deal", "click Bet");
				Assert.Contains("AlertMsg: Please wait!", run.Show());
				Assert.Contains("txtBalance: 50.00", run.Show());
			}
		}
	}
}
