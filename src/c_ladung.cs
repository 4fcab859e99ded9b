/*
 * Serializable data record of two strings, a float and an int.
 */
using UnityEngine;

[System.Serializable]
public class c_ladung
{
	public string ladung;
	public string logo;
	public float kosten_pro_km;
	public int trailer;

	public c_ladung()
	{
	}
}
