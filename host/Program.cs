// The start: a console program that does the Unity player's part (see shared/DESIGN.md, "The host").
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			var commands = new BlockingCollection<string>();
			var reader = new Thread(() =>
			{
				string line;
				while ((line = input.ReadLine()) != null)
				{
					commands.Add(line);
				}
				commands.Add("quit");
			});
			reader.IsBackground = true;
			using (var host = new GameHost(Console.Out, Settings.Load().ServerPort))
			{
				Console.WriteLine("server stand-in listening on 127.0.0.1:" + host.Server.Port);
				reader.Start();
				while (!host.Quit)
				{
					string command;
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
