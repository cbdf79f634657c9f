/*
 * Logs in against the loopback server and drives the lobby: its room list, hover effects, a room
 * that opens no table, balance updates pushed by the server, the round trip to a table and back,
 * and the change-password form. Balances are read from the text that Show renders.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LobbyTests
	{
		[Fact]
		public void LobbyListsTheServersRoomsJoinsOneAndFollowsTheBalance()
		{
			// The user name typed here is 3, yet the lobby shows player3.
			using (HostRun run = HostRun.LoggedIn(user: "3"))
			{
				string screen = run.Show();
				Assert.Contains("playerName: player3", screen);
				Assert.Contains("realChips: 10000", screen);
				string clickable = screen.Substring(screen.IndexOf("clickable: "));
				// 29 catalogue rooms in the server's order; RouletteNeighbours has no catalogue entry.
				Assert.Matches("ALL, LuckyExtraChance, LuckyTripleChance, .*, FunTarget, AndarBaharNew\n", clickable);
				// Splitting the clickable line on commas gives 35 pieces, the room names among
				// them.
				Assert.Equal(35, clickable.Split(',').Length);

				run.Do("click ALL", "hover BtnTop");
				// Hovering BtnTop sets its Animator's PointerEnter flag and unhovering clears it;
				// hovering androidIcon alone brings up appMessage.
				Assert.True(GameObject.Find("BtnTop").GetComponent<Animator>().GetBool("PointerEnter"));
				run.Do("unhover BtnTop");
				Assert.False(GameObject.Find("BtnTop").GetComponent<Animator>().GetBool("PointerEnter"));
				Assert.DoesNotContain("appMessage", run.Show());
				run.Do("hover androidIcon");
				Assert.Contains("appMessage: Download the Android app", run.Show());
				run.Do("unhover androidIcon");
				Assert.DoesNotContain("appMessage", run.Show());

				run.Do("click LuckyRashiWheelTimer");
				// This room only writes its name to the log: after a further 0.2 s the scene is
				// still MainMenu.
				run.Until(() => run.Log.ToString().Contains("RashiWheelTimer"));
				run.Do("wait 0.2");
				Assert.Equal("MainMenu", run.Scene);

				// Both refreshChips and chips messages replace the realChips shown in the lobby.
				run.Do("send refreshChips {\"realchips\": 1234.5}");
				run.Until(() => run.Show().Contains("realChips: 1234.5"));
				run.Do("send chips {\"realchips\": 900.25}");
				run.Until(() => run.Show().Contains("realChips: 900.25"));
				// The server keeps the balance of its last response: the table opens with it and the lobby shows it after.
				run.Do("click Win36");
				run.Until(() => run.Scene == "ERoulette" && run.Show().Contains("balanceLabel: 900.25"));
				run.Do("click Leave");
				run.Until(() => run.Scene == "MainMenu" && run.Show().Contains("realChips: 900.25"));

				run.Do("click exit");
				// Clicking exit sets the host's Quit flag.
				Assert.True(run.Host.Quit);
			}
		}

		[Theory]
		[InlineData("", "abcdef", "abcdef", "Enter Current Password")]
		[InlineData("123456", "abc", "abc", "Enter New Password Minimum 6 Characters")]
		[InlineData("123456", "abcdef", "", "Enter Confirm Password")]
		[InlineData("123456", "abcdef", "abcdeg", "New Password and Confirm Password Need to be Same")]
		public void PasswordRulesRefuseBeforeSending(string current, string fresh, string confirm, string message)
		{
			using (HostRun run = HostRun.LoggedIn())
			{
				run.Do("click changePassword", "type currentpassword " + current, "type newpassword " + fresh,
					"type confirmnewpassword " + confirm, "click submitpass");
				Assert.Contains("passupdatetext: " + message, run.Show());
				Assert.False(run.Received("CHANGE_PWD"));
			}
		}

		[Fact]
		public void PasswordChangeNeedsTheOldPasswordAndTakesEffect()
		{
			using (HostRun run = HostRun.LoggedIn(user: "player4"))
			{
				run.Do("click changePassword", "type currentpassword 654321", "type newpassword secret7",
					"type confirmnewpassword secret7", "click submitpass");
				// 654321 is not player4's current password, so the server refuses; the retry with
				// 123456 succeeds.
				run.Until(() => run.Show().Contains("passupdatetext: Invalid Old Password"));
				run.Do("type currentpassword 123456", "type newpassword secret7", "type confirmnewpassword secret7", "click submitpass");
				run.Until(() => run.Show().Contains("passupdatetext: <color=#11F02EFF>Successfully New Password Updated</color>"));

				// Back at the login screen, the old password is refused and the new one, secret7,
				// opens the lobby.
				GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>().reLoadLoginScreen();
				run.Until(() => run.Scene == "Login" && run.Show().Contains("login"));
				run.Do("type userName player4", "type password 123456", "click login");
				run.Until(() => run.Show().Contains("errorLabel: Invalid password"));
				run.Do("type userName player4", "type password secret7", "click login");
				run.Until(() => run.Scene == "MainMenu");
			}
		}
	}
}
