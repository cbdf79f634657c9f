/*
 * Runs Lucky Double Chance, plain and timed, as scripted sessions against the two-wheel table.
 * Tests open a table from its lobby picture with AtTable and drive it through HostRun's Do and
 * Until. They check the balance and bet labels, the MD moves sent, and where the wheels stop.
 * AssertWheelAt checks a wheel geometrically: the direction from the wheel centre to a digit must
 * lie within one degree of the direction to the stop mark. Row and column buttons spread one chip
 * over every number they cover. In the MD these appear as separate straight bets, merged with any
 * stake a number already holds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DoubleChanceTests
	{
		/// <summary>
		/// The move the first test expects on both spins. Andar4 comes first, then numbers 17 and
		/// 5, each at 10.
		/// </summary>
		private const string Bets17And5AndAndar4 = "MD {\"MDOS\":[{\"bettype\":2,\"betpos\":\"4\",\"betamount\":10.0},"
			+ "{\"bettype\":1,\"betpos\":\"17\",\"betamount\":10.0},{\"bettype\":1,\"betpos\":\"5\",\"betamount\":10.0}]}";

		/// <summary>Logs in and opens a table from its lobby picture.</summary>
		private static HostRun AtTable(string picture, string scene)
		{
			// The picture name doubles as the third argument to HostRun.AtTable.
			return HostRun.AtTable("click " + picture, scene, picture);
		}

		/// <summary>The wheel's digit points at the stop mark.</summary>
		private static void AssertWheelAt(string wheel, string digit)
		{
			Vector3 centre = GameObject.Find("WheelCentre").transform.position;
			Vector3 stop = GameObject.Find("StopPosition").transform.position - centre;
			// The angle is measured in world space about WheelCentre, so the wheel's own rotation
			// is what moves the digit into line.
			Assert.True(Vector3.Angle(GameObject.Find(wheel + "/" + digit).transform.position - centre, stop) < 1f, wheel + " is not at " + digit);
		}

		[Fact]
		public void DoubleChanceSpinsToTheOperatorsDigitsRebetsAndPlaysASecondRound()
		{
			using (HostRun run = AtTable("Lucky Double Chance", "DoubleChance"))
			{
				Assert.Contains("playerIDLabel: player1", run.Show());
				// The row takes 10 on each of its numbers: 17, 5 and Andar4 make 30, and Row3 adds
				// 100, giving 9870.
				run.Do("click Chip10", "click 17", "click Straight/5", "click Row3", "click Andar4", "hover 17");
				Assert.Contains("balanceLabel: 9870.00", run.Show());
				Assert.Contains("tooltipText: 10", run.Show());
				// Taking Row3 off returns all 100, leaving 30 staked.
				run.Do("unhover 17", "rclick Row3");
				Assert.Contains("balanceLabel: 9970.00", run.Show());
				Assert.Contains("totalBetLabel: 30", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				Assert.Equal(Bets17And5AndAndar4, run.Sent("MD")[0]);

				// The outer digit 1 and inner digit 7 read as 17. The win of 720 lands on 9970,
				// giving 10690.
				run.Do("send MR {\"comment\": \"0\", \"outerwheelresult\": \"1\", \"innerwheelresult\": \"7\", \"winamount\": \"720\", \"realchips\": \"10690\", \"handid\": \"5001\"}");
				run.Until(() => run.Show().Contains("hid: 5001"), 15);
				string screen = run.Show();
				Assert.Contains("resultlabel: 17", screen);
				Assert.Contains("winLabel: 720", screen);
				Assert.Contains("balanceLabel: 10690.00", screen);
				AssertWheelAt("OuterWheel", "1");
				AssertWheelAt("InnerWheel", "7");

				// The bets stay on the table: a new chip waits for Rebet, which charges them again.
				run.Do("click 20");
				Assert.Contains("LblWinScreen: Please Click on Rebet button", run.Show());
				run.Do("click Rebet");
				// Rebet charges the 30 again: 10690 - 30 = 10660.
				Assert.Contains("balanceLabel: 10660.00", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 2);
				Assert.Equal(Bets17And5AndAndar4, run.Sent("MD")[1]);
				run.Do("send MR {\"comment\": \"0\", \"outerwheelresult\": \"4\", \"innerwheelresult\": \"2\", \"winamount\": \"0\", \"realchips\": \"10660\", \"handid\": \"5002\"}");
				run.Until(() => run.Show().Contains("hid: 5002"), 15);
				Assert.Contains("resultlabel: 42", run.Show());
				// The result labels keep one column per hand, oldest first.
				Assert.Contains("OuterResultLabel:   1  4\n", run.Show());
				Assert.Contains("InnerResultLabel:   7  2\n", run.Show());
				AssertWheelAt("OuterWheel", "4");
				AssertWheelAt("InnerWheel", "2");

				run.Do("click History");
				Assert.Contains("m_lHandIDLabel: \n5001\n5002", run.Show());
				run.Do("click CloseHistory", "click Rules");
				Assert.Contains("rulesText: Rules", run.Show());
				// The refresh value waits for a click on Refresh before it reaches the balance.
				run.Do("click CloseRules", "send refreshChips {\"realchips\": 11160.0, \"refreshAmount\": 500.0}");
				run.Until(() => run.Show().Contains(" Refresh,"));
				run.Do("click Refresh");
				Assert.Contains("balanceLabel: 11160.00", run.Show());
				run.Do("click Leave");
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 11160"));
				Assert.True(run.Received("getchips"));
			}
		}

		[Fact]
		public void DoubleChanceTimerSendsItsBetsWhenBettingClosesSettlesAndPlaysTheNextRound()
		{
			using (HostRun run = AtTable("LuckyDoubleChanceTimer", "DoubleChanceTimer"))
			{
				// Two Until calls confirm the table clock is running before the operator's LR
				// resets it.
				run.Until(() => run.Show().Contains("TimerLabel: 5"));
				string clock = run.Show().Split('\n').First(line => line.Contains("TimerLabel"));
				run.Until(() => !run.Show().Contains(clock));

				// The operator's LR says where the round stands: with no bet the client sends an empty move.
				run.Do("send LR {\"realchips\": 10000.0, \"timer\": 49}");
				run.Until(() => run.Sent("MD").Length == 1, 8);
				Assert.Equal("MD {\"MDOS\":[]}", run.Sent("MD")[0]);

				run.Do("send LR {\"realchips\": 10000.0, \"timer\": 45}");
				run.Until(() => run.Show().Contains("TimerLabel: 15"));
				// 37 and Bahar2 take 50 each, and Column7 takes 50 on ten numbers. That is 600 in
				// all, leaving 9400.
				run.Do("click Chip50", "click 37", "click Bahar2", "click Column7");
				Assert.Contains("balanceLabel: 9400.00", run.Show());
				run.Until(() => run.Show().Contains("TimerLabel: 10"), 8);
				// At TimerLabel 10 betting is closed, so the chip is refused and the balance is
				// untouched.
				run.Do("click 55");
				Assert.Contains("AlertMsg: No More Play Please", run.Show());
				Assert.Contains("balanceLabel: 9400.00", run.Show());
				run.Until(() => run.Sent("MD").Length == 2, 8);
				// 37 appears once at 100, its own 50 merged with Column7's. The column's other
				// nine numbers follow at 50 each.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":5,\"betpos\":\"2\",\"betamount\":50.0},{\"bettype\":1,\"betpos\":\"37\",\"betamount\":100.0},"
					+ string.Join(",", new[] { 7, 17, 27, 47, 57, 67, 77, 87, 97 }.Select(n => "{\"bettype\":1,\"betpos\":\"" + n + "\",\"betamount\":50.0}")) + "]}", run.Sent("MD")[1]);

				run.Do("send MR {\"comment\": \"0\", \"outerwheelresult\": \"3\", \"innerwheelresult\": \"7\", \"winamount\": \"4500\", \"realchips\": \"13900\", \"handid\": \"6001\"}");
				run.Until(() => run.Show().Contains("hid: 6001"), 15);
				string screen = run.Show();
				Assert.Contains("resultlabel: 37", screen);
				Assert.Contains("winLabel: 4500", screen);
				Assert.Contains("balanceLabel: 13900.00", screen);
				AssertWheelAt("OuterWheel", "3");
				AssertWheelAt("InnerWheel", "7");

				// The table's own clock opens the next round 9 s after the result (69-second round), offers the bets
				// again and sends them at second 54.
				run.Until(() => run.Show().Contains(" Rebet,"), 12);
				run.Do("click Rebet");
				// Rebet charges the same 600 again: 13900 - 600 = 13300.
				Assert.Contains("balanceLabel: 13300.00", run.Show());
				run.Until(() => run.Sent("MD").Length == 3, 60);
				Assert.Equal(run.Sent("MD")[1], run.Sent("MD")[2]);

				// A hand id seen before is taken for a broken connection: back to the login.
				run.Do("send MR {\"comment\": \"0\", \"outerwheelresult\": \"0\", \"innerwheelresult\": \"0\", \"winamount\": \"0\", \"realchips\": \"13900\", \"handid\": \"6001\"}");
				run.Until(() => run.Scene == "Login");
			}
		}

		[Fact]
		public void RowAndColumnBetsShareTheStraightCapOfTheirNumbers()
		{
			using (HostRun run = AtTable("Lucky Double Chance", "DoubleChance"))
			{
				// 500 on 18, then a chip of 1000 that only 500 of fits under the cap of 1000.
				run.Do("click Chip500", "click 18", "click Chip1k", "click 18");
				Assert.Contains("balanceLabel: 9000.00", run.Show());
				run.Do("click Chip10", "click Row1");
				Assert.Contains("LblWinScreen: Max Bet Limit Will Reach!", run.Show());
				// Row1 takes 10 on each of its numbers except 18, which is at the cap. That is 90
				// taken, with the alert.
				Assert.Contains("balanceLabel: 8910.00", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				Assert.Contains("{\"bettype\":1,\"betpos\":\"18\",\"betamount\":1000.0}", run.Sent("MD")[0]);
				Assert.Contains("{\"bettype\":1,\"betpos\":\"19\",\"betamount\":10.0}", run.Sent("MD")[0]);
				// Counting the "bettype" occurrences gives the number of bets: 18 plus the nine
				// row numbers.
				Assert.Equal(10, run.Sent("MD")[0].Split("bettype").Length - 1);
			}
		}

		[Fact]
		public void AChipOverTheSpotLimitOrTheBalanceIsRefused()
		{
			using (HostRun run = AtTable("Lucky Double Chance", "DoubleChance"))
			{
				// Andar1 takes 3000. A second 3000 chip would pass the 5000 board-spot limit, so
				// it is refused.
				run.Do("click Chip3k", "click Andar1", "click Andar1");
				Assert.Contains("LblWinScreen: Maximum play amount is 5000 Board Bet position", run.Show());
				run.Do("click Bahar1", "click Bahar2");
				Assert.Contains("balanceLabel: 1000.00", run.Show());
				// With 1000 left, a 3000 chip is refused and nothing changes.
				run.Do("click Bahar3");
				Assert.Contains("LblWinScreen: Insufficient Balance To Place Bet", run.Show());
				Assert.Contains("balanceLabel: 1000.00", run.Show());
				Assert.Contains("totalBetLabel: 9000", run.Show());
			}
		}

		[Fact]
		public void DoubleStopsAtASpotLimitAndClearGivesTheStakesBack()
		{
			using (HostRun run = AtTable("Lucky Double Chance", "DoubleChance"))
			{
				// 500 on 17 and 100 on Bahar3 double to 1000 and 200, giving 8800 and a total of
				// 1200.
				run.Do("click Chip500", "click 17", "click Chip100", "click Bahar3", "click Double");
				Assert.Contains("balanceLabel: 8800.00", run.Show());
				Assert.Contains("totalBetLabel: 1200", run.Show());
				// A second double would put 2000 on 17, over its 1000 cap, so none of the bets
				// double.
				run.Do("click Double");
				Assert.Contains("LblWinScreen: Spot play is exceeding maximum play amount  1000 for Board Bets", run.Show());
				Assert.Contains("balanceLabel: 8800.00", run.Show());
				run.Do("rclick 17");
				Assert.Contains("balanceLabel: 9800.00", run.Show());
				run.Do("click Clear");
				Assert.Contains("balanceLabel: 10000.00", run.Show());
				// With nothing staked, the total label is hidden.
				Assert.DoesNotContain("totalBetLabel", run.Show());
			}
		}

		[Fact]
		public void TimerTableTrimsAStraightChipToTheCapAndRefusesOverALimitOrTheBalance()
		{
			using (HostRun run = AtTable("LuckyDoubleChanceTimer", "DoubleChanceTimer"))
			{
				// The round's first second reminds the player to pick a chip and one message shows at a time: the operator's
				// LR puts the table past it.
				run.Do("send LR {\"realchips\": 10000.0, \"timer\": 10}");
				run.Until(() => run.Show().Contains("TimerLabel: 50") && !run.Show().Contains("AlertMsg"));
				// The 3000 chip is trimmed to the straight cap of 1000.
				run.Do("click Chip3k", "click 17");
				Assert.Contains("balanceLabel: 9000.00", run.Show());
				run.Do("click 17");
				Assert.Contains("LblWinScreen: Max Bet Limit Will Reach!", run.Show());
				run.Until(() => !run.Show().Contains("LblWinScreen"));
				// Andar1 and Andar2 take 3000 each. The repeat on Andar1 is refused, leaving 3000.
				run.Do("click Andar1", "click Andar2", "click Andar1");
				Assert.Contains("AlertMsg: Will Reach Max Bet Limit With This Chip, So Try With Another Chip!", run.Show());
				Assert.Contains("balanceLabel: 3000.00", run.Show());
				run.Until(() => !run.Show().Contains("AlertMsg"));
				// Bahar1 uses up the last 3000. Bahar2 then fails for balance, with 10000 staked
				// in all.
				run.Do("click Bahar1", "click Bahar2");
				Assert.Contains("AlertMsg: Insufficient Balance To Place Bet", run.Show());
				Assert.Contains("balanceLabel: 00.00", run.Show());
				Assert.Contains("totalBetLabel: 10000", run.Show());
			}
		}

		[Fact]
		public void TimerTableDoublesAndTakesBackARowOfBets()
		{
			using (HostRun run = AtTable("LuckyDoubleChanceTimer", "DoubleChanceTimer"))
			{
				// Row2 takes 10 on each of its ten numbers and 37 takes 100, so 200 is spent.
				run.Do("click Chip10", "click Row2", "click Chip100", "click 37");
				Assert.Contains("balanceLabel: 9800.00", run.Show());
				run.Do("click Double");
				Assert.Contains("balanceLabel: 9600.00", run.Show());
				Assert.Contains("totalBetLabel: 400", run.Show());
				// Taking Row2 off returns its doubled 200 and leaves 37's 200.
				run.Do("rclick Row2");
				Assert.Contains("balanceLabel: 9800.00", run.Show());
				Assert.Contains("totalBetLabel: 200", run.Show());
				run.Do("click Clear");
				Assert.Contains("balanceLabel: 10000.00", run.Show());
			}
		}
	}
}
