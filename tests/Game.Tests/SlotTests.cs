/*
 * Plays the slot machines end to end through a logged-in HostRun: each test opens a machine from
 * its lobby picture, bets and spins with clicks, checks the MD request the client sent, answers
 * with a hand result given as "send MR", then reads the screen text and the reels found by name.
 * Cell, Face and Lit read a stopped reel from its last child upward, so they are used only after
 * the run has waited for the hand id to show.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class SlotTests
	{
		/// <summary>
		/// A winning Jungle Wild hand. The asserts read its slotslist at index row * 5 + reel. Its
		/// lineindexes 6, 7, 8, counted from 1, are slots 5 to 7: row 1 of reels 0 to 2, the cells
		/// found lit. realchips 10030 is the 9980 left after the 20 stake, plus the 50 won.
		/// </summary>
		private const string JungleResult = "send MR {\"handid\": \"7001\", \"winamount\": \"50\", \"realchips\": \"10030\", \"slotslist\": \"1,2,3,4,5,6,7,8,S,0,1,2,3,4,5\", "
			+ "\"scatterwinamt\": 0.0, \"scatterstring\": \"\", \"wononlist\": [{\"line\": 2, \"winamount\": 50.0, \"lineindexes\": [6, 7, 8]}], \"iswildthere\": false}";

		/// <summary>
		/// The picture's name is also the lobby text LoggedIn waits for, so the lobby must show it
		/// before the click that opens the machine.
		/// </summary>
		private static HostRun AtMachine(string picture, string scene)
		{
			return HostRun.AtTable("click " + picture, scene, picture);
		}

		/// <summary>A reel's cell on a row once it has stopped: the strip ends with the top row.</summary>
		private static Transform Cell(int reel, int row)
		{
			// Reel objects are named from 1, while reel counts from 0. Row 0 is the last child, so
			// on a 15-child strip Cell(0, 2) is child 12.
			Transform strip = GameObject.Find("Reel" + (reel + 1)).transform;
			return strip.GetChild(strip.childCount - 1 - row);
		}

		private static string Face(int reel, int row)
		{
			return Cell(reel, row).GetComponent<Image>().sprite.name;
		}

		/// <summary>Whether a cell's highlight is on: a winning line's cells light while it is shown.</summary>
		private static bool Lit(int reel, int row)
		{
			return Cell(reel, row).Find("Image").GetComponent<Image>().enabled;
		}

		/// <summary>
		/// Jungle Wild from bet to lobby: the bet steps, a spin's MD, the reels stopping on the
		/// sent codes, the winning line, a double-up round, the history, and the balance carried
		/// back.
		/// </summary>
		[Fact]
		public void JungleWildStopsOnTheSymbolsSentShowsTheLineAndDoublesTheWin()
		{
			using (HostRun run = AtMachine("jw", "JungleWildSlots"))
			{
				// Each reel holds one strip: 15 icons, five more on each next reel.
				Assert.Equal(new[] { 15, 35 }, new[] { GameObject.Find("Reel1").transform.childCount, GameObject.Find("Reel5").transform.childCount });
				run.Do("click BetUp", "click BetUp", "click BetDown");
				Assert.Contains("betLabel: 20", run.Show());
				run.Do("click Spin");
				Assert.Contains("balanceLabel: 9980.00", run.Show());
				run.Until(() => run.Sent("MD").Length == 1);
				// bettype 0 is the spin's stake; the double-up below sends bettype 1 with the 50
				// won as its amount.
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":0,\"betamount\":20.0}]}", run.Sent("MD")[0]);

				run.Do(JungleResult);
				run.Until(() => run.Show().Contains("lblHandId: 7001"), 8);
				Assert.Contains("balanceLabel: 10030.00", run.Show());
				Assert.Contains("winLabel: 50.00", run.Show());
				// The faces follow slotslist at row * 5 + reel: (0,0) is code 1, (2,1) is code 8,
				// (3,1) is S, (4,1) is 0 and (3,2) is code 4.
				Assert.Equal("_MB_ARJUNA", Face(0, 0));
				Assert.Equal("_MB_JACK", Face(2, 1));
				Assert.Equal("_MB_SCATTER", Face(3, 1));
				Assert.Equal("_MB_WILD", Face(4, 1));
				Assert.Equal("_MB_SHAKUNI", Face(3, 2));
				Image line = GameObject.Find("resLine").GetComponent<Image>();
				run.Until(() => line.enabled, 4);
				Assert.Equal("line2", line.sprite.name);
				Assert.All(new[] { 0, 1, 2 }, reel => Assert.True(Lit(reel, 1) && !Lit(reel, 2)));
				Assert.Contains("WinLine: Won on Line 2 :50.00", run.Show());

				run.Do("click Double");
				run.Until(() => run.Sent("MD").Length == 2);
				Assert.Equal("MD {\"MDOS\":[{\"bettype\":1,\"betamount\":50.0}]}", run.Sent("MD")[1]);
				// realchips 10080 is 10030 plus the 50 gained by doubling. The card code in
				// doubleupcard becomes the sprite name KH.
				run.Do("send MR {\"handid\": \"7002\", \"winamount\": \"100\", \"realchips\": \"10080\", \"doubleupcard\": \"card='KH'\"}");
				run.Until(() => run.Show().Contains("lblHandId: 7002"));
				Assert.Equal("KH", GameObject.Find("doubleUpCard").GetComponent<Image>().sprite.name);
				Assert.Contains("winLabel: 100.00", run.Show());
				run.Do("click History");
				Assert.Contains("historyColumn2: 7001", run.Show());
				Assert.Contains("historyColumn5: 50", run.Show());
				run.Do("click CloseHistory", "click Leave");
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 10080"));
			}
		}

		/// <summary>
		/// A zero-win hand leaves realchips at 15, so no line shows and Double is not offered. A
		/// raised stake is then above 15, so Spin is refused and no second MD goes out.
		/// </summary>
		[Fact]
		public void ALosingSpinShowsNoLineAndAStakeOverTheBalanceIsRefused()
		{
			using (HostRun run = AtMachine("jw", "JungleWildSlots"))
			{
				run.Do("click Spin", "send MR {\"handid\": \"7001\", \"winamount\": \"0\", \"realchips\": \"15\", \"slotslist\": \"1,2,3,4,5,6,7,8,9,0,1,2,3,4,5\", "
					+ "\"scatterwinamt\": 0.0, \"scatterstring\": \"\", \"wononlist\": [], \"iswildthere\": false}");
				run.Until(() => run.Show().Contains("lblHandId: 7001"), 8);
				run.Do("wait 3");
				Assert.False(GameObject.Find("resLine").GetComponent<Image>().enabled);
				Assert.DoesNotContain("WinLine", run.Show());
				// Only the text from "clickable" on is searched, so a Double label elsewhere does
				// not count.
				Assert.DoesNotContain("Double", run.Show().Substring(run.Show().IndexOf("clickable")));
				run.Do("click BetUp", "click Spin");
				Assert.Contains("alertLabel: Insufficient Balance", run.Show());
				run.Do("wait 0.2");
				Assert.Single(run.Sent("MD"));
			}
		}

		[Fact]
		public void MahaBharatLaunchesReplacesTheWildAndKeepsThePortalsAndHelpPages()
		{
			using (HostRun run = AtMachine("MahaBharat", "MahaBharatSlots"))
			{
				run.Until(() => run.Log.ToString().Contains("Application.OpenURL: http://127.0.0.1:"));
				Assert.Equal(15, GameObject.Find("Reel1").transform.childCount);
				// The launch carries the session that the login asked for.
				Assert.Matches("/game/play\\?clientParams=sid%3d\\w+%26pid%3dplayer1", run.Log.ToString());

				// scatterwinamt 10 plus the line's 70 make the winamount of 80. wildslots 10 with
				// wildreplacer 2 shows below as reel 4, row 1 turning to _MB_BHISHMA.
				run.Do("click Spin", "send MR {\"handid\": \"8001\", \"winamount\": \"80\", \"realchips\": \"10070\", \"slotslist\": \"1,2,3,4,5,K,Y,B,S,0,1,2,3,4,5\", "
					+ "\"scatterwinamt\": 10.0, \"scatterstring\": \"\", \"wononlist\": [{\"line\": 1, \"winamount\": 70.0, \"lineindexes\": [1, 2, 3]}], "
					+ "\"iswildthere\": true, \"wildslots\": [10], \"wildreplacer\": \"2\", \"iswildscatter\": false}");
				run.Until(() => run.Show().Contains("lblHandId: 8001"), 8);
				// Digits keep their value, K, Y and B become 11, 12 and 13, and S becomes 10.
				Assert.Equal(new[] { 1, 2, 3, 4, 5, 11, 12, 13, 10, 0, 1, 2, 3, 4, 5 }, Object.FindObjectOfType<MSlotGameLogic>().slotsIndex);
				Assert.Equal("_MB_KARNA", Face(0, 1));
				Assert.Contains("scatterlabel: Win on Scatter :10.00", run.Show());
				// Leave does nothing while the wild and its movie are still to come.
				run.Do("click Leave");
				Assert.Equal("MahaBharatSlots", run.Scene);
				// The wild lands on slot 10 as the replacing symbol, its movie plays, and only then is the spin over.
				run.Until(() => Face(4, 1) == "_MB_BHISHMA", 6);
				// The full-screen movie object exists only while the movie plays: it must appear
				// within 4 s and be gone within 7 s.
				run.Until(() => GameObject.Find("movieFullScreen") != null, 4);
				run.Until(() => GameObject.Find("movieFullScreen") == null, 7);

				run.Do("click Portal", "drag Portal1 5", "click BackPortal");
				Assert.Equal(new[] { 5, 2, 3 }, Object.FindObjectOfType<MSlotGameLogic>().portalIndices);
				run.Do("click Help", "click Right");
				Assert.True(GameObject.Find("Slide2").activeSelf);
				run.Do("click BackHelp", "click Leave");
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 10070"));
			}
		}
	}
}
