// Replacement of the Sfs2X client API: SmartFox, one JSON object per line over TCP; events are queued and delivered by ProcessEvents.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;

namespace Sfs2X
{
	public class SmartFox
	{
		readonly Dictionary<string, EventListenerDelegate> listeners = new Dictionary<string, EventListenerDelegate>();
		readonly ConcurrentQueue<BaseEvent> queue = new ConcurrentQueue<BaseEvent>();
		readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
		readonly object writeLock = new object();
		TcpClient client;
		StreamWriter writer;
		volatile bool connected, manualDisconnect;

		/// <summary>
		/// The debug argument is ignored here, while the real client turns on its debug logging
		/// with it. ThreadSafeMode is only stored: events always wait for ProcessEvents, even when
		/// it is false, whereas the real client then dispatches them at once on its own thread.
		/// </summary>
		public SmartFox(bool debug) { ThreadSafeMode = true; }

		public bool ThreadSafeMode { get; set; }
		public bool IsConnected { get { return connected; } }
		public Room LastJoinedRoom { get; private set; }

		/// <summary>
		/// Only rooms this client has joined are known here, so any other name gives null. The real
		/// client also finds the zone's rooms it learns of at login.
		/// </summary>
		public Room GetRoomByName(string name)
		{
			lock (rooms)
			{
				Room r;
				return name != null && rooms.TryGetValue(name, out r) ? r : null;
			}
		}

		public void AddEventListener(string eventType, EventListenerDelegate listener)
		{
			lock (listeners)
			{
				EventListenerDelegate d;
				listeners.TryGetValue(eventType, out d);
				listeners[eventType] = (EventListenerDelegate)Delegate.Combine(d, listener);
			}
		}

		public void RemoveEventListener(string eventType, EventListenerDelegate listener)
		{
			lock (listeners)
			{
				EventListenerDelegate d;
				if (listeners.TryGetValue(eventType, out d))
					listeners[eventType] = (EventListenerDelegate)Delegate.Remove(d, listener);
			}
		}

		public void RemoveAllEventListeners()
		{
			lock (listeners)
				listeners.Clear();
		}

		public void Connect(string host, int port)
		{
			manualDisconnect = false;
			var c = new TcpClient();
			client = c;
			Task.Run(async () =>
			{
				try
				{
					await c.ConnectAsync(host, port);
					writer = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
					connected = true;
				}
				catch (Exception e)
				{
					c.Close();
					Enqueue(SFSEvent.CONNECTION, "success", false, "errorMessage", e.Message);
					return;
				}
				Enqueue(SFSEvent.CONNECTION, "success", true);
				new Thread(() => Read(c)) { IsBackground = true, Name = "Sfs2X reader" }.Start();
			});
		}

		public void Disconnect()
		{
			manualDisconnect = true;
			client?.Close();
			if (!connected)
				return;
			connected = false;
			Enqueue(SFSEvent.CONNECTION_LOST, "reason", "manual");
		}

		public void Send(IRequest request)
		{
			JObject message = ((IWireRequest)request).Message(this);
			if (!connected)
				return;
			try
			{
				lock (writeLock)
					writer.WriteLine(message.ToString(Formatting.None));
			}
			catch (Exception) { }
		}

		// Delivers the events queued so far, on the caller's thread.
		public void ProcessEvents()
		{
			int n = queue.Count;
			BaseEvent evt;
			while (n-- > 0 && queue.TryDequeue(out evt))
			{
				EventListenerDelegate d;
				lock (listeners)
					listeners.TryGetValue(evt.Type, out d);
				if (d == null)
					continue;
				foreach (EventListenerDelegate listener in d.GetInvocationList())
				{
					try { listener(evt); }
					catch (Exception e) { Console.Error.WriteLine("Sfs2X: exception in a " + evt.Type + " listener: " + e); }
				}
			}
		}

		internal void Left(Room room)
		{
			if (room != null && room == LastJoinedRoom)
				LastJoinedRoom = null;
		}

		void Enqueue(string type, params object[] keysAndValues)
		{
			var args = new Dictionary<string, object>();
			for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
				args[(string)keysAndValues[i]] = keysAndValues[i + 1];
			queue.Enqueue(new SFSEvent(type, args));
		}

		void Read(TcpClient c)
		{
			try
			{
				var reader = new StreamReader(c.GetStream(), new UTF8Encoding(false));
				string line;
				while ((line = reader.ReadLine()) != null)
					if (line.Length > 0)
						Handle(Wire.Parse(line));
			}
			catch (Exception) { }
			if (client == c && !manualDisconnect)
			{
				connected = false;
				c.Close();
				Enqueue(SFSEvent.CONNECTION_LOST, "reason", "unknown");
			}
		}

		void Handle(JObject m)
		{
			switch ((string)m["t"])
			{
				case "login":
					// The LOGIN event's "user" is a plain string here, where the real client
					// passes a User object. The errorCode of both error events is a string here,
					// where the real client gives a short.
					if ((bool)m["ok"])
						Enqueue(SFSEvent.LOGIN, "user", (string)m["user"], "data", Wire.DecodeObject(m["p"]));
					else
						Enqueue(SFSEvent.LOGIN_ERROR, "errorCode", (string)m["code"], "errorMessage", (string)m["msg"]);
					break;
				case "join":
					if ((bool)m["ok"])
					{
						var room = new Room((int)m["id"], (string)m["room"]);
						lock (rooms)
							rooms[room.Name] = room;
						LastJoinedRoom = room;
						Enqueue(SFSEvent.ROOM_JOIN, "room", room);
					}
					else
						Enqueue(SFSEvent.ROOM_JOIN_ERROR, "errorCode", (string)m["code"], "errorMessage", (string)m["msg"]);
					break;
				case "ext":
					if (m["room"] != null)
						Enqueue(SFSEvent.EXTENSION_RESPONSE, "cmd", (string)m["cmd"], "params", Wire.DecodeObject(m["p"]), "room", GetRoomByName((string)m["room"]));
					else
						Enqueue(SFSEvent.EXTENSION_RESPONSE, "cmd", (string)m["cmd"], "params", Wire.DecodeObject(m["p"]));
					break;
			}
		}
	}
}
