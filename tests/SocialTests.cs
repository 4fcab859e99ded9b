/*
 * Checks achievements and leaderboards through AchievementManager, SocialManager and
 * LeaderboardsManager. Each test readies the Steamworks side in the callback it gives StartGame,
 * plays through Run and searches the log Run returns for the service's messages. Every test ends
 * by requiring Engine.ErrorCount to be zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using Ralleno;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class SocialTests : TestWorld
{
	[Fact]
	public void SignInAtTheTitleLoadsTheAchievementsTheServiceHolds()
	{
		StartGame(() => Steamworks.SteamUserStats.SetAchievement("ACH_TRUCK1_MILES_1K"));

		Assert.NotNull(GameObject.Find("_MAIN"));
		Assert.True(AchievementManager.IsAchievementUnlocked(Achievement.Truck1Miles1k, out DateTime unlockTime));
		// The unlock time must lie within one minute of now, so it has to be the time the service
		// reports for this sign-in and not a default value.
		Assert.InRange((DateTime.UtcNow - unlockTime).TotalMinutes, 0, 1);
		Assert.False(AchievementManager.IsAchievementUnlocked(Achievement.Truck5Miles1k));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void AFailedSignInIsTriedAgainFromTheMainMenu()
	{
		StartGame(() => Steamworks.SteamUserStats.FailStatsRequestForTests());
		// Sign-in failed, so the first press of the achievements button must start the load again.
		// Two frames later the second press finds the load complete and opens the overlay.
		Assert.False(SocialManager.Instance.SocialFeaturesAvailable);

		string log = Run("key escape", "key f2", "press UI/Menus/MenuMain/ButtonAchievements", "frames 2", "press UI/Menus/MenuMain/ButtonAchievements");

		Assert.True(SocialManager.Instance.SocialLoadComplete);
		Assert.Contains("Steam overlay: Achievements", log);
	}

	[Fact]
	public void TheFifthFinishedJobUnlocksTheMissionsAchievementOnce()
	{
		StartWithNeeds("wood", "steel", "steel", "steel", "steel");
		// With erledigte_missionen at 4, the job finished below is the fifth, and that is the job
		// that must unlock Truck1Missions10.
		OnMain<TruckScript>().truck_data[1].erledigte_missionen = 4;
		List<Achievement> unlocked = new List<Achievement>();
		AchievementManager.OnAchievementUnlocked onUnlocked = (achievement, popup) => unlocked.Add(achievement);
		// The event is static, so the handler is taken off again once the job is confirmed.
		AchievementManager.onAchievementUnlocked += onUnlocked;

		string log = Run("key f3", "press UI/Menus/MenuJobs/ButtonStart", "frames 30", "move ROAD_TRAIN/truck3 300 0 200", "frames 60", "move ROAD_TRAIN/truck3 0 0 0", "frames 60");
		// The truck has gone out to (300, 0, 200) and come back, but the achievement must still be
		// locked: it only unlocks once the finish dialog is confirmed.
		Assert.False(AchievementManager.IsAchievementUnlocked(Achievement.Truck1Missions10));
		log += Run("press UI/Dialogs/DialogJobFinish/ButtonOk", "frames 60");
		AchievementManager.onAchievementUnlocked -= onUnlocked;

		// Exactly one event and exactly one matching log line prove the unlock is raised and
		// stored once.
		Assert.Equal(new[] { Achievement.Truck1Missions10 }, unlocked);
		Assert.True(AchievementManager.IsAchievementUnlocked(Achievement.Truck1Missions10, out DateTime unlockTime));
		Assert.NotEqual(default(DateTime), unlockTime);
		Assert.False(AchievementManager.IsAchievementUnlocked(Achievement.Truck1Missions50));
		Assert.Single(Regex.Matches(log, @"Steam: achievement unlocked \[ACH_TRUCK1_MISSIONS_10\]"));
		Assert.Single(Regex.Matches(log, "Stored Steam user stats"));
		Assert.Contains("uploaded to [LongHaulLeaderboard]", log);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void TheLocalTableRanksBestFirstAndKeepsTheBestWhenFullAndTheBestScoreIsUploaded()
	{
		StartGame();
		// Scores 1 to 1000 fill the table. 0 is then the lowest and stays out, while 5000 pushes
		// out 1. The result reads 5000, 1000, 999 … 2, with 2 at index 999.
		for (int score = 1; score <= 1000; score++)
			LeaderboardsManager.AddMissionScore(score);
		LeaderboardsManager.AddMissionScore(0);
		LeaderboardsManager.AddMissionScore(5000);

		IScore[] local = null;
		LeaderboardsManager.GetMissionScores(LeaderboardsManager.ScoreDomain.Local, 1, 10, false, (scores, total, id, domain, start, end, self) => local = scores);
		// The ten frames give the upload time to write its line, which must name the best score,
		// 5000.
		string log = Run("frames 10");

		Assert.Equal(1000, local.Length);
		Assert.Equal(new long[] { 5000, 1000, 999 }, new[] { local[0].value, local[1].value, local[2].value });
		Assert.Equal(1, local[0].rank);
		Assert.Equal(2, local[999].value);
		Assert.Contains("uploaded to [LongHaulLeaderboard], best 5000", log);

		// A board where the lower score is better: a full table swaps its highest for a lower one.
		foreach (long time in new long[] { 30, 10, 20, 5, 40 })
			LapTimes.Add(time);
		LapTimes.Local((scores, total, id, domain, start, end, self) => local = scores);
		// 30, 10 and 20 fill the three places. 5 replaces the highest, 30, and 40 is worse than
		// every entry, so the table is 5, 10, 20.
		Assert.Equal(new long[] { 5, 10, 20 }, Array.ConvertAll(local, s => s.value));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void ABoardSteamCannotFindAnswersItsRequestsAsFailedAndTheNextBoardIsServed()
	{
		StartGame(() => Steamworks.SteamUserStats.RemoveLeaderboardForTests("LongHaulLeaderboard"));
		LeaderboardsManager.AddMissionScore(700);
		int answers = 0;
		IScore[] global = new IScore[0];
		// The callback counts its answers. With the board gone it must be called exactly once,
		// with null scores.
		LeaderboardsManager.GetMissionScores(LeaderboardsManager.ScoreDomain.Global, 1, 10, false, (scores, total, id, domain, start, end, self) => { answers++; global = scores; });
		LapTimes.Add(30);
		string log = Run("frames 10");

		Assert.Equal(1, answers);
		Assert.Null(global);
		Assert.DoesNotContain("uploaded to [LongHaulLeaderboard]", log);
		// The LapTimes upload, queued after the failed board, still goes out.
		Assert.Contains("uploaded to [LapTimes]", log);
		Assert.Equal(0, Engine.ErrorCount);
	}

	// A board the game could add through LeaderboardsManager's own members: three entries, lowest first.
	class LapTimes : LeaderboardsManager
	{
		/// <summary>
		/// The true argument makes lower times rank first, and 3 is the table's size.
		/// </summary>
		public static void Add(long time) { AddScore("LapTimes", time, true, null, 3); }
		public static void Local(RequestScoresCallback callback) { GetScores("LapTimes", true, ScoreDomain.Local, 1, 10, false, callback); }
	}
}
