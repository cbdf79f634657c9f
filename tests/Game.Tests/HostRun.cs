using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>One run of the host on a free loopback port, fed commands as a user would.</summary>
	public sealed class HostRun : IDisposable
	{
		public readonly GameHost Host;
		public readonly StringWriter Output = new StringWriter();
		public readonly StringWriter Log = new StringWriter();

		/// <summary>A legacy port (0: any free one) makes the legacy start.</summary>
		public HostRun(int legacyPort = -1)
		{
			Host = new GameHost(Output, 0, Log, legacyPort);
		}

		public void Do(params string[] commands)
		{
			foreach (string command in commands)
			{
				Host.Execute(command);
			}
		}

		public string Show()
		{
			return Host.Show();
		}

		/// <summary>Runs frames until the condition holds; fails after the given seconds.</summary>
		public void Until(Func<bool> condition, double seconds = 10)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out; screen:\n" + Show() + "\nlog:\n" + Log);
				Host.Wait(0.02);
			}
		}

		public bool Received(string command)
		{
			return Host.Server.Received.Any(line => line.StartsWith(command + " ") || line == command);
		}

		/// <summary>The lines of the command the server received, in order.</summary>
		public string[] Sent(string command)
		{
			return Host.Server.Received.Where(line => line.StartsWith(command + " ")).ToArray();
		}

		/// <summary>Logs the user in (password 123456) and runs until the lobby shows a player name and the text.</summary>
		public static HostRun LoggedIn(string lobby = "", string user = "player1")
		{
			HostRun run = new HostRun();
			run.Do("type userName " + user, "type password 123456", "click login");
			run.Until(() => run.Show().Contains("playerName: ") && run.Show().Contains(lobby));
			return run;
		}

		/// <summary>Logs player1 in, opens a table with the lobby command (click or join) and runs until it shows the balance.</summary>
		public static HostRun AtTable(string enter, string scene, string lobby = "", string balance = "balanceLabel: 10000.00")
		{
			HostRun run = LoggedIn(lobby);
			run.Do(enter);
			run.Until(() => run.Scene == scene && run.Show().Contains(balance));
			return run;
		}

		public string Scene
		{
			get { return SceneManager.GetActiveScene().name; }
		}

		public void Dispose()
		{
			Host.Dispose();
		}
	}
}
