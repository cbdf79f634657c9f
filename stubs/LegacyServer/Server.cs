// Stand-in of the legacy login server that CSharpSocket talks to: session, login from the game server stand-in's
// accounts file, table list, join and leave; other requests go to the operator's output.
// Frames are [int32 BE id][int32 BE length][text], the text Base64 (in the client's own alphabet) of "K=V&K=V...".
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace LegacyServer
{
	public class Server : IDisposable
	{
		class Account { public string User; public string Password; public double Chips; }
		class Table { public string Id; public string Name; public int RoundSeconds; }

		class Session
		{
			public TcpClient Client;
			public string Id;
			public string User;
		}

		// The protocol's Base64 alphabet (base64.cs in the client): index i stands for the 6-bit value i.
		const string Alphabet = "qglanSvy0DUY26o78it9/TbMORWcdNkFJmrwz1Cu+EGIKjfp4PLAVZesXxQHB35h";
		const string Standard = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

		// The four games CSharpSocket knows; a timer table's round is its game time and 9 s of effects.
		static readonly Table[] Tables =
		{
			new Table { Id = "101", Name = "EARealRoulette" },
			new Table { Id = "102", Name = "RealRouletteTimer", RoundSeconds = 69 },
			new Table { Id = "103", Name = "lucky36minitimer", RoundSeconds = 49 },
			new Table { Id = "104", Name = "TripleWheel" }
		};

		readonly string accountsFile;
		readonly List<Session> sessions = new List<Session>();
		readonly List<string> received = new List<string>();
		readonly Stopwatch clock = new Stopwatch();
		Dictionary<string, Account> accounts;
		TcpListener listener;
		volatile bool running;
		int port;
		int nextSession = 1000;

		public Server(int port, string accountsFile)
		{
			this.port = port;
			this.accountsFile = accountsFile;
		}

		public int Port { get { return port; } }
		public event Action<string> Output;

		public List<string> Received
		{
			get { lock (received) return new List<string>(received); }
		}

		public void Start()
		{
			accounts = JArray.Parse(File.ReadAllText(accountsFile))
				.Select(a => new Account { User = (string)a["user"], Password = (string)a["password"], Chips = (double)a["chips"] })
				.ToDictionary(a => a.User, StringComparer.OrdinalIgnoreCase);
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			port = ((IPEndPoint)listener.LocalEndpoint).Port;
			running = true;
			clock.Start();
			new Thread(Accept) { IsBackground = true, Name = "LegacyServer accept" }.Start();
		}

		public void Stop()
		{
			if (!running)
				return;
			running = false;
			listener.Stop();
			lock (sessions)
			{
				foreach (Session s in sessions)
					s.Client.Close();
				sessions.Clear();
			}
		}

		public void Dispose() { Stop(); }

		void Accept()
		{
			while (running)
			{
				TcpClient c;
				try { c = listener.AcceptTcpClient(); }
				catch (Exception) { return; }
				var s = new Session { Client = c };
				lock (sessions)
					sessions.Add(s);
				new Thread(() => Read(s)) { IsBackground = true, Name = "LegacyServer client" }.Start();
			}
		}

		void Read(Session s)
		{
			try
			{
				Stream stream = s.Client.GetStream();
				byte[] header = new byte[8];
				while (ReadFully(stream, header))
				{
					byte[] text = new byte[BigEndian(header, 4)];
					if (!ReadFully(stream, text))
						break;
					Handle(s, Encoding.UTF8.GetString(Decode(Encoding.ASCII.GetString(text))));
				}
			}
			catch (Exception) { }
			lock (sessions)
				sessions.Remove(s);
			s.Client.Close();
		}

		static bool ReadFully(Stream stream, byte[] buffer)
		{
			for (int read = 0, n; read < buffer.Length; read += n)
				if ((n = stream.Read(buffer, read, buffer.Length - read)) <= 0)
					return false;
			return true;
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		static string Encode(byte[] data)
		{
			return new string(Convert.ToBase64String(data).Select(c => c == '=' ? c : Alphabet[Standard.IndexOf(c)]).ToArray());
		}

		static byte[] Decode(string text)
		{
			return Convert.FromBase64String(new string(text.Replace("\n", "").Select(c => c == '=' ? c : Standard[Alphabet.IndexOf(c)]).ToArray()));
		}

		// One frame, one write. The client reads a reply as the answer to the last command it sent and records that
		// command after its write returns, so a reply waits a moment, as it would over a network.
		void Write(Session s, string reply)
		{
			byte[] text = Encoding.ASCII.GetBytes(Encode(Encoding.UTF8.GetBytes(reply)));
			byte[] frame = new byte[8 + text.Length];
			frame[4] = (byte)(text.Length >> 24);
			frame[5] = (byte)(text.Length >> 16);
			frame[6] = (byte)(text.Length >> 8);
			frame[7] = (byte)text.Length;
			text.CopyTo(frame, 8);
			Thread.Sleep(50);
			try
			{
				lock (s)
					s.Client.GetStream().Write(frame, 0, frame.Length);
			}
			catch (Exception) { }
		}

		void Handle(Session s, string request)
		{
			var p = new Dictionary<string, string>();
			foreach (string pair in request.Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0)
					p[pair.Substring(0, eq)] = pair.Substring(eq + 1);
			}
			lock (received)
				received.Add(request);
			string cn;
			p.TryGetValue("CN", out cn);
			switch (cn)
			{
				case "199":
					s.Id = "S" + Interlocked.Increment(ref nextSession);
					Write(s, "RNAME=199&CSID=" + s.Id);
					return;
				case "3":
					return;
			}
			if (s.Id == null || p.GetValueOrDefault("CSID") != s.Id)
			{
				Output?.Invoke("request without session: " + request);
				return;
			}
			if (cn == "2")
			{
				Login(s, p.GetValueOrDefault("UN"), p.GetValueOrDefault("UP"));
				return;
			}
			if (s.User == null)
			{
				Output?.Invoke("request before login: " + request);
				return;
			}
			Table table = Tables.FirstOrDefault(t => t.Id == p.GetValueOrDefault("TID"));
			if (cn == "4")
				Write(s, "RNAME=4&" + string.Join("&", Tables.Select((t, i) => "T" + (i + 1) + "=id=" + t.Id + ",name=" + t.Name)));
			else if (cn == "6" && table != null)
				Write(s, "RNAME=6&TID=" + table.Id + "&GD=name=" + table.Name
					+ (table.RoundSeconds > 0 ? ",timer=" + (int)(clock.Elapsed.TotalSeconds % table.RoundSeconds) + "," : ""));
			else if (cn == "7" && p.GetValueOrDefault("MV") == "9")
				Write(s, "RNAME=20&TID=" + p.GetValueOrDefault("TID") + "&URW=" + Chips(s));
			else
				Output?.Invoke(s.User + " " + request);
		}

		// Refusals by the codes the client names: 0 unknown user, 29 wrong password, 23 already logged in.
		void Login(Session s, string user, string password)
		{
			Account a;
			string code = null;
			lock (accounts)
			{
				if (user == null || !accounts.TryGetValue(user, out a))
					code = "0";
				else if (a.Password != password)
					code = "29";
				else
				{
					lock (sessions)
					{
						if (sessions.Any(x => x.User != null && string.Equals(x.User, a.User, StringComparison.OrdinalIgnoreCase)))
							code = "23";
						else
							s.User = a.User;
					}
				}
			}
			if (code == null)
				Write(s, "RNAME=2&CR=1&UN=" + s.User + "&URW=" + Chips(s));
			else
				Write(s, "RNAME=2&CR=" + code);
		}

		string Chips(Session s)
		{
			lock (accounts)
				return accounts[s.User].Chips.ToString("0.00", CultureInfo.InvariantCulture);
		}
	}
}
