// Stand-in for Steamworks.NET's SteamUserStats (the Steam client is not available here): keeps the
// achievements and leaderboards in memory for the run and answers each request through
// SteamAPI.RunCallbacks. Leaderboards rank the higher score first.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Steamworks
{
	public static class SteamUserStats
	{
		private class Leaderboard
		{
			public string name;
			public Dictionary<ulong, int> scores = new Dictionary<ulong, int>();
		}

		private static Dictionary<string, uint> unlockTimes = new Dictionary<string, uint>();
		private static List<string> unstored = new List<string>();
		private static List<Leaderboard> leaderboards = new List<Leaderboard>();
		private static Dictionary<ulong, LeaderboardEntry_t[]> downloads = new Dictionary<ulong, LeaderboardEntry_t[]>();
		private static List<string> missingLeaderboards = new List<string>();
		private static bool failStatsRequest;

		internal static void Reset()
		{
			unlockTimes.Clear();
			unstored.Clear();
			leaderboards.Clear();
			downloads.Clear();
			missingLeaderboards.Clear();
			failStatsRequest = false;
		}

		// For a test to call: the next stats request is answered with a failure.
		public static void FailStatsRequestForTests()
		{
			failStatsRequest = true;
		}

		// For a test to call: FindLeaderboard answers this name as not found.
		public static void RemoveLeaderboardForTests(string name)
		{
			missingLeaderboards.Add(name);
		}

		private static ulong GameID()
		{
			return (ulong)new CGameID(SteamUtils.GetAppID());
		}

		private static Leaderboard Find(SteamLeaderboard_t leaderboard)
		{
			return leaderboards[(int)leaderboard.m_SteamLeaderboard - 1];
		}

		public static bool RequestCurrentStats()
		{
			Callback<UserStatsReceived_t>.Post(new UserStatsReceived_t { m_nGameID = GameID(), m_eResult = failStatsRequest ? EResult.k_EResultInvalidParam : EResult.k_EResultOK });
			failStatsRequest = false;
			return true;
		}

		// Any named achievement exists; unlockTime is in Unix seconds, 0 while locked.
		public static bool GetAchievementAndUnlockTime(string name, out bool achieved, out uint unlockTime)
		{
			unlockTime = 0;
			achieved = false;
			if (string.IsNullOrEmpty(name))
				return false;
			achieved = unlockTimes.TryGetValue(name, out unlockTime);
			return true;
		}

		// Unlocks locally; StoreStats sends it.
		public static bool SetAchievement(string name)
		{
			if (!unlockTimes.ContainsKey(name))
			{
				unlockTimes[name] = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				unstored.Add(name);
			}
			return true;
		}

		public static bool StoreStats()
		{
			Callback<UserStatsStored_t>.Post(new UserStatsStored_t { m_nGameID = GameID(), m_eResult = EResult.k_EResultOK });
			foreach (string name in unstored)
			{
				Debug.Log("Steam: achievement unlocked [" + name + "]");
				Callback<UserAchievementStored_t>.Post(new UserAchievementStored_t { m_nGameID = GameID(), m_rgchAchievementName = name });
			}
			unstored.Clear();
			return true;
		}

		// Every name is found but a removed one; a new name starts an empty leaderboard.
		public static ulong FindLeaderboard(string name)
		{
			if (missingLeaderboards.Contains(name))
				return CallResult<LeaderboardFindResult_t>.Post(new LeaderboardFindResult_t());
			int index = leaderboards.FindIndex(l => l.name == name);
			if (index < 0)
			{
				leaderboards.Add(new Leaderboard { name = name });
				index = leaderboards.Count - 1;
			}
			return CallResult<LeaderboardFindResult_t>.Post(new LeaderboardFindResult_t { m_hSteamLeaderboard = (SteamLeaderboard_t)(ulong)(index + 1), m_bLeaderboardFound = 1 });
		}

		// Keeps the user's better score.
		public static ulong UploadLeaderboardScore(SteamLeaderboard_t leaderboard, ELeaderboardUploadScoreMethod method, int score, int[] scoreDetails, int scoreDetailsCount)
		{
			Leaderboard board = Find(leaderboard);
			ulong user = SteamUser.LocalUser.m_SteamID;
			if (!board.scores.TryGetValue(user, out int best) || score > best)
				board.scores[user] = score;
			Debug.Log("Steam: score " + score + " uploaded to [" + board.name + "], best " + board.scores[user]);
			return CallResult<LeaderboardScoreUploaded_t>.Post(new LeaderboardScoreUploaded_t { m_bSuccess = 1 });
		}

		// Global takes the ranks start to end, GlobalAroundUser the ranks start to end away from the
		// user's, Friends every entry (the user is the only player known here).
		public static ulong DownloadLeaderboardEntries(SteamLeaderboard_t leaderboard, ELeaderboardDataRequest request, int start, int end)
		{
			List<KeyValuePair<ulong, int>> ranked = Find(leaderboard).scores.OrderByDescending(s => s.Value).ToList();
			int userRank = ranked.FindIndex(s => s.Key == SteamUser.LocalUser.m_SteamID) + 1;
			List<LeaderboardEntry_t> entries = new List<LeaderboardEntry_t>();
			for (int i = 0; i < ranked.Count; i++)
			{
				int rank = i + 1;
				bool wanted;
				if (request == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal)
					wanted = rank >= start && rank <= end;
				else if (request == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser)
					wanted = userRank > 0 && rank >= userRank + start && rank <= userRank + end;
				else
					wanted = true;
				if (wanted)
					entries.Add(new LeaderboardEntry_t { m_steamIDUser = new CSteamID(ranked[i].Key), m_nGlobalRank = rank, m_nScore = ranked[i].Value });
			}
			ulong handle = (ulong)downloads.Count + 1;
			downloads[handle] = entries.ToArray();
			return CallResult<LeaderboardScoresDownloaded_t>.Post(new LeaderboardScoresDownloaded_t { m_hSteamLeaderboard = leaderboard, m_hSteamLeaderboardEntries = handle, m_cEntryCount = entries.Count });
		}

		public static int GetLeaderboardEntryCount(SteamLeaderboard_t leaderboard)
		{
			return Find(leaderboard).scores.Count;
		}

		public static bool GetDownloadedLeaderboardEntry(ulong entries, int index, out LeaderboardEntry_t entry, int[] details, int detailsMax)
		{
			entry = downloads[entries][index];
			return true;
		}
	}
}
