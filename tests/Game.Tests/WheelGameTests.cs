/*
 * Plays the wheel tables end to end. Each test logs in through HostRun, opens a table from its
 * lobby picture, places chips by clicking numbered bet spots, checks the MD or R1 request as the
 * host's server recorded it, and answers with a hand result sent as MR. FromStop and
 * AssertStoppedAt measure the wheel's transforms to confirm that the result number ended at the
 * stop marker. Clickable reads the screen's clickable list. Timer tables are put mid-round by an
 * LR message, so their requests go out on the table's own countdown rather than on a Spin click.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class WheelGameTests
	{
		/// <summary>
		/// Logs in and opens a table from its lobby picture; a timer table is then told by the server (LR) that the
		/// round is that many seconds old, so that betting closes a few seconds later.
		/// </summary>
		private static HostRun Table(string picture, string scene, int timer = -1)
		{
			// The default balance text is kept, so every table here starts from 10000.00.
			HostRun run = HostRun.AtTable("click " + picture, scene);
			Assert.Contains("playerIDLabel: player1", run.Show());
			if (timer >= 0)
			{
				// LR's timer is the round's age in seconds, and the label counts down from 40: a
				// timer of 13 shows 00:27.
				run.Do("send LR {\"realchips\":10000.0,\"timer\":" + timer + "}");
				run.Until(() => run.Show().Contains("m_timerLabel: 00:" + (40 - timer).ToString("00")));
			}
			return run;
		}

		private static bool Clickable(HostRun run, string name)
		{
			// The name must stand as a whole word on the same line after "clickable: ", so Chip5
			// does not match Chip50.
			return System.Text.RegularExpressions.Regex.IsMatch(run.Show(), "clickable: .*\\b" + name + "\\b");
		}

		/// <summary>The angle between the wheel's number and the stop marker, seen from the wheel's centre.</summary>
		private static float FromStop(string number)
		{
			Vector3 centre = GameObject.Find("BasePosition").transform.position;
			Vector3 number3 = GameObject.Find("baseWheel").transform.Find(number).position;
			// Both directions start at BasePosition. Vector3.Angle returns 0 to 180 degrees, so
			// the result does not depend on which way the wheel turned.
			return Vector3.Angle(number3 - centre, GameObject.Find("StopPosition").transform.position - centre);
		}

		/// <summary>The wheel has turned the number to the stop marker (the spin's own test stops within 0.05 degrees).</summary>
		private static void AssertStoppedAt(string number)
		{
			float angle = FromStop(number);
			// The message carries the measured angle, so a failure shows how far off the wheel
			// stopped.
			Assert.True(angle < 0.1f, number + " is " + angle + " degrees from the stop marker");
		}

		/// <summary>
		/// Rashi wheel: bets merge per spot, the wheel stops on the sent number, a bonus win is
		/// split on screen, and leaving asks for chips.
		/// </summary>
		[Fact]
		public void RashiWheelSpinsToTheOperatorsNumberAndShowsTheBonusWin()
		{
			using (HostRun run = Table("LuckyRashiWheel", "RashiWheel"))
			{
				// Three chips of 10, on 3, 4 and 3, and then a right click on 4, which takes that
				// bet back. This leaves 20 staked, all on 3.
				run.Do("click Chip10", "click 3", "click 4", "click 3", "rclick 4");
				Assert.Contains("balanceLabel: 9980.00", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Received("MD"));
				// The request has a single MDOS entry for spot 3 with the merged amount 20.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"3\",\"betamount\":20.0,\"maxbetlimit\":5000}]}", run.Sent("MD")[0]);

				// Of winamount 480, bonusamount 40 is shown as the bonus win and the other 440 as
				// the game win. On this table bonus 1 appears as 2X.
				run.Do("send MR {\"comment\":\"0\",\"innerwheelresult\":\"3\",\"bonus\":\"1\",\"bonusamount\":\"40\",\"winamount\":\"480\",\"handid\":\"1001\",\"realchips\":\"10460\"}");
				// Results fill pastResult0 first and pastResult1 next; the slot shows once the
				// wheel has finished, within 15 s.
				run.Until(() => run.Show().Contains("pastResult0: 3"), 15);
				AssertStoppedAt("3");
				string screen = run.Show();
				Assert.Contains("balanceLabel: 10460.00", screen);
				Assert.Contains("HandIdLabel: 1001", screen);
				Assert.Contains("winLabel: 480", screen);
				Assert.Contains("bonusWinScreen_gameWinAmountLabel: Game Win: 440", screen);
				Assert.Contains("bonusWinScreen_bonusWinLabel: Bonus Win: 40", screen);
				Assert.Contains("pastBonus0: 2X", screen);
				run.Until(() => Clickable(run, "Rebet"));

				run.Do("click History");
				// Result 3 is named Pisces, with the bonus multiplier in brackets.
				Assert.Contains("LblWinningHand: \nPisces (2X)", run.Show());
				Assert.Contains("LbHandId: \n1001", run.Show());
				run.Do("click CloseHistory", "click Leave");
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 10460"));
				// Leaving the table sends a getchips request to the server.
				Assert.True(run.Received("getchips"));
			}
		}

		[Fact]
		public void LuckyCricketSendsItsBetsAsR1AndNamesTheSwitchedTeamsPlayer()
		{
			// Seed 1 shuffles the multipliers to 2, 1, 4, 5, 3: the caption at index 2 is not the multiplier 2.
			Random.InitState(1);
			// Lucky Cricket sends R1 instead of MD. After a rejected hand it can spin again, and
			// after the team switch it names the result by the other team.
			using (HostRun run = Table("LuckyCricket", "LuckyCricket"))
			{
				Assert.Equal("IndiaFlag", GameObject.Find("flag").GetComponent<Image>().sprite.name);
				run.Do("click TeamSwitch");
				Assert.Equal("AustraliaFlag", GameObject.Find("flag").GetComponent<Image>().sprite.name);
				// Two chips of 75, on 5 and on 0, leave 9850 from 10000.
				run.Do("click Chip75", "click 5", "click 0", "click Spin");
				Assert.Contains("balanceLabel: 9850.00", run.Show());
				run.Until(() => run.Received("R1"));
				// The R1 body lists both bets of 75, on 5 and on 0, and betamt holds their sum,
				// 150.
				Assert.Equal("R1 {\"md\":\"0,2,1`5`75,1`0`75\",\"betamt\":150.0}", run.Sent("R1")[0]);
				// A comment other than 0, with handid 0, rejects the hand: the alert quotes the
				// comment, and Spin may be clicked again.
				run.Do("send MR {\"comment\":\"table closed\",\"handid\":\"0\"}");
				run.Until(() => run.Show().Contains("AlertMsg: ERROR - Server response: table closed"));
				run.Do("click Spin");
				run.Until(() => run.Sent("R1").Length == 2, 4);

				// realchips 11350 is 9850 plus the 1500 won; bonus 2 shows as 2X here.
				run.Do("send MR {\"comment\":\"0\",\"result\":\"5\",\"bonus\":\"2\",\"winamount\":\"1500\",\"handid\":\"1101\",\"realchips\":\"11350\"}");
				run.Until(() => run.Show().Contains("pastResult0: 5"), 15);
				// The wheel is polled until 5 reaches the marker, rather than checked once.
				run.Until(() => FromStop("5") < 0.1f, 10);
				Assert.Contains("balanceLabel: 11350.00", run.Show());
				Assert.Contains("lastWin: 1500", run.Show());
				Assert.Contains("txtBonus: 2X", run.Show());
				run.Until(() => Clickable(run, "Rebet"));
				run.Do("click History");
				// With the team switched, result 5 is named Australia 6.
				Assert.Contains("LblWinningHand: \nAustralia 6 (2X)", run.Show());
			}
		}

		[Fact]
		public void CardRouletteAutoSpinsUntilStoppedAndNamesTheCard()
		{
			using (HostRun run = Table("LuckyJQKNew", "CardRoulette"))
			{
				// Two steps up and one down leave three auto spins.
				run.Do("click AutoPlus", "click AutoPlus", "click AutoMinus");
				Assert.Contains("txtAutoSpinAmount: 3", run.Show());
				run.Do("click Chip1k", "click 11", "click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				run.Do("send MR {\"comment\":\"table closed\",\"handid\":\"0\"}");
				run.Until(() => run.Show().Contains("AlertMsg: ERROR - Server response: table closed"));
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 2, 4);
				// StopAutoSpin is offered while auto play runs.
				Assert.Matches("clickable: .*\\bStopAutoSpin\\b", run.Show());
				run.Do("send MR {\"comment\":\"0\",\"innerwheelresult\":\"11\",\"winamount\":\"11000\",\"handid\":\"1201\",\"realchips\":\"20000\"}");
				run.Until(() => run.Show().Contains("pastResult0: 11"), 15);
				AssertStoppedAt("11");
				Assert.Contains("balanceLabel: 20000.00", run.Show());

				// The next spin goes by itself; stopped, the count goes back to 1 and no third follows.
				run.Until(() => run.Sent("MD").Length == 3, 6);
				Assert.Contains("txtAutoSpinAmount: 2", run.Show());
				run.Do("click StopAutoSpin");
				Assert.Contains("txtAutoSpinAmount: 1", run.Show());
				run.Do("send MR {\"comment\":\"0\",\"innerwheelresult\":\"2\",\"winamount\":\"0\",\"handid\":\"1202\",\"realchips\":\"19000\"}");
				run.Until(() => run.Show().Contains("pastResult1: 2"), 15);
				run.Until(() => Clickable(run, "Rebet"), 5);
				// The count holds three MDs: the rejected spin, its resend and the one auto spin.
				// Stopping kept a fourth from going out.
				Assert.Equal(3, run.Sent("MD").Length);
				run.Do("click History");
				Assert.Contains("LblWinningHand: \nDiamond K\n\nClub K", run.Show());
			}
		}

		[Fact]
		public void SingleChanceTakesARefreshShowsARejectedHandAndPlaysARound()
		{
			using (HostRun run = Table("LuckyExtraChance", "SingleChance"))
			{
				// refreshChips offers a refresh of 500. Until it is accepted, the chips cannot be
				// taken and a bet click only raises an alert.
				run.Do("send refreshChips {\"realchips\":10500.0,\"refreshAmount\":500.0}");
				run.Until(() => Clickable(run, "Refresh"));
				run.Do("click Chip5", "click 7");
				Assert.False(Clickable(run, "Chip5"));
				Assert.Contains("AlertMsg: Please Accept Refresh Amount", run.Show());
				run.Do("click Refresh");
				// Accepting the refresh sets the balance to the message's realchips, 10500.
				Assert.Contains("balanceLabel: 10500.00", run.Show());

				run.Do("click 7", "click 2", "click Spin");
				// This also waits for the earlier alert to clear, so the next alert seen comes
				// from the rejection.
				run.Until(() => run.Received("MD") && !run.Show().Contains("AlertMsg"), 4);
				run.Do("send MR {\"comment\":\"table closed\",\"handid\":\"0\"}");
				run.Until(() => run.Show().Contains("AlertMsg: ERROR - Server response: table closed"));
				run.Do("send MR {\"comment\":\"0\",\"innerwheelresult\":\"7\",\"winamount\":\"45\",\"handid\":\"1301\",\"realchips\":\"10535\"}");
				run.Until(() => run.Show().Contains("pastResult0: 7"), 15);
				AssertStoppedAt("7");
				Assert.Contains("balanceLabel: 10535.00", run.Show());
				Assert.Contains("winScreen_winAmountLabel: Total Win: 45", run.Show());
			}
		}

		[Fact]
		public void LuckyCricketTimerSendsR1ByItselfSettlesAndPlaysTheNextRound()
		{
			// Joining at second 13 means no Spin click is needed: the R1 goes out on its own when
			// betting closes, within 25 s.
			using (HostRun run = Table("LuckyCricketTimer", "LuckyCricketTimer", 13))
			{
				// The bet is placed before the switch, and the flag still changes.
				run.Do("click Chip50", "click 2", "click TeamSwitch");
				Assert.Equal("AustraliaFlag", GameObject.Find("flag").GetComponent<Image>().sprite.name);
				run.Until(() => run.Received("R1"), 25);
				Assert.Equal("R1 {\"md\":\"0,1,1`2`50\",\"betamt\":50.0}", run.Sent("R1")[0]);
				run.Do("send MR {\"comment\":\"0\",\"result\":\"2\",\"bonus\":\"1\",\"winamount\":\"550\",\"handid\":\"2101\",\"realchips\":\"10500\"}");
				run.Until(() => run.Show().Contains("pastResult0: 2"), 15);
				Assert.Contains("balanceLabel: 10500.00", run.Show());
				Assert.Contains("HandIdLabel: 2101", run.Show());

				// Joined at second 13, the table's own clock opens the next round 36 s later: nothing is sent as it opens,
				// the bets are offered again and go out at its second 36.
				run.Until(() => Clickable(run, "Rebet"), 15);
				run.Do("click Rebet");
				Assert.Contains("balanceLabel: 10450.00", run.Show());
				run.Until(() => run.Sent("R1").Length == 2, 40);
				// The second round's R1 equals the first, bet and team included.
				Assert.Equal(run.Sent("R1")[0], run.Sent("R1")[1]);
			}
		}

		[Fact]
		public void CardRouletteTimerClosesBetsOnTimeSettlesAndPlaysTheNextRound()
		{
			using (HostRun run = Table("LuckyJQKTimerNew", "CardRouletteTimer", 13))
			{
				run.Do("click Chip100", "click 8");
				// At 00:05 the table no longer takes bets, so the click on 9 is refused with an
				// alert.
				run.Until(() => run.Show().Contains("m_timerLabel: 00:05"), 25);
				run.Do("click 9");
				Assert.Contains("AlertMsg: No More Play Please", run.Show());
				run.Until(() => run.Received("MD"), 4);
				// The closed round's MD holds only the bet of 100 on 8.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"8\",\"betamount\":100.0,\"maxbetlimit\":5000}]}", run.Sent("MD")[0]);
				run.Do("send MR {\"comment\":\"0\",\"result\":\"8\",\"winamount\":\"1100\",\"handid\":\"2201\",\"realchips\":\"11000\"}");
				run.Until(() => run.Show().Contains("pastResult0: 8"), 15);
				AssertStoppedAt("8");
				Assert.Contains("balanceLabel: 11000.00", run.Show());
				Assert.Contains("winScreen_winAmountLabel: Total Win: 1100", run.Show());

				// The next round, opened by the table's own clock, sends nothing as it opens and sends the rebet at 36.
				run.Until(() => Clickable(run, "Rebet"), 15);
				run.Do("click Rebet");
				// Rebet stakes the 100 again at once: 11000 - 100 = 10900.
				Assert.Contains("balanceLabel: 10900.00", run.Show());
				run.Until(() => run.Sent("MD").Length == 2, 40);
				Assert.Equal(run.Sent("MD")[0], run.Sent("MD")[1]);
			}
		}

		[Fact]
		public void SingleChanceTimerSendsAnEmptyRoundSettlesPlaysTheNextAndLetsThePlayerLeave()
		{
			using (HostRun run = Table("FunTarget", "SingleChanceTimer", 13))
			{
				// With no bets, the round still sends an MD, with an empty body.
				run.Until(() => run.Received("MD"), 25);
				Assert.Equal("MD {}", run.Sent("MD")[0]);
				// This table reports its result as wheelresult.
				run.Do("send MR {\"comment\":\"0\",\"wheelresult\":\"4\",\"winamount\":\"0\",\"handid\":\"2301\",\"realchips\":\"10000\"}");
				run.Until(() => run.Show().Contains("pastResult0: 4"), 15);
				AssertStoppedAt("4");
				Assert.Contains("HandIdLabel: 2301", run.Show());

				// The next round, opened by the table's own clock, sends nothing as it opens and sends its bet at 36.
				run.Until(() => run.Show().Contains("m_timerLabel: 00:3"), 15);
				// The bet is placed while the countdown reads 00:3x, early in the new round.
				run.Do("click Chip10", "click 7");
				run.Until(() => run.Sent("MD").Length == 2, 40);
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"7\",\"betamount\":10.0,\"maxbetlimit\":5000}]}", run.Sent("MD")[1]);

				// Leaving is held back while bets close, and open again when the next round's betting starts.
				Assert.False(Clickable(run, "Leave"));
				run.Until(() => run.Show().Contains("m_timerLabel: 00:3") && Clickable(run, "Leave"), 15);
				run.Do("click Leave");
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 10000"));
			}
		}

		[Fact]
		public void OddEvenDoubleAndClearFollowTheTablesRules()
		{
			using (HostRun run = Table("LuckyRashiWheel", "RashiWheel"))
			{
				run.Do("click Odd");
				Assert.Contains("AlertMsg: Please select a Chip before placing bets!", run.Show());
				// Even puts a 5 chip on six spots, and 4 gets another 5: 35 staked, leaving 9965.
				run.Do("click Chip5", "click Even", "click 4");
				Assert.Contains("balanceLabel: 9965.00", run.Show());
				// A spot holding a bet has one child under its BetPos; spots 0 to 11 are checked.
				Assert.Equal(6, Enumerable.Range(0, 12).Count(n => GameObject.Find(n + "/BetPos").transform.childCount == 1));
				Assert.Equal("10", GameObject.Find("4/BetPos").GetComponentInChildren<Text>().text);
				// Double doubles every bet: the 35 staked becomes 70, another 35 leaves the
				// balance, and spot 4 goes from 10 to 20.
				run.Do("click Double");
				Assert.Contains("balanceLabel: 9930.00", run.Show());
				Assert.Contains("totalBetLabel: 70", run.Show());
				Assert.Equal("20", GameObject.Find("4/BetPos").GetComponentInChildren<Text>().text);
				// A right click on 4 takes back its 20: 9930 + 20 = 9950.
				run.Do("rclick 4");
				Assert.Contains("balanceLabel: 9950.00", run.Show());
				run.Do("click Clear");
				Assert.Contains("balanceLabel: 10000.00", run.Show());
				// Clear returns the other 50, and with nothing staked Spin is not offered.
				Assert.DoesNotMatch("clickable: .*\\bSpin\\b", run.Show());
			}
		}

		[Fact]
		public void BetsOverTheBalanceAreRefused()
		{
			using (HostRun run = Table("LuckyRashiWheel", "RashiWheel"))
			{
				run.Do("click Chip100", "click 6", "click Spin");
				run.Until(() => run.Received("MD"));
				// A losing hand leaves realchips at 30, below the 100 that Rebet would stake.
				run.Do("send MR {\"comment\":\"0\",\"innerwheelresult\":\"1\",\"winamount\":\"0\",\"handid\":\"1401\",\"realchips\":\"30\"}");
				run.Until(() => Clickable(run, "Rebet") && !run.Show().Contains("AlertMsg"), 20);
				run.Do("click Rebet");
				// The trailing newline pins this exact alert, not the longer one that follows.
				Assert.Contains("AlertMsg: Insufficient Balance\n", run.Show());
				run.Until(() => !run.Show().Contains("AlertMsg"), 4);
				run.Do("click Chip50", "click 6");
				// A single chip of 50 is also above the 30 left, and it draws its own alert.
				Assert.Contains("AlertMsg: Insufficient Balance To Place Bet", run.Show());
				Assert.Contains("balanceLabel: 30.00", run.Show());
			}
		}

		[Fact]
		public void ARejectedHandLetsThePlayerSpinAgain()
		{
			using (HostRun run = Table("LuckyRashiWheel", "RashiWheel"))
			{
				run.Do("click Chip10", "click 3", "click Spin");
				run.Until(() => run.Received("MD"));
				run.Do("send MR {\"comment\":\"table closed\",\"handid\":\"0\"}");
				run.Until(() => run.Show().Contains("AlertMsg: ERROR - Server response: table closed"));
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 2, 4);
				// The resent spin takes nothing more: the balance still shows the single 10
				// staked.
				Assert.Contains("balanceLabel: 9990.00", run.Show());
			}
		}
	}
}
