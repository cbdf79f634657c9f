// Stand-in of the SmartFox game server: login, lobby requests, rooms and heartbeat from data/; everything else goes to the operator.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Server : Listener
	{
		class Account { public string User; public string Password; public double Chips; }
		class RoomDef { public string Name; public string Kind; public int RoundSeconds; public int? GameTime; public int? EffectsTime; public string PastResults = ""; public JObject Lr; }

		class Session
		{
			public StreamWriter Writer;
			public string User;
			public string Room;
			public string Sid;
		}

		readonly string dataDir;
		readonly List<Session> sessions = new List<Session>();
		readonly List<string> received = new List<string>();
		readonly Dictionary<string, List<Tuple<string, JObject>>> rules = new Dictionary<string, List<Tuple<string, JObject>>>();
		readonly Stopwatch clock = new Stopwatch();
		Dictionary<string, Account> accounts;
		List<RoomDef> rooms;

		public Server(int port = 9933, string dataDir = null) : base(port, "GameServer")
		{
			this.dataDir = dataDir ?? Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "data");
			HeartbeatInterval = TimeSpan.FromSeconds(20);
		}

		public event Action<string> Output;
		public TimeSpan HeartbeatInterval { get; set; }

		public List<string> Received
		{
			get { lock (received) return new List<string>(received); }
		}

		public void Start()
		{
			accounts = JArray.Parse(File.ReadAllText(Path.Combine(dataDir, "accounts.json")))
				.Select(a => new Account { User = (string)a["user"], Password = (string)a["password"], Chips = (double)a["chips"] })
				.ToDictionary(a => a.User, StringComparer.OrdinalIgnoreCase);
			rooms = JArray.Parse(File.ReadAllText(Path.Combine(dataDir, "rooms.json")))
				.Select(r => new RoomDef
				{
					Name = (string)r["name"], Kind = (string)r["kind"], RoundSeconds = (int?)r["roundSeconds"] ?? 59,
					GameTime = (int?)r["gametime"], EffectsTime = (int?)r["effectstime"],
					PastResults = (string)r["pastresults"] ?? "", Lr = (JObject)r["lr"]
				}).ToList();
			Listen();
			clock.Start();
			new Thread(Heartbeat) { IsBackground = true, Name = "GameServer heartbeat" }.Start();
		}

		// Operator: "send CMD {json}" to every logged-in client, or "on CMD send CMD2 {json}" as the reply to each request CMD.
		public string Command(string line)
		{
			string answer;
			try
			{
				string[] w = line.Trim().Split((char[])null, 5, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length >= 2 && w[0] == "send")
				{
					JObject p = Params(line, 2);
					int n = 0;
					foreach (Session s in LoggedIn())
					{
						SendExt(s, w[1], p);
						n++;
					}
					answer = "sent " + w[1] + " to " + n + " client(s)";
				}
				else if (w.Length >= 4 && w[0] == "on" && w[2] == "send")
				{
					JObject p = Params(line, 4);
					lock (rules)
					{
						if (!rules.ContainsKey(w[1]))
							rules[w[1]] = new List<Tuple<string, JObject>>();
						rules[w[1]].Add(Tuple.Create(w[3], p));
					}
					answer = "on " + w[1] + ": send " + w[3];
				}
				else
					answer = "error: unknown command (send CMD {json} | on CMD send CMD2 {json})";
			}
			catch (Exception e)
			{
				answer = "error: " + e.Message;
			}
			Output?.Invoke(answer);
			return answer;
		}

		// The JSON after the first `words` words of the line, as typed params ({} when absent).
		static JObject Params(string line, int words)
		{
			string rest = line.Trim();
			for (int i = 0; i < words; i++)
				rest = rest.Substring(rest.IndexOf(' ') < 0 ? rest.Length : rest.IndexOf(' ')).TrimStart();
			if (rest.Length == 0)
				return new JObject();
			return Typed.FromPlain((JObject)Typed.Parse(rest));
		}

		List<Session> LoggedIn()
		{
			lock (sessions)
				return sessions.Where(s => s.User != null).ToList();
		}

		void Heartbeat()
		{
			var last = Stopwatch.StartNew();
			while (Running)
			{
				Thread.Sleep(100);
				if (last.Elapsed < HeartbeatInterval)
					continue;
				last.Restart();
				foreach (Session s in LoggedIn())
					SendExt(s, "CHTBT", new JObject());
			}
		}

		/// <summary>
		/// Each message arrives and leaves as one JSON object on its own text line, unlike
		/// SmartFox, which frames its messages in a binary protocol.
		/// </summary>
		protected override void Read(TcpClient c)
		{
			var s = new Session { Writer = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true } };
			lock (sessions)
				sessions.Add(s);
			try
			{
				var reader = new StreamReader(c.GetStream(), new UTF8Encoding(false));
				string line;
				while ((line = reader.ReadLine()) != null)
					if (line.Length > 0)
						Handle(s, (JObject)Typed.Parse(line));
			}
			finally
			{
				lock (sessions)
					sessions.Remove(s);
			}
		}

		void Write(Session s, JObject message)
		{
			try
			{
				lock (s)
					s.Writer.WriteLine(message.ToString(Formatting.None));
			}
			catch (Exception) { }
		}

		// A response that carries the player's realchips (MR, refreshChips...), or a table move (E307's jmd) that gives the
		// player's playerWorth, sets the balance the server keeps for them.
		void SendExt(Session s, string cmd, JObject typedParams)
		{
			double chips;
			if (s.User != null && typedParams["realchips"] is JArray pair && pair.Count > 1
				&& double.TryParse((string)pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out chips))
				lock (accounts)
					accounts[s.User].Chips = chips;
			if (s.User != null && cmd == "E307" && typedParams["jmd"] is JArray move && Typed.Parse((string)move[1]).SelectToken("tableDetails.users")?
				.FirstOrDefault(u => string.Equals((string)u["name"], s.User, StringComparison.OrdinalIgnoreCase))?["playerWorth"] is JToken worth)
				lock (accounts)
					accounts[s.User].Chips = (double)worth;
			var m = new JObject { ["t"] = "ext", ["cmd"] = cmd, ["p"] = typedParams };
			if (s.Room != null)
				m["room"] = s.Room;
			Write(s, m);
		}

		void Handle(Session s, JObject m)
		{
			switch ((string)m["t"])
			{
				case "login": Login(s, (string)m["user"], (string)m["pass"]); break;
				case "ext": Extension(s, (string)m["cmd"], (JObject)m["p"] ?? new JObject()); break;
				case "join": Join(s, (string)m["room"]); break;
				case "leave": s.Room = null; break;
			}
		}

		// A login's account check: null and the account's own name when user and password match, else the refusal
		// ("2" unknown user, "3" wrong password). The legacy login's stand-in checks its logins here too.
		public string CheckAccount(string user, string pass, out string name)
		{
			Account a;
			name = null;
			lock (accounts)
			{
				if (user == null || !accounts.TryGetValue(user, out a))
					return "2";
				if (a.Password != pass)
					return "3";
				name = a.User;
			}
			return null;
		}

		void Login(Session s, string user, string pass)
		{
			string name;
			string code = CheckAccount(user, pass, out name);
			if (code == null)
			{
				lock (sessions)
				{
					if (sessions.Any(x => x.User != null && string.Equals(x.User, name, StringComparison.OrdinalIgnoreCase)))
						code = "6";
					else
					{
						s.User = name;
						s.Sid = Guid.NewGuid().ToString("N");
					}
				}
			}
			if (code == null)
				Write(s, new JObject { ["t"] = "login", ["ok"] = true, ["user"] = s.User, ["p"] = new JObject() });
			else
				Write(s, new JObject { ["t"] = "login", ["ok"] = false, ["code"] = code, ["msg"] = code == "2" ? "Username is not found" : code == "3" ? "Invalid password" : "User already logged in" });
		}

		double Chips(Session s)
		{
			return Chips(s.User);
		}

		public double Chips(string user)
		{
			lock (accounts)
				return accounts[user].Chips;
		}

		void Extension(Session s, string cmd, JObject p)
		{
			JObject plain = Typed.ToPlain(p);
			lock (received)
				received.Add(cmd + " " + plain.ToString(Formatting.None));
			if (s.User == null)
				return;
			switch (cmd)
			{
				case "getrooms":
					SendExt(s, "availRooms", new JObject { ["listrooms"] = Typed.Utf(string.Join("`", rooms.Select(r => r.Name))) });
					return;
				case "getchips":
					SendExt(s, "chips", new JObject { ["realchips"] = Typed.Double(Chips(s)) });
					return;
				case "getssid":
					SendExt(s, "ssid", new JObject { ["id"] = Typed.Utf(s.Sid), ["username"] = Typed.Utf(s.User) });
					return;
				case "CHANGE_PWD":
					int code = ChangePassword((string)plain["UN"], (string)plain["UP"], (string)plain["NP1"], (string)plain["NP2"]);
					SendExt(s, "CHANGE_PWD_RES", new JObject { ["success"] = Typed.Bool(code == 1), ["status_code"] = Typed.Int(code) });
					return;
				case "HTBT":
					return;
			}
			List<Tuple<string, JObject>> replies = null;
			lock (rules)
				if (rules.ContainsKey(cmd))
					replies = rules[cmd].ToList();
			if (replies == null)
				Output?.Invoke(s.User + " " + cmd + " " + plain.ToString(Formatting.None));
			else
				foreach (var r in replies)
					SendExt(s, r.Item1, (JObject)r.Item2.DeepClone());
		}

		int ChangePassword(string user, string oldPassword, string np1, string np2)
		{
			if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(oldPassword) || string.IsNullOrEmpty(np1) || string.IsNullOrEmpty(np2))
				return 501;
			if (np1 != np2)
				return 40;
			lock (accounts)
			{
				Account a;
				if (!accounts.TryGetValue(user, out a) || a.Password != oldPassword)
					return 42;
				a.Password = np1;
			}
			return 1;
		}

		void Join(Session s, string name)
		{
			int index = rooms.FindIndex(r => r.Name == name);
			if (s.User == null || index < 0)
			{
				Write(s, new JObject { ["t"] = "join", ["ok"] = false, ["code"] = "19", ["msg"] = "Room not found: " + name });
				return;
			}
			RoomDef room = rooms[index];
			s.Room = room.Name;
			Write(s, new JObject { ["t"] = "join", ["ok"] = true, ["id"] = index + 1, ["room"] = room.Name });

			var lr = new JObject();
			if (room.Kind == "userinfo")
				lr["userinfo"] = Typed.Obj(new JObject { ["realchips"] = Typed.Double(Chips(s)) });
			else
				lr["realchips"] = Typed.Double(Chips(s));
			if (room.Kind == "timer")
			{
				lr["timer"] = Typed.Int((int)(clock.Elapsed.TotalSeconds % room.RoundSeconds));
				lr["pastresults"] = Typed.Utf(room.PastResults);
				if (room.GameTime != null)
					lr["gametime"] = Typed.Int(room.GameTime.Value);
				if (room.EffectsTime != null)
					lr["effectstime"] = Typed.Int(room.EffectsTime.Value);
			}
			if (room.Lr != null)
				foreach (var extra in Typed.FromPlain(room.Lr).Properties())
					lr[extra.Name] = extra.Value;
			SendExt(s, "LR", lr);
		}
	}
}
