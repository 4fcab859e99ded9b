/*
 * Holds string constants that identify achievements by mission counts, mile totals and all
 * upgrades. The class has no members other than these constants, so callers read them directly by
 * name.
 */
using UnityEngine;

public static class GPGSIds {
  public const string Missions10 = "ACHIEVEMENT_ID_MISSIONS_10";
  public const string Miles50k = "ACHIEVEMENT_ID_MILES_50K";
  public const string Missions100 = "ACHIEVEMENT_ID_MISSIONS_100";
  public const string Miles10k = "ACHIEVEMENT_ID_MILES_10K";
  public const string Miles100k = "ACHIEVEMENT_ID_MILES_100K";
  public const string Missions50 = "ACHIEVEMENT_ID_MISSIONS_50";
  public const string Miles1k = "ACHIEVEMENT_ID_MILES_1K";
  public const string Miles5k = "ACHIEVEMENT_ID_MILES_5K";
  public const string AllUpgrades = "ACHIEVEMENT_ID_ALL_UPGRADES";
}
