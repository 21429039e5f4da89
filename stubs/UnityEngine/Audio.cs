// Stand-in for the Unity engine's audio (AudioSource, AudioClip, AudioListener): nothing sounds; a source plays for its clip's length.
namespace UnityEngine
{
	public partial class AudioClip : Object
	{
		public float length { get; set; }

		public AudioClip() { }
		// For the host: a clip is a name and a length in seconds.
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		internal bool m_Playing;
		internal float m_StartedAt;

		public float time
		{
			get { return isPlaying ? Time.time - m_StartedAt : 0f; }
			set { m_StartedAt = Time.time - value; }
		}

		public bool isPlaying
		{
			get
			{
				if (!m_Playing) return false;
				return loop || clip == null || clip.length <= 0f || Time.time - m_StartedAt < clip.length;
			}
		}

		public void Play() { m_Playing = true; m_StartedAt = Time.time; }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
	}

	public partial class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
