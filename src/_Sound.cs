/*
 * Plays one-shot sound effects by creating a temporary object with an AudioSource and destroying
 * it once the clip's length has passed. Init_SoundCache must run before the positional overload.
 * That overload maps a fixed set of names to cached clips and rate-limits playback through the
 * shared last_sound_timer. The name-only overload loads its clip from Resources on every call and
 * has no throttle.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class _Sound : MonoBehaviour
{
	[NonSerialized]
	public static AudioClip clipCrash;

	[NonSerialized]
	public static AudioClip clipCrashSmall;

	[NonSerialized]
	public static AudioClip clipCrashMid;

	[NonSerialized]
	public static AudioClip clipCrashLarge;

	[NonSerialized]
	public static AudioClip clipFahren;

	[NonSerialized]
	public static AudioClip clipCash;

	[NonSerialized]
	public static float last_sound_timer;

	public _Sound()
	{
	}

	public static void Init_SoundCache()
	{
		clipCrash = (AudioClip)Resources.Load("sound/crash_metall");
		clipCrashSmall = (AudioClip)Resources.Load("sound/crash_small");
		clipCrashMid = (AudioClip)Resources.Load("sound/crash_mid");
		clipCrashLarge = (AudioClip)Resources.Load("sound/crash_large");
		clipFahren = (AudioClip)Resources.Load("sound/car");
		clipCash = (AudioClip)Resources.Load("sound/cash");
	}

	public static void PlaySound(string was, GameObject wo)
	{
		// Calls that arrive before the throttle time are dropped without creating any object.
		if (Time.time >= last_sound_timer)
		{
			GameObject src = new GameObject("audio_" + was);
			AudioSource asrc = (AudioSource)src.AddComponent(typeof(AudioSource));
			asrc.rolloffMode = AudioRolloffMode.Linear;
			switch (was)
			{
				case "crash_metall":
				{
					asrc.clip = clipCrash;
					break;
				}
				case "crash_small":
				{
					asrc.clip = clipCrashSmall;
					break;
				}
				case "crash_mid":
				{
					asrc.clip = clipCrashMid;
					break;
				}
				case "crash_large":
				{
					asrc.clip = clipCrashLarge;
					break;
				}
				case "cash":
				{
					asrc.clip = clipCash;
					break;
				}
			}
			// An unknown name or an unloaded clip plays nothing, drops its object and leaves the
			// throttle untouched.
			if (asrc.clip == null)
			{
				UnityEngine.Object.Destroy(src);
				return;
			}
			src.transform.position = wo.transform.position;
			// For example, a sound played at time 3.2 blocks further positional sounds until 3.7.
			last_sound_timer = (float)(Time.time + 0.5);
			asrc.Play();
			UnityEngine.Object.Destroy(src, asrc.clip.length);
		}
	}

	public static void PlaySound(string was)
	{
		GameObject src = new GameObject("audio_" + was);
		AudioSource asrc = (AudioSource)src.AddComponent(typeof(AudioSource));
		asrc.rolloffMode = AudioRolloffMode.Linear;
		asrc.clip = Resources.Load("sound/" + was) as AudioClip;
		asrc.Play();
		// A missing resource leaves the clip null, so the object is destroyed at once instead of
		// the code reading a length from the clip.
		UnityEngine.Object.Destroy(src, (asrc.clip != null) ? asrc.clip.length : 0f);
	}

	public virtual void Main()
	{
	}
}
