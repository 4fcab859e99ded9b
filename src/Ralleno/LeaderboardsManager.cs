/*
 * Keeps a per-device leaderboard in PlayerPrefs and also passes scores and score requests to
 * SocialManager. AddScore stores each new score under an indexed entry key and keeps a count key,
 * so at most maxLocalLeaderboardScores entries are held; once that is reached, it replaces the
 * worst entry instead of appending. GetScores answers Local requests by reading every entry back,
 * sorting with SaveScore.CompareTo and assigning ranks, and sends Friends and Global requests to
 * SocialManager. Each entry is split across five PlayerPrefs keys, which SetSaveScore writes and
 * GetSaveScore reads.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Ralleno
{
	public class LeaderboardsManager
	{
		public enum ScoreDomain
		{
			Local = 0,
			Friends,
			Global,
		}

		/// <summary>
		/// Receives the echoed request arguments so a caller can match a reply to the request it
		/// made.
		/// </summary>
		public delegate void RequestScoresCallback( IScore[] scores, int totalScores, string leaderboardID, ScoreDomain domain, int startIndex, int endIndex, bool requestSelfScore );

		[Serializable]
		public class SaveScore : IScore, IComparable<SaveScore>
		{
			public string name;
			public long score;
			public DateTime scoreDate;
			/// <summary>
			/// Chooses sort direction in CompareTo: false means higher scores sort first.
			/// </summary>
			public bool ascending;
			private int rankInternal;

			public const string NAME_FORMAT = "{0}_name";
			public const string SCORE_FORMAT = "{0}_score";
			public const string DATE_FORMAT = "{0}_date";
			public const string ASCENDING_FORMAT = "{0}_ascending";
			public const string RANK_FORMAT = "{0}_rank";

			public SaveScore() {}

			/// <summary>
			/// Copies value, user ID and date; rank is not copied, so the new copy starts at rank
			/// 0.
			/// </summary>
			public SaveScore( IScore score )
			{
				this.score = score.value;
				this.name = score.userID;
				this.scoreDate = score.date;

				// If this IScore is a SaveScore, copy additional data that we need.
				if( score is SaveScore )
				{
					this.ascending = ((SaveScore)score).ascending;
				}
			}

			/// <summary>
			/// Always returns an empty string and ignores assignments; the leaderboard is implied
			/// by the storage key.
			/// </summary>
			public string leaderboardID { get { return string.Empty; } set {} }

			public long value { get { return this.score; } set { this.score = value; } }
			public DateTime date { get { return this.scoreDate; } }
			public string formattedValue { get { return string.Format( "{0}", this.score ); } }
			public string userID { get { return this.name; } }
			public int rank { get { return this.rankInternal; } }

			public void ReportScore( Action<bool> callback ) {}

			public void SetRank( int rank ) { this.rankInternal = rank; }

			/// <summary>
			/// Orders so the best score comes first: with ascending false, 500 against 300 returns
			/// -1, so 500 sorts before 300; with ascending true it returns 1. A null other returns
			/// -1, which puts null after any record.
			/// </summary>
			public int CompareTo( SaveScore other )
			{
				if( other == null )
				{
					return -1;
				}

				if( this.score > other.score )
				{
					return this.ascending ? 1 : -1;
				}
				if( this.score < other.score )
				{
					return this.ascending ? -1 : 1;
				}

				// this.score == other.score, return comparison of score date
				int dateComparison = this.date.CompareTo( other.date );

				// Equal scores: earlier submissions sort first
				if( dateComparison > 0 )
				{
					// this.date is later, return positive
					return 1;
				}
				else if( dateComparison < 0 )
				{
					// this.date is earlier, return negative
					return -1;
				}
				else
				{
					// Dates were the same
					return 0;
				}
			}
		}

		// Must not have any special characters!  ("{0}" or "/"), just let the Leaderboards service escape them.
		private static string missionSocialID = "LongHaulLeaderboard";

		private const int MAX_LOCAL_LEADERBOARD_SCORES = 1000;
		private const string LEADERBOARD_BEST_SCORE_FORMAT = "leaderboard_{0}_{1}_best";
		private const string LEADERBOARD_COUNT_FORMAT = "leaderboard_{0}_count";
		private const string LEADERBOARD_ENTRY_FORMAT = "leaderboard_{0}_entry_{1}";

		public static void AddMissionScore( int score )
		{
			// Mission scores use a descending board (higher is better), no completion callback and
			// the default local cap.
			LeaderboardsManager.AddScore( missionSocialID, score, false, null, LeaderboardsManager.MAX_LOCAL_LEADERBOARD_SCORES );
		}

		public static void GetMissionScores( LeaderboardsManager.ScoreDomain domain, int startIndex, int endIndex, bool requestSelfScore, LeaderboardsManager.RequestScoresCallback scoresCallback )
		{
			LeaderboardsManager.GetScores( missionSocialID, false, domain, startIndex, endIndex, requestSelfScore, scoresCallback );
		}

		/// <summary>
		/// An empty or null ID gets a null array, zero total and an empty ID. The Local path
		/// returns every stored entry and echoes startIndex and endIndex unchanged without using
		/// them to slice.
		/// </summary>
		protected static void GetScores( string leaderboardID, bool leaderboardAscending, LeaderboardsManager.ScoreDomain domain, int startIndex, int endIndex, bool requestSelfScore, LeaderboardsManager.RequestScoresCallback scoresCallback )
		{
			if( string.IsNullOrEmpty( leaderboardID ) )
			{
				if( scoresCallback != null )
				{
					scoresCallback( null, 0, string.Empty, domain, startIndex, endIndex, requestSelfScore );
				}
			}
			else
			{
				if( domain == LeaderboardsManager.ScoreDomain.Local )
				{
					// Entries live at indexes 0 to count-1 under keys such as
					// "leaderboard_LongHaulLeaderboard_entry_3".
					int count = PlayerPrefs.GetInt( string.Format( LeaderboardsManager.LEADERBOARD_COUNT_FORMAT, leaderboardID ), 0 );
					IScore[] scores = null;
					if( count > 0 )
					{
						List<LeaderboardsManager.SaveScore> scoreList = new List<LeaderboardsManager.SaveScore>();

						for( int i = 0; i < count; i++ )
						{
							LeaderboardsManager.SaveScore score = LeaderboardsManager.GetSaveScore( string.Format( LeaderboardsManager.LEADERBOARD_ENTRY_FORMAT, leaderboardID, i ) );
							if( score != null )
							{
								// The caller's direction replaces whatever was stored, so Sort
								// orders every entry the same way.
								score.ascending = leaderboardAscending;
								if( score.scoreDate != DateTime.MinValue )
								{
									// When the stored date parsed, the display name becomes that
									// date and time; entries whose date failed to parse keep their
									// stored name.
									score.name = score.scoreDate.ToString( "M/d/yy h:mm tt" );
								}
								scoreList.Add( score );
							}
						}

						scoreList.Sort();

						for( int i = 0; i < scoreList.Count; i++ )
						{
							// Ranks are 1-based positions after sorting; the rank saved with each
							// entry is overwritten here.
							scoreList[ i ].SetRank( i + 1 );
						}

						scores = scoreList.ToArray();
					}

					if( scoresCallback != null )
					{
						// The total is the number of loaded entries, so it may be lower than count
						// if any entry keys are missing.
						scoresCallback( scores, scores != null ? scores.Length : 0, leaderboardID, domain, startIndex, endIndex, requestSelfScore );
					}
				}
				else
				{
					// Local was handled above, so every other domain that is not Global maps to
					// Friends.
					SocialManager.LeaderboardScoreDomain scoreDomain = domain == LeaderboardsManager.ScoreDomain.Global ? SocialManager.LeaderboardScoreDomain.Global : SocialManager.LeaderboardScoreDomain.Friends;
					SocialManager.Instance.RequestScores( leaderboardID, leaderboardAscending, scoreDomain, startIndex, endIndex, requestSelfScore, ( IScore[] scores, int totalScores, string lbID, SocialManager.LeaderboardScoreDomain scoresDomain, int scoresStartIndex, int scoresEndIndex, bool scoresRequestSelfScore ) => {
						if( scoresCallback != null )
						{
							// Maps the reply domain back: only Friends stays Friends; anything
							// else is reported as Global.
							scoresCallback( scores, totalScores, lbID, scoresDomain == SocialManager.LeaderboardScoreDomain.Friends ? LeaderboardsManager.ScoreDomain.Friends : LeaderboardsManager.ScoreDomain.Global, scoresStartIndex, scoresEndIndex, scoresRequestSelfScore );
						}
					} );
				}
			}
		}

		protected static void AddScore( string leaderboardID, long score, bool leaderboardAscending = false, Action<string, bool> scoreSubmitCompleteCallback = null, int maxLocalLeaderboardScores = LeaderboardsManager.MAX_LOCAL_LEADERBOARD_SCORES )
		{
			if( !string.IsNullOrEmpty( leaderboardID ) )
			{
				LeaderboardsManager.SaveScore saveScore = new LeaderboardsManager.SaveScore();
				saveScore.ascending = leaderboardAscending;
				saveScore.score = score;
				saveScore.scoreDate = DateTime.Now;

				if( !string.IsNullOrEmpty( leaderboardID ) )
				{
					// Clamps a negative stored count to 0.
					int count = Mathf.Max( PlayerPrefs.GetInt( string.Format( LeaderboardsManager.LEADERBOARD_COUNT_FORMAT, leaderboardID ), 0 ), 0 );

					if( count < maxLocalLeaderboardScores )
					{
						Debug.Log( "Submit score [" + saveScore.score + "]" );

						// The count is raised before the entry is written; the new entry goes at
						// the old count, the first free index.
						PlayerPrefs.SetInt( string.Format( LeaderboardsManager.LEADERBOARD_COUNT_FORMAT, leaderboardID ), count + 1 );

						// A copy is stored, so the original saveScore is still the object sent to
						// SocialManager below.
						LeaderboardsManager.SetSaveScore( string.Format( LeaderboardsManager.LEADERBOARD_ENTRY_FORMAT, leaderboardID, count ), new LeaderboardsManager.SaveScore( saveScore ) );
					}
					else
					{
						LeaderboardsManager.SaveScore newSaveScore = new LeaderboardsManager.SaveScore( saveScore );

						LeaderboardsManager.SaveScore worstScore = null;
						int worstIndex = -1;
						// Linear scan over all stored entries. Ties are broken by date, so among
						// equal scores the latest one is taken as worst.
						for( int i = 0; i < count; i++ )
						{
							LeaderboardsManager.SaveScore prevScore = LeaderboardsManager.GetSaveScore( string.Format( LeaderboardsManager.LEADERBOARD_ENTRY_FORMAT, leaderboardID, i ) );

							// CompareTo puts the best score first in either direction, so the
							// worst is the entry comparing greatest.
							if( worstScore == null || prevScore.CompareTo( worstScore ) > 0 )
							{
								worstScore = prevScore;
								worstIndex = i;
							}
						}

						// The new score is stored only if it sorts strictly before the worst one;
						// with a descending board, 200 replaces a worst of 150 but not a worst of
						// 200, because the new date is later.
						if( newSaveScore.CompareTo( worstScore ) < 0 )
						{
							Debug.Log( "Submit score [" + saveScore.score + "]" );

							LeaderboardsManager.SetSaveScore( string.Format( LeaderboardsManager.LEADERBOARD_ENTRY_FORMAT, leaderboardID, worstIndex ), newSaveScore );
						}
						else
						{
							Debug.Log( "Did not submit new score [" + saveScore.score + "], not as good as the top " + maxLocalLeaderboardScores );
						}
					}

					// The score is sent to SocialManager whether or not it was kept locally.
					SocialManager.Instance.SubmitScore( leaderboardID, saveScore, leaderboardAscending, scoreSubmitCompleteCallback );
				}
			}
		}

		/// <summary>
		/// Passing null deletes all five keys for the entry; otherwise each field goes under its
		/// own suffixed key, as in "leaderboard_X_entry_0_score".
		/// </summary>
		private static void SetSaveScore( string key, LeaderboardsManager.SaveScore saveScore )
		{
			string nameKey = string.Format( LeaderboardsManager.SaveScore.NAME_FORMAT, key );
			string scoreKey = string.Format( LeaderboardsManager.SaveScore.SCORE_FORMAT, key );
			string dateKey = string.Format( LeaderboardsManager.SaveScore.DATE_FORMAT, key );
			string ascendingKey = string.Format( LeaderboardsManager.SaveScore.ASCENDING_FORMAT, key );
			string rankKey = string.Format( LeaderboardsManager.SaveScore.RANK_FORMAT, key );

			if( saveScore == null )
			{
				if( PlayerPrefs.HasKey( nameKey ) )
				{
					PlayerPrefs.DeleteKey( nameKey );
				}
				if( PlayerPrefs.HasKey( scoreKey ) )
				{
					PlayerPrefs.DeleteKey( scoreKey );
				}
				if( PlayerPrefs.HasKey( dateKey ) )
				{
					PlayerPrefs.DeleteKey( dateKey );
				}
				if( PlayerPrefs.HasKey( ascendingKey ) )
				{
					PlayerPrefs.DeleteKey( ascendingKey );
				}
				if( PlayerPrefs.HasKey( rankKey ) )
				{
					PlayerPrefs.DeleteKey( rankKey );
				}
			}
			else
			{
				PlayerPrefs.SetString( nameKey, saveScore.name );
				// PlayerPrefs stores ints, so the long score is cast to int, and GetSaveScore
				// reads it back as an int.
				PlayerPrefs.SetInt( scoreKey, (int)saveScore.score );
				// The date is written with the default ToString format and read back with
				// DateTime.TryParse.
				PlayerPrefs.SetString( dateKey, saveScore.scoreDate.ToString() );
				PlayerPrefs.SetInt( ascendingKey, saveScore.ascending ? 1 : 0 );
				PlayerPrefs.SetInt( rankKey, saveScore.rank );
			}
		}

		private static LeaderboardsManager.SaveScore GetSaveScore( string key )
		{
			string nameKey = string.Format( LeaderboardsManager.SaveScore.NAME_FORMAT, key );
			string scoreKey = string.Format( LeaderboardsManager.SaveScore.SCORE_FORMAT, key );
			string dateKey = string.Format( LeaderboardsManager.SaveScore.DATE_FORMAT, key );
			string ascendingKey = string.Format( LeaderboardsManager.SaveScore.ASCENDING_FORMAT, key );
			string rankKey = string.Format( LeaderboardsManager.SaveScore.RANK_FORMAT, key );

			// An entry is treated as present if any one of its five keys exists; fields whose keys
			// are missing fall back to the defaults below.
			if( PlayerPrefs.HasKey( nameKey ) || PlayerPrefs.HasKey( scoreKey ) || PlayerPrefs.HasKey( dateKey ) || PlayerPrefs.HasKey( ascendingKey ) || PlayerPrefs.HasKey( rankKey ) )
			{
				LeaderboardsManager.SaveScore saveScore = new LeaderboardsManager.SaveScore();
				saveScore.name = PlayerPrefs.GetString( nameKey, string.Empty );
				saveScore.score = PlayerPrefs.GetInt( scoreKey, 0 );
				if( !DateTime.TryParse( PlayerPrefs.GetString( dateKey, string.Empty ), out saveScore.scoreDate ) )
				{
					// MinValue marks a date that could not be parsed; GetScores tests for it
					// before replacing the name.
					saveScore.scoreDate = DateTime.MinValue;
				}
				saveScore.ascending = PlayerPrefs.GetInt( ascendingKey, 0 ) == 1;
				saveScore.SetRank( PlayerPrefs.GetInt( rankKey, 0 ) );

				return saveScore;
			}
			else
			{
				// Null tells callers that no key exists for this entry.
				return null;
			}
		}
	}
}
