/*
 * Plays the rooms opened with the join command, the twelve-number table, its timer form and CR,
 * against the loopback server acting as operator. Table enters a room and, for a timer room, sends
 * LR with the round's timer; tests then bet by clicks, wait for MD and answer with MR. Besides
 * settling, they check rebet, refresh, auto-play, refunds on a refused result and the per-number
 * and balance limits.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class Roulette12Tests
	{
		/// <summary>Logs in and opens a room that no lobby picture names; a timer table is told by the operator's LR where its round stands.</summary>
		private static HostRun Table(string room, int timer = -1)
		{
			HostRun run = HostRun.AtTable("join " + room, room);
			if (timer >= 0)
			{
				// LR sets the balance to 10000 and the round's timer; the label then shows 35
				// minus it, so 24 gives Time Left: 11 and 27 gives 8.
				run.Do("send LR {\"realchips\": 10000.0, \"timer\": " + timer + "}");
				run.Until(() => run.Show().Contains("TimerLabel: Time Left: " + (35 - timer)));
			}
			Assert.Contains("playerIDLabel: player1", run.Show());
			return run;
		}

		/// <summary>The ball (tagged Player) rests in the pocket of the number.</summary>
		private static void AssertBallIn(string pocket)
		{
			Assert.Equal(pocket, GameObject.FindWithTag("Player").transform.parent.name);
		}

		[Fact]
		public void TwelveNumberTableSpinsToTheOperatorsResultAndKeepsItsHistory()
		{
			using (HostRun run = Table("SpecialRoulette12"))
			{
				// 100 on 5, on Red and on 5 again, then 10 on 4to9 which rclick removes: 10000 -
				// 300 = 9700. The two chips on 5 are sent as one 200 entry.
				run.Do("click Chip100", "click 5", "click Red", "click 5", "click Chip10", "click 4to9", "rclick 4to9");
				Assert.Contains("balanceLabel: 9700.00", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"5\",\"betamount\":200.0,\"maxbetlimit\":10000},"
					+ "{\"bettype\":0,\"betpos\":\"1\",\"betamount\":100.0,\"maxbetlimit\":50000}]}", run.Sent("MD")[0]);

				run.Do("send MR {\"comment\": \"0\", \"wheelresult\": \"5\", \"winamount\": \"2600\", \"handid\": \"1001\", \"realchips\": \"12300.5\"}");
				run.Until(() => run.Show().Contains("hid: 1001"), 15);
				string screen = run.Show();
				Assert.Contains("resultsLabel: 5\n", screen);
				Assert.Contains("winLabel: 2600\n", screen);
				Assert.Contains("balanceLabel: 12300.50", screen);
				AssertBallIn("5");

				// The chips stay: a new chip waits for the rebet, which charges them again and moves the result to the past results.
				run.Do("click Chip2", "click 0");
				Assert.Contains("AlertMsg: Please Click on Rebet button", run.Show());
				run.Do("click Rebet", "click 0");
				// Rebet charges the kept 300 and the new 2 chip on 0 goes through: 12300.50 - 300
				// - 2 = 11998.50.
				Assert.Contains("balanceLabel: 11998.50", run.Show());
				Assert.Contains("previousResultsLabel: <color=#ff0000ff>5</color>\n", run.Show());
				run.Do("click History");
				// History lists the result and its hand id under their labels.
				Assert.Contains("m_lBallPosLabel: \n5", run.Show());
				Assert.Contains("m_lHandIDLabel: \n1001", run.Show());
				run.Do("click CloseHistory", "click Leave");
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 12300.5"));
			}
		}

		[Fact]
		public void TimerTableTakesARefreshSendsItsBetsWhenBettingClosesSettlesAndOffersTheRebet()
		{
			using (HostRun run = Table("SpecialRoulette12Timer", 24))
			{
				run.Do("send refreshChips {\"realchips\": 10100.5, \"refreshAmount\": 100.5}");
				run.Until(() => run.Show().Contains(" Refresh,"));
				run.Do("click Chip100", "click 7");
				// Until the refresh offer is accepted with the Refresh button, a chip is refused
				// with this alert.
				Assert.Contains("AlertMsg: Accept Refresh Amount", run.Show());
				// 100 on 7 and on Even, doubled to 200 each, then rclick takes the whole 200 off
				// Even: only 7 at 200 stays, and 10100.50 - 200 = 9900.50.
				run.Do("click Refresh", "click 7", "click Even", "click Double", "rclick Even");
				Assert.Contains("balanceLabel: 9900.50", run.Show());
				Assert.Contains("totalBetLabel: 200", run.Show());
				Assert.Empty(run.Sent("MD"));

				// No Spin: MD goes out on its own once betting closes, within 8 s.
				run.Until(() => run.Sent("MD").Length == 1, 8);
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"7\",\"betamount\":200.0,\"maxbetlimit\":10000}]}", run.Sent("MD")[0]);
				run.Do("click 3");
				// Bets after MD is sent are refused.
				Assert.Contains("AlertMsg: No More Play Please", run.Show());
				// Here the result comes in the result field of MR instead of wheelresult.
				run.Do("send MR {\"result\": \"7\", \"winamount\": \"2400\", \"handid\": \"2001\", \"realchips\": \"12300.5\"}");
				run.Until(() => run.Show().Contains("hid: 2001"), 15);
				string screen = run.Show();
				Assert.Contains("resultsLabel: 7\n", screen);
				Assert.Contains("winLabel: 2400\n", screen);
				Assert.Contains("balanceLabel: 12300.50", screen);
				AssertBallIn("7");

				// In the next round the same bets are offered again and cost their total once taken.
				run.Until(() => run.Show().Contains("TimerLabel: Time Left: 3") && run.Show().Contains(" Rebet,"), 12);
				run.Do("click Rebet");
				// Rebet charges the kept 200: 12300.50 - 200 = 12100.50.
				Assert.Contains("balanceLabel: 12100.50", run.Show());
				Assert.Contains("previousResultsLabel: <color=#ff0000ff>7</color>\n", run.Show());
				run.Do("click Leave");
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 12300.5"));
			}
		}

		[Fact]
		public void TimerTableSendsAnEmptyListForARoundWithoutBets()
		{
			using (HostRun run = Table("SpecialRoulette12Timer", 27))
			{
				run.Until(() => run.Sent("MD").Length == 1, 5);
				// With no bets the MDOS list is empty but MD still goes out.
				Assert.Equal("MD {\"MDOS\":[]}", run.Sent("MD")[0]);
			}
		}

		[Fact]
		public void CRSpinsSettlesAndAutoPlaysTheLastBets()
		{
			using (HostRun run = Table("CR"))
			{
				run.Do("click Chip100", "click 17", "click Red", "click Toggle", "click Spin");
				// Toggle turns auto-play on before Spin; the two 100 chips leave 9800.
				Assert.Contains("balanceLabel: 9800.00", run.Show());
				run.Until(() => run.Sent("MD").Length == 1);
				string bets = "MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"17\",\"betamount\":100.0,\"maxbetlimit\":10000},"
					+ "{\"bettype\":0,\"betpos\":\"1\",\"betamount\":100.0,\"maxbetlimit\":50000}]}";
				Assert.Equal(bets, run.Sent("MD")[0]);

				run.Do("send MR {\"comment\": \"0\", \"wheelresult\": \"17\", \"winamount\": \"3700\", \"handid\": \"3001\", \"realchips\": \"13500\"}");
				run.Until(() => run.Show().Contains("hid: 3001"), 15);
				string screen = run.Show();
				Assert.Contains("resultsLabel: 17\n", screen);
				Assert.Contains("winLabel: <color=#11F02EFF> You Won  : 3700</color>", screen);
				Assert.Contains("balanceLabel: 13500.00", screen);
				AssertBallIn("17");

				// Auto-play sends the same bets again by itself, charged again.
				run.Until(() => run.Sent("MD").Length == 2, 6);
				Assert.Equal(bets, run.Sent("MD")[1]);
				// The repeat is charged from the settled 13500: 13500 - 200 = 13300.
				Assert.Contains("balanceLabel: 13300.00", run.Show());
				Assert.Contains("previousResultsLabel:      17\n", run.Show());
				// Toggle again turns auto-play off before the refused result.
				run.Do("click Toggle");

				// A result the server refuses shows its message and gives the stake back.
				run.Do("send MR {\"comment\": \"1\", \"wheelresult\": \"0\", \"winamount\": \"0\", \"handid\": \"3002\", \"realchips\": \"13300\"}");
				run.Until(() => run.Show().Contains("AlertMsg: Internal server problem occured please try again"));
				// The refund returns the 200 of the repeated bets, back to 13500.
				Assert.Contains("balanceLabel: 13500.00", run.Show());
			}
		}

		[Fact]
		public void TwelveNumberBetsAreCappedPerNumberIncludingTheirShareOfOutsideBets()
		{
			using (HostRun run = Table("SpecialRoulette12"))
			{
				run.Do("click Chip3k", "click 5", "click 5");
				// The second 3000 chip would put 6000 on 5, so it is refused.
				Assert.Contains("AlertMsg: Max straight bet is 3000", run.Show());
				run.Do("click 7", "click 9", "click 11");
				// 3000 each on 5, 7 and 9 leaves 1000, too little for a 3000 chip on 11.
				Assert.Contains("AlertMsg: Insufficient Balance To Place Bet", run.Show());
				Assert.Contains("balanceLabel: 1000.00", run.Show());
				// A chip on the odd numbers puts a sixth of it on 5, which already holds the cap; the even numbers take it.
				run.Do("click Chip1k", "click Odd");
				Assert.Contains("AlertMsg: Max straight bet is 3000", run.Show());
				run.Do("click Even");
				// The 1000 on Even takes the balance to zero, shown as 00.00, with 10000 staked in
				// all; Clear returns it all and removes the total label.
				Assert.Contains("balanceLabel: 00.00", run.Show());
				Assert.Contains("totalBetLabel: 10000", run.Show());
				run.Do("click Clear");
				Assert.Contains("balanceLabel: 10000.00", run.Show());
				Assert.DoesNotContain("totalBetLabel", run.Show());
			}
		}

		[Fact]
		public void CRRefusesAStraightOverItsLimitAndABetOverTheBalance()
		{
			using (HostRun run = Table("CR"))
			{
				run.Do("click Chip100", "click 17", "click Chip3k", "click 17", "click 17", "click 17", "click 17");
				// 100 and then four 3000 chips on 17: the third makes 9100, the fourth would make
				// 12100 and is refused.
				Assert.Contains("AlertMsg: Straight play should be less than 10000", run.Show());
				Assert.Contains("balanceLabel: 900.00", run.Show());
				run.Do("click Red");
				// Then a 3000 chip on Red exceeds the 900 left.
				Assert.Contains("AlertMsg: Insufficient Balance To Place Bet", run.Show());
				Assert.Contains("totalBetLabel: 9100", run.Show());
			}
		}

		[Fact]
		public void TwelveNumberResultTheServerRefusesShowsItsMessageAndGivesTheStakeBack()
		{
			using (HostRun run = Table("SpecialRoulette12"))
			{
				run.Do("click Chip50", "click 9", "click Double", "click Spin");
				run.Until(() => run.Received("MD"));
				// 50 on 9 doubled to 100 leaves 9900.
				Assert.Contains("balanceLabel: 9900.00", run.Show());
				run.Do("send MR {\"comment\": \"1\", \"wheelresult\": \"9\", \"winamount\": \"0\", \"handid\": \"1002\", \"realchips\": \"9900\"}");
				run.Until(() => run.Show().Contains("AlertMsg: Internal server problem occured please try again"));
				Assert.Contains("balanceLabel: 10000.00", run.Show());
				run.Do("click 9");
				// After the refund a fresh 50 chip on 9 is charged and Spin is offered again.
				Assert.Contains("balanceLabel: 9950.00", run.Show());
				Assert.Matches("clickable: .*\\bSpin\\b", run.Show());
			}
		}

		[Fact]
		public void CRSettlesASecondRoundWhoseHandIdIsZero()
		{
			using (HostRun run = Table("CR"))
			{
				run.Do("click Chip100", "click 17", "click Spin", "send MR {\"comment\": \"0\", \"wheelresult\": \"17\", \"winamount\": \"3600\", \"handid\": \"0\", \"realchips\": \"13500\"}");
				// A handid of 0 is shown as dashes, and the table still goes on to a second round.
				run.Until(() => run.Show().Contains("hid: -----"), 15);
				run.Do("click Rebet", "click Spin", "send MR {\"comment\": \"0\", \"wheelresult\": \"5\", \"winamount\": \"0\", \"handid\": \"0\", \"realchips\": \"13400\"}");
				// Result 5 shows in red markup, and the scene is still CR afterwards.
				run.Until(() => run.Show().Contains("resultsLabel: <color=#ff0000ff>5</color>"), 15);
				Assert.Equal("CR", run.Scene);
			}
		}
	}
}
