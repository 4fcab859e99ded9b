/*
 * Job menu where the player picks a truck and starts a job. Every cargo selector is refreshed when
 * the truck changes. Which of the start button, quit button or depot label appears depends on the
 * mission status and on whether a road train is attached.
 */
using System;
using UnityEngine;
using Boo.Lang;
using System.Collections;

[Serializable]
public class MenuJobs : Menu
{
	public GameScript game;
	public WirtschaftScript economy;
	public TruckScript truck;
	public MiniMapScript map;
	public GameObject buttonJobStart;
	public GameObject buttonJobQuit;
	public GameObject labelDepot;
	public WidgetTruckSelect truckSelector;
	WidgetTruckCargo[] cargoSelectors;

	#region From UI controllers (eg, menus)
	public virtual void OnButtonStartJob()
	{
		this.StartCoroutine_Auto(StartJob());
	}
	public virtual void OnTruckChanged(int truckNumber)
	{
		// Save the index in the economy script, the source of truth for trailers
		economy.SetSelectedTruck(truckNumber);
		// Runs after the new index is stored, and the selectors refresh only after this call.
		economy.Set_Max_Trailer();

		// Update all the cargo selectors
		for(int i = 0; i < cargoSelectors.Length; i++)
			cargoSelectors[i].Refresh();
	}
	#endregion
	
	#region From GameController (eg, game object hierarchy)
	protected override void OnMenuInit()
	{
		// Includes inactive children so hidden selectors are refreshed too.
		cargoSelectors = GetComponentsInChildren<WidgetTruckCargo>(true);
	}
	#endregion

	#region From IGUIController
	public override void OnMenuVisible()
	{
		truckSelector.SetTruck(economy.GetSelectedTruckIndex());

		// if no job has been selected you can change the truck in the list
		truckSelector.selectButtons.SetActive(0 == game.mission_status);

		labelDepot.SetActive(false);
		buttonJobQuit.SetActive(false);
		buttonJobStart.SetActive(false);
		// Status 0 shows the start button. Status 1 shows the depot label when the road train
		// string is empty and the quit button otherwise. Any other status shows none of the three.
		if(game.mission_status == 0)
			buttonJobStart.SetActive(true);
		if(1 == game.mission_status)
			if(string.Empty == truck.road_train_string)
				labelDepot.SetActive(true);
			else
				buttonJobQuit.SetActive(true);

		map.enabled = true;
	}
	#endregion

	IEnumerator StartJob()
	{
		economy.Start_Mission();
		// Waits one frame after starting the mission before closing all menus.
		yield return null;

		CloseAll();
	}
}
