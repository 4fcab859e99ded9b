/*
 * Shows the summary after a job ends, either completed or cancelled. Show records the mode before
 * activating the object, so OnEnable fills the report rows for that mode. On OK, the mode decides
 * whether the truck's finished-mission count rises or a 1000 cancellation charge is booked. EndJob
 * then tears down the job over two frames and closes the dialog.
 */
using System;
using UnityEngine;
using Boo.Lang;
using System.Collections;

[Serializable]
public class DialogJobFinish : Dialog
{
	[Serializable]
	public enum FinishType
	{
		Completed, Cancelled
	}

	public MenuMainReportItem jobDistance;
	public MenuMainReportItem jobTime;
	public MenuMainReportItem jobDeliveries;
	public MenuMainReportItem jobGross;
	public MenuMainReportItem jobCancelled;
	public MenuMainReportItem jobFuel;
	public MenuMainReportItem jobDamage;
	public MenuMainReportItem jobTowed;
	public MenuMainReportItem jobNet;
	[SerializeField]
	private MenuMainReportItem jobScoreDeliveryLocations;
	[SerializeField]
	private MenuMainReportItem jobScoreSpeed;
	[SerializeField]
	private GameObject jobRule;
	[SerializeField]
	private MenuMainReportItem jobScore;
	public GameScript game;
	public TruckScript truck;
	[SerializeField]
	private	WirtschaftScript economy;
	FinishType mode = FinishType.Completed;

	public virtual void Show(FinishType type)
	{
		// Set before SetActive because activation runs OnEnable, which reads mode.
		mode = type;
		gameObject.SetActive(true);
	}

	#region From UI Controller (eg, menus)
	public virtual void OnButtonOk()
	{
		// Completed adds one to the current truck's finished missions; Cancelled books -1000 under
		// DeliveryCancelled, matching the preview that OnEnable shows.
		if(FinishType.Completed == mode)
			truck.truck_data[truck.akt_truck].erledigte_missionen = truck.truck_data[truck.akt_truck].erledigte_missionen + 1;
		else if(FinishType.Cancelled == mode)
			Career.finances.Adjust(-1000, Career.Finance.Category.DeliveryCancelled);
		IEnumerator it = EndJob();
		StartCoroutine_Auto(it);
	}
	#endregion

	#region From IGUIController
	public override void OnEnable()
	{
		base.OnEnable();
		c_mission mission = game.akt_mission;
		// Distance is divided by 1000 and time converted from milliseconds to seconds, both
		// truncated by integer division.
		jobDistance.SetNumber((int)(mission.gesamt_gefahren/1000));
		jobTime.SetNumber(mission.timeMs/1000);
		jobDeliveries.SetNumber(mission.deliveryCount);
		jobGross.SetNumber(mission.gesamt_gueter);
		// The cancellation row always shows the fixed 1000 charge, but it is visible only in
		// Cancelled mode.
		jobCancelled.SetNumber(-1000);
		jobDamage.SetNumber(-mission.gesamt_schaden);
		jobFuel.SetNumber(-mission.gesamt_sprit);
		jobTowed.SetNumber(-mission.gesamt_abschleppen);
		jobScoreDeliveryLocations.SetNumber(mission.GetDeliveryLocationsCount());
		jobScoreSpeed.SetNumber((int)mission.GetAverageSpeed());
		jobScore.SetNumber(mission.score);
		if(FinishType.Cancelled == mode)
		{
			jobCancelled.gameObject.SetActive(true);
			jobScoreDeliveryLocations.gameObject.SetActive(false);
			jobScoreSpeed.gameObject.SetActive(false);
			jobRule.SetActive(false);
			jobScore.gameObject.SetActive(false);
		}
		else
		{
			jobCancelled.gameObject.SetActive(false);
			jobScoreDeliveryLocations.gameObject.SetActive(true);
			jobScoreSpeed.gameObject.SetActive(true);
			jobRule.SetActive(true);
			jobScore.gameObject.SetActive(true);
		}
		int net = mission.GetTotal();
		// Cancellation deducts 1000 from the preview only; for example, a total of 3500 shows as
		// 2500. The real charge is booked in OnButtonOk.
		if(mode == FinishType.Cancelled)
			net -= 1000;
		jobNet.SetNumber(net);
	}
	#endregion

	IEnumerator EndJob()
	{
		// Only completed jobs submit their score to the leaderboard.
		if(FinishType.Completed == mode)
			Ralleno.LeaderboardsManager.AddMissionScore(game.akt_mission.score);
		// Status 0 means no job is active; the job and main menus check for this value.
		game.mission_status = 0;
		StartCoroutine_Auto(truck.NotStop(false));
		game.akt_mission.ApplyToCareer();

		// Passenger
		game.FPC_main_camera.transform.parent = null;

		// Road train
        GameObject alt_road_train = GameObject.Find("ROAD_TRAIN");
        Destroy(alt_road_train);
		// Waits one frame so the destroyed road train is gone before the cockpit is exited.
		yield return null;
		
		CockpitScript cockpit_script = (CockpitScript)GameObject.Find("COCKPIT").GetComponent(typeof(CockpitScript));
		cockpit_script.Exit_Cockpit();

		// Cleared before the truck is re-initialised at the start point and the missions are
		// reloaded.
		truck.road_train_string = string.Empty;
		StartCoroutine_Auto(truck.Init_Truck(utils.GetTruckName(game.akt_mission.truck), "truck_start1"));
		StartCoroutine_Auto(economy.Init_Missionen(false));
		// One more frame passes before the dialog closes.
		yield return null;
		base.Close();
	}
}
