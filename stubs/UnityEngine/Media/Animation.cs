// Stand-in of the Unity engine: Animator keeping its parameters and state, Animation, clips and controllers; nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Motion : Object { }

	public class AnimationClip : Motion
	{
		public float length;
		public float frameRate = 60f;
		public WrapMode wrapMode;
		public bool legacy;
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;
		public int fullPathHash;
		public int shortNameHash;
		public float normalizedTime;
		public float length;
		public float speed;
		public bool loop;
		public bool IsName(string name) { return m_Name == name; }
		public bool IsTag(string tag) { return false; }
	}

	/// <summary>Keeps bool/int/float/trigger parameters and the last state played.</summary>
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
		private readonly HashSet<string> m_Triggers = new HashSet<string>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		public bool applyRootMotion;
		[System.NonSerialized] public string currentState = "";
		[System.NonSerialized] private float m_StateStart;

		public bool GetBool(string name) { return m_Params.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetBool(string name, bool value) { m_Params[name] = value; }
		public int GetInteger(string name) { return m_Params.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetInteger(string name, int value) { m_Params[name] = value; }
		public float GetFloat(string name) { return m_Params.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetFloat(string name, float value) { m_Params[name] = value; }
		public void SetTrigger(string name) { m_Triggers.Add(name); }
		public void ResetTrigger(string name) { m_Triggers.Remove(name); }
		public bool IsTriggerSet(string name) { return m_Triggers.Contains(name); }
		public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; m_StateStart = Time.time; }
		public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName); }
		public void Rebind() { m_Params.Clear(); m_Triggers.Clear(); currentState = ""; }
		public void Update(float deltaTime) { }
		public bool isInitialized { get { return runtimeAnimatorController != null; } }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_Name = currentState, shortNameHash = StringToHash(currentState), speed = speed, normalizedTime = (Time.time - m_StateStart) * speed };
		}
	}

	/// <summary>Legacy Animation: clips by name, Play/Stop keep isPlaying.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		private readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		[System.NonSerialized] private string m_Playing;

		public bool isPlaying { get { return m_Playing != null; } }
		public bool IsPlaying(string name) { return m_Playing == name; }
		public void AddClip(AnimationClip clip, string newName) { m_Clips[newName] = clip; }
		public AnimationClip GetClip(string name) { return m_Clips.TryGetValue(name, out AnimationClip c) ? c : null; }
		public int GetClipCount() { return m_Clips.Count; }
		public bool Play() { m_Playing = clip != null ? clip.name : ""; return true; }
		public bool Play(string animation) { m_Playing = animation; return true; }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { m_Playing = null; }
		public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
		public void Rewind() { }
		public IEnumerator GetEnumerator() { return m_Clips.Values.GetEnumerator(); }
	}
}

namespace UnityEngine.Animations
{
	/// <summary>Axes a constraint acts on (the namespace is imported by the scripts; nothing in it is called).</summary>
	[System.Flags] public enum Axis { None = 0, X = 1, Y = 2, Z = 4 }
}
