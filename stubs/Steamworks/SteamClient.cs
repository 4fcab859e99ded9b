// Stand-in for Steamworks.NET's SteamApps, SteamUtils, SteamUser and SteamFriends (the Steam client
// is not available here): the client runs and one user is logged on; overlay requests are logged.
using System;
using UnityEngine;

namespace Steamworks
{
	public static class SteamApps
	{
		// STEAM_LANGUAGE, else english.
		public static string GetCurrentGameLanguage()
		{
			string language = Environment.GetEnvironmentVariable("STEAM_LANGUAGE");
			return string.IsNullOrEmpty(language) ? "english" : language;
		}
	}

	public static class SteamUtils
	{
		public static uint GetAppID()
		{
			return 100000;
		}
	}

	public static class SteamUser
	{
		internal static readonly CSteamID LocalUser = new CSteamID(76561190000000001);

		public static bool BLoggedOn()
		{
			return true;
		}
	}

	public static class SteamFriends
	{
		public static string GetFriendPersonaName(CSteamID id)
		{
			return id == SteamUser.LocalUser ? "Player" : "[unknown]";
		}

		// Every known name is already here, so nothing is fetched and no PersonaStateChange_t follows.
		public static bool RequestUserInformation(CSteamID id, bool requireNameOnly)
		{
			return false;
		}

		public static void ActivateGameOverlay(string dialog)
		{
			Debug.Log("Steam overlay: " + dialog);
		}

		public static void ActivateGameOverlayToWebPage(string url)
		{
			Debug.Log("Steam overlay: " + url);
		}
	}
}
