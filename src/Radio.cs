using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's music player: one per game, on its own object kept across scene loads. It plays
/// the clips under Resources/music in turn and keeps its volume and on/off state in PlayerPrefs.
/// </summary>
[Serializable]
public class Radio : MonoBehaviour
{
	/// <summary>Raised with the track's name whenever a track starts, and with the empty title on Stop.</summary>
	public Action<string> onMusicChanged;

	public bool isPlaying { get; private set; }

	private AudioSource source;
	private AudioClip[] clips;
	private int track = -1;

	public float volume
	{
		get { return source.volume; }
		set { source.volume = value; }
	}

	/// <summary>
	/// Returns the game's Radio, creating it with its saved settings on first use.
	/// </summary>
	public static Radio Create()
	{
		Radio radio = UnityEngine.Object.FindObjectOfType<Radio>();
		if (radio == null)
		{
			GameObject obj = new GameObject("Radio");
			UnityEngine.Object.DontDestroyOnLoad(obj);
			radio = obj.AddComponent<Radio>();
		}
		return radio;
	}

	public virtual void Awake()
	{
		source = gameObject.AddComponent<AudioSource>();
		clips = Resources.LoadAll<AudioClip>("music");
		volume = PlayerPrefs.GetFloat("radio_volume", 1f);
		if (PlayerPrefs.GetInt("radio_on", 1) == 1)
		{
			PlayNext(0f);
		}
	}

	/// <summary>
	/// Starts the next track after delay seconds, and each following one when the last ends.
	/// </summary>
	public virtual void PlayNext(float delay)
	{
		StopAllCoroutines();
		isPlaying = true;
		StartCoroutine(PlayTracks(delay));
	}

	private IEnumerator PlayTracks(float delay)
	{
		while (true)
		{
			if (delay > 0f)
			{
				yield return new WaitForSeconds(delay);
			}
			track = (track + 1) % clips.Length;
			source.clip = clips[track];
			source.Play();
			if (onMusicChanged != null)
			{
				onMusicChanged(GetMusicTitle());
			}
			// A clip without length never ends by itself.
			delay = source.clip.length;
			if (delay <= 0f)
			{
				yield break;
			}
		}
	}

	public virtual void Stop()
	{
		StopAllCoroutines();
		source.Stop();
		isPlaying = false;
		if (onMusicChanged != null)
		{
			onMusicChanged(string.Empty);
		}
	}

	/// <summary>The current track's name, or empty while stopped.</summary>
	public virtual string GetMusicTitle()
	{
		return isPlaying ? source.clip.name : string.Empty;
	}

	public virtual void SaveSettings()
	{
		PlayerPrefs.SetFloat("radio_volume", volume);
		PlayerPrefs.SetInt("radio_on", isPlaying ? 1 : 0);
	}
}
