/*
 * Holds global settings as statics and fetches update information. Get_Online_Version is a
 * coroutine that requests CHECK_URL. If the reply contains ok=1, it fills in the online version
 * and the support and download URLs, using Get_Value to parse the reply as &-separated key=value
 * pairs.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class _Static : MonoBehaviour
{
	[NonSerialized]
	public static bool DEBUG_ON;

	[NonSerialized]
	public static string VERSION = "1.0";

	[NonSerialized]
	public static string ONLINE_VERSION = "1.0";

	[NonSerialized]
	public static string SUPPORT_URL = string.Empty;

	[NonSerialized]
	public static string DOWNLOAD_URL = string.Empty;

	[NonSerialized]
	public static string CHECK_URL = "http://updates.example/check.php?game=arctic_trucker";

	[NonSerialized]
	public static float km_fak = 1.61f;

	[NonSerialized]
	public static float kosten_sprit_km = 2.5f;

	[NonSerialized]
	public static string km_string = "mi";

	[NonSerialized]
	public static string waehrung = "€";

	public _Static()
	{
	}

	public static IEnumerator Get_Online_Version()
	{
		// The reset comes first, so a failed check leaves the online version equal to the local
		// one.
		ONLINE_VERSION = VERSION;
		Debug.Log("Get_Online_Version() ...");
		WWW www = new WWW(CHECK_URL);
		yield return www;
		if (www.text.IndexOf("ok=1") < 0)
		{
			Debug.Log("www error online check");
			yield break;
		}
		ONLINE_VERSION = _Static.Get_Value(www.text, "version");
		SUPPORT_URL = _Static.Get_Value(www.text, "support");
		DOWNLOAD_URL = _Static.Get_Value(www.text, "download");
	}

	public static string Get_Value(string wo, string was)
	{
		string[] data = wo.Split(new char[1]
		{
			'&'
		});
		for (int i = 0; i < data.Length; i++)
		{
			// The first pair containing the key followed by = wins. The split limit of 2 keeps any
			// later = in the value, so key a in a=b=c gives b=c.
			if (data[i].IndexOf(was + "=") >= 0)
			{
				string[] kv = data[i].Split(new char[1]
				{
					'='
				}, 2);
				return kv[1];
			}
		}
		return string.Empty;
	}

	public virtual void Main()
	{
	}
}
