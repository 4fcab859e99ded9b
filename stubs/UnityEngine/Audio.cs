// Stand-in for Unity's audio types (AudioSource, AudioClip, AudioListener): the engine is not available
// here. They hold what is set and play nothing; a source counts as playing from Play until Stop, and
// a clip is 0 seconds long.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour
	{
		float vol = 1f;

		public AudioClip clip { get; set; }
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public AudioRolloffMode rolloffMode { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	public class AudioListener : Behaviour { }
}
