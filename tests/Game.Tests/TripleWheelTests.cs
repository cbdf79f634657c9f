/*
 * Covers the triple-wheel tables, plain and timer, and the three-times-in-one roulette. It clicks
 * chips and spots, injects LR and MR messages, and reads labels, tooltips and the sent MD. AtTable
 * opens a table from its lobby picture, and for timer scenes it sets the round second through LR
 * and waits for the label to show 60 minus that second. MR builds the three-wheel result message.
 * Group spots such as rows and columns charge a chip for each number they cover, and they are sent
 * summed per number, so a number hit by several spots goes out once with the combined stake.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TripleWheelTests
	{
		/// <summary>Logs in and opens a table from its lobby picture; a timer table is then told by the operator's LR where its round stands.</summary>
		private static HostRun AtTable(string picture, string scene, string balance, int timer = -1)
		{
			// The last argument joins the scene's balance prefix with 10000, giving for example
			// "balanceLabel: 10000" or "balanceTxt: 10000".
			HostRun run = HostRun.AtTable("click " + picture, scene, picture, balance + "10000");
			if (timer >= 0)
			{
				run.Do("send LR {\"realchips\": 10000.0, \"timer\": " + timer + ", \"pastresults\": \"\"}");
				// Waits for the exact remaining time: a timer of 44 gives "TimerLabel: 16".
				run.Until(() => run.Show().Contains("TimerLabel: " + (60 - timer) + "\n"));
			}
			return run;
		}

		private static string MR(int w1, int w2, int w3, string win, string hand, string chips)
		{
			// The wheel results go in as bare numbers, while win, hand and chips go in as quoted
			// strings.
			return "send MR {\"comment\": \"0\", \"wheel1result\": " + w1 + ", \"wheel2result\": " + w2 + ", \"wheel3result\": " + w3
				+ ", \"winamount\": \"" + win + "\", \"handid\": \"" + hand + "\", \"realchips\": \"" + chips + "\"}";
		}

		[Fact]
		public void TripleWheelSendsTheSummedBetsSettlesAndAutoPlays()
		{
			using (HostRun run = AtTable("LuckyTripleChance", "TripleWheel", "balanceLabel: "))
			{
				Assert.Contains("playerIDLabel: player1", run.Show());
				// Combo and Inner take 100 each, Row/3 and Col/7 cover ten numbers each at 100 per
				// number, Triple/47 takes 100, and Range300 itself costs nothing: 2300 in all.
				run.Do("click Chip100", "click Combo/37", "click Row/3", "click Col/7", "click Inner/5", "click Range300", "click Triple/47");
				Assert.Contains("balanceLabel: 7700.00", run.Show());
				Assert.Contains("totalBetLabel: 2300", run.Show());
				run.Do("click Toggle", "click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				// Inner bets go first; straight, row and column bets go out as one type 3 amount per number, triple bets as type 6.
				string move = run.Sent("MD")[0];
				// 37 is hit by the combo, the row and the column, so it goes out once at 300;
				// Triple/47, placed in range 300, goes out as 347.
				Assert.StartsWith("MD {\"MDOS\":[{\"bettype\":2,\"betpos\":\"5\",\"betamount\":100.0},{\"bettype\":3,\"betpos\":\"37\",\"betamount\":300.0},", move);
				Assert.EndsWith("{\"bettype\":3,\"betpos\":\"97\",\"betamount\":100.0},{\"bettype\":6,\"betpos\":\"347\",\"betamount\":100.0}]}", move);
				// 21 entries: one inner, 19 distinct numbers from the combo, row and column (20
				// minus the shared 37), and one triple.
				Assert.Equal(21, Regex.Matches(move, "bettype").Count);

				run.Do(MR(3, 4, 7, "2400", "1001", "10100"));
				run.Until(() => run.Show().Contains("hid: 1001"), 15);
				string screen = run.Show();
				// The three wheel results 3, 4 and 7 are joined into 347.
				Assert.Contains("resultlabel: 347\n", screen);
				Assert.Contains("winLabel: 2400\n", screen);
				Assert.Contains("balanceLabel: 10100.00", screen);
				Assert.Contains("OuterResultLabel:  347\n", screen);

				run.Do("click History");
				Assert.Contains("m_lBallPosLabel: \n347\n", run.Show());
				Assert.Contains("m_lHandIDLabel: \n1001\n", run.Show());
				run.Do("click CloseHistory", "click Rules", "click CloseRules");

				// Auto-play rebets the same table by itself four seconds later.
				run.Until(() => run.Sent("MD").Length == 2, 8);
				// The automatic rebet sends the identical MD and charges the 2300 again: 10100 -
				// 2300 = 7800.
				Assert.Equal(move, run.Sent("MD")[1]);
				Assert.Contains("balanceLabel: 7800.00", run.Show());
				Assert.Contains("autospinvalue: 8", run.Show());
				run.Do("click Leave");
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 10100"));
			}
		}

		[Fact]
		public void GroupBetsShareTheNumbersChipAndClearingByTypeKeepsOtherRanges()
		{
			using (HostRun run = AtTable("LuckyTripleChance", "TripleWheel", "balanceLabel: "))
			{
				// Row/3 and Col/7 at 10 per number cost 200, and 37 lies in both, so its tooltip
				// adds up to 20.
				run.Do("click Chip10", "click Row/3", "click Col/7", "hover Combo/37");
				Assert.Contains("balanceLabel: 9800.00", run.Show());
				Assert.Contains("tooltipText: 20", run.Show());
				run.Do("rclick Row/3", "hover Combo/37");
				// Taking back the row refunds its 100 and leaves 37 with only the column's 10.
				Assert.Contains("balanceLabel: 9900.00", run.Show());
				Assert.Contains("tooltipText: 10", run.Show());

				// Five random triple bets replace the triple bets of the range shown, each refunded once; other ranges keep theirs.
				run.Do("click Triple/5", "click Range300", "click Triple/47", "click TripleRow/4", "click LuckyTriple");
				// 160 = 100 for the column, 10 for Triple/5, and 50 for the five lucky triples in
				// range 300, which replaced Triple/47 and the TripleRow/4 bets.
				Assert.Contains("totalBetLabel: 160", run.Show());
				Assert.Contains("balanceLabel: 9840.00", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				string[] triples = Regex.Matches(run.Sent("MD")[0], "\"bettype\":6,\"betpos\":\"(\\d+)\"").Select(m => m.Groups[1].Value).ToArray();
				Assert.Equal(6, triples.Length);
				Assert.Equal("5", triples[0]);
				// Triple/5 from the default range goes out unprefixed first, and the five lucky
				// triples follow with the 3 prefix of their range.
				Assert.All(triples.Skip(1), pos => Assert.Matches("^3\\d\\d$", pos));
			}
		}

		[Fact]
		public void SpotCapsTheDoubleAndTheBalanceRefuseBetsWithTheirMessages()
		{
			using (HostRun run = AtTable("LuckyTripleChance", "TripleWheel", "balanceLabel: "))
			{
				run.Do("click Chip500", "click Combo/12", "click Combo/12", "click Combo/12");
				Assert.Contains("AlertMsg: Max Bet Limit Reached!", run.Show());
				// Two 500 chips on 12 are taken (9000); the third is refused and not charged.
				Assert.Contains("balanceLabel: 9000.00", run.Show());
				run.Do("click Chip100", "click Triple/5", "click Double");
				// Double would take 12 from 1000 to 2000, so the whole doubling is refused with
				// the board-bet message.
				Assert.Contains("AlertMsg: Spot play is exceeding maximum play amount  1000 for Board Bets", run.Show());
				run.Do("click Triple/5");
				// A second 100 on Triple/5 is refused, so that spot's cap is already met at 100.
				Assert.Contains("AlertMsg: Max Bet Limit Reached!", run.Show());
				run.Do("click Chip3k", "click Inner/1", "click Inner/1", "click Inner/2");
				Assert.Contains("AlertMsg: Insufficient Balance To Place Bet", run.Show());
				Assert.Contains("balanceLabel: 2900.00", run.Show());
				// Inner/1 takes 3000 twice (8900 down to 2900), and Inner/2 needs 3000 and is
				// refused; the total is 1000 + 100 + 6000 = 7100.
				Assert.Contains("totalBetLabel: 7100", run.Show());
				run.Do("click Clear");
				Assert.Contains("balanceLabel: 10000.00", run.Show());
			}
		}

		[Fact]
		public void TripleWheelTimerSendsTheBetsOnTimeAndSettlesThenOffersTheRebet()
		{
			// A timer of 44 leaves 16 seconds for betting.
			using (HostRun run = AtTable("LuckyTripleChanceTimer", "TripleWheelTimer", "balanceLabel: ", 44))
			{
				Assert.Contains("playerIDLabel: player1", run.Show());
				run.Do("click Chip100", "click Combo/57", "click Col/3", "click Triple/47");
				// 100 goes on the combo, ten numbers at 100 on Col/3, and 100 on Triple/47: 1200,
				// leaving 8800.
				Assert.Contains("balanceLabel: 8800.00", run.Show());
				Assert.False(run.Received("MD"));
				run.Until(() => run.Sent("MD").Length == 1, 12);
				// Col/3 expands to 3, 13, ..., 93, and Triple/47 in the default range goes out as
				// 47 with no prefix.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":3,\"betpos\":\"57\",\"betamount\":100.0},{\"bettype\":3,\"betpos\":\"3\",\"betamount\":100.0},"
					+ "{\"bettype\":3,\"betpos\":\"13\",\"betamount\":100.0},{\"bettype\":3,\"betpos\":\"23\",\"betamount\":100.0},"
					+ "{\"bettype\":3,\"betpos\":\"33\",\"betamount\":100.0},{\"bettype\":3,\"betpos\":\"43\",\"betamount\":100.0},"
					+ "{\"bettype\":3,\"betpos\":\"53\",\"betamount\":100.0},{\"bettype\":3,\"betpos\":\"63\",\"betamount\":100.0},"
					+ "{\"bettype\":3,\"betpos\":\"73\",\"betamount\":100.0},{\"bettype\":3,\"betpos\":\"83\",\"betamount\":100.0},"
					+ "{\"bettype\":3,\"betpos\":\"93\",\"betamount\":100.0},{\"bettype\":6,\"betpos\":\"47\",\"betamount\":100.0}]}", run.Sent("MD")[0]);
				// After the MD is out, spots refuse chips.
				run.Do("click Combo/12");
				Assert.Contains("AlertMsg: No More Play Please", run.Show());

				run.Do(MR(3, 4, 7, "9000", "2001", "16900"));
				run.Until(() => run.Show().Contains("hid: 2001"), 12);
				string screen = run.Show();
				Assert.Contains("winLabel: 9000\n", screen);
				Assert.Contains("balanceLabel: 16900.00", screen);
				Assert.Contains("resultlabel: 347\n", screen);
				Assert.Contains("OuterResultLabel:  347\n", screen);

				// The next round offers the same bets again, charged once taken.
				run.Until(() => Regex.IsMatch(run.Show(), "clickable: .*\\bRebet\\b"), 12);
				run.Do("click Rebet");
				// Rebet takes the 1200 again: 16900 - 1200 = 15700.
				Assert.Contains("balanceLabel: 15700.00", run.Show());
				run.Do("click History");
				Assert.Contains("m_lHandIDLabel: \n2001", run.Show());
				run.Do("click CloseHistory", "click Leave");
				run.Until(() => run.Scene == "MainMenu");
			}
		}

		[Fact]
		public void TimerTableTakesARefreshKeepsTheSpotCapsAndClearsByType()
		{
			// A timer of 20 leaves 40 seconds for betting.
			using (HostRun run = AtTable("LuckyTripleChanceTimer", "TripleWheelTimer", "balanceLabel: ", 20))
			{
				run.Do("send refreshChips {\"realchips\": 10100.5, \"refreshAmount\": 100.5}");
				run.Until(() => Regex.IsMatch(run.Show(), "clickable: .*\\bRefresh\\b"));
				run.Do("click Chip500", "click Combo/12");
				// Before the refresh is accepted the chip is refused and nothing is charged.
				Assert.Contains("AlertMsg: Accept Refresh Amount", run.Show());
				run.Do("click Refresh", "wait 1.6", "click Row/1", "click Combo/12", "click Combo/12");
				Assert.Contains("AlertMsg: Max Bet Limit Reached!", run.Show());
				// Row/1 puts 500 on each of ten numbers, 12 among them; one more 500 on Combo/12
				// brings 12 to 1000, so the next chip is refused: 10100.50 - 5500 = 4600.50.
				Assert.Contains("balanceLabel: 4600.50", run.Show());
				run.Do("rclick Row/1", "hover Combo/12");
				Assert.Contains("balanceLabel: 9600.50", run.Show());
				// Taking back the row refunds 5000 and leaves Combo/12 with its own 500.
				Assert.Contains("tooltipText: 500", run.Show());

				run.Do("click Chip10", "click Triple/5", "click Range300", "click Triple/47", "click TripleRow/4", "click LuckyTriple");
				// 560 = 500 on 12, 10 on Triple/5, and 50 for the five lucky triples in range 300.
				Assert.Contains("totalBetLabel: 560", run.Show());
				run.Do("wait 1.6", "click Range0", "click Chip100", "click Triple/5", "click Triple/5");
				// Back in range 0, 100 chips on Triple/5 run into that spot's cap.
				Assert.Contains("AlertMsg: Max Bet Limit Reached!", run.Show());
				run.Do("click Clear");
				// Clear refunds the bets of every range and returns the balance to the refreshed
				// 10100.50.
				Assert.Contains("balanceLabel: 10100.50", run.Show());
			}
		}

		[Fact]
		public void TimerTableTakesNoLuckyBetsOnceBettingCloses()
		{
			// A timer of 48 leaves 12 seconds; waiting for a single digit from 0 to 8 puts the
			// lucky click after betting has closed.
			using (HostRun run = AtTable("LuckyTripleChanceTimer", "TripleWheelTimer", "balanceLabel: ", 48))
			{
				run.Do("click Chip100", "click Combo/57");
				run.Until(() => Regex.IsMatch(run.Show(), "TimerLabel: [0-8]\n"), 10);
				run.Do("click LuckyCombo");
				Assert.Contains("AlertMsg: No More Play Please", run.Show());
				// The refused lucky bet leaves only the 100 on 57 charged.
				Assert.Contains("balanceLabel: 9900.00", run.Show());
				run.Until(() => run.Sent("MD").Length == 1, 12);
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":3,\"betpos\":\"57\",\"betamount\":100.0}]}", run.Sent("MD")[0]);
			}
		}

		[Fact]
		public void ThreeTimesRouletteTurnsTheWheelAndBothReelsToTheResult()
		{
			using (HostRun run = AtTable("3 Wheel Roule", "THREETIMESINONEROULETTE", "balanceTxt: "))
			{
				Assert.Contains("playerNameIDTxt: player1", run.Show());
				run.Do("click Chip10", "click 17", "click Red", "click 17");
				// Each click stakes three times the chip: 17 twice (60) and Red once (30), 90 in
				// all.
				Assert.Contains("balanceTxt: 9910", run.Show());
				Assert.Contains("totalBetTxt: 90", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Received("MD"));
				// 17 goes out as one entry of 60, and Red goes out as type 0 at position 1.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"17\",\"betamount\":60.0},{\"bettype\":0,\"betpos\":\"1\",\"betamount\":30.0}]}", run.Sent("MD")[0]);

				// This scene's MR carries the three results as strings, along with colour-up bonus
				// fields.
				run.Do("send MR {\"comment\": \"0\", \"wheel1result\": \"17\", \"wheel2result\": \"5\", \"wheel3result\": \"32\", \"winamount\": \"1080\","
					+ " \"handid\": \"3001\", \"realchips\": \"11000\", \"colorup_bonus\": \"false\", \"colorup_bonus_winamt\": \"0\"}");
				run.Until(() => run.Show().Contains("handidTxt: 3001"), 45);
				string screen = run.Show();
				Assert.Contains("winResult1: 17\n", screen);
				Assert.Contains("winResult2:   5\n", screen);
				Assert.Contains("winResult3: 32\n", screen);
				Assert.Contains("paidTxt: 1080", screen);
				Assert.Contains("balanceTxt: 11000", screen);
				// After settling, the spin button offers to rebet, and the ball is checked in the
				// first wheel's number.
				Assert.Contains("spinLabel: SPIN & REBET", screen);
				Assert.Equal("17", GameObject.FindWithTag("Player").transform.parent.name);

				run.Do("click History");
				Assert.Contains("h_BallPosLabel: \n17' 5' 32'", run.Show());
				run.Do("click Close", "click Leave");
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 10000"));
			}
		}

		[Fact]
		public void ThreeTimesRouletteKeepsTheSpotAndTableLimits()
		{
			using (HostRun run = AtTable("3 Wheel Roule", "THREETIMESINONEROULETTE", "balanceTxt: "))
			{
				run.Do("click Chip50", "click 17", "click 17");
				// One 50 chip on 17 takes 150, and a second one is refused.
				Assert.Contains("alertInfoTxt: Max Bet Limit Reached", run.Show());
				run.Do("click Chip10", "click ColorUp/1", "click Chip100", "click Red");
				// ColorUp/1 charges its chip once (10), and Red charges three times (300): 150 +
				// 10 + 300 = 460.
				Assert.Contains("totalBetTxt: 460", run.Show());
				run.Do("click Black");
				// Black would add 300 to 460, which is past the table's 750.
				Assert.Contains("alertInfoTxt: Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!", run.Show());
				run.Do("rclick 17");
				Assert.Contains("balanceTxt: 9690", run.Show());
				// Removing 17 refunds 150: 310 staked and 9690 left.
				Assert.Contains("totalBetTxt: 310", run.Show());
				run.Do("click Clear", "wait 0.2");
				Assert.Contains("balanceTxt: 10000", run.Show());
			}
		}

		[Fact]
		public void TripleWheelSettlesASecondRoundWhoseHandIdIsZero()
		{
			using (HostRun run = AtTable("LuckyTripleChance", "TripleWheel", "balanceLabel: "))
			{
				// The MR goes out in the same Do right after Spin; both hands carry id 0, and the
				// second must still settle and show 123.
				run.Do("click Chip100", "click Inner/5", "click Spin", MR(3, 4, 7, "0", "0", "9900"));
				run.Until(() => run.Show().Contains("resultlabel: 347\n"), 15);
				run.Do("click Rebet", "click Spin", MR(1, 2, 3, "0", "0", "9800"));
				run.Until(() => run.Show().Contains("resultlabel: 123\n"), 15);
				Assert.Contains("balanceLabel: 9800.00", run.Show());
			}
		}

		[Fact]
		public void ThreeTimesRouletteChargesOnlyWhatTheTableLimitLetsADoubleAdd()
		{
			using (HostRun run = AtTable("3 Wheel Roule", "THREETIMESINONEROULETTE", "balanceTxt: "))
			{
				// Of Red's doubling only 150 fits under the table's 750; a chip on a spot counts once against it.
				run.Do("click Chip100", "click Red", "click Black", "click Double");
				Assert.Contains("totalBetTxt: 750", run.Show());
				// Red and Black hold 300 each, and with the 150 added Black gains nothing: 300 +
				// 300 + 150 = 750.
				Assert.Contains("balanceTxt: 9250", run.Show());
				run.Do("click Clear", "wait 0.2", "click Red", "click Black", "click Chip10", "click Red");
				Assert.Contains("totalBetTxt: 630", run.Show());
				// Red and Black take 300 each again, and the 10 chip on Red charges 30 more: 630
				// staked, 9370 left.
				Assert.Contains("balanceTxt: 9370", run.Show());
			}
		}
	}
}
