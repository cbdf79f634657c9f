// The start: a console program that does the Unity player's part (see shared/DESIGN.md, "The host").
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			// --legacy: the legacy login (CSharpSocket) with its server stand-in.
			bool legacy = args.Length > 0 && args[0] == "--legacy";
			if (legacy)
			{
				args = args.Skip(1).ToArray();
			}
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			var commands = new BlockingCollection<string>();
			// Input is read on its own thread so frames keep running while no command waits; end
			// of input queues "quit".
			var reader = new Thread(() =>
			{
				string line;
				while ((line = input.ReadLine()) != null)
				{
					commands.Add(line);
				}
				commands.Add("quit");
			});
			// Background, so a pending read does not keep the process alive.
			reader.IsBackground = true;
			Settings settings = Settings.Load();
			using (var host = new GameHost(Console.Out, settings.ServerPort, null, legacy ? settings.LegacyServerPort : -1))
			{
				Console.WriteLine("server stand-in listening on 127.0.0.1:" + host.Server.Port);
				if (legacy)
				{
					Console.WriteLine("legacy server stand-in listening on 127.0.0.1:" + host.LegacyServer.Port);
				}
				reader.Start();
				while (!host.Quit)
				{
					string command;
					// Waits up to 10 ms for a command, otherwise runs a frame.
					if (commands.TryTake(out command, 10))
					{
						host.Execute(command);
					}
					else
					{
						host.Frame();
					}
				}
			}
			return 0;
		}
	}
}
