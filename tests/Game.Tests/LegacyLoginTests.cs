/*
 * Drives the legacy start of the host through its login screen and checks the requests its client
 * sends, read from the legacy server's received lines by their CN parameter. Every test first
 * waits in Connected until the client holds a session, then types and clicks as a user would.
 */
using Xunit;

namespace Game.Tests
{
	public class LegacyLoginTests
	{
		/// <summary>The legacy start, once its client holds a session (its first connect request goes after 5 s).</summary>
		private static HostRun Connected()
		{
			// Until the session is held the screen has no loginbutton; the wait of 12 s instead of
			// the default 10 leaves room for the delayed first request.
			HostRun run = new HostRun(0);
			Assert.DoesNotContain("loginbutton", run.Show());
			run.Until(() => run.Show().Contains("errorLabel: Please Try Login"), 12);
			return run;
		}

		private static bool Requested(HostRun run, string command)
		{
			// Matching the CN value followed by & or at the very end keeps CN=2 from matching a
			// longer value such as CN=24.
			return run.Host.LegacyServer.Received.Exists(line => line.Contains("&CN=" + command + "&") || line.EndsWith("&CN=" + command));
		}

		[Fact]
		public void KnownAccountLogsInAsksForTheTablesAndOpensTheMainMenu()
		{
			using (HostRun run = Connected())
			{
				run.Do("type userName player1", "type password 123456", "click loginbutton");
				run.Until(() => run.Scene == "MainMenu");
				Assert.True(Requested(run, "2"));
				Assert.True(Requested(run, "4"));
			}
		}

		[Fact]
		public void ReloadedLoginScreenLogsTheSameAccountInAgain()
		{
			using (HostRun run = Connected())
			{
				run.Do("type userName player1", "type password 123456", "click loginbutton");
				run.Until(() => run.Scene == "MainMenu");
				UnityEngine.Object.FindObjectOfType<CSharpSocket>().reLoadLoginScreen();
				run.Until(() => run.Show().Contains("errorLabel: Please Try Login"), 12);
				run.Do("type userName player1", "type password 123456", "click loginbutton");
				run.Until(() => run.Scene == "MainMenu");
			}
		}

		[Fact]
		public void UnknownUserAndWrongPasswordAreRefused()
		{
			using (HostRun run = Connected())
			{
				run.Do("type userName nobody", "type password 123456", "click loginbutton");
				// Connecting.... shows right after the click, before the refusal arrives; after
				// 0.3 s more the scene is still Login and no CN=4 request went out.
				Assert.Contains("errorLabel: Connecting....", run.Show());
				run.Until(() => run.Show().Contains("errorLabel: Invalid user details"));
				run.Do("type userName player1", "type password wrong1", "click loginbutton");
				Assert.Contains("errorLabel: Connecting....", run.Show());
				run.Until(() => run.Show().Contains("errorLabel: Invalid user details"));
				run.Do("wait 0.3");
				Assert.Equal("Login", run.Scene);
				Assert.False(Requested(run, "4"));
			}
		}
	}
}
