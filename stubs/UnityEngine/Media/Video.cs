// Stand-in of the Unity engine: blank VideoPlayer (url/clip, Prepare/Play/Pause/Stop keep their state; nothing is shown).
namespace UnityEngine.Video
{
	public enum VideoAudioOutputMode { None = 0, AudioSource = 1, Direct = 2, APIOnly = 3 }
	public enum VideoSource { VideoClip = 0, Url = 1 }
	public enum VideoRenderMode { CameraFarPlane = 0, CameraNearPlane = 1, RenderTexture = 2, MaterialOverride = 3, APIOnly = 4 }

	public class VideoClip : Object
	{
		public double length;
	}

	public class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);
		public delegate void ErrorEventHandler(VideoPlayer source, string message);

		public VideoSource source;
		public VideoClip clip;
		public string url;
		public bool playOnAwake = true;
		public bool isLooping;
		public bool waitForFirstFrame = true;
		public bool skipOnDrop = true;
		public float playbackSpeed = 1f;
		public VideoAudioOutputMode audioOutputMode = VideoAudioOutputMode.Direct;
		public VideoRenderMode renderMode;
		public RenderTexture targetTexture;
		public Camera targetCamera;
		public double time;
		public long frame;
		[System.NonSerialized] private bool m_Playing, m_Paused, m_Prepared;
		private readonly System.Collections.Generic.Dictionary<ushort, bool> m_Tracks = new System.Collections.Generic.Dictionary<ushort, bool>();

		[field: System.NonSerialized] public event EventHandler prepareCompleted;
		[field: System.NonSerialized] public event EventHandler started;
		[field: System.NonSerialized] public event EventHandler loopPointReached;
#pragma warning disable CS0067
		[field: System.NonSerialized] public event ErrorEventHandler errorReceived;
#pragma warning restore CS0067

		public bool isPlaying { get { return m_Playing && !m_Paused; } }
		public bool isPaused { get { return m_Paused; } }
		public bool isPrepared { get { return m_Prepared; } }
		public double length { get { return clip != null ? clip.length : 0; } }
		public Texture texture { get { return targetTexture; } }

		public void Prepare() { m_Prepared = true; if (prepareCompleted != null) prepareCompleted(this); }
		public void Play()
		{
			if (!m_Prepared) Prepare();
			bool wasPlaying = m_Playing;
			m_Playing = true;
			m_Paused = false;
			if (!wasPlaying && started != null) started(this);
		}
		public void Pause() { if (m_Playing) m_Paused = true; }
		public void Stop() { m_Playing = false; m_Paused = false; m_Prepared = false; time = 0; frame = 0; }

		/// <summary>Ends the blank video as if it had played to its end (raises loopPointReached).</summary>
		public void ReachEnd() { if (!isLooping) m_Playing = false; if (loopPointReached != null) loopPointReached(this); }

		public void EnableAudioTrack(ushort trackIndex, bool enabled) { m_Tracks[trackIndex] = enabled; }
		public bool IsAudioTrackEnabled(ushort trackIndex) { return !m_Tracks.TryGetValue(trackIndex, out bool e) || e; }
		public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }
	}
}
