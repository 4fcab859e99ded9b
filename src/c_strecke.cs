/*
 * Serializable record of two strings and a float entf.
 */
using UnityEngine;

[System.Serializable]
public class c_strecke
{
	public string start;
	public string ziel;
	public float entf;

	public c_strecke()
	{
	}
}
