/*
 * Keeps one state record per value of the Achievement enum in a Unity singleton that persists
 * across scene loads. Awake creates the records, reads the "achievements" XML resource to give
 * each achievement its social ID from the steamid attribute and to fill a static reverse map, then
 * subscribes to SocialManager events that push completion state. UnlockAchievement marks a record
 * pending and asks SocialManager to unlock it. AchievementUnlockComplete clears pending, records
 * success and raises onAchievementUnlocked. The static methods reach the data through Instance, so
 * the first call creates the singleton if none exists. Every method that changes the completed or
 * pending flags locks the data dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace Ralleno
{
    /// <summary>
    /// Turns the enum into platform achievement calls and keeps the result per achievement; icon
    /// lookup comes from the base class.
    /// </summary>
    public class AchievementManager : AchievementManagerBase
    {
        /// <summary>
        /// Gives the base class the enum type whose values this manager tracks.
        /// </summary>
        public override Type AchievementType { get { return typeof(Achievement); } }

        /// <summary>
        /// Pending means an unlock request has been sent and not yet answered; completed means the
        /// platform reported it done.
        /// </summary>
        private class AchievementData<A>
        {
            public A achievement;
            public string socialID;
            public bool completed;
            public bool pending;
            public DateTime unlockTime;

            public AchievementData()
            {}

            public AchievementData(A achievement)
            {
                this.achievement = achievement;
            }
        }

        /// <summary>
        /// Set by Awake, and also by the creation paths below; a second component finding it
        /// already set destroys itself.
        /// </summary>
        private static AchievementManager instance = null;

        // Mapping from achievement social id to local achievement
        private static Dictionary<String, Achievement> achievementSocialMap = new Dictionary<String, Achievement>();

        // Per-instance achievement data
        private Dictionary<Achievement, AchievementData<Achievement>> achievementData = new Dictionary<Achievement, AchievementData<Achievement> >();

        /// <summary>
        /// The second argument is passed straight through from the SocialManager completion
        /// callback.
        /// </summary>
        public delegate void OnAchievementUnlocked(Achievement achievement, Boolean needsPopupDisplay);
        public static event OnAchievementUnlocked onAchievementUnlocked;

        /// <summary>
        /// AddComponent runs Awake at once, so the new object has its records and XML data before
        /// it is returned.
        /// </summary>
        public static AchievementManager Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject obj = new GameObject("AchievementManager");
                    instance = obj.AddComponent<AchievementManager>();
                }

                return instance;
            }
        }

        /// <summary>
        /// When a prefab is given and no instance exists, the clone becomes the singleton;
        /// otherwise this falls back to Instance, which creates a bare object.
        /// </summary>
        public static AchievementManager GetInstance(AchievementManager achievementManagerPrefab = null)
        {
            if(instance == null)
            {
                if (achievementManagerPrefab != null)
                {
                    instance = Instantiate(achievementManagerPrefab);
                    return instance;
                }

                return Instance;
            }

            return instance;
        }

        /// <summary>
        /// The check-and-set runs under the lock, so a second call made while a request is still
        /// pending, or after completion, sends nothing.
        /// </summary>
        public static void UnlockAchievement(Achievement achievement)
        {
            bool unlock = false;
            lock (Instance.achievementData)
            {
                AchievementData<Achievement> data = Instance.achievementData[achievement];
                if (!data.completed && !data.pending)
                {
                    data.pending = true;
                    unlock = true;
                }
            }

            // The request is sent after the lock is released, so the SocialManager call and its
            // completion callback, which takes the same lock, do not run while this method holds
            // it.
            if (unlock)
            {
                SocialManager.Instance.UnlockAchievement(GetAchievementSocialID(achievement), AchievementUnlockComplete);
            }
        }

        public static Boolean IsAchievementUnlocked(Achievement achievement)
        {
            DateTime unlockTime;
            return IsAchievementUnlocked(achievement, out unlockTime);
        }

        /// <summary>
        /// A pending request counts as unlocked, so this returns true as soon as UnlockAchievement
        /// sends a request. unlockTime is default(DateTime) until platform data or a successful
        /// completion sets it.
        /// </summary>
        public static Boolean IsAchievementUnlocked(Achievement achievement, out DateTime unlockTime)
        {
            AchievementData<Achievement> data = Instance.achievementData[achievement];
            unlockTime = data.unlockTime;

            if (data.completed)
                return true;
            if (data.pending)
                return true;

            return false;
        }

        /// <summary>
        /// The value is the steamid attribute from the XML; it is null when the resource had no
        /// usable entry for this achievement.
        /// </summary>
        public static String GetAchievementSocialID(Achievement achievement)
        {
            return Instance.achievementData[achievement].socialID;
        }

        /// <summary>
        /// Looks the icon up by the enum name, so the icon names stored in the base class must
        /// match the enum names exactly.
        /// </summary>
        public static Sprite GetAchievementIcon(Achievement achievement)
        {
            return Instance.GetAchievementIcon(achievement.ToString());
        }

        /// <summary>
        /// On failure the out value is still set to a real enum value, so callers must check the
        /// return value before using it.
        /// </summary>
        public static bool TryGet(string socialID, out Achievement achievement)
        {
            if (achievementSocialMap.ContainsKey(socialID))
            {
                achievement = achievementSocialMap[socialID];
                return true;
            }

            achievement = Achievement.Truck1Missions10;
            return false;
        }

        /// <summary>
        /// A duplicate manager destroys its own object and returns before it touches any data or
        /// event subscription.
        /// </summary>
        protected virtual void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(this.gameObject);
                return;
            }

            instance = this;
            DontDestroyOnLoad(this.gameObject);

            // Seeding every enum value first means the dictionary indexers elsewhere find a record
            // for any defined enum value, even one missing from the XML.
            Array values = Enum.GetValues(typeof(Achievement));
            foreach (Achievement value in values)
            {
                achievementData.Add(value, new AchievementData<Achievement>(value));
            }

            try
            {
                // If the resource is missing, reading its text throws, and the catch below logs it
                // and leaves every record without a social ID.
                TextAsset xmlAsset = Resources.Load<TextAsset>("achievements");

                using (StringReader reader = new StringReader(xmlAsset.text))
                {
                    using (XmlReader xmlReader = XmlReader.Create(reader))
                    {
                        // Depth counts the open non-empty elements. In <Achievements><Achievement
                        // name="X"/></Achievements> the root is read at depth 0, which then
                        // becomes 1, so the child is read at depth 1 and matches; the child is
                        // empty, so depth stays 1 until the root's end tag brings it back to 0.
                        int depth = 0;
                        bool endOfDocument = false;
                        while (xmlReader.Read())
                        {
                            switch (xmlReader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    // This is evaluated before depth is raised, so it tests the
                                    // element's own nesting level.
                                    bool hasAchievement = (depth == 1 && xmlReader.Name == "Achievement");

                                    if (!xmlReader.IsEmptyElement)
                                    {
                                        depth++;
                                    }

                                    // Pull out data only from achievements at depth 1
                                    if (hasAchievement)
                                    {
                                        // Retrieve achievement data from Xml attributes
                                        string stringAchievement = string.Empty;
                                        string steamID = string.Empty;
                                        string androidID = string.Empty;
                                        string iosID = string.Empty;

                                        // Attribute names are matched case-insensitively, and any
                                        // other attribute is ignored.
                                        if (xmlReader.MoveToFirstAttribute())
                                        {
                                            do
                                            {
                                                switch (xmlReader.Name.ToLowerInvariant())
                                                {
                                                    case "name":
                                                        stringAchievement = xmlReader.Value;
                                                        break;

                                                    case "steamid":
                                                        steamID = xmlReader.Value;
                                                        break;

                                                    case "androidid":
                                                        androidID = xmlReader.Value;
                                                        break;

                                                    case "iosid":
                                                        iosID = xmlReader.Value;
                                                        break;
                                                }
                                            } while (xmlReader.MoveToNextAttribute());
                                        }

                                        // Convert achievement name to enum
                                        if (!string.IsNullOrEmpty(stringAchievement))
                                        {
                                            // Enum.Parse is case-sensitive here. A name that
                                            // matches no enum value throws, and the empty catch
                                            // skips that entry.
                                            Achievement achievement = Achievement.Truck1Missions10;
                                            bool success = false;
                                            try
                                            {
                                                achievement = (Achievement)Enum.Parse(typeof(Achievement), stringAchievement);
                                                success = true;
                                            }
                                            catch
                                            {
                                            }

                                            // Store the data
                                            if (success)
                                            {
                                                AchievementData<Achievement> data = achievementData[achievement];

                                                // Only the steamid value is stored as the social ID.
                                                data.socialID = steamID;

                                                if (!string.IsNullOrEmpty(data.socialID))
                                                {
                                                    // A social ID that is already in the map makes Add
                                                    // throw. The outer catch then logs the exception and
                                                    // ends parsing, so later entries are not read.
                                                    achievementSocialMap.Add(data.socialID, achievement);
                                                }
                                            }
                                        }
                                    }
                                    break;

                                case XmlNodeType.EndElement:
                                    if (depth == 0)
                                    {
                                        endOfDocument = true;
                                    }
                                    else
                                    {
                                        depth--;
                                    }
                                    break;
                            }

                            if (endOfDocument)
                            {
                                break;
                            }
                        }
                    } // using(xmlReader)
                } // using(reader)
            }
            catch (Exception e)
            {
                Debug.Log("Exception [" + e.Message + "]");
            }

            // Registered only by the instance that survives the duplicate check, so each handler
            // is added once per surviving manager.
            SocialManager.onAchievementsLoaded += LoadAchievements;
            SocialManager.onLoadAchievementData += LoadAchievementData;
        }

        /// <summary>
        /// Updates completed and unlock time only for platform IDs found in the social map; unknown
        /// IDs and a null array are ignored, and pending flags are left as they are.
        /// </summary>
        private static void LoadAchievements(IAchievement[] achievements)
        {
            if (achievements != null)
            {
                lock (Instance.achievementData)
                {
                    foreach (IAchievement achievement in achievements)
                    {
                        Achievement enumAchievement;
                        if (TryGet(achievement.id, out enumAchievement))
                        {
                            AchievementData<Achievement> data = Instance.achievementData[enumAchievement];
                            data.completed = achievement.completed;
                            data.unlockTime = achievement.lastReportedDate;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls the callback once for every enum value, passing the stored social ID even when it
        /// is null, then overwrites completed and unlock time; pending is not changed.
        /// </summary>
        private static void LoadAchievementData(SocialManager.GetAchievementData getAchievementDataCallback)
        {
            if (getAchievementDataCallback == null)
                return;

            // These callbacks are processed synchronously, so we'll copy all the data locally and only lock the member variable once.
            Array values = Enum.GetValues(typeof(Achievement));
            Dictionary<Achievement, AchievementData<Achievement>> loadedAchievementData = new Dictionary<Achievement, AchievementData<Achievement>>();
            for (int i = 0; i < values.Length; ++i)
            {
                Achievement achievement = (Achievement)values.GetValue(i);
                AchievementData<Achievement> copyableData = new AchievementData<Achievement>();

                bool completed;
                DateTime unlockTime;
                getAchievementDataCallback(GetAchievementSocialID(achievement), out completed, out unlockTime);

                copyableData.completed = completed;
                copyableData.unlockTime = unlockTime;

                loadedAchievementData.Add(achievement, copyableData);
            }

            lock (Instance.achievementData)
            {
                foreach (var pair in loadedAchievementData)
                {
                    AchievementData<Achievement> data = Instance.achievementData[pair.Key];
                    data.completed = pair.Value.completed;
                    data.unlockTime = pair.Value.unlockTime;
                }
            }
        }
        

        /// <summary>
        /// Results whose ID is not in the social map are dropped without touching any record.
        /// </summary>
        private static void AchievementUnlockComplete(String achievementID, Boolean success, DateTime unlockTime, Boolean needsPopupDisplay)
        {
            Achievement achievement;
            if (TryGet(achievementID, out achievement))
            {
                lock (Instance.achievementData)
                {
                    AchievementData<Achievement> data = Instance.achievementData[achievement];
                    data.pending = false; // set pending false whether successful or not
                    if (success)
                    {
                        data.completed = true;
                        data.unlockTime = unlockTime;
                    }
                }

                // The event is raised outside the lock and only on success, so handlers see the
                // record already marked completed.
                if (success && onAchievementUnlocked != null)
                {
                    onAchievementUnlocked(achievement, needsPopupDisplay);
                }
            }
        }
    }
}
