// Stand-in of the game launch service that NetworkManager.openTeenPatiGame asks for the address of a game: it answers
// each GET (e.g. /game/gameLaunch?sid=...&pid=...) with the launch data, whose gameUrl carries the request's
// parameters as clientParams, and shows each request to the operator.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GameLaunch
{
	public class Service : GameServer.Listener
	{
		public event Action<string> Output;

		public Service(int port) : base(port, "launch") { }

		public void Start()
		{
			Listen();
		}

		protected override void Read(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string request = reader.ReadLine();
			for (string header = reader.ReadLine(); !string.IsNullOrEmpty(header); header = reader.ReadLine())
			{
			}
			string path = request.Split(' ')[1];
			string query = path.Contains("?") ? path.Substring(path.IndexOf('?') + 1) : "";
			Output?.Invoke(request);
			string body = new JObject { ["gameUrl"] = "http://127.0.0.1:" + Port + "/game/play?clientParams=" + query }.ToString(Newtonsoft.Json.Formatting.None);
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
