// Stand-in of the Unity engine: blank audio (AudioClip, AudioSource keeping clip and playing state, AudioListener); nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples;
		public int channels = 1;
		public int frequency = 44100;
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	/// <summary>Play/Stop/Pause change isPlaying; a clip with a length stops by itself after it, unless looping.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public int priority = 128;
		public float spatialBlend;
		public float panStereo;
		[System.NonSerialized] private bool m_Playing;
		[System.NonSerialized] private bool m_Paused;
		[System.NonSerialized] private float m_StartTime;
		[System.NonSerialized] public AudioClip lastOneShot;

		public bool isPlaying
		{
			get
			{
				if (m_Playing && !loop && clip != null && clip.length > 0f && Time.time - m_StartTime >= clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)))
					m_Playing = false;
				return m_Playing && !m_Paused;
			}
		}

		public float time { get { return m_Playing ? Time.time - m_StartTime : 0f; } set { m_StartTime = Time.time - value; } }

		public void Play() { m_Playing = clip != null; m_Paused = false; m_StartTime = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); m_StartTime += delay; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
		public void Stop() { m_Playing = false; m_Paused = false; }
		public void Pause() { m_Paused = true; }
		public void UnPause() { m_Paused = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}
}
