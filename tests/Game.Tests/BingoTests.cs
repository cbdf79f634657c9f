using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	public class RashiBdayTests
	{
		/// <summary>Logs in and opens the table, which no lobby picture names, as the host's join does.</summary>
		private static HostRun AtTable()
		{
			HostRun run = new HostRun();
			run.Do("type userName player1", "type password 123456", "click login");
			run.Until(() => run.Show().Contains("playerName: player1"));
			run.Do("join RashiBday");
			run.Until(() => run.Scene == "RashiBday" && run.Show().Contains("balanceLabel: 10000.00"));
			return run;
		}

		private static string[] Moves(HostRun run)
		{
			return run.Host.Server.Received.Where(line => line.StartsWith("MD ")).ToArray();
		}

		private static string MR(string rashi, int birthday, string win, string hand, string chips)
		{
			return "send MR {\"rashiresult\": \"" + rashi + "\", \"birthdayresult\": " + birthday + ", \"winamount\": \"" + win
				+ "\", \"handid\": \"" + hand + "\", \"realchips\": \"" + chips + "\"}";
		}

		[Fact]
		public void RashiBdaySendsTheBetsLandsTheReelsOnTheResultAndSettles()
		{
			using (HostRun run = AtTable())
			{
				Assert.Contains("playerIDLabel: player1", run.Show());
				run.Do("click Chip100", "click Rashi/Singh", "click Birthday/25", "click Range1200", "click Combo/25", "click Birthday/7", "rclick Birthday/7");
				Assert.Contains("balanceLabel: 9700.00", run.Show());
				Assert.Contains("totalBetLabel: 300", run.Show());
				run.Do("click Spin");
				run.Until(() => Moves(run).Length == 1);
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":2,\"betpos\":\"Singh\",\"betamount\":100.0},{\"bettype\":1,\"betpos\":\"25\",\"betamount\":100.0},"
					+ "{\"bettype\":0,\"betpos\":\"1225\",\"betamount\":100.0}]}", Moves(run)[0]);

				run.Do(MR("Singh", 1225, "1500", "7001", "11200"));
				run.Until(() => run.Show().Contains("hid: 7001"));
				string screen = run.Show();
				// The birthday reel's window shows the number it landed on.
				Assert.Contains("Item9: 1225\n", screen);
				Assert.Contains("resultLabel: Singh 1225\n", screen);
				Assert.Contains("winLabel: 1500\n", screen);
				Assert.Contains("balanceLabel: 11200.00", screen);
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
				run.Do("click Rashi/Kark");
				Assert.Contains("AlertMsg: Please select a Chip before placing bets!", run.Show());
				run.Do("click Chip100", "click Combo/7", "click Combo/7");
				Assert.Contains("AlertMsg: Max Bet Limit Reached!", run.Show());
				Assert.Contains("balanceLabel: 9900.00", run.Show());
				// A chip that would pass a spot's limit is cut down to fit.
				run.Do("click Chip3k", "click Birthday/4");
				Assert.Contains("chipAmount: 1000\n", run.Show());
				run.Do("click Rashi/Mesh", "click Rashi/Mesh", "click Rashi/Mesh");
				Assert.Contains("AlertMsg: Insufficient Balance To Place Bet", run.Show());
				Assert.Contains("balanceLabel: 2900.00", run.Show());
				run.Do("click Clear");
				Assert.Contains("balanceLabel: 10000.00", run.Show());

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
				run.Do("click Chip10", "click Combo/5", "click Range300", "click Combo/5", "click Combo/47");
				Assert.Equal(2, Regex.Matches(run.Show(), "chipAmount: 10\n").Count);
				run.Do("rclick Combo/5", "click LuckyCombo");
				Assert.Contains("balanceLabel: 9940.00", run.Show());
				run.Do("click Spin");
				run.Until(() => Moves(run).Length == 1);
				string[] positions = Regex.Matches(Moves(run)[0], "\"bettype\":0,\"betpos\":\"(\\d+)\"").Select(m => m.Groups[1].Value).ToArray();
				Assert.Equal(6, positions.Length);
				Assert.Equal("105", positions[0]);
				Assert.All(positions.Skip(1), pos => Assert.Matches("^3\\d\\d$", pos));

				// After the round the table takes no chip until its bets are played again.
				run.Do(MR("Kark", 342, "0", "7002", "9940"));
				run.Until(() => run.Show().Contains("hid: 7002"));
				run.Do("click Combo/5");
				Assert.Contains("AlertMsg: Please Click on Rebet button", run.Show());
				run.Do("click Spin");
				run.Until(() => Moves(run).Length == 2);
				Assert.Equal(Moves(run)[0], Moves(run)[1]);
				Assert.Contains("balanceLabel: 9880.00", run.Show());
			}
		}
	}
}
