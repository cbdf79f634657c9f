// Stand-in of the Unity engine: blank audio (AudioClip, AudioSource keeping clip and playing state); nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples;
		public int frequency = 44100;
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	/// <summary>Play/Stop change isPlaying; a clip with a length stops by itself after it, unless looping.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop;
		[System.NonSerialized] private bool m_Playing;
		[System.NonSerialized] private float m_StartTime;
		[System.NonSerialized] public AudioClip lastOneShot;

		public bool isPlaying
		{
			get
			{
				if (m_Playing && !loop && clip != null && clip.length > 0f && Time.time - m_StartTime >= clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)))
					m_Playing = false;
				return m_Playing;
			}
		}

		public void Play() { m_Playing = clip != null; m_StartTime = Time.time; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public void Stop() { m_Playing = false; }
	}
}
