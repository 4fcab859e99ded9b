/*
 * Wraps Steam achievements, stats and leaderboards behind one persistent Unity component. When the
 * component is enabled, it registers the Steam handlers and starts a login that requests the
 * user's stats. The stats reply turns on social features, marks login complete and raises
 * onInitialized. The public methods queue achievement unlocks, score uploads and score downloads
 * under a lock. Update then drains the leaderboard queues one Steam call at a time: it finds a
 * board, then uploads that board's pending score or runs one download, then moves on to the next
 * board. Result handlers pass outcomes to the queued callbacks, and stats writes are retried each
 * frame until StoreStats accepts them.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;
using Steamworks;

namespace Ralleno
{
    /// <summary>
    /// Singleton component: Awake keeps the first instance and destroys later copies, and Instance
    /// creates one on demand, so every public call reaches the one object that holds all the
    /// queues.
    /// </summary>
    public class SocialManager : MonoBehaviour
    {
        /// <summary>
        /// Reader that onLoadAchievementData hands to listeners; a listener calls it once per
        /// achievement ID to get whether that achievement is unlocked and its UTC unlock time,
        /// taken from the stats Steam has loaded.
        /// </summary>
        public delegate void GetAchievementData(string achievementID, out bool completed, out DateTime unlockTime);
        /// <summary>
        /// Unity score that also carries the entry's Steam user, so OnLeaderboardScoresDownloaded
        /// can ask for that user's persona data after handing the scores out.
        /// </summary>
        public class SteamLeaderboardScore : UnityEngine.SocialPlatforms.Impl.Score
        {
            public CSteamID steamID;
            /// <summary>
            /// leaderboardID and score go to the base Score; user ID, rank and steamID are filled
            /// in after construction by OnLeaderboardScoresDownloaded.
            /// </summary>
            public SteamLeaderboardScore(string leaderboardID, long score)
                : base(leaderboardID, score)
            {
            }
        }
        /// <summary>
        /// Chooses the Steam download type in Update: Friends ignores the requested range, and
        /// Global uses it unless the request also asks for the player's own score.
        /// </summary>
        public enum LeaderboardScoreDomain : int
        {
            Global = 0,
            Friends = 1
        }
        /// <summary>
        /// Receives downloaded scores; scores is null when the request was refused, the find or
        /// download failed, or no entries came back, and startIndex and endIndex then echo the
        /// request rather than actual ranks.
        /// </summary>
        public delegate void RequestScoresCallback(UnityEngine.SocialPlatforms.IScore[] scores, int totalScores, string leaderboardID, LeaderboardScoreDomain domain, int startIndex, int endIndex, bool requestSelfScore);
        /// <summary>
        /// One queued download; requests on a board with the same domain, range and self-score flag
        /// share one instance, and every callback in its list receives the same result.
        /// </summary>
        private class SteamLeaderboardScoreRequest
        {
            public string leaderboardID;
            public LeaderboardScoreDomain domain;
            public int startIndex;
            public int endIndex;
            public bool requestSelfScore;
            public List<RequestScoresCallback> callbacks = new List<RequestScoresCallback>();
        }
        /// <summary>
        /// Which Steam leaderboard call is in flight; Update starts a new call only while the state
        /// is None, so at most one find, upload or download runs at a time.
        /// </summary>
        private enum SteamLeaderboardState : int
        {
            None = 0,
            Finding = 1,
            Uploading = 2,
            Downloading = 3
        }
        /// <summary>
        /// Raised with false once per login cycle, after login and cloud data are both marked
        /// complete, whether the stats load succeeded or failed.
        /// </summary>
        public static event Action<bool> onInitialized;
        /// <summary>
        /// LogIn raises this with null when Steam is not running or the user is not logged on.
        /// </summary>
        public static event Action<IAchievement[]> onAchievementsLoaded;
        /// <summary>
        /// Raised on each successful stats reply, including the one replayed after a failed stats
        /// store, with a reader over the current Steam achievement state.
        /// </summary>
        public static event Action<GetAchievementData> onLoadAchievementData;
        /// <summary>
        /// Raised when Steam reports persona data for a user, for example after the name lookups
        /// requested for downloaded leaderboard entries.
        /// </summary>
        public static event Action<CSteamID> onFriendDataAvailable;
        private const string ACHIEVEMENT_UNLOCK_TIME_FORMAT = "{0}_time";
        private const string SAVE_AUTO_SIGN_IN = "Save Auto Signin";
        private static SocialManager instance = null;
        public static SocialManager Instance
        {
            get
            {
                // Adding the component runs Awake at once, which sets instance and keeps the
                // object across scene loads, so this assignment stores the same object again.
                if (instance == null)
                {
                    instance = new GameObject("SocialManager").AddComponent<SocialManager>();
                }
                return instance;
            }
        }
        public bool SocialFeaturesAvailable { get { return socialFeaturesAvailable; } }
        public bool SocialLoadComplete { get { return socialLoadComplete; } }
        public static bool HasOnlineFeatures { get { return true; } }
        /// <summary>
        /// Reads Instance only to force the component into existence, which in turn runs its
        /// OnEnable login.
        /// </summary>
        public static void Initialize()
        {
            SocialManager instance = Instance;
        }
        /// <summary>
        /// Guards socialLoadComplete, socialLoginComplete and cloudDataLoaded, so the check-and-set
        /// in OnSocialLoadComplete fires onInitialized at most once per cycle.
        /// </summary>
        private object socialLoadLock = new object();
        /// <summary>
        /// Set once stats have been requested; OnUserStatsReceived clears it on a failed reply so
        /// that the next LogIn requests stats again.
        /// </summary>
        private bool initialized = false;
        private bool socialLoginComplete = false;
        private bool cloudDataLoaded = false;
        /// <summary>
        /// Pending unlocks keyed by achievement ID; a key exists from the first UnlockAchievement
        /// call until Steam reports that achievement stored, when its callbacks are run and
        /// removed.
        /// </summary>
        private Dictionary<string, List<Action<string, bool, DateTime, bool>>> steamAchievementCallbacks = new Dictionary<string, List<Action<string, bool, DateTime, bool>>>();
        /// <summary>
        /// Set from the app ID in LogIn; the stats-received, stats-stored and achievement-stored
        /// handlers each ignore replies whose game ID differs from it.
        /// </summary>
        private CGameID steamGameID;
        /// <summary>
        /// Set after SetAchievement; Update then calls StoreStats and keeps the flag set while
        /// StoreStats returns false, so the store is retried every frame.
        /// </summary>
        private bool requestSteamStoreUserStats = false;
        /// <summary>
        /// The board Update is working on; while a find is pending the ID is set but the handle
        /// below is still zero, and both are cleared once the board has nothing left queued.
        /// </summary>
        private string steamCurrentLeaderboardID = string.Empty;
        private SteamLeaderboard_t steamCurrentLeaderboard = (SteamLeaderboard_t)0;
        /// <summary>
        /// ID of the board whose upload is in flight, passed to the upload callbacks when the
        /// result arrives.
        /// </summary>
        private string steamCurrentUploadingLeaderboardID = string.Empty;
        /// <summary>
        /// At most one pending score per board, the better one as chosen by SubmitScore.
        /// </summary>
        private Dictionary<string, IScore> steamLeaderboardsScoresToUpload = new Dictionary<string, IScore>();
        private Dictionary<string, List<Action<string, bool>>> steamLeaderboardScoresToUploadCallbacks = new Dictionary<string, List<Action<string, bool>>>();
        /// <summary>
        /// Download requests per board, served oldest first; a board's key is removed once its list
        /// empties.
        /// </summary>
        private Dictionary<string, List<SteamLeaderboardScoreRequest>> steamLeaderboardsScoresToDownload = new Dictionary<string, List<SteamLeaderboardScoreRequest>>();
        private SteamLeaderboardState steamLeaderboardState = SteamLeaderboardState.None;
        /// <summary>
        /// Taken out of the queues by Update before the Steam call, so the result handler can
        /// answer these after the queues have moved on.
        /// </summary>
        private List<Action<string, bool>> steamCurrentUploadingLeaderboardCallbacks;
        private SteamLeaderboardScoreRequest steamCurrentDownloadingLeaderboardRequest;
        /// <summary>
        /// Registrations for Steam callbacks and call results, created in OnEnable and held in
        /// fields for the component's lifetime.
        /// </summary>
        private Callback<UserStatsReceived_t> steamUserStatsReceivedCallback;
        private Callback<UserStatsStored_t> steamUserStatsStoredCallback;
        private Callback<UserAchievementStored_t> steamUserAchievementStoredCallback;
        private CallResult<LeaderboardFindResult_t> steamLeaderboardFindResultCallResult;
        private CallResult<LeaderboardScoreUploaded_t> steamLeaderboardScoreUploadedCallResult;
        private CallResult<LeaderboardScoresDownloaded_t> steamLeaderboardScoresDownloadedCallResult;
        private Callback<PersonaStateChange_t> steamPersonaStateChangeCallback;
        /// <summary>
        /// Set by a successful stats reply; the public actions check it and otherwise refuse,
        /// answer with failure, or start a login.
        /// </summary>
        private bool socialFeaturesAvailable = false;
        private bool socialLoadComplete = false;
        /// <summary>
        /// Sets up Steam stats once (again after a failed stats reply), then resets the load flags
        /// and fires onInitialized(false) once login and data are both complete. It does nothing
        /// while social features are already available. The force parameter is not read.
        /// </summary>
        public void LogIn(bool force)
        {
            if (!socialFeaturesAvailable)
            {
                if (!initialized)
                {
                    // Set before the request, so repeated LogIn calls while the reply is pending
                    // don't request stats twice.
                    initialized = true;

                    if (SteamManager.Initialized)
                    {
                        // Stored before requesting stats because OnUserStatsReceived compares the
                        // reply's game ID against it.
                        steamGameID = new CGameID(SteamUtils.GetAppID());

                        // The reply arrives through OnUserStatsReceived, which completes the
                        // login.
                        SteamUserStats.RequestCurrentStats();
                    }
                }

                // Resets the cycle so OnSocialLoadComplete can fire onInitialized again;
                // cloudDataLoaded is forced true, which leaves login as the only pending step.
                lock (socialLoadLock)
                {
                    socialLoadComplete = false;
                    cloudDataLoaded = true; // Steam user data doesn't require loading
                    socialLoginComplete = false;
                }

                // Without Steam or a logged-on user no stats reply will come, so listeners get
                // null achievements and login is marked complete at once, which makes
                // onInitialized(false) fire here.
                if (!SteamManager.Initialized || !SteamUser.BLoggedOn())
                {
                    if (onAchievementsLoaded != null)
                    {
                        onAchievementsLoaded(null);
                    }

                    lock (socialLoadLock)
                    {
                        socialLoginComplete = true;
                    }
                    OnSocialLoadComplete();
                }

                // When the user is online, socialLoginComplete is still false at this point, so
                // this call does nothing and the stats reply fires onInitialized later.
                OnSocialLoadComplete();
            }
        }
        /// <summary>
        /// Several completion paths call this; the check-and-set under the lock lets only the first
        /// one with both flags set raise the event, and the event is raised outside the lock.
        /// </summary>
        private void OnSocialLoadComplete()
        {
            bool socialLoaded = false;
            lock (socialLoadLock)
            {
                if (socialLoginComplete &&
                        cloudDataLoaded &&
                        !socialLoadComplete)
                {
                    socialLoadComplete = true;
                    socialLoaded = true;
                }
            }
            if (socialLoaded)
            {
                if (onInitialized != null)
                {
                    onInitialized(false);
                }
            }
        }
        private bool OnRequestCloudSupport()
        {
            return SteamManager.Initialized;
        }
        private void ProcessAuthentication(bool success)
        {
            if (success)
            {
                Debug.Log("Logged in successfully");

                Social.LoadAchievements(ProcessLoadedAchievements);
            }
            else
            {
                Debug.Log("Login failed");

                socialFeaturesAvailable = false;
                lock (socialLoadLock)
                {
                    socialLoginComplete = true;
                }
                OnSocialLoadComplete();
            }
        }
        void ProcessLoadedAchievements(IAchievement[] achievements)
        {
            Debug.Log("Loading achievements");

            if (onAchievementsLoaded != null)
            {
                onAchievementsLoaded(achievements);
            }

            socialFeaturesAvailable = true;

            PlayerPrefs.SetInt(SAVE_AUTO_SIGN_IN, 1);

            lock (socialLoadLock)
            {
                socialLoginComplete = true;
            }
            OnSocialLoadComplete();
        }

        /// <summary>
        /// Ignores stats meant for another app ID. Login is marked complete on both success and
        /// failure, so onInitialized always follows a stats reply. After a failure the next LogIn
        /// requests the stats again.
        /// </summary>
        private void OnUserStatsReceived(UserStatsReceived_t callback)
        {
            if (!SteamManager.Initialized)
            {
                return;
            }

            if (callback.m_nGameID == (ulong)steamGameID)
            {
                if (callback.m_eResult == EResult.k_EResultOK)
                {
                    Debug.Log("Steam user stats received successfully");
                    // Enables the public actions before listeners read achievements, so a listener
                    // may already unlock or submit from inside the event.
                    socialFeaturesAvailable = true;

                    if (onLoadAchievementData != null)
                    {
                        onLoadAchievementData(delegate (string achievementID, out bool completed, out DateTime unlockTime)
                        {
                            // A false return is only logged; completed and the unlock time are
                            // still built from the out values.
                            if (!SteamUserStats.GetAchievementAndUnlockTime(achievementID, out completed, out uint timeUnlocked))
                            {
                                Debug.Log("Failed to get achievement data for [" + achievementID + "]");
                            }
                            // timeUnlocked counts seconds since the Unix epoch in UTC; 0 gives the
                            // epoch itself and 3600 gives one hour after it.
                            unlockTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timeUnlocked);
                        });
                    }

                    lock (socialLoadLock)
                    {
                        socialLoginComplete = true;
                    }
                    OnSocialLoadComplete();
                }
                else
                {
                    Debug.Log("Steam user stats receive failure [" + callback.m_eResult + "]");
                    // Clearing initialized makes the next LogIn request stats again; login is
                    // still marked complete below, so onInitialized fires for this cycle.
                    initialized = false;

                    lock (socialLoadLock)
                    {
                        socialLoginComplete = true;
                    }
                    OnSocialLoadComplete();
                }
            }
        }
        private void OnUserStatsStored(UserStatsStored_t callback)
        {
            if (callback.m_nGameID == (ulong)steamGameID)
            {
                if (callback.m_eResult == EResult.k_EResultOK)
                {
                    Debug.Log("Stored Steam user stats");
                }
                else if (callback.m_eResult == EResult.k_EResultInvalidParam)
                {
                    Debug.Log("Failed to validate Steam user stats data");

                    // Replays the successful stats-received path with a made-up reply for this
                    // game. That raises onLoadAchievementData again so listeners reread
                    // achievement state, and reruns the completion check, which does nothing once
                    // onInitialized has fired.
                    UserStatsReceived_t localCallback = new UserStatsReceived_t();
                    localCallback.m_eResult = EResult.k_EResultOK;
                    localCallback.m_nGameID = (ulong)steamGameID;

                    OnUserStatsReceived(localCallback);
                }
                else
                {
                    Debug.Log("Failed to store Steam user stats");
                }
            }
        }

        public void UnlockAchievement(string achievementID, Action<string, bool, DateTime, bool> unlockCompleteCallback)
        {
            if (!string.IsNullOrEmpty(achievementID) &&
                    socialFeaturesAvailable)
            {
                // Without Steam the callback fails immediately and nothing is queued, so no entry
                // waits for a store reply that cannot come.
                if (!SteamManager.Initialized)
                {
                    if (unlockCompleteCallback != null)
                    {
                        unlockCompleteCallback(achievementID, false, DateTime.MinValue, false);
                    }
                    return;
                }

                bool setAchievement = false;
                // Only the first request for an ID calls SetAchievement; later calls while the
                // store is pending just join the callback list, and a delegate already in the list
                // is not added again.
                lock (this)
                {
                    List<Action<string, bool, DateTime, bool>> achievementCallbacks;

                    if (steamAchievementCallbacks.ContainsKey(achievementID))
                    {
                        achievementCallbacks = steamAchievementCallbacks[achievementID];
                    }
                    else
                    {
                        achievementCallbacks = new List<Action<string, bool, DateTime, bool>>();
                        steamAchievementCallbacks.Add(achievementID, achievementCallbacks);
                    }

                    if (achievementCallbacks.Count == 0)
                    {
                        setAchievement = true;

                        // A null callback is still added here so the pending key blocks a second
                        // SetAchievement; OnAchievementStored skips nulls.
                        achievementCallbacks.Add(unlockCompleteCallback);
                    }
                    else if (!achievementCallbacks.Contains(unlockCompleteCallback))
                    {
                        achievementCallbacks.Add(unlockCompleteCallback);
                    }
                }
                // SetAchievement changes only the local stats; setting the flag makes Update call
                // StoreStats, and its result arrives through OnAchievementStored.
                if (setAchievement)
                {
                    SteamUserStats.SetAchievement(achievementID);
                    requestSteamStoreUserStats = true;
                }
            }
            else
            {
                // An empty ID or missing social features fails at once, with completed false and
                // DateTime.MinValue.
                if (unlockCompleteCallback != null)
                {
                    unlockCompleteCallback(achievementID, false, DateTime.MinValue, false);
                }
            }
        }
        private void OnAchievementStored(UserAchievementStored_t callback)
        {
            if (callback.m_nGameID == (ulong)steamGameID)
            {
                // Callbacks are copied and the key is removed under the lock, then run outside it,
                // so a callback may call UnlockAchievement for the same ID and start a fresh
                // unlock.
                List<Action<string, bool, DateTime, bool>> achievementCallbacks = new List<Action<string, bool, DateTime, bool>>();
                lock (this)
                {
                    if (steamAchievementCallbacks.ContainsKey(callback.m_rgchAchievementName))
                    {
                        foreach (Action<string, bool, DateTime, bool> action in steamAchievementCallbacks[callback.m_rgchAchievementName])
                        {
                            achievementCallbacks.Add(action);
                        }
                        steamAchievementCallbacks.Remove(callback.m_rgchAchievementName);
                    }
                }
                foreach (Action<string, bool, DateTime, bool> action in achievementCallbacks)
                {
                    if (action != null)
                    {
                        // completed is true when there is no progress maximum or progress has
                        // reached it: 0 of 0 gives true, 3 of 10 false and 10 of 10 true. The time
                        // passed is local time at this reply, not Steam's unlock time.
                        action(callback.m_rgchAchievementName, (callback.m_nMaxProgress == 0) || (callback.m_nCurProgress == callback.m_nMaxProgress), DateTime.Now, false);
                    }
                }
            }
        }

        /// <summary>
        /// Queues a download request and sends nothing itself; Update starts the download after
        /// finding the board. ascending is not read.
        /// </summary>
        public void RequestScores(string leaderboardID, bool ascending, LeaderboardScoreDomain domain, int startIndex, int endIndex, bool requestSelfScore, RequestScoresCallback scoresCallback)
        {
            if (!string.IsNullOrEmpty(leaderboardID) &&
                    socialFeaturesAvailable)
            {
                // With features available, a null callback queues nothing and returns silently.
                if (scoresCallback != null)
                {
                    lock (this)
                    {
                        if (steamLeaderboardsScoresToDownload.ContainsKey(leaderboardID))
                        {
                            SteamLeaderboardScoreRequest foundRequest = null;
                            foreach (SteamLeaderboardScoreRequest request in steamLeaderboardsScoresToDownload[leaderboardID])
                            {
                                // Matching ignores ascending and the callbacks; if an equal
                                // request is already queued, this callback is appended to it, even
                                // if it is already in the list, so one download answers both.
                                if ((request.domain == domain) &&
                                        (request.startIndex == startIndex) &&
                                        (request.endIndex == endIndex) &&
                                        (request.requestSelfScore == requestSelfScore))
                                {
                                    foundRequest = request;
                                    break;
                                }
                            }
                            if (foundRequest != null)
                            {
                                foundRequest.callbacks.Add(scoresCallback);
                            }
                            else
                            {
                                SteamLeaderboardScoreRequest newRequest = new SteamLeaderboardScoreRequest();
                                newRequest.leaderboardID = leaderboardID;
                                newRequest.domain = domain;
                                newRequest.startIndex = startIndex;
                                newRequest.endIndex = endIndex;
                                newRequest.requestSelfScore = requestSelfScore;
                                newRequest.callbacks.Add(scoresCallback);

                                steamLeaderboardsScoresToDownload[leaderboardID].Add(newRequest);
                            }
                        }
                        else
                        {
                            List<SteamLeaderboardScoreRequest> requestList = new List<SteamLeaderboardScoreRequest>();

                            SteamLeaderboardScoreRequest newRequest = new SteamLeaderboardScoreRequest();
                            newRequest.leaderboardID = leaderboardID;
                            newRequest.domain = domain;
                            newRequest.startIndex = startIndex;
                            newRequest.endIndex = endIndex;
                            newRequest.requestSelfScore = requestSelfScore;
                            newRequest.callbacks.Add(scoresCallback);
                            requestList.Add(newRequest);

                            steamLeaderboardsScoresToDownload.Add(leaderboardID, requestList);
                        }
                    }
                }
            }
            else
            {
                // An empty ID or missing social features is answered at once with null scores and
                // a total of zero.
                if (scoresCallback != null)
                {
                    scoresCallback(null, 0, leaderboardID, domain, startIndex, endIndex, requestSelfScore);
                }
            }
        }
        /// <summary>
        /// Keeps only the best pending score per leaderboard: the lowest when ascending is true,
        /// the highest otherwise. For example, pending 120 and new 90 keeps 90 when ascending and
        /// 120 when not. All callbacks wait for that single upload.
        /// </summary>
        public void SubmitScore(string leaderboardID, IScore score, bool ascending, Action<string, bool> submitCompleteCallback)
        {
            if (!string.IsNullOrEmpty(leaderboardID) &&
                    socialFeaturesAvailable)
            {
                lock (this)
                {
                    if (!steamLeaderboardsScoresToUpload.ContainsKey(leaderboardID))
                    {
                        steamLeaderboardsScoresToUpload.Add(leaderboardID, score);
                    }
                    else
                    {
                        IScore existingScore = steamLeaderboardsScoresToUpload[leaderboardID];
                        if (!ascending)
                        {
                            // Use the highest score
                            if (existingScore.value < score.value)
                            {
                                steamLeaderboardsScoresToUpload[leaderboardID] = score;
                            }
                        }
                        else
                        {
                            // Use the lowest score
                            if (existingScore.value > score.value)
                            {
                                steamLeaderboardsScoresToUpload[leaderboardID] = score;
                            }
                        }
                    }

                    // Callbacks are kept once each per board; a null callback is not stored, but
                    // the score stays queued.
                    if (submitCompleteCallback != null)
                    {
                        List<Action<string, bool>> callbacks;
                        if (steamLeaderboardScoresToUploadCallbacks.ContainsKey(leaderboardID))
                        {
                            callbacks = steamLeaderboardScoresToUploadCallbacks[leaderboardID];
                        }
                        else
                        {
                            callbacks = new List<Action<string, bool>>();
                            steamLeaderboardScoresToUploadCallbacks.Add(leaderboardID, callbacks);
                        }

                        if (!callbacks.Contains(submitCompleteCallback))
                        {
                            callbacks.Add(submitCompleteCallback);
                        }
                    }
                }
            }
            else
            {
                if (submitCompleteCallback != null)
                {
                    submitCompleteCallback(leaderboardID, false);
                }
            }
        }

        /// <summary>
        /// On failure the handle is zeroed, and the board's queued scores and requests are dropped
        /// and answered as failed, so Update moves on to the next board. The state is reset only if
        /// a find was the pending step.
        /// </summary>
        private void OnLeaderboardFindResult(LeaderboardFindResult_t callback, bool ioFailure)
        {
            // A board that doesn't exist and an IO failure both take the failure branch.
            if (!ioFailure && (callback.m_bLeaderboardFound != 0))
            {
                lock (this)
                {
                    // Storing the handle lets the next Update upload or download for
                    // steamCurrentLeaderboardID.
                    steamCurrentLeaderboard = callback.m_hSteamLeaderboard;
                    if (steamLeaderboardState == SteamLeaderboardState.Finding)
                    {
                        steamLeaderboardState = SteamLeaderboardState.None;
                    }
                }
            }
            else
            {
                string leaderboardID;
                List<Action<string, bool>> uploadCallbacks;
                List<SteamLeaderboardScoreRequest> downloads;
                // The queues are removed under the lock, and their callbacks run below with the
                // lock released.
                lock (this)
                {
                    steamCurrentLeaderboard = (SteamLeaderboard_t)0;
                    if (steamLeaderboardState == SteamLeaderboardState.Finding)
                    {
                        steamLeaderboardState = SteamLeaderboardState.None;
                    }
                    leaderboardID = steamCurrentLeaderboardID;
                    steamLeaderboardsScoresToUpload.Remove(leaderboardID);
                    steamLeaderboardScoresToUploadCallbacks.Remove(leaderboardID, out uploadCallbacks);
                    steamLeaderboardsScoresToDownload.Remove(leaderboardID, out downloads);
                }
                // Every queued callback for the board is told it failed; download callbacks get
                // null scores along with their own request values.
                if (uploadCallbacks != null)
                {
                    foreach (Action<string, bool> uploadCallback in uploadCallbacks)
                    {
                        uploadCallback(leaderboardID, false);
                    }
                }
                if (downloads != null)
                {
                    foreach (SteamLeaderboardScoreRequest request in downloads)
                    {
                        foreach (RequestScoresCallback scoresCallback in request.callbacks)
                        {
                            scoresCallback(null, 0, request.leaderboardID, request.domain, request.startIndex, request.endIndex, request.requestSelfScore);
                        }
                    }
                }
            }
        }
        private void OnLeaderboardScoreUploaded(LeaderboardScoreUploaded_t callback, bool ioFailure)
        {
            bool handleUpload = false;
            string uploadedID = string.Empty;
            List<Action<string, bool>> completeCallbacks;
            lock (this)
            {
                // Callbacks run only if an upload was pending; the held list is cleared either
                // way, so a late result can't answer it twice.
                if (steamLeaderboardState == SteamLeaderboardState.Uploading)
                {
                    handleUpload = true;
                    steamLeaderboardState = SteamLeaderboardState.None;
                }
                uploadedID = steamCurrentUploadingLeaderboardID;
                completeCallbacks = steamCurrentUploadingLeaderboardCallbacks;
                steamCurrentUploadingLeaderboardCallbacks = null;
            }
            if (handleUpload &&
                    completeCallbacks != null)
            {
                foreach (Action<string, bool> completeCallback in completeCallbacks)
                {
                    // Success needs both no IO failure and Steam's m_bSuccess flag.
                    completeCallback(uploadedID, !ioFailure && (callback.m_bSuccess != 0));
                }
            }
        }
        private void OnLeaderboardScoresDownloaded(LeaderboardScoresDownloaded_t callback, bool ioFailure)
        {
            bool handleDownload = false;
            SteamLeaderboardScoreRequest request = null;
            lock (this)
            {
                if (steamLeaderboardState == SteamLeaderboardState.Downloading)
                {
                    handleDownload = true;
                    steamLeaderboardState = SteamLeaderboardState.None;
                }
                // The held request is cleared even when no download was pending, so each request
                // is answered at most once.
                request = steamCurrentDownloadingLeaderboardRequest;
                steamCurrentDownloadingLeaderboardRequest = null;
            }
            if (handleDownload)
            {
                IScore[] scores = null;
                // totalScores is the board's full entry count, not the number of rows downloaded.
                int totalScores = SteamUserStats.GetLeaderboardEntryCount(callback.m_hSteamLeaderboard);
                int startIndex = request.startIndex;
                int endIndex = request.endIndex;
                // An IO failure or zero entries leaves scores null, and the request's own indices
                // are passed on.
                if (!ioFailure && (callback.m_cEntryCount > 0))
                {
                    scores = new IScore[callback.m_cEntryCount];
                    for (int entryIndex = 0; entryIndex < callback.m_cEntryCount; ++entryIndex)
                    {
                        LeaderboardEntry_t entry;
                        SteamUserStats.GetDownloadedLeaderboardEntry(callback.m_hSteamLeaderboardEntries, entryIndex, out entry, null, 0);

                        // The reported range becomes the global ranks of the first and last
                        // entries: if Steam returns ranks 41 to 60, the callbacks get 41 and 60,
                        // whatever range was asked for.
                        if (entryIndex == 0)
                        {
                            startIndex = entry.m_nGlobalRank;
                        }
                        if (entryIndex == (callback.m_cEntryCount - 1))
                        {
                            endIndex = entry.m_nGlobalRank;
                        }

                        scores[entryIndex] = new SteamLeaderboardScore(request.leaderboardID, entry.m_nScore);
                        ((SteamLeaderboardScore)scores[entryIndex]).SetUserID(SteamFriends.GetFriendPersonaName(entry.m_steamIDUser));
                        ((SteamLeaderboardScore)scores[entryIndex]).steamID = entry.m_steamIDUser;
                        ((SteamLeaderboardScore)scores[entryIndex]).SetRank(entry.m_nGlobalRank);
                    }
                }

                // Every callback merged into this request gets the same array instance.
                for (int index = 0; index < request.callbacks.Count; ++index)
                {
                    request.callbacks[index](scores, totalScores, request.leaderboardID, request.domain, startIndex, endIndex, request.requestSelfScore);
                }

                // After the callbacks, asks Steam for each entry's name only; the answers come as
                // PersonaStateChange and raise onFriendDataAvailable.
                if (scores != null)
                {
                    for (int index = 0; index < scores.Length; ++index)
                    {
                        SteamFriends.RequestUserInformation(((SteamLeaderboardScore)scores[index]).steamID, true);
                    }
                }
            }
        }
        private void OnPersonaStateChange(PersonaStateChange_t callback)
        {
            // A zero Steam ID is not forwarded.
            if (callback.m_ulSteamID != 0)
            {
                if (onFriendDataAvailable != null)
                {
                    onFriendDataAvailable(new CSteamID(callback.m_ulSteamID));
                }
            }
        }

        public void ShowAchievementsUI()
        {
            if (socialFeaturesAvailable)
            {
                // Opens the Steam overlay on its achievements page; without social features
                // nothing happens.
                SteamFriends.ActivateGameOverlay("Achievements");
            }
        }
        public void ShowAchievementsUIOrLogIn()
        {
            if (socialFeaturesAvailable)
            {
                ShowAchievementsUI();
            }
            else
            {
                // While the first stats request is still pending, LogIn only resets the load
                // flags; a new stats request is made only after a failed reply has cleared
                // initialized.
                LogIn(true);
            }
        }

        public void ShowLeaderboardsUI()
        {
            if (socialFeaturesAvailable)
            {
                // Opens the community leaderboard list for this app ID in the overlay's web
                // browser.
                string url = string.Format("http://steamcommunity.com//stats/{0}/leaderboards/", steamGameID.AppID());
                SteamFriends.ActivateGameOverlayToWebPage(url);
            }
        }
        public void ShowLeaderboardsUIOrLogIn()
        {
            if (socialFeaturesAvailable)
            {
                ShowLeaderboardsUI();
            }
            else
            {
                LogIn(true);
            }
        }
        void Awake()
        {
            // A second copy, such as one placed in a later scene, destroys its own GameObject; the
            // first copy survives scene loads.
            if (instance != null)
            {
                if (instance != this)
                {
                    Destroy(gameObject);
                    return;
                }
            }
            else
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }

            // Only logs; the component stays alive and LogIn later takes its offline path.
            if (!SteamManager.Initialized)
            {
                Debug.LogError("Error initializing Steam!");
            }
        }
        void OnEnable()
        {
            // Registers all Steam handlers before LogIn, so the stats reply requested there has a
            // receiver.
            steamUserStatsReceivedCallback = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
            steamUserStatsStoredCallback = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
            steamUserAchievementStoredCallback = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
            steamLeaderboardFindResultCallResult = CallResult<LeaderboardFindResult_t>.Create(OnLeaderboardFindResult);
            steamLeaderboardScoreUploadedCallResult = CallResult<LeaderboardScoreUploaded_t>.Create(OnLeaderboardScoreUploaded);
            steamLeaderboardScoresDownloadedCallResult = CallResult<LeaderboardScoresDownloaded_t>.Create(OnLeaderboardScoresDownloaded);
            steamPersonaStateChangeCallback = Callback<PersonaStateChange_t>.Create(OnPersonaStateChange);

            // Runs on each enable; while social features are available, LogIn does nothing.
            LogIn(false);
        }
        private void Update()
        {
            // Leaderboard work is a small state machine. With no call in flight and no board
            // handle, it picks a queued board and finds it. With a handle, it uploads the pending
            // score first, otherwise starts one download, otherwise drops the board.
            bool handleLeaderboard = false;
            lock (this)
            {
                if (steamLeaderboardState == SteamLeaderboardState.None)
                {
                    handleLeaderboard = true;
                }
            }
            if (handleLeaderboard)
            {
                // A zero handle means no leaderboard has been found yet, or the last find failed.
                // A failed find drops that board's queue, so the next pass picks another ID.
                if (steamCurrentLeaderboard != (SteamLeaderboard_t)0)
                {
                    // The score and its callbacks are taken out of the queues together, so
                    // SubmitScore calls made after this point start a new pending upload for the
                    // board.
                    IScore uploadScore = null;
                    List<Action<string, bool>> uploadCallbacks = new List<Action<string, bool>>();
                    bool uploadScoreExists = false;

                    bool leaderboardDownloadsExist = false;
                    SteamLeaderboardScoreRequest leaderboardDownload = null;

                    lock (this)
                    {
                        if (steamLeaderboardsScoresToUpload.ContainsKey(steamCurrentLeaderboardID))
                        {
                            uploadScore = steamLeaderboardsScoresToUpload[steamCurrentLeaderboardID];
                            steamLeaderboardsScoresToUpload.Remove(steamCurrentLeaderboardID);
                        }
                        if (steamLeaderboardScoresToUploadCallbacks.ContainsKey(steamCurrentLeaderboardID))
                        {
                            foreach (Action<string, bool> callback in steamLeaderboardScoresToUploadCallbacks[steamCurrentLeaderboardID])
                            {
                                uploadCallbacks.Add(callback);
                            }
                            steamLeaderboardScoresToUploadCallbacks.Remove(steamCurrentLeaderboardID);
                        }

                        uploadScoreExists = uploadScore != null;
                    }
                    if (uploadScore != null)
                    {
                        lock (this)
                        {
                            // State and callbacks are set before the Steam call, so
                            // OnLeaderboardScoreUploaded finds them when the result arrives.
                            steamLeaderboardState = SteamLeaderboardState.Uploading;
                            steamCurrentUploadingLeaderboardID = steamCurrentLeaderboardID;
                            steamCurrentUploadingLeaderboardCallbacks = uploadCallbacks;
                        }
                        // KeepBest lets Steam keep the board's stored score when the new one is
                        // not better by the board's sort order; the long value is cast to int
                        // here.
                        steamLeaderboardScoreUploadedCallResult.Set(
                                SteamUserStats.UploadLeaderboardScore(steamCurrentLeaderboard,
                                ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest,
                                (int)uploadScore.value, null, 0));
                    }
                    else
                    {
                        lock (this)
                        {
                            if (steamLeaderboardsScoresToDownload.ContainsKey(steamCurrentLeaderboardID))
                            {
                                List<SteamLeaderboardScoreRequest> requests = steamLeaderboardsScoresToDownload[steamCurrentLeaderboardID];
                                if (requests.Count > 0)
                                {
                                    // Requests are served oldest first, one per pass; the board
                                    // keeps its handle until its list is empty.
                                    leaderboardDownload = requests[0];
                                    requests.RemoveAt(0);
                                }
                                if (requests.Count == 0)
                                {
                                    steamLeaderboardsScoresToDownload.Remove(steamCurrentLeaderboardID);
                                }
                            }

                            leaderboardDownloadsExist = leaderboardDownload != null;
                        }
                        if (leaderboardDownload != null)
                        {
                            lock (this)
                            {
                                steamLeaderboardState = SteamLeaderboardState.Downloading;
                                steamCurrentDownloadingLeaderboardRequest = leaderboardDownload;
                            }

                            if (leaderboardDownload.domain == LeaderboardScoreDomain.Friends)
                            {
                                // Friends downloads pass a fixed range of 1 to 100 and ignore the
                                // request's indices and self-score flag.
                                steamLeaderboardScoresDownloadedCallResult.Set(
                                        SteamUserStats.DownloadLeaderboardEntries(steamCurrentLeaderboard,
                                        ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends,
                                        1, 100));
                            }
                            else
                            {
                                if (leaderboardDownload.requestSelfScore)
                                {
                                    // Around-user asks for 50 entries on either side of the
                                    // player, up to 101 rows, and ignores the request's indices.
                                    steamLeaderboardScoresDownloadedCallResult.Set(
                                            SteamUserStats.DownloadLeaderboardEntries(steamCurrentLeaderboard,
                                            ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser,
                                            -50, 50));
                                }
                                else
                                {
                                    // Plain global downloads use the request's startIndex and
                                    // endIndex as ranks.
                                    steamLeaderboardScoresDownloadedCallResult.Set(
                                            SteamUserStats.DownloadLeaderboardEntries(steamCurrentLeaderboard,
                                            ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal,
                                            leaderboardDownload.startIndex, leaderboardDownload.endIndex));
                                }
                            }
                        }
                    }

                    // If there's nothing left to upload or download, fetch the next leaderboard
                    if (!uploadScoreExists &&
                            !leaderboardDownloadsExist)
                    {
                        lock (this)
                        {
                            steamCurrentLeaderboard = (SteamLeaderboard_t)0;
                            steamCurrentLeaderboardID = string.Empty;
                        }
                    }
                }
                else
                {
                    bool scoresExist;
                    bool requestsExist;
                    lock (this)
                    {
                        scoresExist = steamLeaderboardsScoresToUpload.Count > 0;
                        requestsExist = steamLeaderboardsScoresToDownload.Count > 0;

                        // Boards with a pending upload are picked before download-only boards;
                        // within each queue the first key the dictionary enumerates is taken, so
                        // submission order doesn't set the order of boards.
                        if (scoresExist)
                        {
                            Dictionary<string, IScore>.KeyCollection.Enumerator scoreIDEnum = steamLeaderboardsScoresToUpload.Keys.GetEnumerator();
                            scoreIDEnum.MoveNext();
                            steamCurrentLeaderboardID = scoreIDEnum.Current;
                        }
                        else if (requestsExist)
                        {
                            Dictionary<string, List<SteamLeaderboardScoreRequest>>.KeyCollection.Enumerator requestIDEnum = steamLeaderboardsScoresToDownload.Keys.GetEnumerator();
                            requestIDEnum.MoveNext();
                            steamCurrentLeaderboardID = requestIDEnum.Current;
                        }
                    }
                    if (scoresExist || requestsExist)
                    {
                        if (!string.IsNullOrEmpty(steamCurrentLeaderboardID))
                        {
                            // The state becomes Finding before the call, so no other leaderboard
                            // call starts until OnLeaderboardFindResult answers.
                            lock (this)
                            {
                                steamLeaderboardState = SteamLeaderboardState.Finding;
                            }
                            steamLeaderboardFindResultCallResult.Set(SteamUserStats.FindLeaderboard(steamCurrentLeaderboardID));
                        }
                    }
                }
            }
            // Runs every frame whatever the leaderboard state; a false StoreStats leaves the flag
            // set for a retry next frame, and without Steam the request is dropped.
            if (requestSteamStoreUserStats)
            {
                requestSteamStoreUserStats = false;

                if (SteamManager.Initialized)
                {
                    requestSteamStoreUserStats = !SteamUserStats.StoreStats();
                }
            }
        }
    }
}
