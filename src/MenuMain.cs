/*
 * Main menu report. Career rows are filled from the career finance stats, and when a job is active
 * a live job report is shown; otherwise an empty job layout appears. Job gross counts both
 * delivered goods and the value of the trailers still hitched. The two buttons open the social
 * achievements and leaderboard screens.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MenuMain : Menu
{
	public GameScript game; 
	public TruckScript truck;
	public WirtschaftScript economy;
	[Header("Career")]
	public MenuMainReportItem careerDistance;
	public MenuMainReportItem careerTime;
	public MenuMainReportItem careerDeliveries;
	public MenuMainReportItem careerGross;
	public MenuMainReportItem careerCargoCancelled;
	public MenuMainReportItem careerEquipment;
	public MenuMainReportItem careerFuel;
	public MenuMainReportItem careerDamage;
	public MenuMainReportItem careerTowed;
	public MenuMainReportItem careerForgiven;
	public MenuMainReportItem careerNet;
	[Header("Job")]
	public MenuMainReportItem jobDistance;
	public MenuMainReportItem jobTime;
	public MenuMainReportItem jobDeliveries;
	public MenuMainReportItem jobCargoCurrent;
	public MenuMainReportItem jobCargoDelivered;
	public MenuMainReportItem jobGross;
	public MenuMainReportItem jobFuel;
	public MenuMainReportItem jobDamage;
	public MenuMainReportItem jobTowed;
	public MenuMainReportItem jobNet;
	[SerializeField]
	private MenuMainReportItem jobScoreDeliveryLocations;
	[SerializeField]
	private MenuMainReportItem jobScoreSpeed;
	[SerializeField]
	private MenuMainReportItem jobScore;
	public GameObject jobLayoutCurrent;
	public GameObject jobLayoutNone;

	#region From UI Controller (eg, menus)
	public virtual void OnButtonAchievements()
	{
		Ralleno.SocialManager.Instance.ShowAchievementsUIOrLogIn();
	}
	public virtual void OnButtonLeaderboards()
	{
		Ralleno.SocialManager.Instance.ShowLeaderboardsUIOrLogIn();
	}
	#endregion

	#region From IGUIController
	public override void OnMenuVisible()
	{
		careerDistance.SetNumber(Career.GetDistanceKM());
		careerTime.SetNumber(Career.timeMs/1000);
		careerDeliveries.SetNumber(Career.deliveryCount);
		// Gross counts delivery income plus IAP purchases.
		careerGross.SetNumber(Career.finances.stats[Career.Finance.Category.Delivery] + Career.finances.stats[Career.Finance.Category.IAP]);
		careerCargoCancelled.SetNumber(Career.finances.stats[Career.Finance.Category.DeliveryCancelled]);
		careerFuel.SetNumber(Career.finances.stats[Career.Finance.Category.Fuel]);
		careerDamage.SetNumber(Career.finances.stats[Career.Finance.Category.Damage]);
		careerTowed.SetNumber(Career.finances.stats[Career.Finance.Category.Tow]);
		// Equipment is the sum of the maintenance, purchase and upgrade stats.
		careerEquipment.SetNumber(Career.finances.stats[Career.Finance.Category.TruckMaintenance] + Career.finances.stats[Career.Finance.Category.TruckPurchase] + Career.finances.stats[Career.Finance.Category.TruckUpgrade]);
		int totalExpenses = 0;
		// Sums the stat of every finance category, income categories included.
		foreach(object category in Enum.GetValues(typeof(Career.Finance.Category)))
			totalExpenses += Career.finances.stats[(Career.Finance.Category)category];
		// Subtract the money you would have 
		totalExpenses -= Career.finances.balance;
		// Forgiven is the stats sum minus the balance, negated. For example, stats summing to 3000
		// with a balance of 3500 give totalExpenses -500, so the row shows 500.
		careerForgiven.SetNumber(-totalExpenses);
        careerNet.SetNumber(Career.finances.balance);

		// Status 0 means no job, so the empty layout is shown.
		if(game.mission_status == 0)
		{
			jobLayoutNone.SetActive(true);
			jobLayoutCurrent.SetActive(false);
		}
		else
		{
			jobLayoutNone.SetActive(false);
			jobLayoutCurrent.SetActive(true);
			c_mission mission = game.akt_mission;
			jobDistance.SetNumber((int)(mission.gesamt_gefahren/1000));
			jobTime.SetNumber(mission.timeMs/1000);
			jobDeliveries.SetNumber(mission.deliveryCount);
			// Tally up the total value of the current cargo
			int cargoCurrent = 0;
			// Trailers without goods info add nothing to the current cargo value.
			for(int i = 0; i < truck.road_train_trailers.Count; i++)
			{
				string trailer = truck.road_train_trailers[i];
				c_gut good = economy.GetGoodsInfo(trailer);
				if(null != good)
					cargoCurrent += good.ertrag;
			}
			jobCargoCurrent.SetNumber(cargoCurrent);
			jobCargoDelivered.SetNumber(mission.gesamt_gueter);
			// Cargo still aboard counts as if delivered; for example, 2000 hitched plus 3000
			// delivered gives 5000.
			int gross = cargoCurrent + mission.gesamt_gueter;
			jobGross.SetNumber(gross);
			jobDamage.SetNumber(-mission.gesamt_schaden);
			jobFuel.SetNumber(-mission.gesamt_sprit);
			jobTowed.SetNumber(-mission.gesamt_abschleppen);
			// Net is gross minus damage, towing and fuel. The cost rows above show the same
			// amounts negated.
			jobNet.SetNumber(gross-mission.gesamt_schaden-
				mission.gesamt_abschleppen-mission.gesamt_sprit);

			jobScoreDeliveryLocations.SetNumber(mission.GetDeliveryLocationsCount());
			jobScoreSpeed.SetNumber((int)mission.GetAverageSpeed());
			jobScore.SetNumber(mission.score);
		}
	}
	#endregion
}
