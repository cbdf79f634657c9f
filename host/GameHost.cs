// The start: runs the frame loop and the user's commands (see shared/DESIGN.md, "The host").
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Runs the player in-process and drives it with text commands. The constructor starts the game
	/// server, an optional legacy server built on it, and the launch service, whose real port it
	/// writes back into the settings URL; it then loads scene 0. Execute parses one command per
	/// line and turns it into synthetic pointer events, Unity mouse messages, key presses or server
	/// commands, each followed by an engine frame. Find, Show and PictureName share one naming
	/// rule: an object is reachable by its name or, failing that, by its sprite's name. Dispose
	/// quits the player before stopping the services and resetting the engine.
	/// </summary>
	public class GameHost : IDisposable
	{
		public readonly GameServer.Server Server;
		/// <summary>The legacy login's server stand-in, on the legacy start only.</summary>
		public readonly LegacyServer.Server LegacyServer;
		public readonly GameLaunch.Service Launch;
		public readonly Settings Settings;
		private readonly TextWriter output;
		private bool quit;

		public bool Quit
		{
			// Becomes true either through the "quit" command or when the engine itself records a
			// quit request.
			get { return quit || Engine.QuitRequested; }
		}

		/// <summary>A legacy port (0: any free one) makes the legacy start: the CSharpSocket login with its server stand-in.</summary>
		public GameHost(TextWriter output, int port, TextWriter log = null, int legacyPort = -1)
		{
			// The servers' Output handlers and the commands all write through this one writer, so
			// it is wrapped to serialize concurrent writes.
			this.output = TextWriter.Synchronized(output);
			Settings = Settings.Load();
			Engine.Reset();
			if (log != null)
			{
				Engine.LogWriter = log;
			}
			Server = new GameServer.Server(port);
			Server.Output += line => this.output.WriteLine("server: " + line);
			Server.Start();
			if (legacyPort >= 0)
			{
				LegacyServer = new LegacyServer.Server(legacyPort, Server);
				LegacyServer.Output += line => this.output.WriteLine("legacy server: " + line);
				LegacyServer.Start();
			}
			// A server port of 0 also gives the launch service 0 instead of the settings URL's
			// port. The next line then writes back the port the service actually reports.
			Launch = new GameLaunch.Service(port == 0 ? 0 : new Uri(Settings.GameLaunchUrl).Port);
			Launch.Output += line => this.output.WriteLine("launch: " + line);
			Launch.Start();
			Settings.GameLaunchUrl = new UriBuilder(Settings.GameLaunchUrl) { Port = Launch.Port }.ToString();
			// Scenes are registered before scene 0 loads. Two frames then run, so the first scene
			// has had frames before any command arrives.
			Scenes.Register(this);
			SceneManager.LoadScene(0);
			Engine.Frame();
			Engine.Frame();
		}

		public void Frame()
		{
			Engine.Frame();
		}

		public void Wait(double seconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// Runs frames about every 5 ms until the time is up or a quit is seen. For example,
			// "wait 0.5" gives at most about 100 frames, and 0 or less gives none.
			while (watch.Elapsed.TotalSeconds < seconds && !Quit)
			{
				Engine.Frame();
				Thread.Sleep(5);
			}
		}

		public void Execute(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				return;
			}
			// A user acts between frames, never before a loaded scene has started.
			Engine.Frame();
			// The line splits at its first space only, so the argument may contain spaces: "type
			// Name my text" gives the argument "Name my text".
			string[] parts = line.Split(new[] { ' ' }, 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0])
			{
				case "click":
					Click(arg, PointerEventData.InputButton.Left);
					break;
				case "rclick":
					Click(arg, PointerEventData.InputButton.Right);
					break;
				case "hover":
				case "unhover":
					Hover(arg, parts[0] == "hover");
					break;
				case "type":
					Type(arg);
					break;
				case "key":
					// Keys held together are joined by "+", e.g. "LeftShift+Tab".
					foreach (string key in arg.Split('+'))
					{
						Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), key, true));
					}
					Engine.Frame();
					break;
				case "wait":
					// Invariant culture makes "0.5" parse the same on every locale.
					Wait(double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "show":
					output.Write(Show());
					break;
				case "send":
				case "on":
					// The whole line, command word included, goes to the server.
					Server.Command(line);
					break;
				case "drag":
					Drag(arg);
					break;
				case "join":
					GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>().JoinGameRoom(arg);
					break;
				case "quit":
					quit = true;
					break;
				default:
					output.WriteLine("unknown command: " + parts[0]);
					break;
			}
		}

		private GameObject Find(string name)
		{
			GameObject found = GameObject.Find(name);
			if (found == null)
			{
				// GameObject.Find matches only active objects by name. As a fallback, an active
				// object is matched by the sprite it shows. This is how the names that Show lists
				// for duplicate buttons are found.
				found = Engine.AllGameObjects().FirstOrDefault(go => go.activeInHierarchy && PictureName(go) == name);
			}
			if (found == null)
			{
				output.WriteLine("no active object named " + name);
			}
			return found;
		}

		private void Click(string name, PointerEventData.InputButton button)
		{
			GameObject target = Find(name);
			if (target == null)
			{
				return;
			}
			PointerEventData data = new PointerEventData(EventSystem.current);
			data.button = button;
			data.clickCount = 1;
			ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler);
			ExecuteEvents.Execute(target, data, ExecuteEvents.pointerUpHandler);
			ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler);
			// Rechecked because a pointer handler may have destroyed the target, and a destroyed
			// Unity object compares equal to null. The mouse messages reach scripts that use
			// OnMouse callbacks rather than event-system handlers.
			if (button == PointerEventData.InputButton.Left && target != null)
			{
				target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				target.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
			}
			Engine.Frame();
		}

		/// <summary>"drag ITEM TARGET": picks the item up, moves it over the target and drops it there, as a pointer would.</summary>
		private void Drag(string arg)
		{
			// Expects exactly two names; fewer makes names[1] throw.
			string[] names = arg.Split(' ');
			GameObject item = Find(names[0]);
			GameObject target = Find(names[1]);
			if (item == null || target == null)
			{
				return;
			}
			PointerEventData data = new PointerEventData(EventSystem.current);
			// A frame separates begin-drag from the drag itself. The drop then goes up the
			// target's hierarchy to the first object that handles it, and end-drag fires last on
			// the item.
			ExecuteEvents.Execute(item, data, ExecuteEvents.beginDragHandler);
			Engine.Frame();
			ExecuteEvents.Execute(item, data, ExecuteEvents.dragHandler);
			ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.dropHandler);
			ExecuteEvents.Execute(item, data, ExecuteEvents.endDragHandler);
			Engine.Frame();
		}

		private void Hover(string name, bool enter)
		{
			GameObject target = Find(name);
			if (target == null)
			{
				return;
			}
			PointerEventData data = new PointerEventData(EventSystem.current);
			if (enter)
			{
				ExecuteEvents.Execute(target, data, ExecuteEvents.pointerEnterHandler);
				target.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				ExecuteEvents.Execute(target, data, ExecuteEvents.pointerExitHandler);
				target.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
			}
			Engine.Frame();
		}

		private void Type(string arg)
		{
			string[] parts = arg.Split(new[] { ' ' }, 2);
			GameObject target = Find(parts[0]);
			if (target == null)
			{
				return;
			}
			// The field is selected while its text is set and deselected afterwards. With no text
			// after the name, the field is emptied.
			EventSystem.current.SetSelectedGameObject(target);
			target.GetComponent<InputField>().text = parts.Length > 1 ? parts[1] : "";
			EventSystem.current.SetSelectedGameObject(null);
			Engine.Frame();
		}

		/// <summary>The active scene, every active text on screen, and the names that take a click.</summary>
		public string Show()
		{
			StringBuilder text = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
			List<GameObject> clickable = new List<GameObject>();
			foreach (GameObject go in Engine.AllGameObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				InputField input = go.GetComponent<InputField>();
				if (input != null)
				{
					// Brackets mark input fields, and "(focus)" marks the one the event system has
					// selected.
					bool focused = EventSystem.current != null && EventSystem.current.currentSelectedGameObject == go;
					text.Append("  [" + go.name + "] " + input.text + (focused ? "  (focus)" : "") + "\n");
				}
				Text label = go.GetComponent<Text>();
				if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
				{
					text.Append("  " + go.name + ": " + label.text + "\n");
				}
				TMPro.TMP_Text tmp = go.GetComponent<TMPro.TMP_Text>();
				if (tmp != null && tmp.enabled && !string.IsNullOrEmpty(tmp.text))
				{
					text.Append("  " + go.name + ": " + tmp.text + "\n");
				}
				if (IsClickable(go))
				{
					clickable.Add(go);
				}
			}
			// A clickable name shared by several objects is listed by its picture when it has one.
			// For example, two active "Button" objects showing "rebet1" and "Roll1" are listed as
			// "rebet1, Roll1".
			IEnumerable<string> names = clickable.Select(go =>
				PictureName(go) != null && clickable.Count(other => other.name == go.name) > 1 ? PictureName(go) : go.name);
			text.Append("clickable: " + string.Join(", ", names) + "\n");
			return text.ToString();
		}

		/// <summary>The picture an object shows, by which a user tells apart buttons of one name.</summary>
		private static string PictureName(GameObject go)
		{
			Image image = go.GetComponent<Image>();
			return image != null && image.sprite != null ? image.sprite.name : null;
		}

		private static bool IsClickable(GameObject go)
		{
			// A Button alone decides: it counts only when it is interactable and enabled, and its
			// other behaviours are not checked.
			Button button = go.GetComponent<Button>();
			if (button != null)
			{
				return button.interactable && button.enabled;
			}
			foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
			{
				if (behaviour is IPointerClickHandler || behaviour is IPointerDownHandler)
				{
					return true;
				}
				// Any instance OnMouseDown method counts, public or not, since Unity sends that
				// message regardless of visibility.
				MethodInfo onMouse = behaviour.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (onMouse != null)
				{
					return true;
				}
			}
			return false;
		}

		public void Dispose()
		{
			// The player quits as Unity's does (OnApplicationQuit) before the servers go.
			Application.Quit();
			// The legacy server was built on Server, so it is disposed before it. The launch
			// service goes next, then Server. The engine is reset last, as in the constructor.
			if (LegacyServer != null)
			{
				LegacyServer.Dispose();
			}
			Launch.Dispose();
			Server.Dispose();
			Engine.Reset();
		}
	}
}
