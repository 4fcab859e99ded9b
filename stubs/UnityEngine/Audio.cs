// Stand-in for Unity's audio types (AudioSource, AudioClip, AudioListener): the engine is not available
// here. They hold what is set and play nothing; a source counts as playing from Play until Stop or the
// end of its clip. A clip's length comes from its .wav header (an empty placeholder is 0 seconds long).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum AudioRolloffMode { Linear }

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
		public float length { get; private set; }

		// The data chunk's size over the format chunk's bytes per second.
		internal static AudioClip FromWav(string file)
		{
			AudioClip clip = new AudioClip();
			byte[] b = File.ReadAllBytes(file);
			int byteRate = 0;
			for (int i = 12, size; i + 8 <= b.Length && (size = BitConverter.ToInt32(b, i + 4)) >= 0; i += 8 + size + (size & 1))
			{
				string id = Encoding.ASCII.GetString(b, i, 4);
				if (id == "fmt " && i + 20 <= b.Length) byteRate = BitConverter.ToInt32(b, i + 16);
				else if (id == "data" && byteRate > 0) clip.length = (float)size / byteRate;
			}
			return clip;
		}
	}

	public class AudioListener : Behaviour { }
}
