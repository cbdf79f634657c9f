// The host's settings: each address the scripts name points at this machine.
using System;
using System.IO;
using Newtonsoft.Json;

namespace Host
{
	public class Settings
	{
		public string ServerIP = "127.0.0.1";
		public int ServerPort = 9933;
		public int LegacyServerPort = 8901;
		public string GameLaunchUrl = "http://127.0.0.1:8083/game/gameLaunch?sid=";

		public static Settings Load()
		{
			string path = Path.Combine(AppContext.BaseDirectory, "settings.json");
			return File.Exists(path) ? JsonConvert.DeserializeObject<Settings>(File.ReadAllText(path)) : new Settings();
		}
	}
}
