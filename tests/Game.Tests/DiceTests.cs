/*
 * Runs Sic Bo and Dice Twister tables, plain and timed, as scripted sessions and checks the
 * results. Each test opens a table through AtTable. Do then feeds it server messages ("send ...")
 * and player input ("click", "rclick", "hover", "wait"). Until waits on the screen text that Show
 * renders. Assertions check the labels, the MD moves the client sent, the server requests it
 * received and the die rotations. The limit and payout messages are held as constants so several
 * tests can replay them. Until the BETDETAILS limits arrive, every bet is refused against a
 * maximum of 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DiceTests
	{
		/// <summary>
		/// Sic Bo table limits as the server would send them. The overall minimum is 10 and the
		/// maximum is 1000, with per-kind caps such as a triple maximum of 50, which is below a 100
		/// chip.
		/// </summary>
		private const string SicBoLimits = "send BETDETAILS {\"minbet\": 10.0, \"maxbet\": 1000.0, \"minsinglebet\": 1.0, \"maxsinglebet\": 500.0,"
			+ " \"mindoublebet\": 1.0, \"maxdoublebet\": 100.0, \"minpaircombinationbet\": 1.0, \"maxpaircombinationbet\": 100.0, \"mintriplebet\": 1.0,"
			+ " \"maxtriplebet\": 50.0, \"minanytriplebet\": 1.0, \"maxanytriplebet\": 100.0, \"minsmallbigbet\": 1.0, \"maxsmallbigbet\": 500.0}";
		/// <summary>
		/// Sic Bo payouts, with one "total" entry for each of the fourteen sums from 4 to 17.
		/// </summary>
		private const string SicBoPayouts = "send PAYOUTDETAILS {\"onedice1match\": 1.0, \"onedice2match\": 2.0, \"onedice3match\": 3.0, \"double\": 10.0,"
			+ " \"anydouble\": 5.0, \"triple\": 180.0, \"anytriple\": 30.0, \"small\": 1.0, \"big\": 1.0,"
			+ " \"total\": [60.0, 30.0, 17.0, 12.0, 8.0, 6.0, 6.0, 6.0, 6.0, 8.0, 12.0, 17.0, 30.0, 60.0]}";
		/// <summary>
		/// Dice Twister limits. The upper-case keys differ from Sic Bo's. MAXSTRAIGHTPLAYS caps how
		/// many face spots can take a bet.
		/// </summary>
		private const string TwisterLimits = "send BETDETAILS {\"MINBET\": 10.0, \"MAXBET\": 1000.0, \"MAXSTRAIGHTPLAYS\": 2}";

		/// <summary>Logs in and opens a dice table (a lobby picture, or join); a timer table is told by a new LR where its round stands.</summary>
		private static HostRun AtTable(string enter, string scene, string timer = null)
		{
			// The table is up once the player name shows and the client has asked for both limits
			// and payouts.
			HostRun run = HostRun.AtTable(enter, scene, "SicBoTimer", "Lbl_Balance: 10000");
			Assert.Contains("Lbl_PlayerName: player1", run.Show());
			run.Until(() => run.Received("BETDETAILS_REQ") && run.Received("PAYOUTDETAILS_REQ"));
			// A timer table learns its clock from an LR message. The timer string is spliced into
			// that JSON as extra fields.
			if (timer != null)
			{
				run.Do("send LR {\"realchips\": 10000.0, " + timer + "}");
				// The LR makes the client ask for limits again, so the wait is for a second
				// BETDETAILS_REQ and not the first.
				run.Until(() => run.Host.Server.Received.Count(line => line.StartsWith("BETDETAILS_REQ")) == 2);
				run.Until(() => run.Show().Contains("Lbl_Balance: 10000"));
			}
			return run;
		}

		/// <summary>Waits until the alert box has hidden itself, so that the next alert shows.</summary>
		private static void AlertGone(HostRun run)
		{
			// One alert shows at a time, so a test that expects a new alert message must first
			// wait out the old one.
			run.Until(() => !run.Show().Contains("Lbl_AlertMsg"), 3);
		}

		[Fact]
		public void SicBoPlaysTwoRoundsTheSecondByRebet()
		{
			using (HostRun run = AtTable("click SicBo", "SicBo"))
			{
				// Before the limits arrive the cap is 0, so this bet is refused.
				run.Do("click Chip10", "click One3");
				Assert.Contains("Lbl_AlertMsg: The maximum allowed bet for ONE_DICE is 0.", run.Show());
				run.Do(SicBoLimits, SicBoPayouts);
				run.Until(() => run.Show().Contains("Btn_GameRules") && !run.Show().Contains("Lbl_AlertMsg"), 3);
				// The rclick takes the whole Small stack off and does not remove one chip. One3 10
				// plus Small 10 is 20, which gives balance 9980. Had the rclick removed one chip,
				// the stake would be 30.
				run.Do("click One3", "click Small", "click Small", "rclick Small", "click Small");
				Assert.Contains("Lbl_Balance: 9980", run.Show());
				Assert.Contains("Lbl_BetAmt: 20", run.Show());
				run.Do("click Btn_PlayGame");
				run.Until(() => run.Sent("MD").Length == 1);
				// The order matches the clicks: One3 first, then Small, each at 10.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":0,\"betpos\":\"3\",\"betamount\":10.0},{\"bettype\":5,\"betpos\":\"0\",\"betamount\":10.0}]}", run.Sent("MD")[0]);

				// The win of 50 is added to the 9980 balance, giving the realchips of 10030.
				run.Do("send MR {\"comment\": \"0\", \"result1\": 3, \"result2\": 4, \"result3\": 3, \"smallbigpos\": 0, \"pairwinpositions\": 3,"
					+ " \"tripletpositions\": 0, \"totalwinpositions\": 6, \"winamount\": 50.0, \"realchips\": 10030.0, \"handid\": \"5001\"}");
				run.Until(() => run.Show().Contains("Lbl_HandId: 5001"), 5);
				string screen = run.Show();
				// The score is the dice sum, 3+4+3 = 10. The trailing newline stops a label such
				// as 100 from matching.
				Assert.Contains("Lbl_Score: 10\n", screen);
				Assert.Contains("Lbl_WinMsg: 50\n", screen);
				Assert.Contains("Lbl_Balance: 10030", screen);
				// The die rotations are pinned to the faces the result shows, 3 on Die1 and 4 on
				// Die2.
				Assert.True(GameObject.Find("Die1").transform.rotation == Quaternion.AngleAxis(90f, Vector3.up));
				Assert.True(GameObject.Find("Die2").transform.rotation == Quaternion.AngleAxis(270f, Vector3.up));

				// New chips wait for Rebet, which places the last round's bets again.
				run.Until(() => run.Show().Contains("Btn_Rebet"), 3);
				// A chip placed after a settled round is refused until Rebet is pressed.
				run.Do("wait 0.2", "click Chip5", "click One1");
				Assert.Contains("Lbl_AlertMsg: Please click on Rebet button", run.Show());
				run.Do("click Btn_Rebet", "click Btn_PlayGame");
				// Rebet charges the same 20 again: 10030 - 20 = 10010.
				Assert.Contains("Lbl_Balance: 10010", run.Show());
				run.Until(() => run.Sent("MD").Length == 2);
				Assert.Equal(run.Sent("MD")[0], run.Sent("MD")[1]);
				// This MR has no realchips, so the balance stays at 10010. Its score is 6+6+5 =
				// 17.
				run.Do("send MR {\"comment\": \"0\", \"result1\": 6, \"result2\": 6, \"result3\": 5, \"smallbigpos\": 1, \"winamount\": 0.0, \"handid\": \"5002\"}");
				run.Until(() => run.Show().Contains("Lbl_HandId: 5002"), 5);
				Assert.Contains("Lbl_Score: 17\n", run.Show());
				Assert.Contains("Lbl_Balance: 10010", run.Show());

				run.Do("click Btn_History");
				screen = run.Show();
				// History lists the hands in play order, one per row.
				Assert.Contains("HistHandId: 5001\n\n5002", screen);
				Assert.Contains("HistDice: 3     4     3\n\n6     6     5", screen);
				run.Do("click CloseHistory", "click Btn_LeaveRoom");
				// The lobby's chip count is shown after the client asks the server with getchips.
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 10030"));
				Assert.True(run.Received("getchips"));
			}
		}

		[Fact]
		public void SicBoTimerTakesARefreshThenSendsTheBetsOnTimeAndSettles()
		{
			using (HostRun run = AtTable("click SicBoTimer", "SicBoTimer", "\"timer\": 46, \"gametime\": 60, \"effectstime\": 14"))
			{
				// TimeLeft is gametime minus timer, 60 - 46 = 14. It may already have ticked down
				// to 13.
				Assert.Matches("TimeLeft: 1[34]\n", run.Show());
				// The refresh only takes effect once Btn_Refresh is clicked.
				run.Do(SicBoLimits, "send REFRESHCHIPS {\"realchips\": 10100.0, \"refreshAmount\": 100.0}");
				run.Until(() => run.Show().Contains("Btn_Refresh"));
				// Refresh lifts the balance to 10100. Big at 100 brings it back to 10000. Triple6
				// is refused because 100 is over the triple cap of 50, so only Big reaches the MD.
				run.Do("click Btn_Refresh", "click Chip100", "click Big", "click Triple6");
				Assert.Contains("Lbl_Balance: 10000", run.Show());
				// A timer table does not send on Play. The bets go out when its clock runs down.
				Assert.False(run.Received("MD"));

				run.Until(() => run.Sent("MD").Length == 1, 6);
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":5,\"betpos\":\"1\",\"betamount\":100.0}]}", run.Sent("MD")[0]);
				// Once the move is sent, further bets are refused until the round settles.
				run.Do("click Big");
				Assert.Contains("Lbl_AlertMsg: Please wait", run.Show());
				run.Do("send MR {\"comment\": \"0\", \"result1\": 6, \"result2\": 5, \"result3\": 6, \"smallbigpos\": 1, \"totalwinpositions\": 13, \"paircombinationwinpositions\": [-1],"
					+ " \"winamount\": 200.0, \"realchips\": 10200.0, \"handid\": \"6001\"}");
				run.Until(() => run.Show().Contains("Lbl_HandId: 6001"), 5);
				// The score is 6+5+6 = 17.
				Assert.Contains("Lbl_Score: 17\n", run.Show());
				Assert.Contains("Lbl_WinMsg: 200\n", run.Show());
				Assert.Contains("Lbl_Balance: 10200", run.Show());
			}
		}

		[Fact]
		public void DiceTwisterPlaysARoundAndShowsARefusedResultsComment()
		{
			using (HostRun run = AtTable("join DiceTwister", "DiceTwister"))
			{
				// Mix is refused for the same reason as in Sic Bo: no limits have arrived yet.
				run.Do("click Chip10", "click Mix");
				Assert.Contains("Lbl_AlertMsg: The maximum allowed bet for EVEN_ODD is 0.", run.Show());
				run.Do(TwisterLimits, "send PAYOUTDETAILS {\"ONEOFAKINDBETSPAY\": 1.0, \"TWOOFAKINDBETSPAY\": 2.0, \"THREEOFAKINDBETSPAY\": 3.0,"
					+ " \"HIGHBETSPAY\": 1.0, \"MIDBETSPAY\": 2.0, \"LOWBETSPAY\": 1.0, \"ALLEVENBETSPAY\": 3.0, \"ALLODDBETSPAY\": 3.0, \"MIXBETSPAY\": 0.5,"
					+ " \"total\": [180.0, 60.0, 30.0, 18.0, 12.0, 8.0, 7.0, 6.0, 6.0, 7.0, 8.0, 12.0, 18.0, 30.0, 60.0, 180.0]}");
				run.Until(() => run.Show().Contains("Lbl_MaxBet: Max Play: 1000") && !run.Show().Contains("Lbl_AlertMsg"), 3);
				run.Do("click Btn_GameRules");
				Assert.Contains("Payout24: 1800.00", run.Show());
				// Face2 gets 10 and Mix gets 10. Face5 goes on and is taken off again. Double then
				// brings each spot to 20, so the balance is 10000 - 40 = 9960.
				run.Do("click CloseRules", "click Face2", "click Mix", "click Face5", "rclick Face5", "click Btn_DoubleBet");
				Assert.Contains("Lbl_Balance: 9960", run.Show());
				run.Do("hover Face2");
				Assert.Contains("tooltipText: 20", run.Show());
				run.Do("unhover Face2", "click Btn_PlayGame");
				run.Until(() => run.Sent("MD").Length == 1);
				// Face2 and Mix each go out at the doubled 20.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betpos\":\"2\",\"betamount\":20.0},{\"bettype\":3,\"betpos\":\"2\",\"betamount\":20.0}]}", run.Sent("MD")[0]);

				// Dice Twister's MR carries its numbers as strings. realchips 10020 is 9960 plus
				// the win of 60.
				run.Do("send MR {\"comment\": \"0\", \"dice1result\": \"2\", \"dice2result\": \"5\", \"dice3result\": \"6\", \"dicestotal\": \"13\","
					+ " \"totalflag\": \"10\", \"hmlflag\": \"mid\", \"eomflag\": \"mix\", \"facesflag\": \"face2,none,none\", \"winamount\": \"60\","
					+ " \"realchips\": \"10020\", \"handid\": \"7001\"}");
				run.Until(() => run.Show().Contains("Lbl_HandId: 7001"), 5);
				string screen = run.Show();
				Assert.Contains("Lbl_WinMsg: 60\n", screen);
				Assert.Contains("Lbl_Balance: 10020", screen);
				Assert.Contains("PrevTotal: 13\n", screen);
				Assert.True(GameObject.Find("Die2").transform.rotation == Quaternion.AngleAxis(270f, Vector3.right));

				run.Until(() => run.Show().Contains("Btn_Rebet"), 3);
				run.Do("click Btn_Rebet", "click Btn_PlayGame");
				run.Until(() => run.Sent("MD").Length == 2);
				// An MR whose comment is not "0" is shown as an alert. The refused hand adds no
				// history row.
				run.Do("send MR {\"comment\": \"Bet not accepted\"}");
				run.Until(() => run.Show().Contains("Lbl_AlertMsg: Bet not accepted"));
				run.Do("click Btn_History");
				Assert.Contains("HistHandId: 7001\n", run.Show());
			}
		}

		[Fact]
		public void DiceTwisterTimerSendsAnEmptyMoveWithNoBetsAndSettlesOnPmrThenMr()
		{
			using (HostRun run = AtTable("join DiceTwisterTimer", "DiceTwisterTimer", "\"timer\": 22, \"gametime\": 30, \"effectstime\": 15"))
			{
				// TimeLeft is 30 - 22 = 8, or 7 if it has ticked once.
				Assert.Matches("TimeLeft: 0[78]\n", run.Show());
				run.Until(() => run.Sent("MD").Length == 1, 5);
				// With no bets placed, the timer table still sends a move with an empty list.
				Assert.Equal("MD {\"MDOS\":[]}", run.Sent("MD")[0]);
				// The dice arrive in a PMR and the rest of the result in the following MR. The
				// hand settles from the two together without raising the unstable-network message.
				run.Do("send PMR {\"dice1result\": \"6\", \"dice2result\": \"6\", \"dice3result\": \"4\"}",
					"send MR {\"dicestotal\": \"16\", \"totalflag\": \"13\", \"hmlflag\": \"hi\", \"eomflag\": \"even\", \"facesflag\": \"face6,face6,none\","
					+ " \"winamount\": \"0\", \"realchips\": \"10000\", \"handid\": \"8001\"}");
				run.Until(() => run.Show().Contains("Lbl_HandId: 8001"), 5);
				Assert.Contains("PrevTotal: 16", run.Show());
				Assert.DoesNotContain("Network Is Unstable", run.Show());
			}
		}

		[Fact]
		public void SicBoRefusesBetsOverItsLimitsAndShowsARefusedResult()
		{
			using (HostRun run = AtTable("click SicBo", "SicBo"))
			{
				// Maxbet and the Small/Big cap are raised so that only the sum cap, the minimum
				// and the balance can refuse bets.
				run.Do(SicBoLimits.Replace("\"maxbet\": 1000.0", "\"maxbet\": 20000.0").Replace("\"maxsmallbigbet\": 500.0", "\"maxsmallbigbet\": 20000.0"), "wait 0.5");
				// A single 5 chip is below the table minimum of 10, so Play is refused.
				run.Do("click Chip5", "click Total4", "click Btn_PlayGame");
				Assert.Contains("Lbl_AlertMsg: The Minimum allowed bet is 10. Place more bets.", run.Show());
				AlertGone(run);
				// Total4 takes three 5 chips up to 15. The fourth click is refused.
				run.Do("click Total4", "click Total4", "click Total4");
				Assert.Contains("Lbl_AlertMsg: The maximum allowed bet for SUM is 15.", run.Show());
				AlertGone(run);
				// Doubling is refused as a whole, so Total4 stays at 15.
				run.Do("click Btn_DoubleBet");
				Assert.Contains("Lbl_AlertMsg: Some bets will reach max limit, while doubling.", run.Show());
				AlertGone(run);
				run.Do("click Chip1000");
				// Nine 1000 chips fit: 10000 - 15 - 9000 = 985. The tenth is refused for balance,
				// which gives a bet amount of 9015.
				for (int i = 0; i < 10; i++)
				{
					run.Do("click Small");
				}
				Assert.Contains("Lbl_AlertMsg: Insufficient Balance To Place Bet!", run.Show());
				Assert.Contains("Lbl_Balance: 985", run.Show());
				Assert.Contains("Lbl_BetAmt: 9015", run.Show());
				// MR comment "1" maps to the internal server problem alert.
				run.Do("click Btn_PlayGame", "send MR {\"comment\": \"1\"}");
				run.Until(() => run.Show().Contains("Lbl_AlertMsg: Internal server problem occured please try again"));
			}
		}

		[Fact]
		public void TheTablesLimitAndDiceTwistersStraightPlaysAreKept()
		{
			using (HostRun run = AtTable("join DiceTwister", "DiceTwister"))
			{
				run.Do(TwisterLimits);
				run.Until(() => run.Show().Contains("Lbl_MaxBet: Max Play: 1000"));
				// High and Low take 500 each and reach the table maximum of 1000, so Mid is
				// refused.
				run.Do("click Chip500", "click High", "click Low", "click Mid");
				Assert.Contains("Lbl_AlertMsg: The maximum allowed bet is 1000.", run.Show());
				AlertGone(run);
				// Doubling is refused outright and leaves 1000 on the table.
				run.Do("click Btn_DoubleBet");
				Assert.Contains("Lbl_AlertMsg: Spot play will exceed max limit.", run.Show());
				AlertGone(run);
				// After Low is taken off, Face1 gets 20 and Face2 gets 10. Face3 would be a third
				// straight spot against MAXSTRAIGHTPLAYS 2. That leaves 500 + 20 + 10 = 530.
				run.Do("rclick Low", "click Chip10", "click Face1", "click Face2", "click Face1", "click Face3");
				Assert.Contains("Lbl_AlertMsg: Player can place max 2 Straight bets", run.Show());
				Assert.Contains("Lbl_BetAmt: 530", run.Show());
			}
		}

		[Fact]
		public void UndoAndRedoReplayEachStepAndANewBetDropsTheRedos()
		{
			using (HostRun run = AtTable("click SicBo", "SicBo"))
			{
				run.Do(SicBoLimits, "wait 0.5");
				// After One1 and One2 at 10, Double makes 40 and Undo goes back to 20.
				run.Do("click Chip10", "click One1", "click One2", "click Btn_DoubleBet", "click Btn_Undo");
				Assert.Contains("Lbl_BetAmt: 20", run.Show());
				// Two more undos empty the table. With nothing left to undo, the Undo button
				// hides.
				run.Do("click Btn_Undo", "click Btn_Undo");
				Assert.Contains("Lbl_Balance: 10000", run.Show());
				Assert.DoesNotContain("Btn_Undo", run.Show());
				run.Do("click Btn_Redo", "click Btn_Redo");
				Assert.Contains("Lbl_BetAmt: 20", run.Show());
				// Clear counts as one step, so a single Undo restores both bets.
				run.Do("click Btn_ClearBet", "click Btn_Undo");
				Assert.Contains("Lbl_Balance: 9980", run.Show());
				Assert.Contains("Btn_Redo", run.Show());
				// A new bet empties the redo stack.
				run.Do("click Double2");
				Assert.Contains("Lbl_Balance: 9970", run.Show());
				Assert.DoesNotContain("Btn_Redo", run.Show());

				// A finished round takes both stacks with it.
				run.Do("click Btn_PlayGame", "send MR {\"comment\": \"0\", \"result1\": 1, \"result2\": 3, \"result3\": 5, \"winamount\": 0.0, \"handid\": \"9001\"}");
				run.Until(() => run.Show().Contains("Btn_Rebet"), 5);
				Assert.DoesNotContain("Btn_Undo", run.Show());
			}
		}
	}
}
