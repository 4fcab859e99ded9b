// Stand-in for Unity's UnityEngine.Social and UnityEngine.SocialPlatforms (the engine is not
// available here): scores hold what is set; no social platform is active, so no achievements load.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static void LoadAchievements(Action<SocialPlatforms.IAchievement[]> callback)
		{
			callback(new SocialPlatforms.IAchievement[0]);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		long value { get; }
		DateTime date { get; }
		string userID { get; }
		int rank { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		bool completed { get; }
		DateTime lastReportedDate { get; }
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class Score : IScore
	{
		public string leaderboardID { get; set; }
		public long value { get; set; }
		public DateTime date { get; private set; }
		public string userID { get; private set; }
		public int rank { get; private set; }

		public Score(string leaderboardID, long value)
		{
			this.leaderboardID = leaderboardID;
			this.value = value;
			date = DateTime.Now;
		}

		public void SetUserID(string userID)
		{
			this.userID = userID;
		}

		public void SetRank(int rank)
		{
			this.rank = rank;
		}
	}
}
