/*
 * Plays the neighbours roulette tables, plain, timer and mini-timer, against the loopback server
 * acting as operator. Each test logs a player in through Table, bets by clicks, waits for the MD
 * carrying the bets and answers with the operator's messages: MR alone on the plain table, PMR
 * with the result and then MR on the timer tables. Assertions read the sent MD text, the rendered
 * screen and the pocket holding the ball.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class NeighbourRouletteTests
	{
		/// <summary>Logs in and opens a neighbours table: by the lobby's picture, or by join for the plain game.</summary>
		private static HostRun Table(string user, string enter, string scene, string clock = null)
		{
			HostRun run = HostRun.LoggedIn(user: user);
			// The TIME reply is set up before entering, so it is in place when the table's
			// GET_TIME reaches the server; a clock of 37 shows Time Left: 13 on the timer table
			// and 33 shows 7 on the mini-timer table.
			if (clock != null)
			{
				run.Do("on GET_TIME send TIME {\"timer\":" + clock + ",\"game_name\":\"" + scene + "\"}");
			}
			run.Do(enter);
			run.Until(() => run.Scene == scene && run.Show().Contains("balanceLabel: 10000.00"));
			Assert.Contains("playerIDLabel: " + user, run.Show());
			return run;
		}

		/// <summary>The ball (tagged Player) rests in the pocket of the number.</summary>
		private static void AssertBallIn(string pocket)
		{
			// The pocket is read as the name of the ball's parent object.
			Assert.Equal(pocket, GameObject.FindWithTag("Player").transform.parent.name);
		}

		[Fact]
		public void PlainTablePlaysARoundToTheOperatorsResult()
		{
			using (HostRun run = Table("player1", "join RouletteNeighbours", "RouletteNeighbours"))
			{
				// Two 10 chips on 17 and Red, then 50 on 2nd12 which rclick takes off again: 10000
				// - 20 = 9980. Chip10 stays clickable while Chip50, the chip last chosen, does
				// not.
				run.Do("click Chip10", "click Straight/17", "click Red", "click Chip50", "click 2nd12", "rclick 2nd12");
				Assert.Contains("balanceLabel: 9980.00", run.Show());
				Assert.Matches("clickable: .*\\bChip10\\b", run.Show());
				Assert.DoesNotMatch("clickable: .*\\bChip50\\b", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Received("MD"));
				// Straight 17 goes as bettype 1 with betpos 17 and the red bet as bettype 0 with
				// betpos 1, each with its own maxbetlimit.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"17\",\"betamount\":10.0,\"maxbetlimit\":10000},"
					+ "{\"bettype\":0,\"betpos\":\"1\",\"betamount\":10.0,\"maxbetlimit\":50000}]}", run.Sent("MD").Last());

				run.Do("send MR {\"comment\":\"0\",\"wheelresult\":\"17\",\"winamount\":\"360\",\"handid\":\"1001\",\"realchips\":\"10340\"}");
				run.Until(() => run.Show().Contains("resultsLabel: 17"), 15);
				string screen = run.Show();
				// Balance, win and hid come from the realchips, winamount and handid of MR.
				Assert.Contains("balanceLabel: 10340.00", screen);
				Assert.Contains("winLabel: <color=#11F02EFF> You Won  : 360</color>", screen);
				Assert.Contains("hid: 1001", screen);
				Assert.Contains("previousResultsLabel:        17", screen);
				Assert.Matches("clickable: .*\\bRebet\\b", screen);
				AssertBallIn("17");
			}
		}

		[Fact]
		public void TimerTableSendsItsBetsWhenBettingClosesAndSettlesTheRound()
		{
			using (HostRun run = Table("player2", "click Lucky36NeighbourTimer", "RouletteNeighboursTimer", "37"))
			{
				run.Until(() => run.Show().Contains("TimerLabel: Time Left: 13"));
				run.Do("click Chip50", "click Straight/8", "click Column3");
				// Two 50 chips, on straight 8 and on column 3: 10000 - 100 = 9900. No Spin is
				// clicked; MD goes out when the timer closes betting.
				Assert.Contains("balanceLabel: 9900.00", run.Show());
				run.Until(() => run.Received("MD"));
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"8\",\"betamount\":50.0,\"maxbetlimit\":10000},"
					+ "{\"bettype\":8,\"betpos\":\"3\",\"betamount\":50.0,\"maxbetlimit\":50000}]}", run.Sent("MD").Last());

				// On the timer table the result comes in PMR and MR carries no wheelresult, yet
				// the ball still lands in pocket 8.
				run.Do("send PMR {\"result\":\"8\"}", "send MR {\"comment\":\"0\",\"winamount\":\"1800\",\"handid\":\"2001\",\"realchips\":\"11800\"}");
				run.Until(() => run.Show().Contains("resultsLabel: 8"), 15);
				string screen = run.Show();
				Assert.Contains("balanceLabel: 11800.00", screen);
				Assert.Contains("winLabel: <color=#11F02EFF> You Won  : 1800</color>", screen);
				Assert.Contains("hid: 2001", screen);
				AssertBallIn("8");
			}
		}

		[Fact]
		public void MiniTimerTableSendsItsBetsAndSettlesTheRoundInItsOwnRoom()
		{
			using (HostRun run = Table("player3", "click Lucky36NeighbourMiniTimer", "RouletteNeighboursMiniTimer", "33"))
			{
				run.Until(() => run.Show().Contains("TimerLabel: Time Left: 7"));
				run.Do("click Chip5", "click Even");
				run.Until(() => run.Received("MD"));
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":0,\"betpos\":\"3\",\"betamount\":5.0,\"maxbetlimit\":50000}]}", run.Sent("MD").Last());

				run.Do("send PMR {\"result\":\"0\"}", "send MR {\"comment\":\"0\",\"winamount\":\"0\",\"handid\":\"3001\",\"realchips\":\"9995\"}");
				// A 0 result is shown in green, and a zero win without the colour markup.
				run.Until(() => run.Show().Contains("resultsLabel: <color=#11F02EFF>0</color>"), 15);
				string screen = run.Show();
				Assert.Contains("balanceLabel: 9995.00", screen);
				Assert.Contains("winLabel:  You Won  : 0", screen);
				Assert.Contains("hid: 3001", screen);
				AssertBallIn("0");
			}
		}

		[Fact]
		public void NeighboursSpotBetsTheNumberAndItsTwoWheelNeighboursOnEachSide()
		{
			using (HostRun run = Table("player4", "join RouletteNeighbours", "RouletteNeighbours"))
			{
				// 0 sits between 26 and 32 on the wheel, with 3 and 15 beyond them; a straight on 32 takes the second chip.
				run.Do("click Chip10", "click Straight/32", "click Track0");
				// Track0 puts a 10 chip on each of five numbers, 50 in all, after the 10 on 32:
				// 10000 - 60 = 9940.
				Assert.Contains("balanceLabel: 9940.00", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Received("MD"));
				string bets = run.Sent("MD").Last();
				foreach (string number in new[] { "0", "3", "15", "26" })
				{
					Assert.Contains("{\"bettype\":1,\"betpos\":\"" + number + "\",\"betamount\":10.0,", bets);
				}
				Assert.Contains("{\"bettype\":1,\"betpos\":\"32\",\"betamount\":20.0,", bets);
				// Only five bet entries are sent: the two chips on 32 are merged into one 20
				// entry.
				Assert.Equal(5, bets.Split("bettype").Length - 1);
			}
		}

		[Fact]
		public void FailedResultShowsTheServersProblemRefundsAndFreesTheTable()
		{
			using (HostRun run = Table("player5", "join RouletteNeighbours", "RouletteNeighbours"))
			{
				run.Do("click Chip100", "click Straight/7", "click Spin");
				run.Until(() => run.Received("MD"));
				run.Do("send MR {\"comment\":\"1\",\"wheelresult\":\"7\",\"winamount\":\"0\",\"handid\":\"1\",\"realchips\":\"9900\"}");
				// A comment of 1 in MR is taken as a failure: the stake of 100 comes back, and a
				// new bet is charged from the restored 10000.
				run.Until(() => run.Show().Contains("AlertMsg: Internal server problem occured please try again"));
				Assert.Contains("balanceLabel: 10000.00", run.Show());
				run.Do("click Straight/9");
				Assert.Contains("balanceLabel: 9900.00", run.Show());
				Assert.Matches("clickable: .*\\bSpin\\b", run.Show());
			}
		}

		[Fact]
		public void TimerTablesNeighboursOfNineAreItsWheelNeighbours()
		{
			using (HostRun run = Table("player2", "click Lucky36NeighbourTimer", "RouletteNeighboursTimer", "38"))
			{
				// 9 sits between 31 and 22 on the wheel, with 14 and 18 beyond them.
				run.Do("click Chip10", "click Track9");
				run.Until(() => run.Received("MD"));
				string bets = run.Sent("MD").Last();
				foreach (string number in new[] { "9", "14", "18", "22", "31" })
				{
					Assert.Contains("{\"bettype\":1,\"betpos\":\"" + number + "\",", bets);
				}
				// The neighbour bet is sent as five separate straights and nothing more.
				Assert.Equal(5, bets.Split("bettype").Length - 1);
			}
		}

		[Fact]
		public void TimerTableSendsTheNextRoundsBetsAfterItsClockSkipsSecondFifty()
		{
			using (HostRun run = Table("player2", "click Lucky36NeighbourTimer", "RouletteNeighboursTimer", "45"))
			{
				run.Until(() => run.Received("MD"));
				// The clock jumps from 45 to 51 and 58 without ever reporting 50, then starts
				// again at 45; a second MD must still be sent within 3 s of that.
				run.Do("send TIME {\"timer\":51,\"game_name\":\"RouletteNeighboursTimer\"}", "wait 0.2",
					"send TIME {\"timer\":58,\"game_name\":\"RouletteNeighboursTimer\"}", "wait 2.5",
					"send TIME {\"timer\":45,\"game_name\":\"RouletteNeighboursTimer\"}");
				run.Until(() => run.Sent("MD").Length == 2, 3);
			}
		}
	}
}
