// Stand-in for the game's Steam helper script SteamManager (the Steam client is not available
// here): the client counts as running; its object, made on first use and kept across loads, runs
// the Steam callbacks every frame.
using UnityEngine;
using Steamworks;

public class SteamManager : MonoBehaviour
{
	private static SteamManager instance;

	public static bool Initialized
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("SteamManager").AddComponent<SteamManager>();
				DontDestroyOnLoad(instance.gameObject);
			}
			return true;
		}
	}

	void Update()
	{
		SteamAPI.RunCallbacks();
	}
}
