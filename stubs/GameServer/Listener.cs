// Stand-in of the SmartFox game server: the loopback listener, one thread per client; the legacy login's stand-in
// listens through it too.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public abstract class Listener : IDisposable
	{
		readonly List<TcpClient> clients = new List<TcpClient>();
		readonly string name;
		TcpListener listener;
		volatile bool running;
		int port;

		protected Listener(int port, string name)
		{
			this.port = port;
			this.name = name;
		}

		public int Port { get { return port; } }

		protected bool Running { get { return running; } }

		protected void Listen()
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			port = ((IPEndPoint)listener.LocalEndpoint).Port;
			running = true;
			new Thread(Accept) { IsBackground = true, Name = name + " accept" }.Start();
		}

		public void Stop()
		{
			if (!running)
				return;
			running = false;
			listener.Stop();
			lock (clients)
			{
				foreach (TcpClient c in clients)
					c.Close();
				clients.Clear();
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
				lock (clients)
					clients.Add(c);
				new Thread(() => Serve(c)) { IsBackground = true, Name = name + " client" }.Start();
			}
		}

		// Reads the client until it goes; the client is closed after.
		void Serve(TcpClient c)
		{
			try { Read(c); }
			catch (Exception) { }
			lock (clients)
				clients.Remove(c);
			c.Close();
		}

		protected abstract void Read(TcpClient client);
	}
}
