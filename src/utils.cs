using System;
using UnityEngine;

/// <summary>
/// Shared helpers: the GUI scale factor and background rect, the mouse test in GUI coordinates,
/// the truck numbers and model names, and one-line sounds.
/// </summary>
public static class utils
{
	/// <summary>GUI scale factor, 1000 / Screen.height; GUIScript.Update writes it every frame.</summary>
	public static float sf = 1f;

	/// <summary>Rect of the current background, as stored by the last GetRect.</summary>
	public static Rect rectHG;

	/// <summary>Metres per world unit, applied to the distance driven.</summary>
	public const float MAP_SCALE = 1f;

	// Index is the truck number; the same mapping GameScript.Setze_Truck uses.
	public static readonly string[] truckNames = { string.Empty, "truck3", "truck6", "truck7", "truck8", "truck9" };

	/// <summary>
	/// The background's size divided by sf, centred on the screen. For example, a 1600 x 1000
	/// image at sf 1.25 on a 1920 x 800 screen gives (320, 0, 1280, 800).
	/// </summary>
	public static Rect GetRect(Texture2D bmp)
	{
		float w = bmp.width / sf;
		float h = bmp.height / sf;
		rectHG = new Rect((Screen.width - w) / 2f, (Screen.height - h) / 2f, w, h);
		return rectHG;
	}

	/// <summary>
	/// Whether the mouse is inside r, in GUI coordinates (y from the top of the screen).
	/// </summary>
	public static bool MausRect(Rect r)
	{
		Vector3 maus = Input.mousePosition;
		return r.Contains(new Vector2(maus.x, Screen.height - maus.y));
	}

	public static string GetTruckName(int nr)
	{
		return truckNames[nr];
	}

	/// <summary>The truck number of a model name, e.g. "truck7" gives 3.</summary>
	public static int GetTruckNr(string name)
	{
		return Array.IndexOf(truckNames, name);
	}

	/// <summary>
	/// Plays sound/&lt;name&gt; on the object's AudioSource, adding one if it has none.
	/// </summary>
	public static void Klang(GameObject obj, string name, float volume, float pitch, bool loop)
	{
		AudioSource source = (AudioSource)obj.GetComponent(typeof(AudioSource));
		if (source == null)
		{
			source = (AudioSource)obj.AddComponent(typeof(AudioSource));
		}
		Klang(source, name, volume, pitch, loop);
	}

	/// <summary>
	/// Puts the clip sound/&lt;name&gt; on source and plays it. The clip stays set, so callers can
	/// tell from source.clip that the sound is on.
	/// </summary>
	public static void Klang(AudioSource source, string name, float volume, float pitch, bool loop)
	{
		source.clip = (AudioClip)Resources.Load("sound/" + name);
		source.volume = volume;
		source.pitch = pitch;
		source.loop = loop;
		source.Play();
	}
}
