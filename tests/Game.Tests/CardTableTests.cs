using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class CardTableTests
	{
		private static HostRun LoggedIn()
		{
			HostRun run = new HostRun();
			run.Do("type userName player1", "type password 123456", "click login");
			run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("AndarBaharNew"));
			return run;
		}

		/// <summary>Opens the Andar Bahar table from the lobby; it joins mid-hand, asks the time and the operator starts the betting at the given second.</summary>
		private static HostRun AtAndarBahar(int timer)
		{
			HostRun run = LoggedIn();
			run.Do("click AndarBaharNew");
			run.Until(() => run.Scene == "AndarBaharTimer" && run.Show().Contains("balance: 10000.00"));
			Assert.Contains("alertMessage: Please Wait!", run.Show());
			run.Until(() => run.Received("GET_TIME"), 6);
			run.Do("send TIME {\"game_name\": \"AndarBaharTimer\", \"timer\": " + timer + ", \"nextHandStart\": 1000}");
			run.Until(() => run.Show().Contains("TimerText: " + (40 - timer)));
			// The house card is shown and the table takes bets.
			run.Until(() => GameObject.Find("RaycastBlocker") == null, 3);
			return run;
		}

		private static string[] Plays(HostRun run)
		{
			return run.Host.Server.Received.Where(line => line.StartsWith("PLAY ")).ToArray();
		}

		private static string[] Dealt()
		{
			Transform cards = GameObject.Find("Cards").transform;
			return Enumerable.Range(0, cards.childCount).Select(i => cards.GetChild(i).GetComponent<Image>().sprite.name).ToArray();
		}

		[Fact]
		public void AndarBaharTimerPlaysARoundAndRebetsItInTheNext()
		{
			using (HostRun run = AtAndarBahar(32))
			{
				string screen = run.Show();
				Assert.Contains("playerName: player1", screen);
				Assert.Contains("pastResult0: H2 (A)\n", screen);
				Assert.Contains("pastResult5: D9 (B)\n", screen);
				run.Do("click 100", "click Andar", "click 500", "click Bahar", "click 100", "click Andar");
				Assert.Contains("balance: 9300.00", run.Show());
				Assert.Contains("playAmount: 700", run.Show());
				Assert.Empty(Plays(run));

				run.Until(() => Plays(run).Length == 1, 8);
				// The cards are dealt once the betting time is over.
				run.Until(() => !run.Show().Contains("TimerText"), 5);
				Assert.Equal("PLAY {\"MDOS\":[{\"bettype\":1,\"betpos\":\"0\",\"betamount\":200.0},{\"bettype\":1,\"betpos\":\"1\",\"betamount\":500.0}]}", Plays(run)[0]);
				run.Do("send PMR {\"cardsForAndar\": \"C2|D3|H4\", \"cardsForBahar\": \"S5|C6\"}",
					"send MR {\"winamount\": \"400\", \"nextHandStart\": \"1000\", \"result\": \"0\", \"dealerCard\": \"H8\", \"handid\": \"5001\", \"nextHandDealerCard\": \"DK\"}");
				run.Until(() => run.Show().Contains("balance: 9700.00"), 8);
				Assert.Equal(new[] { "S5", "C2", "C6", "D3", "H4" }, Dealt());
				run.Until(() => run.Show().Contains("pastResult0: H8 (A)\n"), 3);
				Assert.Contains("pastResult1: H2 (A)\n", run.Show());
				run.Do("click History");
				screen = run.Show();
				Assert.Contains("m_Result: \nH8 (A)", screen);
				Assert.Contains("m_lPlayLabel: \n700", screen);
				Assert.Contains("m_lWonLabel: \n400", screen);
				Assert.Contains("m_lHandIDLabel: \n5001", screen);
				run.Do("click CloseHistory");
				Assert.DoesNotContain("m_Result", run.Show());

				// The next round: the operator's time starts the clock, the last bets are taken again, a clear gives them back.
				run.Until(() => run.Host.Server.Received.Count(line => line.StartsWith("GET_TIME")) == 2, 4);
				run.Do("send TIME {\"game_name\": \"AndarBaharTimer\", \"timer\": 20, \"nextHandStart\": 1000}");
				run.Until(() => run.Show().Contains("TimerText: 20"));
				run.Do("click Rebet");
				Assert.Contains("balance: 9000.00", run.Show());
				Assert.Contains("playAmount: 700", run.Show());
				run.Do("click Clear");
				Assert.Contains("balance: 9700.00", run.Show());
				run.Do("click Exit");
				run.Until(() => run.Scene == "MainMenu");
				Assert.True(run.Received("getchips"));
			}
		}

		[Fact]
		public void AndarBaharRefusesABetOverTheBalanceAndOverTheTableLimit()
		{
			using (HostRun run = AtAndarBahar(33))
			{
				run.Do("click 3000", "click Andar", "click Andar", "click Andar", "click Andar");
				Assert.Contains("alertMessage: Insufficient Balance To Place Bet", run.Show());
				Assert.Contains("balance: 1000.00", run.Show());
				Assert.Contains("playAmount: 9000", run.Show());

				run.Until(() => Plays(run).Length == 1, 8);
				run.Until(() => !run.Show().Contains("TimerText"), 5);
				run.Do("send PMR {\"cardsForAndar\": \"C2\", \"cardsForBahar\": \"S5\"}",
					"send MR {\"winamount\": \"60000\", \"nextHandStart\": \"1000\", \"result\": \"0\", \"dealerCard\": \"H8\", \"handid\": \"5002\", \"nextHandDealerCard\": \"DK\"}");
				run.Until(() => run.Show().Contains("balance: 61000.00"), 8);
				run.Until(() => run.Host.Server.Received.Count(line => line.StartsWith("GET_TIME")) == 2, 4);
				run.Do("send TIME {\"game_name\": \"ERouletteTimer\", \"timer\": 20}");
				run.Do("send TIME {\"game_name\": \"AndarBaharTimer\", \"timer\": 20, \"nextHandStart\": 1000}");
				run.Until(() => run.Show().Contains("TimerText: 20"));
				// After a played hand the table takes the last bets again first; chips add to them up to the limit.
				run.Do("click Rebet", "click 1000");
				Assert.Contains("balance: 52000.00", run.Show());
				for (int i = 0; i < 41; i++)
				{
					run.Do("click Andar");
				}
				Assert.Contains("playAmount: 50000", run.Show());
				run.Do("click Andar");
				Assert.Contains("alertMessage: Max Bet Limit Reached!", run.Show());
				Assert.Contains("playAmount: 50000", run.Show());
				Assert.Contains("balance: 11000.00", run.Show());
			}
		}

		[Fact]
		public void CasinoWarPlacesChipsOnTheSelectedDeckAndTakesTheLastOneBack()
		{
			using (HostRun run = LoggedIn())
			{
				run.Do("join CasinoWar");
				run.Until(() => run.Scene == "CasinoWar" && run.Show().Contains("Chip25"));
				run.Do("click Bet3", "click Chip25", "click Chip5", "click Chip5");
				Assert.Contains("Total3: 35", run.Show());
				Assert.Equal(new[] { "25", "5", "5" }, Stack(3));
				run.Do("rclick Bet3");
				Assert.Contains("Total3: 30", run.Show());
				Assert.Equal(new[] { "25", "5" }, Stack(3));

				// A chip goes to the spot selected last; a spot without chips takes none back.
				run.Do("click Bet9", "click Chip100", "rclick Bet12", "rclick Bet3", "rclick Bet3");
				string screen = run.Show();
				Assert.Contains("Total9: 100", screen);
				Assert.DoesNotContain("Total3", screen);
				Assert.Empty(Stack(3));
			}
		}

		private static string[] Stack(int deck)
		{
			Transform stack = GameObject.Find("Canvas/Decks/" + deck + "/Stack").transform;
			return Enumerable.Range(0, stack.childCount).Select(i => stack.GetChild(i))
				.Where(chip => chip.gameObject.activeSelf).Select(chip => chip.GetComponent<Image>().sprite.name).ToArray();
		}
	}
}
