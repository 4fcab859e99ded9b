/*
 * Serializable data record with an id, two textures and four integers, and no logic.
 */
using UnityEngine;

[System.Serializable]
public class c_gut
{
	public string id;
	public UnityEngine.Texture2D bmp;
	public UnityEngine.Texture2D icon;
	public int trailer_nr;
	public int ertrag;
	public int fix_ertrag;
	public int rank;

	public c_gut()
	{
	}
}
