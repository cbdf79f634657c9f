/*
 * Drives the Bingo and RashiBday tables end to end through a HostRun. Each test opens a table and
 * feeds it clicks, keys and typed stakes. It plays the operator's side by sending MR and
 * refreshChips messages, then checks the screen text, the MD moves the table sends and the lobby
 * balance after leaving. Result and Draw build the Bingo operator's reply as raw JSON, with Draw
 * filling in a fixed draw of five numbers; MR does the same for RashiBday. The assertions follow
 * the balance step by step, so each test depends on the exact order of its own actions.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class BingoTests
	{
		/// <summary>Logs in and opens the room that no lobby picture names.</summary>
		private static HostRun AtTable()
		{
			return HostRun.AtTable("join Bingo", "Bingo");
		}

		/// <summary>The operator's MR: the fields every answer has, then those of the move it answers.</summary>
		private static string Result(int prevstate, int jackpot, bool gameover, double win, double chips, string more)
		{
			// In these tests prevstate matches the state of the MD being answered, while
			// jackpotamt and handid are fixed. win and chips are written with one decimal. more is
			// spliced in just before the closing brace, so it must be empty or start with a comma.
			return "send MR {\"prevstate\": " + prevstate + ", \"jackpot\": " + jackpot + ", \"gameover\": " + (gameover ? "true" : "false") + ", \"winamount\": " + win.ToString("0.0")
				+ ", \"jackpotamt\": 100.0, \"realchips\": " + chips.ToString("0.0") + ", \"oncorners\": \"\", \"handid\": \"3001\"" + more + "}";
		}

		/// <summary>A draw of the five numbers: the wins on the six tickets, the winning cells, the jackpot won.</summary>
		private static string Draw(double win, double chips, string winOnTickets, string winOn, int jackpot = 0, double jackpotWin = 0)
		{
			// The drawn numbers are always 5, 7, 12, 0 and 18, with bonusimage false. winOnTickets
			// gives index:win pairs for six tickets, split by apostrophes. winOn gives a ticket
			// index and then its winning cells, so 0:5'7'12 names cells 5, 7 and 12 of the first
			// ticket.
			return Result(0, jackpot, false, win, chips, ", \"result1\": 5, \"result2\": 7, \"result3\": 12, \"result4\": 0, \"result5\": 18, \"bonusimage\": false, \"winontickets\": \""
				+ winOnTickets + "\", \"winon\": \"" + winOn + "\", \"jackpotwinamount\": " + jackpotWin.ToString("0.0"));
		}

		/// <summary>
		/// Reports whether the mark image under a ticket's cell is enabled, found by the path
		/// ticket/cell/mark.
		/// </summary>
		private static bool Marked(string ticket, string cell)
		{
			return GameObject.Find(ticket + "/" + cell + "/mark").GetComponent<Image>().enabled;
		}

		[Fact]
		public void BingoStakesTicketsDrawsTheReelsAndPaysTheTakenWin()
		{
			using (HostRun run = AtTable())
			{
				Assert.Contains("playerName: player1", run.Show());
				// Two clicks stake 2 and then 3 on the first ticket, Alpha2 puts 2 on the second
				// and typing 10 stakes the third. The 15 staked leaves 10000 - 15 = 9985, charged
				// before Start is pressed.
				run.Do("click Ticket1", "click Ticket1", "key Alpha2", "type input3 10");
				Assert.Contains("balanceLabel: 9985.00", run.Show());
				// Clearing the second ticket refunds its 2, so 13 is paid and 9987 is left.
				run.Do("click Clear2");
				Assert.Contains("balanceLabel: 9987.00", run.Show());
				Assert.Contains("paidAmt: 13", run.Show());
				run.Do("click Start");
				run.Until(() => run.Sent("MD").Length == 1);
				// The MD lists state 0 and then one bettype per staked ticket, numbered from 0, so
				// ticket 3 appears as bettype 2 and the cleared ticket is absent.
				Assert.Equal("MD {\"MDOS\":[{\"state\":0},{\"bettype\":0,\"betamount\":3.0},{\"bettype\":2,\"betamount\":10.0}]}", run.Sent("MD")[0]);

				// The 20 is won on the first ticket, and realchips stays 9987 because the stakes
				// were already charged.
				run.Do(Draw(20, 9987, "0:20'1:0'2:0'3:0'4:0'5:0", "0:5'7'12"));
				// Reel 4 is expected to show G for the drawn 0, and reel 6 NORMAL with bonusimage
				// false.
				run.Until(() => run.Show().Contains("Reel4Shown: G") && run.Show().Contains("Reel6Shown: NORMAL"), 5);
				Assert.Contains("Reel1Shown: 5", run.Show());
				Assert.Contains("Reel5Shown: 18", run.Show());
				run.Until(() => run.Show().Contains("winLabel: 20"), 5);
				Assert.Contains("WinAmtLable1: 20", run.Show());
				// Cell 12 of the first ticket is named in winOn, cell 26 of the sixth ticket is
				// also expected marked, and cell 13 of the first ticket is not.
				Assert.True(Marked("Ticket1", "12") && Marked("Ticket6", "26") && !Marked("Ticket1", "13"));
				// Start stays hidden while a win is waiting to be taken.
				Assert.DoesNotContain(" Start,", run.Show());

				run.Do("click Take");
				run.Until(() => run.Sent("MD").Length == 2);
				Assert.Equal("MD {\"MDOS\":[{\"state\":1}]}", run.Sent("MD")[1]);
				// Take sends only state 1. The answer's realchips of 10007 is the 9987 left plus
				// the 20 won, and it becomes the balance.
				run.Do(Result(1, 0, true, 0, 10007, ""));
				run.Until(() => run.Show().Contains("balanceLabel: 10007.00"));
				Assert.Contains("winLabel: 0", run.Show());
				Assert.Contains(" Start,", run.Show());

				run.Do("click History");
				// History lists each staked ticket as number-stake, numbered from 1: ticket 1 at 3
				// and ticket 3 at 10.
				Assert.Contains("hist_PlayPositionLabel: 1-3,3-10", run.Show());
				run.Do("click CloseHistory", "click Rules");
				Assert.Contains("CloseRules", run.Show());
				run.Do("click CloseRules");
				Assert.DoesNotContain("CloseRules", run.Show());
				run.Do("click Leave");
				// Leaving returns to MainMenu, whose realChips shows the last balance of 10007.
				run.Until(() => run.Scene == "MainMenu");
				run.Until(() => run.Show().Contains("realChips: 10007"));
			}
		}

		[Fact]
		public void StakesStartAtTwoStepByOneAndStayWithinTheTableLimit()
		{
			using (HostRun run = AtTable())
			{
				// Typing 1 on an empty ticket is refused because a stake starts at 2.
				run.Do("type input1 1");
				Assert.Contains("AlertMsg: Min Bet 2", run.Show());
				// The click stakes the minimum 2 and Alpha1 adds one to the first ticket, giving
				// 3.
				run.Do("click Ticket1", "key Alpha1");
				Assert.Contains("betLableOne: 3", run.Show());
				// Typed amounts add to the stake. -4 would take 3 down to -1 and is refused, while
				// -2 leaves 1.
				run.Do("type input1 -4");
				Assert.Contains("AlertMsg: Invalid Bet", run.Show());
				run.Do("type input1 -2");
				Assert.Contains("betLableOne: 1", run.Show());
				// With 1 already on the first ticket, 2000 would bring the table to 2001, over the
				// limit of 2000; 1999 fits exactly.
				run.Do("type input2 2000");
				Assert.Contains("AlertMsg: Max Bet Limit 2000", run.Show());
				// The table is now at 2000, so the third ticket's minimum of 2 is refused and the
				// balance stays 10000 - 2000 = 8000.
				run.Do("type input2 1999", "click Ticket3");
				Assert.Contains("AlertMsg: Max Bet Limit Reached!", run.Show());
				Assert.Contains("balanceLabel: 8000.00", run.Show());
				// A right click takes one off a ticket, returning 1 to the balance and freeing 1
				// of the limit for the next click.
				run.Do("rclick Ticket2");
				Assert.Contains("betLableTwo: 1998", run.Show());
				Assert.Contains("balanceLabel: 8001.00", run.Show());
				run.Do("click Ticket2");
				Assert.Contains("betLableTwo: 1999", run.Show());
				// C clears every ticket, refunds the whole 2000 and removes all the stake labels.
				run.Do("key C");
				Assert.Contains("balanceLabel: 10000.00", run.Show());
				Assert.DoesNotContain("betLable", run.Show());
			}
		}

		[Fact]
		public void ALostDoubleShowsTheCardAndAJackpotWinIsTakenAlone()
		{
			using (HostRun run = AtTable())
			{
				// One click stakes 2 on the first ticket.
				run.Do("click Ticket1", "click Start");
				run.Until(() => run.Sent("MD").Length == 1);
				run.Do(Draw(20, 9998, "0:20'1:0'2:0'3:0'4:0'5:0", "0:5'7'12", 1));
				// After this draw, which carries jackpot 1, the Small button appears; the S key
				// presses it and sends state 2 with bettype 10.
				run.Until(() => run.Show().Contains(" Small,"), 6);
				run.Do("key S");
				run.Until(() => run.Sent("MD").Length == 2);
				Assert.Equal("MD {\"MDOS\":[{\"state\":2},{\"bettype\":10}]}", run.Sent("MD")[1]);
				// The double is lost: the card arrives as SQ and is shown with the sprite QS, the
				// win drops to 0 and Take is not offered.
				run.Do(Result(2, 1, true, 0, 9998, ", \"doubleupcard\": \"SQ\", \"jackpotwinamount\": 0.0"));
				run.Until(() => run.Show().Contains(" Start,"), 4);
				Assert.Equal("QS", GameObject.Find("Card").GetComponent<Image>().sprite.name);
				Assert.Contains("winLabel: 0", run.Show());
				Assert.DoesNotContain(" Take,", run.Show());

				// Start stakes the previous 2 on the first ticket again and charges it at once
				// (9998 - 2 = 9996), and the card resets to --.
				run.Do("click Start");
				run.Until(() => run.Sent("MD").Length == 3);
				Assert.Equal("MD {\"MDOS\":[{\"state\":0},{\"bettype\":0,\"betamount\":2.0}]}", run.Sent("MD")[2]);
				Assert.Contains("balanceLabel: 9996.00", run.Show());
				Assert.Equal("--", GameObject.Find("Card").GetComponent<Image>().sprite.name);
				// This draw wins nothing on the tickets but carries jackpot 3 and a jackpot win of
				// 30. Only Jackpot is then offered, with Take and the tickets hidden.
				run.Do(Draw(0, 9996, "0:0'1:0'2:0'3:0'4:0'5:0", "", 3, 30));
				run.Until(() => run.Show().Contains(" Jackpot,"), 6);
				Assert.DoesNotContain(" Take,", run.Show());
				Assert.DoesNotContain("Ticket1,", run.Show());
				// After this draw the stars tagged 2 and 3 are expected to show Red_Star and
				// Star_Enable.
				Assert.Equal("Red_Star", GameObject.FindWithTag("2").GetComponent<Image>().sprite.name);
				Assert.Equal("Star_Enable", GameObject.FindWithTag("3").GetComponent<Image>().sprite.name);
				run.Do("click Jackpot");
				run.Until(() => run.Sent("MD").Length == 4);
				Assert.Equal("MD {\"MDOS\":[{\"state\":3}]}", run.Sent("MD")[3]);
				// Jackpot sends state 3 alone. The answer's 10026 is 9996 plus the 30, and the
				// tickets come back.
				run.Do(Result(3, 0, true, 0, 10026, ""));
				run.Until(() => run.Show().Contains("balanceLabel: 10026.00"));
				Assert.Contains("Ticket1,", run.Show());
			}
		}

		[Fact]
		public void TopUpsAddUpAndBlockStakesUntilTaken()
		{
			using (HostRun run = AtTable())
			{
				// Each refreshChips brings a Refresh button, and a second top-up arriving before
				// the first is taken adds to it.
				run.Do("send refreshChips {\"refreshAmount\": 50.0, \"realchips\": 10050.0}");
				run.Until(() => run.Show().Contains(" Refresh,"));
				run.Do("send refreshChips {\"refreshAmount\": 20.0, \"realchips\": 10070.0}", "wait 0.5");
				// While a top-up is pending, staking is refused with this alert and the balance
				// stays at 10000.
				run.Do("click Ticket1");
				Assert.Contains("AlertMsg: Accept Refresh Amount", run.Show());
				Assert.Contains("balanceLabel: 10000.00", run.Show());
				// Accepting adds 50 and 20 to 10000, and the next click stakes 2, leaving 10068.
				run.Do("click Refresh", "click Ticket1");
				Assert.Contains("balanceLabel: 10068.00", run.Show());
			}
		}

		[Fact]
		public void ClearingATicketAfterADrawGivesNoStakeBack()
		{
			using (HostRun run = AtTable())
			{
				// The two clicks charge 2 each, so 9996 is left before the draw.
				run.Do("click Ticket1", "click Ticket2", "click Start");
				run.Until(() => run.Sent("MD").Length == 1);
				run.Do(Draw(0, 9996, "0:0'1:0'2:0'3:0'4:0'5:0", ""));
				run.Until(() => run.Show().Contains(" Start,"), 10);
				// The stakes shown were paid with the draw: clearing one gives nothing back, Start charges the other.
				run.Do("click Clear2");
				Assert.Contains("balanceLabel: 9996.00", run.Show());
				run.Do("click Start");
				run.Until(() => run.Sent("MD").Length == 2);
				// 9996 less the 2 still on the first ticket gives 9994.
				Assert.Contains("balanceLabel: 9994.00", run.Show());
			}
		}
	}

	/// <summary>
	/// Tests the RashiBday table, where chips go on rashi, birthday and combo spots and Spin sends
	/// the bets.
	/// </summary>
	public class RashiBdayTests
	{
		/// <summary>Logs in and opens the table, which no lobby picture names, as the host's join does.</summary>
		private static HostRun AtTable()
		{
			return HostRun.AtTable("join RashiBday", "RashiBday");
		}

		private static string MR(string rashi, int birthday, string win, string hand, string chips)
		{
			// winamount, handid and realchips are sent as JSON strings, birthdayresult as a
			// number.
			return "send MR {\"rashiresult\": \"" + rashi + "\", \"birthdayresult\": " + birthday + ", \"winamount\": \"" + win
				+ "\", \"handid\": \"" + hand + "\", \"realchips\": \"" + chips + "\"}";
		}

		[Fact]
		public void RashiBdaySendsTheBetsLandsTheReelsOnTheResultAndSettles()
		{
			using (HostRun run = AtTable())
			{
				Assert.Contains("playerIDLabel: player1", run.Show());
				// Chip100 goes on Singh, birthday 25 and combo 25 of the 1200 range. Birthday 7 is
				// placed and then taken back by the right click, so three bets of 100 leave 9700.
				run.Do("click Chip100", "click Rashi/Singh", "click Birthday/25", "click Range1200", "click Combo/25", "click Birthday/7", "rclick Birthday/7");
				Assert.Contains("balanceLabel: 9700.00", run.Show());
				Assert.Contains("totalBetLabel: 300", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				// A rashi is bettype 2, a birthday 1 and a combo 0. The combo's betpos is the
				// range plus the combo number, 1200 + 25 = 1225.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":2,\"betpos\":\"Singh\",\"betamount\":100.0},{\"bettype\":1,\"betpos\":\"25\",\"betamount\":100.0},"
					+ "{\"bettype\":0,\"betpos\":\"1225\",\"betamount\":100.0}]}", run.Sent("MD")[0]);

				// realchips 11200 is 9700 plus the 1500 won, and it replaces the balance.
				run.Do(MR("Singh", 1225, "1500", "7001", "11200"));
				run.Until(() => run.Show().Contains("hid: 7001"));
				string screen = run.Show();
				// The birthday reel's window shows the number it landed on.
				Assert.Contains("Item9: 1225\n", screen);
				Assert.Contains("resultLabel: Singh 1225\n", screen);
				Assert.Contains("winLabel: 1500\n", screen);
				Assert.Contains("balanceLabel: 11200.00", screen);
				// Rebet stakes the same three bets again (11200 - 300 = 10900), and Clear gives
				// them back.
				run.Do("click Rebet");
				Assert.Contains("balanceLabel: 10900.00", run.Show());
				run.Do("click Clear");
				Assert.Contains("balanceLabel: 11200.00", run.Show());
				run.Do("click Leave");
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 11200"));
			}
		}

		[Fact]
		public void SpotLimitsTheBalanceAndAPendingRefreshRefuseChipsWithTheirMessages()
		{
			using (HostRun run = AtTable())
			{
				// No chip has been chosen yet, so the bet is refused.
				run.Do("click Rashi/Kark");
				Assert.Contains("AlertMsg: Please select a Chip before placing bets!", run.Show());
				// The second 100 on combo 7 is refused, so that spot holds at most 100 and only
				// 100 is charged.
				run.Do("click Chip100", "click Combo/7", "click Combo/7");
				Assert.Contains("AlertMsg: Max Bet Limit Reached!", run.Show());
				Assert.Contains("balanceLabel: 9900.00", run.Show());
				// A chip that would pass a spot's limit is cut down to fit.
				run.Do("click Chip3k", "click Birthday/4");
				Assert.Contains("chipAmount: 1000\n", run.Show());
				// Each 3000 on Mesh is charged in full: 10000 - 100 - 1000 - 3000 - 3000 = 2900.
				// The third is refused because 2900 is less than the chip.
				run.Do("click Rashi/Mesh", "click Rashi/Mesh", "click Rashi/Mesh");
				Assert.Contains("AlertMsg: Insufficient Balance To Place Bet", run.Show());
				Assert.Contains("balanceLabel: 2900.00", run.Show());
				// Clear returns every bet, so the balance is back to 10000.
				run.Do("click Clear");
				Assert.Contains("balanceLabel: 10000.00", run.Show());

				// The top-up blocks bets until Refresh is clicked. After that, 10500 less the 3000
				// chip still selected gives 7500.
				run.Do("send refreshChips {\"realchips\": 10500.0, \"refreshAmount\": 500.0}");
				run.Until(() => run.Show().Contains("Refresh"));
				run.Do("click Rashi/Tula");
				Assert.Contains("AlertMsg: Accept Refresh Amount", run.Show());
				run.Do("click Refresh", "click Rashi/Tula");
				Assert.Contains("balanceLabel: 7500.00", run.Show());
			}
		}

		[Fact]
		public void ComboBetsBelongToTheirTabAndRandomPicksReplaceOnlyThoseOfTheTabShown()
		{
			using (HostRun run = AtTable())
			{
				// With no range chosen, combo 5 lands on 105. After Range300 the same button means
				// 305 and 47 means 347, so only those two bets of the shown tab show a chip of 10.
				run.Do("click Chip10", "click Combo/5", "click Range300", "click Combo/5", "click Combo/47");
				Assert.Equal(2, Regex.Matches(run.Show(), "chipAmount: 10\n").Count);
				// The right click removes 305. LuckyCombo then fills the 300 tab with five random
				// positions, so six bets of 10 leave 9940.
				run.Do("rclick Combo/5", "click LuckyCombo");
				Assert.Contains("balanceLabel: 9940.00", run.Show());
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 1);
				// Combo positions are read from the MD in order: 105 from the first tab, then five
				// in 300 to 399.
				string[] positions = Regex.Matches(run.Sent("MD")[0], "\"bettype\":0,\"betpos\":\"(\\d+)\"").Select(m => m.Groups[1].Value).ToArray();
				Assert.Equal(6, positions.Length);
				Assert.Equal("105", positions[0]);
				Assert.All(positions.Skip(1), pos => Assert.Matches("^3\\d\\d$", pos));

				// After the round the table takes no chip until its bets are played again.
				run.Do(MR("Kark", 342, "0", "7002", "9940"));
				run.Until(() => run.Show().Contains("hid: 7002"));
				// Clicking a spot now brings the Rebet alert instead of a bet.
				run.Do("click Combo/5");
				Assert.Contains("AlertMsg: Please Click on Rebet button", run.Show());
				// Spin sends the last round's bets unchanged and charges their 60 again: 9940 - 60
				// = 9880.
				run.Do("click Spin");
				run.Until(() => run.Sent("MD").Length == 2);
				Assert.Equal(run.Sent("MD")[0], run.Sent("MD")[1]);
				Assert.Contains("balanceLabel: 9880.00", run.Show());
			}
		}
	}
}
