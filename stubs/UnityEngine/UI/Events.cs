// Stand-in of the Unity engine: UnityEvent and UnityAction (runtime listeners, plus persistent calls that a clone keeps).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>A call set up in a scene or prefab (Unity's inspector wiring): target and method by name,
	/// with an optional fixed argument. Serializable, so Instantiate copies it and points the target at the clone.</summary>
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public bool hasArgument;
		public string stringArgument;
		public int intArgument;
		public float floatArgument;
		public bool boolArgument;
		public Object objectArgument;
		public int argumentKind; // 0 none/dynamic, 1 string, 2 int, 3 float, 4 bool, 5 object
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField] private List<PersistentCall> persistentCalls = new List<PersistentCall>();
		[NonSerialized] private List<Delegate> runtimeCalls;

		protected List<Delegate> Calls { get { return runtimeCalls ?? (runtimeCalls = new List<Delegate>()); } }
		protected void Add(Delegate d) { if (d != null) Calls.Add(d); }

		/// <summary>Wires a call as a scene would (what the host's builders use for inspector wiring).</summary>
		public void AddPersistentListener(Object target, string methodName)
		{
			(persistentCalls ?? (persistentCalls = new List<PersistentCall>())).Add(new PersistentCall { target = target, methodName = methodName });
		}

		public void AddPersistentListener(Object target, string methodName, object argument)
		{
			PersistentCall c = new PersistentCall { target = target, methodName = methodName, hasArgument = true };
			if (argument is string s) { c.stringArgument = s; c.argumentKind = 1; }
			else if (argument is int i) { c.intArgument = i; c.argumentKind = 2; }
			else if (argument is float f) { c.floatArgument = f; c.argumentKind = 3; }
			else if (argument is bool b) { c.boolArgument = b; c.argumentKind = 4; }
			else { c.objectArgument = argument as Object; c.argumentKind = 5; }
			(persistentCalls ?? (persistentCalls = new List<PersistentCall>())).Add(c);
		}

		protected void InvokeAll(object[] args)
		{
			try { InvokeCalls(args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		private void InvokeCalls(object[] args)
		{
			if (persistentCalls != null)
				foreach (PersistentCall c in persistentCalls.ToArray())
					InvokePersistent(c, args);
			if (runtimeCalls != null)
				foreach (Delegate d in runtimeCalls.ToArray())
					d.DynamicInvoke(args);
		}

		private static void InvokePersistent(PersistentCall c, object[] args)
		{
			if (c.target == null || string.IsNullOrEmpty(c.methodName)) return;
			object[] callArgs = args;
			if (c.hasArgument)
			{
				switch (c.argumentKind)
				{
					case 1: callArgs = new object[] { c.stringArgument }; break;
					case 2: callArgs = new object[] { c.intArgument }; break;
					case 3: callArgs = new object[] { c.floatArgument }; break;
					case 4: callArgs = new object[] { c.boolArgument }; break;
					default: callArgs = new object[] { c.objectArgument }; break;
				}
			}
			MethodInfo fallback = null;
			for (Type t = c.target.GetType(); t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != c.methodName) continue;
					ParameterInfo[] ps = m.GetParameters();
					// A parameterless method of that name is used when no overload fits the
					// arguments, while Unity binds a persistent call to one signature and has no
					// such fallback.
					if (ps.Length == 0 && fallback == null) fallback = m;
					if (ps.Length != callArgs.Length) continue;
					bool fits = true;
					for (int i = 0; i < ps.Length; i++)
						if (callArgs[i] != null && !ps[i].ParameterType.IsInstanceOfType(callArgs[i])) fits = false;
					if (!fits) continue;
					m.Invoke(m.IsStatic ? null : c.target, callArgs);
					return;
				}
			}
			if (fallback != null)
			{
				fallback.Invoke(fallback.IsStatic ? null : c.target, null);
				return;
			}
			Debug.LogError("UnityEvent: no method " + c.methodName + " on " + c.target.GetType().Name);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void Invoke() { InvokeAll(new object[0]); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
	}
}
