/*
 * Serializable record of strings, an int rank, a Vector3 position, and string and texture arrays.
 */
using UnityEngine;

[System.Serializable]
public class c_mp
{
	public string id;
	public string map;
	public string ort;
	public int rank;
	public UnityEngine.Vector3 pos;
	public string[] benoetigt;
	public UnityEngine.Texture2D[] benoetigt_icon;

	public c_mp()
	{
	}
}
