/*
 * Runs the wheel-of-riches table and the dice colour table through chips, server results, bonus
 * and free-spin messages, limit and payout updates, and refreshes. It checks the labels, the sent
 * MD, and where the result marker or the dice end up. AtTable clicks a room button when one is
 * given and otherwise joins the scene by name.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WheelOfRichesTests
	{
		private static HostRun AtTable(string scene, string roomButton = null)
		{
			return HostRun.AtTable(roomButton != null ? "click " + roomButton : "join " + scene, scene, "WheelOfRiches", "10000");
		}

		[Fact]
		public void WheelOfRichesSpinsToTheNumberSentSettlesAndOffersTheRebet()
		{
			using (HostRun run = AtTable("WheelOfRiches", "WheelOfRiches"))
			{
				Assert.Contains("playerIDLabel: player1", run.Show());
				run.Do("click Chip100", "click 17", "click 17", "click Red", "rclick Red");
				// Two 100 chips go on 17, and Red is placed and taken back: 9800.
				Assert.Contains("balanceLabel: 9800.00", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				// The limit sent with 17 is 500 here, the same spot cap that the limits fact runs
				// into.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"17\",\"betamount\":200.0,\"maxbetlimit\":500}]}", run.Sent("MD")[0]);

				run.Do("send MR {\"comment\": \"0\", \"wheelresult\": \"17\", \"winamount\": \"3500\", \"handid\": \"2001\", \"realchips\": \"13300\"}");
				run.Until(() => run.Show().Contains("HandIdLabel: 2001"), 20);
				string screen = run.Show();
				Assert.Contains("resultsLabel: <color=#FF3535>17</color>", screen);
				Assert.Contains("winLabel: 3500", screen);
				Assert.Contains("balanceLabel: 13300.00", screen);
				// The result marker must be a child of the pocket named by the result.
				Assert.Equal("17", GameObject.Find("ResultMarker(Clone)").transform.parent.name);

				run.Until(() => run.Show().Contains(" Rebet,"), 6);
				run.Do("click Rebet");
				// Rebet charges 200: 13300 - 200 = 13100.
				Assert.Contains("balanceLabel: 13100.00", run.Show());
				run.Do("click Leave");
				run.Until(() => run.Scene == "MainMenu");
				Assert.True(run.Received("getchips"));
			}
		}

		[Fact]
		public void BonusAndFreeSpinsSettleOnlyOnceTheirScreensAreDone()
		{
			using (HostRun run = AtTable("WheelOfRiches", "WheelOfRiches"))
			{
				run.Do("click Chip100", "click 17", "click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				run.Do("send MR {\"comment\": \"0\", \"wheelresult\": \"38\", \"winamount\": \"500\", \"handid\": \"2001\", \"realchips\": \"10400\", \"bonus\": true, \"bonusvalue\": \"5\"}");
				run.Until(() => run.Show().Contains("bonusLabel: Bonus: x5"), 20);
				// While the bonus shows, the balance is still 9900, the 100 stake already taken;
				// 10400 arrives later, and the bonus label is gone by then.
				Assert.Contains("balanceLabel: 9900.00", run.Show());
				run.Until(() => run.Show().Contains("balanceLabel: 10400.00"), 5);
				Assert.DoesNotContain("bonusLabel", run.Show());

				run.Until(() => run.Show().Contains(" Rebet,"), 6);
				run.Do("click Rebet", "click Spin");
				run.Until(() => run.Sent("MD").Length == 2);
				run.Do("send MR {\"comment\": \"0\", \"wheelresult\": \"37\", \"winamount\": \"0\", \"handid\": \"2002\", \"realchips\": \"10300\", \"freespin\": true, \"freespincount\": 1}");
				run.Until(() => run.Show().Contains("freeSpinsLabel: Free Spins: 1"), 20);
				run.Until(() => run.Sent("MD").Length == 3, 8);
				// The free spin makes the client send a third MD that holds only the freespin flag
				// and no stakes.
				Assert.Equal("MD {\"MDOS\":[{\"freespin\":true}]}", run.Sent("MD")[2]);
				Assert.Contains("freeSpinsRemaining: Free Spins Remaining: 1", run.Show());
				// MRFS settles the free spin, and with remainingspins at 0 the remaining label
				// must disappear.
				run.Do("send MRFS {\"freespinresult\": \"17\", \"freespinwin\": \"3500\", \"realchips\": \"13800\", \"remainingspins\": 0}");
				run.Until(() => run.Show().Contains("balanceLabel: 13800.00"), 20);
				Assert.Contains("winLabel: 3500", run.Show());
				Assert.DoesNotContain("freeSpinsRemaining", run.Show());
				run.Until(() => run.Show().Contains(" Rebet,"), 6);
			}
		}

		[Fact]
		public void WheelOfRichesLimitsPayoutsAndRefreshFollowTheServer()
		{
			using (HostRun run = AtTable("WheelOfRiches", "WheelOfRiches"))
			{
				run.Do("click Chip500", "click 17", "click 17");
				// The second 500 on 17 is refused against the 500 spot limit, and only the first
				// is charged.
				Assert.Contains("alert: Maximum play amount is 500 Board Bet position", run.Show());
				Assert.Contains("balanceLabel: 9500.00", run.Show());
				run.Until(() => !run.Show().Contains("alert: "), 3);
				// betdetails raises the table maximum to 1000, and PAYOUT replaces the rates
				// before the next clicks.
				run.Do("send betdetails {\"minbet\": \"2\", \"maxbet\": \"1000\"}",
					"send PAYOUT {\"straight\": \"3.5\", \"split\": \"1.7\", \"onerow\": \"1.1\", \"tworow\": \"0.5\", \"corner\": \"0.8\", \"column\": \"0.2\", \"evenodd\": \"0.1\", \"redblack\": \"0.1\", \"dozen\": \"0.2\"}",
					"wait 0.2", "click 18", "click Red");
				// 18 takes 500 (9000, with 1000 staked), and Red would pass the new 1000 total.
				Assert.Contains("alert: Total Max Bet Limit Reached!", run.Show());
				Assert.Contains("balanceLabel: 9000.00", run.Show());
				run.Do("click Rules");
				// The rules show each sent rate ten times over: 3.5 as 35.00 and 0.8 as 8.00.
				Assert.Contains("payout0: 35.00", run.Show());
				Assert.Contains("payout3: 8.00", run.Show());
				run.Do("click CloseRules");

				run.Do("send refreshChips {\"realchips\": 10500.0, \"refreshAmount\": 500.0}");
				run.Until(() => run.Show().Contains(" Refresh,") && !run.Show().Contains("alert: "), 3);
				run.Do("click Spin");
				// Spin is blocked while a refresh waits to be accepted.
				Assert.Contains("alert: Please Accept Refresh Amount", run.Show());
				run.Do("click Refresh");
				// Accepting gives 10500 minus the 1000 still staked.
				Assert.Contains("balanceLabel: 9500.00", run.Show());
				run.Do("click Clear");
				Assert.Contains("balanceLabel: 10500.00", run.Show());
			}
		}

		[Fact]
		public void DiceColorRollsTheDiceSentAndChargesTheLastStakeOnTheNextChip()
		{
			using (HostRun run = AtTable("DiceColor"))
			{
				run.Do("click Chip100", "click Red", "click Red", "click Blue", "rclick Blue");
				// Red takes two 100 chips, and Blue is placed and taken back: 9800.
				Assert.Contains("balanceLabel:  9800", run.Show());
				run.Do("click Roll");
				run.Until(() => run.Sent("MD").Length == 1);
				// This table sends betposition rather than betpos, and the limit is 1000.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betposition\":\"4\",\"betamount\":200.0,\"maxbetlimit\":1000}]}", run.Sent("MD")[0]);

				run.Do("send MR {\"dice1result\": \"4\", \"dice2result\": \"1\", \"dice3result\": \"4\", \"dicestotal\": \"9\", \"facesflag\": \"face4\", \"winamount\": \"600\", \"realchips\": \"10400\", \"handid\": \"3001\"}");
				run.Until(() => run.Show().Contains("handIDText: 3001"), 8);
				Assert.Contains("balanceLabel:  10400", run.Show());
				Assert.Contains("paidAmt: 600", run.Show());
				Assert.True(GameObject.Find("face4").GetComponent<UnityEngine.UI.Image>().enabled);
				// The face flag enables the image of that name, and the second die is left rotated
				// 270 degrees about x.
				Assert.True(Quaternion.AngleAxis(270, Vector3.right) == GameObject.Find("Dice2").transform.rotation);

				// The first chip after a result stakes the last round's bets again.
				run.Do("click Blue");
				Assert.Contains("balanceLabel:  10100", run.Show());
				// The 200 restaked on Red plus the new 100 on Blue gives 300: 10400 - 300 = 10100.
				Assert.Contains("totalBetLabel: 300", run.Show());
				run.Do("click History");
				Assert.Contains("m_lResultLabel: \nRed Yellow Red", run.Show());
				run.Do("click CloseHistory", "click Leave");
				run.Until(() => run.Scene == "MainMenu");
			}
		}

		[Fact]
		public void DiceColorRefusesADoubleTheBalanceCannotCover()
		{
			using (HostRun run = AtTable("DiceColor"))
			{
				run.Do("click Chip100", "click Red", "click Red", "click Roll");
				run.Until(() => run.Sent("MD").Length == 1);
				run.Do("send MR {\"dice1result\": \"1\", \"dice2result\": \"2\", \"dice3result\": \"3\", \"dicestotal\": \"6\", \"facesflag\": \"none\", \"winamount\": \"0\", \"realchips\": \"300\", \"handid\": \"3001\"}");
				run.Until(() => run.Show().Contains("handIDText: 3001"), 8);
				// Double stakes the last 200 again (100 left), which cannot pay 200 more.
				run.Do("click Double");
				Assert.Contains("balanceLabel:  100", run.Show());
				// After the doubling is declined, the balance stays at 100 and the total at 200.
				Assert.Contains("totalBetLabel: 200", run.Show());
			}
		}
	}
}
