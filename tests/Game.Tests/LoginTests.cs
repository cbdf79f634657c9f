/*
 * Checks the ordinary login screen against the loopback server: accepted and refused accounts, the
 * default login on Enter, keyboard focus order, a server that is not listening and the heartbeat
 * reply.
 */
using System;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
	public class LoginTests
	{
		[Fact]
		public void KnownAccountLogsInAndOpensTheLobby()
		{
			using (HostRun run = new HostRun())
			{
				run.Do("type userName player2", "type password 123456", "click login");
				run.Until(() => run.Scene == "MainMenu");
				// After login the client asks the server for its rooms and its chips.
				Assert.True(run.Received("getrooms"));
				Assert.True(run.Received("getchips"));
			}
		}

		[Theory]
		[InlineData("nobody", "123456", "Invalid user name")]
		[InlineData("player1", "wrong1", "Invalid password")]
		public void RefusedLoginShowsTheReasonAndClearsTheFields(string user, string password, string message)
		{
			using (HostRun run = new HostRun())
			{
				run.Do("type userName " + user, "type password " + password, "click login");
				run.Until(() => run.Show().Contains("errorLabel: " + message));
				// Each field shows empty after a refusal.
				Assert.Contains("[userName] \n", run.Show());
				Assert.Contains("[password] \n", run.Show());
				Assert.Equal("Login", run.Scene);
			}
		}

		[Fact]
		public void EnterWithEmptyFieldsLogsInAsTheDefaultPlayer()
		{
			using (HostRun run = new HostRun())
			{
				// Return submits the form without a click.
				run.Do("key Return");
				run.Until(() => run.Scene == "MainMenu");
			}
		}

		[Fact]
		public void TabWalksDownTheLoginFieldsAndShiftTabWalksBack()
		{
			using (HostRun run = new HostRun())
			{
				run.Do("key Tab");
				Assert.Contains("[userName]   (focus)", run.Show());
				run.Do("key Tab");
				Assert.Contains("[password]   (focus)", run.Show());
				run.Do("key Tab");
				// The third Tab leaves the fields and selects the login button itself.
				Assert.Equal("login", EventSystem.current.currentSelectedGameObject.name);
				run.Do("key LeftShift+Tab", "key LeftShift+Tab");
				Assert.Contains("[userName]   (focus)", run.Show());
				// Past the last field Tab starts again at the first.
				run.Do("key Tab", "key Tab", "key Tab");
				Assert.Contains("[userName]   (focus)", run.Show());
			}
		}

		[Fact]
		public void NoServerListeningSaysSo()
		{
			using (HostRun run = new HostRun())
			{
				// Stopping the server before the click leaves the login with nothing to connect
				// to.
				run.Host.Server.Stop();
				run.Do("click login");
				run.Until(() => run.Show().Contains("errorLabel: Can't connect to server!"));
			}
		}

		[Fact]
		public void HeartbeatIsAnswered()
		{
			using (HostRun run = new HostRun())
			{
				// With a half-second heartbeat the client's HTBT reply arrives soon, and the
				// client stays in the lobby.
				run.Host.Server.HeartbeatInterval = TimeSpan.FromSeconds(0.5);
				run.Do("click login");
				run.Until(() => run.Received("HTBT"));
				Assert.Equal("MainMenu", run.Scene);
			}
		}
	}
}
