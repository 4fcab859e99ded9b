// Stand-in for Steamworks.NET's ids, enums and callback structs (the Steam client is not available
// here): plain values holding what the stand-in calls fill in.
namespace Steamworks
{
	/// <summary>
	/// Value types only: the ids and handles each wrap one ulong. Unlike Steamworks.NET, EResult
	/// here starts at k_EResultOK = 0, so a zeroed or default result reads as OK.
	/// </summary>
	public readonly record struct CSteamID(ulong m_SteamID);

	public readonly record struct SteamLeaderboard_t(ulong m_SteamLeaderboard)
	{
		public static explicit operator SteamLeaderboard_t(ulong value)
		{
			return new SteamLeaderboard_t(value);
		}
	}

	public struct CGameID
	{
		private ulong m_GameID;

		public CGameID(uint appId)
		{
			m_GameID = appId;
		}

		public uint AppID()
		{
			return (uint)m_GameID;
		}

		public static explicit operator ulong(CGameID id)
		{
			return id.m_GameID;
		}
	}

	public enum EResult
	{
		k_EResultOK,
		k_EResultInvalidParam
	}

	public enum ELeaderboardUploadScoreMethod
	{
		k_ELeaderboardUploadScoreMethodKeepBest
	}

	public enum ELeaderboardDataRequest
	{
		k_ELeaderboardDataRequestGlobal,
		k_ELeaderboardDataRequestGlobalAroundUser,
		k_ELeaderboardDataRequestFriends
	}

	public struct UserStatsReceived_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	public struct UserStatsStored_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	public struct UserAchievementStored_t
	{
		public ulong m_nGameID;
		public string m_rgchAchievementName;
		public uint m_nCurProgress;
		public uint m_nMaxProgress;
	}

	public struct LeaderboardFindResult_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public byte m_bLeaderboardFound;
	}

	public struct LeaderboardScoreUploaded_t
	{
		public byte m_bSuccess;
	}

	public struct LeaderboardScoresDownloaded_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public ulong m_hSteamLeaderboardEntries;
		public int m_cEntryCount;
	}

	public struct LeaderboardEntry_t
	{
		public CSteamID m_steamIDUser;
		public int m_nGlobalRank;
		public int m_nScore;
	}

	public struct PersonaStateChange_t
	{
		public ulong m_ulSteamID;
	}
}
