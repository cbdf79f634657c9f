// Stand-in of the Unity engine: Animator keeping its parameters, and controllers; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }

	/// <summary>Keeps bool parameters.</summary>
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;

		public bool GetBool(string name) { return m_Params.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetBool(string name, bool value) { m_Params[name] = value; }

		public void Play(string stateName) { }
	}
}

namespace UnityEngine.Animations
{
	/// <summary>Axes a constraint acts on (the namespace is imported by the scripts; nothing in it is called).</summary>
	[System.Flags] public enum Axis { None = 0, X = 1, Y = 2, Z = 4 }
}
