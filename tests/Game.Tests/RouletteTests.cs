/*
 * Plays the ERoulette tables opened from their lobby room buttons, plain, timer and mini-timer,
 * against the loopback server acting as operator. AtTable enters a room and, for a timer table,
 * waits for its GET_TIME before answering with TIME; the tests bet by clicks, read the MD sent,
 * answer with MR (with PMR first on timer tables) and check the screen, auto-play, history, rebet,
 * refunds and limits.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class RouletteTests
	{
		/// <summary>
		/// Expected MD for 100 on 17 twice and 100 on Red: the 17 chips are merged into one 200
		/// entry with bettype 1, and red goes as bettype 0 with betpos 1.
		/// </summary>
		private const string Bets17AndRed = "MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"17\",\"betamount\":200.0,\"maxbetlimit\":10000},"
			+ "{\"bettype\":0,\"betpos\":\"1\",\"betamount\":100.0,\"maxbetlimit\":50000}]}";

		/// <summary>Logs in and opens a table from its lobby room button; a timer table is told by the operator where its round stands.</summary>
		private static HostRun AtTable(string room, string scene, int timer = -1)
		{
			// The room name is also the lobby text to wait for before clicking it.
			HostRun run = HostRun.AtTable("click " + room, scene, room);
			if (timer >= 0)
			{
				// Waiting for GET_TIME first means the TIME sent next arrives after the table has
				// asked.
				run.Until(() => run.Received("GET_TIME"));
				run.Do("send TIME {\"timer\": " + timer + ", \"game_name\": \"" + scene + "\"}");
				run.Until(() => run.Show().Contains("TimerLabel: Time Left: "));
			}
			return run;
		}

		[Fact]
		public void ERouletteSpinsSettlesAndAutoPlaysTheNextRound()
		{
			using (HostRun run = AtTable("Win36", "ERoulette"))
			{
				Assert.Contains("playerIDLabel: player1", run.Show());
				run.Do("click Chip100", "click 17", "click Red", "click 17");
				// Three 100 chips: 10000 - 300 = 9700.
				Assert.Contains("balanceLabel: 9700.00", run.Show());
				Assert.Contains("totalBetLabel: 300", run.Show());
				run.Do("click Toggle", "click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				Assert.Equal(Bets17AndRed, run.Sent("MD")[0]);

				run.Do("send MR {\"comment\": \"0\", \"wheelresult\": \"17\", \"winamount\": \"3600\", \"handid\": \"1001\", \"realchips\": \"13300\"}");
				run.Until(() => run.Show().Contains("hid: 1001"), 15);
				string screen = run.Show();
				Assert.Contains("resultsLabel: 17\n", screen);
				Assert.Contains("winLabel: <color=#11F02EFF> You Won  : 3600</color>", screen);
				Assert.Contains("balanceLabel: 13300.00", screen);
				Assert.Contains("previousResultsLabel:      17\n", screen);
				Assert.Equal("17", GameObject.FindWithTag("Player").transform.parent.name);

				// Auto-play replays the same bets by itself, charged again, and the new hand settles as the first.
				run.Until(() => run.Sent("MD").Length == 2, 6);
				Assert.Equal(Bets17AndRed, run.Sent("MD")[1]);
				// Charged from the settled 13300: 13300 - 300 = 13000.
				Assert.Contains("balanceLabel: 13000.00", run.Show());
				Assert.Contains("autospinvalue: 8", run.Show());
				run.Do("click Toggle");
				run.Do("send MR {\"comment\": \"0\", \"wheelresult\": \"0\", \"winamount\": \"0\", \"handid\": \"1002\", \"realchips\": \"13000\"}");
				run.Until(() => run.Show().Contains("hid: 1002"), 15);
				// A 0 result shows in green markup and a zero win without it.
				Assert.Contains("resultsLabel: <color=#11F02EFF>0</color>", run.Show());
				Assert.Contains("winLabel:  You Won  : 0", run.Show());

				run.Do("click History");
				screen = run.Show();
				// History keeps both hands in order, each entry separated by a blank line.
				Assert.Contains("m_lBallPosLabel: \n17\n\n0", screen);
				Assert.Contains("m_lHandIDLabel: \n1001\n\n1002", screen);
				run.Do("click CloseHistory", "click Leave");
				// The lobby shows the table's last balance, which the server keeps.
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 13000"));
				Assert.True(run.Received("getchips"));
			}
		}

		[Fact]
		public void ERouletteTimerTakesARefreshThenSendsTheBetsOnTimeAndSettles()
		{
			using (HostRun run = AtTable("Win36Timer", "ERouletteTimer", 46))
			{
				run.Do("send refreshChips {\"realchips\": 10100.5, \"refreshAmount\": 100.5}");
				run.Until(() => run.Show().Contains(" Refresh,"));
				run.Do("click Refresh");
				// Accepting the refresh sets the balance to the refreshed 10100.50; the 300 of
				// bets then leave 9800.50 and no MD goes out before the timer closes betting.
				Assert.Contains("balanceLabel: 10100.50", run.Show());
				run.Do("click Chip100", "click 17", "click Red", "click 17");
				Assert.Contains("balanceLabel: 9800.50", run.Show());
				Assert.False(run.Received("MD"));

				run.Until(() => run.Sent("MD").Length == 1, 8);
				// MD goes out without Spin within 8 s of the TIME reply that set the clock to 46.
				Assert.Equal(Bets17AndRed, run.Sent("MD")[0]);
				run.Do("click 5");
				Assert.Contains("AlertMsg: No More Play Please", run.Show());
				// PMR carries the result and MR only the win, hand id and balance.
				run.Do("send PMR {\"result\": \"17\"}",
					"send MR {\"comment\": \"0\", \"winamount\": \"3600\", \"handid\": \"2001\", \"realchips\": \"13400.5\"}");
				run.Until(() => run.Show().Contains("hid: 2001"), 15);
				string screen = run.Show();
				Assert.Contains("resultsLabel: 17\n", screen);
				Assert.Contains("winLabel: <color=#11F02EFF> You Won  : 3600</color>", screen);
				Assert.Contains("balanceLabel: 13400.50", screen);
				Assert.Contains("previousResultsLabel:        17\n", screen);
				Assert.Equal("17", GameObject.FindWithTag("Player").transform.parent.name);
			}
		}

		[Fact]
		public void ERouletteMiniTimerSettlesARoundAndOffersTheRebetInTheNext()
		{
			using (HostRun run = AtTable("Win36MiniTimer", "ERouletteMiniTimer", 32))
			{
				run.Do("click Chip50", "click 0", "click 1st12", "click 0");
				// 50 on 0, on 1st12 and on 0 again: 10000 - 150 = 9850. 1st12 is sent as bettype 7
				// with betpos 1.
				Assert.Contains("balanceLabel: 9850.00", run.Show());
				run.Until(() => run.Sent("MD").Length == 1, 8);
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"0\",\"betamount\":100.0,\"maxbetlimit\":10000},"
					+ "{\"bettype\":7,\"betpos\":\"1\",\"betamount\":50.0,\"maxbetlimit\":50000}]}", run.Sent("MD")[0]);
				run.Do("send PMR {\"result\": \"0\"}",
					"send MR {\"comment\": \"0\", \"winamount\": \"3600\", \"handid\": \"3001\", \"realchips\": \"13450\"}");
				run.Until(() => run.Show().Contains("hid: 3001"), 15);
				Assert.Contains("resultsLabel: <color=#11F02EFF>0</color>", run.Show());
				Assert.Contains("balanceLabel: 13450.00", run.Show());

				// The next round starts: the last bets are offered again and cost their total once taken.
				run.Do("send TIME {\"timer\": 48, \"game_name\": \"ERouletteMiniTimer\"}");
				// A TIME of 48 shows as Time Left: 40.
				run.Until(() => run.Show().Contains("TimerLabel: Time Left: 40"), 5);
				run.Do("click Rebet");
				// Rebet charges the 150 of last round: 13450 - 150 = 13300, and a 5 chip on 36
				// brings it to 13295.
				Assert.Contains("balanceLabel: 13300.00", run.Show());
				run.Do("click Chip5", "click 36");
				Assert.Contains("balanceLabel: 13295.00", run.Show());
				run.Do("click History");
				Assert.Contains("m_lHandIDLabel: \n3001", run.Show());
				run.Do("click CloseHistory", "click Leave");
				run.Until(() => run.Scene == "MainMenu");
			}
		}

		[Fact]
		public void BetsOverTheBalanceOrTheStraightLimitAreRefused()
		{
			using (HostRun run = AtTable("Win36", "ERoulette"))
			{
				run.Do("click Chip3k", "click 17", "click 17", "click 17");
				// Three 3000 chips on 17 leave 1000; a fourth would make 12000 on one number.
				Assert.Contains("balanceLabel: 1000.00", run.Show());
				run.Do("click 17");
				Assert.Contains("AlertMsg: Straight play should be less than 10000", run.Show());
				run.Do("click Red");
				// 3000 on Red is more than the 1000 left, so the balance and the 9000 total stay;
				// Spin sends only the 17 bet.
				Assert.Contains("AlertMsg: Insufficient Balance To Place Bet", run.Show());
				Assert.Contains("balanceLabel: 1000.00", run.Show());
				Assert.Contains("totalBetLabel: 9000", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"17\",\"betamount\":9000.0,\"maxbetlimit\":10000}]}", run.Sent("MD")[0]);
			}
		}

		[Fact]
		public void DoubleRightClickAndClearChangeTheStakesAndTheBalance()
		{
			using (HostRun run = AtTable("Win36", "ERoulette"))
			{
				run.Do("click Chip100", "click 17", "click Red", "click Double");
				// 100 on 17 and on Red, doubled to 200 each, leave 9600; rclick takes the whole
				// 200 off 17.
				Assert.Contains("balanceLabel: 9600.00", run.Show());
				Assert.Contains("totalBetLabel: 400", run.Show());
				run.Do("rclick 17");
				Assert.Contains("balanceLabel: 9800.00", run.Show());
				Assert.Contains("totalBetLabel: 200", run.Show());
				run.Do("click Clear");
				string screen = run.Show();
				Assert.Contains("balanceLabel: 10000.00", screen);
				Assert.DoesNotContain("totalBetLabel", screen);
				// With no stake left, Spin is no longer shown.
				Assert.DoesNotContain("Spin", screen);
			}
		}

		[Fact]
		public void AResultTheServerRefusesShowsItsMessageAndGivesTheStakeBack()
		{
			using (HostRun run = AtTable("Win36", "ERoulette"))
			{
				run.Do("click Chip100", "click 17", "click Spin");
				run.Until(() => run.Received("MD"));
				// An MR with only comment 1 is enough to refuse the round and return the 100.
				run.Do("send MR {\"comment\": \"1\"}");
				run.Until(() => run.Show().Contains("AlertMsg: Internal server problem occured please try again"));
				Assert.Contains("balanceLabel: 10000.00", run.Show());
				run.Do("click 17");
				Assert.Contains("balanceLabel: 9900.00", run.Show());
			}
		}
	}
}
