// Stand-in for Unity's audio types (AudioSource, AudioClip, AudioListener): the engine is not available
// here. They hold what is set and play nothing; a source counts as playing from Play until Stop or the
// end of its clip, and a clip is 0 seconds long.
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
		bool playing;
		int playFrame;
		float playTime;

		// A clip that is not looped ends after its length (a placeholder clip is 0 s long, so the frame after).
		public bool isPlaying { get { return playing && (loop || Time.frameCount == playFrame || Time.time - playTime < (clip != null ? clip.length : 0f)); } }

		public void Play() { playing = true; playFrame = Time.frameCount; playTime = Time.time; }
		public void Stop() { playing = false; }
	}

	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	public class AudioListener : Behaviour { }
}
