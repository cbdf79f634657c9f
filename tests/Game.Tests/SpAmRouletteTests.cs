/*
 * Drives the American roulette scenes through scripted clicks and injected server messages, then
 * checks the screen labels, the outgoing MD bet list and the pocket where the ball lands. The
 * scenes are the plain, timer and mini timer tables, each on a double-zero board and an
 * eighteen-number board. Each fact opens its table through AtTable. For timer scenes, AtTable also
 * pushes an LR carrying the current second and waits for the countdown to reach it. TimeLeft reads
 * the countdown from the screen, and AssertBallIn reads the ball's place in the scene graph.
 * Within a fact the order matters: chips are placed, the MD is awaited, then the MR is injected,
 * and its hand id appearing as hid usually marks that settling is done.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SpAmRouletteTests
	{
		/// <summary>
		/// Logs in and opens a table: by its lobby picture, or by join where no picture names it; for a timer table the
		/// operator's "LR" then says which second of the round it is, and the table opens again there: its countdown (to
		/// second countdown) shows the rest.
		/// </summary>
		private static HostRun AtTable(string enter, string scene, int second = -1, int countdown = 0)
		{
			HostRun run = HostRun.AtTable(enter, scene, "Lucky36wlg1");
			// A negative second, which is the default, skips the LR, so plain tables open as they
			// are.
			if (second >= 0)
			{
				run.Do("send LR {\"realchips\": 10000.0, \"timer\": " + second + ", \"pastresults\": \"\"}");
				// Waits until the shown time left is at most countdown minus second; with 34 and
				// 50 that means 16 seconds or fewer. TimeLeft returns int.MaxValue while the timer
				// label is absent, so the wait cannot end before the label appears.
				run.Until(() => TimeLeft(run) <= countdown - second);
			}
			// Every table, timer or not, must show the logged-in player before a fact gets it.
			Assert.Contains("playerIDLabel: player1", run.Show());
			return run;
		}

		/// <summary>
		/// Reads the whole number after "Time Left: " in the screen dump; only the first match
		/// counts.
		/// </summary>
		private static int TimeLeft(HostRun run)
		{
			Match left = Regex.Match(run.Show(), "TimerLabel: Time Left: (\\d+)");
			return left.Success ? int.Parse(left.Groups[1].Value) : int.MaxValue;
		}

		/// <summary>
		/// The ball object carries the Player tag and must sit as a child of the pocket object
		/// named by the server's number, so 00 is checked as 37 on the double-zero board.
		/// </summary>
		private static void AssertBallIn(string pocket)
		{
			Assert.Equal(pocket, GameObject.FindWithTag("Player").transform.parent.name);
		}

		[Fact]
		public void PlainTableSpinsToDoubleZeroAndPlaysTheRebetRound()
		{
			using (HostRun run = AtTable("click Lucky36wlg1", "SpecialAmRoulette"))
			{
				// Two 100 chips go on 17 and one on 00, while Red is placed and then taken back by
				// the right-click: 10000 - 300 = 9700.
				run.Do("click Chip100", "click 17", "click 00", "click Red", "click 17", "rclick Red");
				Assert.Contains("balanceLabel: 9700.00", run.Show());
				Assert.Contains("totalBetLabel: 300", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				// 17 goes out holding both 100 chips, and 00 goes out as position 37; Red is
				// absent because it was removed before Spin.
				string bets = "MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"17\",\"betamount\":200.0,\"maxbetlimit\":10000},"
					+ "{\"bettype\":1,\"betpos\":\"37\",\"betamount\":100.0,\"maxbetlimit\":10000}]}";
				Assert.Equal(bets, run.Sent("MD")[0]);

				run.Do("send MR {\"comment\": \"0\", \"wheelresult\": \"37\", \"winamount\": \"3500\", \"handid\": \"1001\", \"realchips\": \"13200\"}");
				// The hand id shows as hid only after settling, so the labels are read after it
				// appears.
				run.Until(() => run.Show().Contains("hid: 1001"), 15);
				string screen = run.Show();
				Assert.Contains("resultsLabel: 00\n", screen);
				Assert.Contains("winLabel: 3500\n", screen);
				Assert.Contains("balanceLabel: 13200.00", screen);
				Assert.Contains("previousResultsLabel:         00\n", screen);
				AssertBallIn("37");

				// The settled chips stay; only Rebet takes them again, charged once more, for the next spin.
				run.Do("click 5");
				Assert.Contains("AlertMsg: Please Click on Rebet button", run.Show());
				run.Do("click Rebet");
				// Rebet charges the 300 again: 13200 - 300 = 12900.
				Assert.Contains("balanceLabel: 12900.00", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 2);
				// The rebet round must send exactly the same MD as the first round.
				Assert.Equal(bets, run.Sent("MD")[1]);
				run.Do("send MR {\"comment\": \"0\", \"wheelresult\": \"17\", \"winamount\": \"0\", \"handid\": \"1002\", \"realchips\": \"12900\"}");
				run.Until(() => run.Show().Contains("hid: 1002"), 15);
				Assert.Contains("resultsLabel: 17\n", run.Show());
				// The history now lists the newest result, 17, above the earlier 00.
				Assert.Contains("previousResultsLabel:     17\n        00\n", run.Show());
				AssertBallIn("17");

				run.Do("click Leave");
				// The fact waits until the menu shows the last realchips, and a getchips message
				// must have reached the host.
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 12900"));
				Assert.True(run.Received("getchips"));
			}
		}

		[Fact]
		public void TimerTableTakesATopUpSendsTheBetsOnTimeAndSettles()
		{
			// Opens at second 34 of a 50-second countdown, so betting starts with 16 seconds or
			// fewer left.
			using (HostRun run = AtTable("click FunRoulette", "SpecialAmRouletteTimer", 34, 50))
			{
				// This logic takes every extension response but "MR" and "refreshChips" for a top-up (README); the
				// heartbeat would be one, so it is held off for this run.
				run.Host.Server.HeartbeatInterval = TimeSpan.FromMinutes(10);
				// A top-up is only offered at first; the balance changes only once Refresh is
				// clicked.
				run.Do("send TOPUP {\"realchips\": 10100.5, \"refreshAmount\": 100.5}");
				run.Until(() => run.Show().Contains(" Refresh,"));
				run.Do("click Refresh");
				Assert.Contains("balanceLabel: 10100.50", run.Show());
				run.Do("click Chip100", "click 17", "click 00", "click 00");
				// Three 100 chips are placed: 10100.50 - 300 = 9800.50.
				Assert.Contains("balanceLabel: 9800.50", run.Show());
				// Timer tables hold their bets until the countdown ends, so nothing goes out on a
				// click.
				Assert.False(run.Received("MD"));

				run.Until(() => run.Sent("MD").Length == 1, 12);
				// Here 17 holds one chip and 00 holds two, the reverse of the plain table.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"17\",\"betamount\":100.0,\"maxbetlimit\":10000},"
					+ "{\"bettype\":1,\"betpos\":\"37\",\"betamount\":200.0,\"maxbetlimit\":10000}]}", run.Sent("MD")[0]);
				run.Do("click 5");
				// Once the MD is out, any chip is refused.
				Assert.Contains("AlertMsg: No More Play Please", run.Show());
				// The MR of a timer table carries the number under "result" and has no comment
				// field.
				run.Do("send MR {\"result\": \"37\", \"winamount\": \"7000\", \"handid\": \"2001\", \"realchips\": \"16800.5\"}");
				run.Until(() => run.Show().Contains("hid: 2001"), 15);
				string screen = run.Show();
				// The timer scene wraps the result in colour markup instead of writing a plain
				// line.
				Assert.Contains("resultsLabel: <color=7CFC00>00</color>", screen);
				Assert.Contains("winLabel: 7000\n", screen);
				Assert.Contains("balanceLabel: 16800.50", screen);
				AssertBallIn("37");
			}
		}

		[Fact]
		public void MiniTimerTableSendsTheBetsOnTimeSettlesAndOffersThemInTheNextRound()
		{
			// Opens with 15 seconds or fewer left (45 - 30).
			using (HostRun run = AtTable("click Lucky36miniTimerwlg1", "SpecialAmRouletteMiniTimer", 30, 45))
			{
				run.Do("send refreshChips {\"realchips\": 10100.5, \"refreshAmount\": 100.5}");
				run.Until(() => run.Show().Contains(" Refresh,"));
				// Until the pending refresh is accepted, a chip is refused with an alert and not
				// charged.
				run.Do("click 0");
				Assert.Contains("AlertMsg: Accept Refresh Amount", run.Show());
				run.Do("click Refresh", "click Chip50", "click 0", "click 1st12", "click 0");
				// Two 50 chips go on 0 and one on 1st12: 10100.50 - 150 = 9950.50.
				Assert.Contains("balanceLabel: 9950.50", run.Show());
				Assert.False(run.Received("MD"));

				run.Until(() => run.Sent("MD").Length == 1, 12);
				// The two 50 chips on 0 go out merged as 100, while 1st12 is its own entry at
				// position 1 with the larger limit.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"0\",\"betamount\":100.0,\"maxbetlimit\":10000},"
					+ "{\"bettype\":7,\"betpos\":\"1\",\"betamount\":50.0,\"maxbetlimit\":50000}]}", run.Sent("MD")[0]);
				run.Do("send MR {\"result\": \"0\", \"winamount\": \"3600\", \"handid\": \"3001\", \"realchips\": \"13550.5\"}");
				run.Until(() => run.Show().Contains("hid: 3001"), 15);
				string screen = run.Show();
				Assert.Contains("resultsLabel: 0\n", screen);
				Assert.Contains("winLabel: 3600\n", screen);
				Assert.Contains("balanceLabel: 13550.50", screen);
				Assert.Contains("previousResultsLabel:          0\n", screen);
				AssertBallIn("0");

				// The next round offers the settled chips again, charged once taken.
				run.Until(() => run.Show().Contains(" Rebet,"), 12);
				run.Do("click Rebet");
				// Rebet takes the 150 again: 13550.50 - 150 = 13400.50, and a stake of 100 shows
				// again.
				Assert.Contains("balanceLabel: 13400.50", run.Show());
				Assert.Contains("amount: 100\n", run.Show());
				run.Do("click Leave");
				run.Until(() => run.Scene == "MainMenu");
			}
		}

		[Fact]
		public void MiniTimerTableWithoutBetsSendsAnEmptyList()
		{
			// Opens with 9 or fewer seconds left (45 - 36); with no chips placed, the MD still
			// goes out, carrying an empty MDOS.
			using (HostRun run = AtTable("click Lucky36miniTimerwlg1", "SpecialAmRouletteMiniTimer", 36, 45))
			{
				run.Until(() => run.Sent("MD").Length == 1, 6);
				Assert.Equal("MD {\"MDOS\":[]}", run.Sent("MD")[0]);
			}
		}

		[Fact]
		public void AStakeIsCappedOnEveryNumberItCoversAndByTheBalance()
		{
			using (HostRun run = AtTable("click Lucky36wlg1", "SpecialAmRoulette"))
			{
				// 17 holds the cap; red leaves it alone, black would add a share to it.
				run.Do("click Chip5k", "click 17", "click Chip100", "click Red");
				// 5000 goes on 17 and 100 on Red: 10000 - 5100 = 4900.
				Assert.Contains("balanceLabel: 4900.00", run.Show());
				run.Do("click Black");
				Assert.Contains("AlertMsg: Max straight bet is 5000", run.Show());
				run.Do("click Chip5k", "click Even");
				// Even does not cover 17, so it fails only on balance: 5000 is more than the 4900
				// left, and nothing is charged.
				Assert.Contains("AlertMsg: Insufficient Balance To Place Bet\n", run.Show());
				Assert.Contains("balanceLabel: 4900.00", run.Show());
				Assert.Contains("totalBetLabel: 5100", run.Show());

				// Taken back, 17's stake is free again.
				run.Do("rclick 17", "click Chip100", "click Black");
				// Removing 17 returns 5000 (9900), so Black's 100 now fits: 9800.
				Assert.Contains("balanceLabel: 9800.00", run.Show());
				run.Do("click Clear");
				Assert.Contains("balanceLabel: 10000.00", run.Show());
				// Clear refunds every chip, and the total label disappears entirely instead of
				// showing zero.
				Assert.DoesNotContain("totalBetLabel", run.Show());
			}
		}

		[Fact]
		public void AResultTheServerRefusesGivesTheStakeBackAndFreesTheTable()
		{
			using (HostRun run = AtTable("click Lucky36wlg1", "SpecialAmRoulette"))
			{
				run.Do("click Chip100", "click 17", "click Spin");
				run.Until(() => run.Received("MD"));
				// While the MD waits for its MR, chips are refused with Please wait.
				run.Do("click 5");
				Assert.Contains("AlertMsg: Please wait", run.Show());
				// A comment of 1 gives an alert instead of a settlement: the 100 stake is
				// returned, and the 9900 realchips is not shown.
				run.Do("send MR {\"comment\": \"1\", \"wheelresult\": \"17\", \"winamount\": \"0\", \"handid\": \"1\", \"realchips\": \"9900\"}");
				run.Until(() => run.Show().Contains("AlertMsg: Internal server problem occured please try again"));
				Assert.Contains("balanceLabel: 10000.00", run.Show());
				run.Do("click 5");
				Assert.Contains("balanceLabel: 9900.00", run.Show());
				// Afterwards the table is usable again: the still-selected 100 chip charges on 5,
				// and Spin is clickable.
				Assert.Matches("clickable: .*\\bSpin\\b", run.Show());
			}
		}

		[Fact]
		public void EighteenNumberTableSpinsToDoubleZeroAndPlaysTheRebetRound()
		{
			using (HostRun run = AtTable("join SpecialAmRoulette18", "SpecialAmRoulette18"))
			{
				// 17, 00 and 10to18 take 100 each, while Red is placed and taken back: 9700.
				run.Do("click Chip100", "click 17", "click 00", "click 10to18", "click Red", "rclick Red");
				Assert.Contains("balanceLabel: 9700.00", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				// On this board 00 goes out as 19, and 10to18 goes out as type 0 at position 6
				// with the 50000 limit.
				string bets = "MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"17\",\"betamount\":100.0,\"maxbetlimit\":10000},"
					+ "{\"bettype\":1,\"betpos\":\"19\",\"betamount\":100.0,\"maxbetlimit\":10000},"
					+ "{\"bettype\":0,\"betpos\":\"6\",\"betamount\":100.0,\"maxbetlimit\":50000}]}";
				Assert.Equal(bets, run.Sent("MD")[0]);

				run.Do("send MR {\"comment\": \"0\", \"wheelresult\": \"19\", \"winamount\": \"1700\", \"handid\": \"1001\", \"realchips\": \"11400\"}");
				run.Until(() => run.Show().Contains("hid: 1001"), 15);
				// The result label fills in after the hand id here, so it needs its own wait; it
				// shows 19 as 00 with a leading space.
				run.Until(() => run.Show().Contains("resultsLabel:  00\n"));
				Assert.Contains("winLabel: 1700\n", run.Show());
				Assert.Contains("balanceLabel: 11400.00", run.Show());
				AssertBallIn("19");

				run.Do("click Rebet");
				// Rebet charges 300: 11400 - 300 = 11100.
				Assert.Contains("balanceLabel: 11100.00", run.Show());
				Assert.Contains("previousResultsLabel:          00\n", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 2);
				Assert.Equal(bets, run.Sent("MD")[1]);
				run.Do("send MR {\"comment\": \"0\", \"wheelresult\": \"17\", \"winamount\": \"0\", \"handid\": \"1002\", \"realchips\": \"11100\"}");
				// Both conditions must hold together, because the hand id and the result label
				// update separately.
				run.Until(() => run.Show().Contains("hid: 1002") && run.Show().Contains("resultsLabel:  17\n"), 15);
				AssertBallIn("17");

				run.Do("click Leave");
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 11100"));
				Assert.True(run.Received("getchips"));
			}
		}

		[Fact]
		public void EighteenNumberTimerTableSendsTheBetsOnTimeAndSettles()
		{
			// Opens with 15 seconds or fewer left (60 - 45).
			using (HostRun run = AtTable("join SpecialAmRoulette18Timer", "SpecialAmRoulette18Timer", 45, 60))
			{
				run.Do("send refreshChips {\"realchips\": 10100.5, \"refreshAmount\": 100.5}");
				run.Until(() => run.Show().Contains(" Refresh,"));
				run.Do("click Refresh", "click Chip50", "click 00", "click Column2", "click 00", "rclick Column2");
				// Two 50 chips go on 00, and Column2 is placed and taken back: 10100.50 - 100 =
				// 10000.50.
				Assert.Contains("balanceLabel: 10000.50", run.Show());
				Assert.False(run.Received("MD"));

				run.Until(() => run.Sent("MD").Length == 1, 12);
				// Only 00 goes out, as 19 with the merged 100, because the removed column sends
				// nothing.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"19\",\"betamount\":100.0,\"maxbetlimit\":10000}]}", run.Sent("MD")[0]);
				run.Do("click 5");
				Assert.Contains("AlertMsg: No More Play Please", run.Show());
				run.Do("send MR {\"result\": \"19\", \"winamount\": \"3500\", \"handid\": \"4001\", \"realchips\": \"13500.5\"}");
				run.Until(() => run.Show().Contains("hid: 4001"), 15);
				string screen = run.Show();
				// Even a timer result on this board shows 00 with the leading space.
				Assert.Contains("resultsLabel:  00\n", screen);
				Assert.Contains("winLabel: 3500\n", screen);
				Assert.Contains("balanceLabel: 13500.50", screen);
				AssertBallIn("19");
			}
		}

		[Fact]
		public void EighteenNumberMiniTimerTableSettlesAndOffersTheBetsInTheNextRound()
		{
			using (HostRun run = AtTable("join SpecialAmRoulette18MiniTimer", "SpecialAmRoulette18MiniTimer", 40, 55))
			{
				run.Do("click Chip10", "click 7", "click Even");
				// 10 goes on 7 and 10 on Even: 10000 - 20 = 9980.
				Assert.Contains("balanceLabel: 9980.00", run.Show());
				run.Until(() => run.Sent("MD").Length == 1, 12);
				// Even goes out as type 0 at position 3 with the 50000 limit.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"7\",\"betamount\":10.0,\"maxbetlimit\":10000},"
					+ "{\"bettype\":0,\"betpos\":\"3\",\"betamount\":10.0,\"maxbetlimit\":50000}]}", run.Sent("MD")[0]);
				run.Do("send MR {\"result\": \"7\", \"winamount\": \"180\", \"handid\": \"5001\", \"realchips\": \"10160\"}");
				run.Until(() => run.Show().Contains("hid: 5001"), 15);
				Assert.Contains("resultsLabel:  7\n", run.Show());
				Assert.Contains("balanceLabel: 10160.00", run.Show());
				AssertBallIn("7");

				run.Until(() => run.Show().Contains(" Rebet,"), 12);
				run.Do("click Rebet");
				// Rebet stakes the 20 again: 10160 - 20 = 10140.
				Assert.Contains("balanceLabel: 10140.00", run.Show());
			}
		}

		[Fact]
		public void EighteenNumberBetsShareTheirStakeOverTheNumbersTheyCover()
		{
			using (HostRun run = AtTable("join SpecialAmRoulette18", "SpecialAmRoulette18"))
			{
				// 17 (black, high, third six, second column) holds the cap: each bet that covers it is refused.
				run.Do("click Chip5k", "click 17", "click Chip100", "click Black");
				Assert.Contains("AlertMsg: Max straight bet is 5000", run.Show());
				// Each of these spots also covers 17, so each is refused; checking the balance
				// after every click shows that none slipped through.
				foreach (string covering in new[] { "10to18", "3rd6", "Column2" })
				{
					run.Do("click " + covering);
					Assert.Contains("balanceLabel: 5000.00", run.Show());
				}
				run.Do("click Red", "click 1to9", "click 1st6", "click 2nd6", "click Column1", "click 00");
				Assert.Contains("balanceLabel: 4400.00", run.Show());
				// None of these covers 17, so all six take 100: 5000 - 600 = 4400, and the total
				// is 5000 + 600.
				Assert.Contains("totalBetLabel: 5600", run.Show());
			}
		}
	}
}
