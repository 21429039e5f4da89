// Stand-in for the Unity engine's audio (AudioSource, AudioListener): nothing sounds; a source plays until stopped.
namespace UnityEngine
{
	public partial class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool loop;
		bool m_Playing;

		public bool isPlaying { get { return m_Playing; } }

		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	public partial class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
