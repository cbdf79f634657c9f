// Stand-in of the legacy login server that CSharpSocket talks to: session, login against the game server stand-in's
// accounts, table list, join and leave; other requests go to the operator's output.
// Frames are [int32 BE id][int32 BE length][text], the text Base64 (in the client's own alphabet) of "K=V&K=V...".
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LegacyServer
{
	public class Server : GameServer.Listener
	{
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

		readonly GameServer.Server accounts;
		readonly List<Session> sessions = new List<Session>();
		readonly List<string> received = new List<string>();
		readonly Stopwatch clock = new Stopwatch();
		int nextSession = 1000;

		public Server(int port, GameServer.Server accounts) : base(port, "LegacyServer")
		{
			this.accounts = accounts;
		}

		public event Action<string> Output;

		public List<string> Received
		{
			get { lock (received) return new List<string>(received); }
		}

		public void Start()
		{
			Listen();
			clock.Start();
		}

		protected override void Read(TcpClient c)
		{
			var s = new Session { Client = c };
			lock (sessions)
				sessions.Add(s);
			try
			{
				Stream stream = c.GetStream();
				byte[] header = new byte[8];
				while (ReadFully(stream, header))
				{
					byte[] text = new byte[BigEndian(header, 4)];
					if (!ReadFully(stream, text))
						break;
					Handle(s, Encoding.UTF8.GetString(Decode(Encoding.ASCII.GetString(text))));
				}
			}
			finally
			{
				lock (sessions)
					sessions.Remove(s);
			}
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
			string name;
			string refusal = accounts.CheckAccount(user, password, out name);
			string code = refusal == "2" ? "0" : refusal == "3" ? "29" : null;
			if (code == null)
			{
				lock (sessions)
				{
					if (sessions.Any(x => x.User == name))
						code = "23";
					else
						s.User = name;
				}
			}
			if (code == null)
				Write(s, "RNAME=2&CR=1&UN=" + s.User + "&URW=" + Chips(s));
			else
				Write(s, "RNAME=2&CR=" + code);
		}

		string Chips(Session s)
		{
			return accounts.Chips(s.User).ToString("0.00", CultureInfo.InvariantCulture);
		}
	}
}
