/*
 * Grants per-truck achievements by polling truck_data on the TruckScript of the same GameObject
 * every frame. For each bought slot it tests three kinds of milestone: all three upgrades at level
 * 3, completed missions at 5, 10 and 20, and driven kilometres at 1000, 2500, 5000, 10000 and
 * 20000. Each milestone maps the slot number to its own Achievement value through a switch.
 * UnlockAchievement is called again on every frame for as long as a condition holds.
 */
using UnityEngine;
using System;

using Ralleno;

/// <summary>
/// Checks truck slots 1 to 5 each frame; slot 0 is never read.
/// </summary>
[Serializable()]
public class AchievementScript : MonoBehaviour
{
    private Texture2D	bmpHG;
	private TruckScript truck_script;

	public void Start()
	{
		// Start must run before Update can work. truck_script is looked up once here and Update
		// reads it without a null check, so a GameObject without a TruckScript makes every frame
		// throw.
		truck_script = GetComponent( typeof(TruckScript) ) as TruckScript;
	}
	
  public void Update()
	{
		for( int i = 1; i <= 5; i++){
			
			// Any nonzero gekauft counts as bought. Slots with 0 are skipped before any milestone
			// is tested, so an unbought truck never unlocks anything even if its counters are set.
			if( truck_script.truck_data[i].gekauft == 0 ) continue;
			
			// Integer division truncates metres to whole kilometres. For example, 2,499,999 m
			// gives 2499 km and misses the 2500 tier, while 2,500,000 m gives 2500.
			int fahr_km = truck_script.truck_data[i].fahr_meter / 1000;
			
			// Achievement: Alle Upgrades der LKW vollendet
			if( truck_script.truck_data[i].motor_upgrade == 3 && truck_script.truck_data[i].bremsen_upgrade == 3 && truck_script.truck_data[i].verbrauch_upgrade == 3){
				// All three upgrade values must equal exactly 3, so a value above 3 fails the test
				// as well as one below.
				switch( i ){
					case 5: AchievementManager.UnlockAchievement( Achievement.Truck5AllUpgrades ); break;
					case 4: AchievementManager.UnlockAchievement( Achievement.Truck4AllUpgrades ); break;
					case 3: AchievementManager.UnlockAchievement( Achievement.Truck3AllUpgrades ); break;
					case 2: AchievementManager.UnlockAchievement( Achievement.Truck2AllUpgrades ); break;
					case 1: AchievementManager.UnlockAchievement( Achievement.Truck1AllUpgrades ); break;
				}
			}
			
			// Achievement: 5, 10 und 20 Missionen auf allen LKW erledigt
			if( truck_script.truck_data[i].erledigte_missionen >= 5 ){
				// The mission tiers are tested independently, not chained with else. A count of 12
				// unlocks both the 5 and the 10 tier for that slot in the same frame, and 20 or
				// more unlocks all three.
				switch( i ){
					case 5: AchievementManager.UnlockAchievement( Achievement.Truck5Missions10 ); break;
					case 4: AchievementManager.UnlockAchievement( Achievement.Truck4Missions10 ); break;
					case 3: AchievementManager.UnlockAchievement( Achievement.Truck3Missions10 ); break;
					case 2: AchievementManager.UnlockAchievement( Achievement.Truck2Missions10 ); break;
					case 1: AchievementManager.UnlockAchievement( Achievement.Truck1Missions10 ); break;
				}
			}
			if( truck_script.truck_data[i].erledigte_missionen >= 10 ){
				switch( i ){
					case 5: AchievementManager.UnlockAchievement( Achievement.Truck5Missions50 ); break;
					case 4: AchievementManager.UnlockAchievement( Achievement.Truck4Missions50 ); break;
					case 3: AchievementManager.UnlockAchievement( Achievement.Truck3Missions50 ); break;
					case 2: AchievementManager.UnlockAchievement( Achievement.Truck2Missions50 ); break;
					case 1: AchievementManager.UnlockAchievement( Achievement.Truck1Missions50 ); break;
				}
			}
			if( truck_script.truck_data[i].erledigte_missionen >= 20 ){
				switch( i ){
					case 5: AchievementManager.UnlockAchievement( Achievement.Truck5Missions100 ); break;
					case 4: AchievementManager.UnlockAchievement( Achievement.Truck4Missions100 ); break;
					case 3: AchievementManager.UnlockAchievement( Achievement.Truck3Missions100 ); break;
					case 2: AchievementManager.UnlockAchievement( Achievement.Truck2Missions100 ); break;
					case 1: AchievementManager.UnlockAchievement( Achievement.Truck1Missions100 ); break;
				}
			}
			
			// Achievement: 1, 2.5, 5, 10, 20.000 gefahrene Kilometer
			if( fahr_km >= 1000 ){
				// Kilometre tiers also stack. With fahr_meter at 5,200,000, fahr_km is 5200, which
				// passes the 1000, 2500 and 5000 tests and unlocks those three achievements for
				// the slot.
				switch( i ){
					case 5: AchievementManager.UnlockAchievement( Achievement.Truck5Miles1k ); break;
					case 4: AchievementManager.UnlockAchievement( Achievement.Truck4Miles1k ); break;
					case 3: AchievementManager.UnlockAchievement( Achievement.Truck3Miles1k ); break;
					case 2: AchievementManager.UnlockAchievement( Achievement.Truck2Miles1k ); break;
					case 1: AchievementManager.UnlockAchievement( Achievement.Truck1Miles1k ); break;
				}
			}
			if( fahr_km >= 2500 ){
				switch( i ){
					case 5: AchievementManager.UnlockAchievement( Achievement.Truck5Miles5k ); break;
					case 4: AchievementManager.UnlockAchievement( Achievement.Truck4Miles5k ); break;
					case 3: AchievementManager.UnlockAchievement( Achievement.Truck3Miles5k ); break;
					case 2: AchievementManager.UnlockAchievement( Achievement.Truck2Miles5k ); break;
					case 1: AchievementManager.UnlockAchievement( Achievement.Truck1Miles5k ); break;
				}
			}
			if( fahr_km >= 5000 ){
				switch( i ){
					case 5: AchievementManager.UnlockAchievement( Achievement.Truck5Miles10k ); break;
					case 4: AchievementManager.UnlockAchievement( Achievement.Truck4Miles10k ); break;
					case 3: AchievementManager.UnlockAchievement( Achievement.Truck3Miles10k ); break;
					case 2: AchievementManager.UnlockAchievement( Achievement.Truck2Miles10k ); break;
					case 1: AchievementManager.UnlockAchievement( Achievement.Truck1Miles10k ); break;
				}
			}
			if( fahr_km >= 10000 ){
				switch( i ){
					case 5: AchievementManager.UnlockAchievement( Achievement.Truck5Miles50k ); break;
					case 4: AchievementManager.UnlockAchievement( Achievement.Truck4Miles50k ); break;
					case 3: AchievementManager.UnlockAchievement( Achievement.Truck3Miles50k ); break;
					case 2: AchievementManager.UnlockAchievement( Achievement.Truck2Miles50k ); break;
					case 1: AchievementManager.UnlockAchievement( Achievement.Truck1Miles50k ); break;
				}
			}
			// Each switch lists slots 5 down to 1 only, and the loop never yields another index,
			// so every tested slot finds a case.
			if( fahr_km >= 20000 ){
				switch( i ){
					case 5: AchievementManager.UnlockAchievement( Achievement.Truck5Miles100k ); break;
					case 4: AchievementManager.UnlockAchievement( Achievement.Truck4Miles100k ); break;
					case 3: AchievementManager.UnlockAchievement( Achievement.Truck3Miles100k ); break;
					case 2: AchievementManager.UnlockAchievement( Achievement.Truck2Miles100k ); break;
					case 1: AchievementManager.UnlockAchievement( Achievement.Truck1Miles100k ); break;
				}
			}

		}

	} // end Update
}
