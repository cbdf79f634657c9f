// Stand-in of the Unity engine: blank VideoPlayer (settings kept; nothing is played or shown).
namespace UnityEngine.Video
{
	public enum VideoAudioOutputMode { AudioSource = 1, Direct = 2 }

	public class VideoPlayer : Behaviour
	{
		public string url;
		public bool isLooping;
		public VideoAudioOutputMode audioOutputMode = VideoAudioOutputMode.Direct;
		public RenderTexture targetTexture;

		public Texture texture { get { return targetTexture; } }

		public void Prepare() { }
		public void Play() { }
		public void Pause() { }
		public void Stop() { }

		public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
	}
}
