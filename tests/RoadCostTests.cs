using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadCostTests : TestWorld
{
	static TruckScript Truck { get { return OnMain<TruckScript>(); } }
	static GameScript Game { get { return OnMain<GameScript>(); } }
	static c_truck_data Data { get { return Truck.truck_data[Truck.akt_truck]; } }

	// A job started from the jobs menu as a player would: the truck with its trailer at truck_start1.
	static void StartJob()
	{
		StartGame();
		Run("frames 30", "press UI/Menus/MenuTutorial/ButtonClose", "key f3", "press UI/Menus/MenuJobs/ButtonStart", "frames 30");
	}

	[Fact]
	public void DrivingATwoTrailerJobKeepsTheTrainHitchedCountsDistanceAndChargesFuelByTheKm()
	{
		// truck6 bought on the purchase page, then a job with two cargos: two trailers and a dolly.
		StartGame();
		Career.finances.Adjust(120000, Career.Finance.Category.Delivery);
		Run("frames 30", "press UI/Menus/MenuTutorial/ButtonClose", "key f4", "set UI/Menus/MenuTrucks/Tabs/TabPurchase true",
			"press UI/Menus/MenuTrucks/PagePurchase/Truck2/ButtonBuy", "key escape", "key f3", "press UI/Menus/MenuJobs/TruckSelect/SelectButtons/ButtonNext",
			"press UI/Menus/MenuJobs/Cargo1/ButtonNext", "press UI/Menus/MenuJobs/Cargo2/ButtonNext", "press UI/Menus/MenuJobs/ButtonStart", "frames 30");
		Assert.Matches(@"^(trailer\d;)\1$", Truck.road_train_string);
		int meters = Data.fahr_meter;
		Transform[] train = new[] { "trailer_1", "zwischen_trailer_1", "trailer_2" }.Select(n => GameObject.Find("ROAD_TRAIN/" + n).transform).ToArray();
		Vector3[] hitch = train.Select(unit => unit.position - Truck.objTruck.transform.position).ToArray();
		Run("hold UpArrow", "frames 900");

		float driven = Game.akt_mission.gesamt_gefahren;
		Assert.True(driven > 400f);
		// The trailers and the dolly travel hitched to the truck.
		for (int i = 0; i < train.Length; i++) Assert.True(Vector3.Distance(hitch[i], train[i].position - Truck.objTruck.transform.position) < 0.01f);
		Assert.InRange(Data.fahr_meter - meters, driven - 30f, driven);
		Assert.Equal(10f - driven / 500f, Data.tank, 3);
		Assert.Equal((int)(driven / 1000f * 2.5f), Game.akt_mission.gesamt_sprit);
		Assert.Contains("Number: -CR " + Game.akt_mission.gesamt_sprit, Run("key f2", "show UI/Menus/MenuMain/Job/Current/Fuel"));

		// A jump of more than 100 units between two samples counts as no distance.
		Run("key escape", "frames 35", "move ROAD_TRAIN/truck6 0 0 -500", "frames 35");
		Assert.InRange(Game.akt_mission.gesamt_gefahren - driven, 0f, 70f);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void AnEmptyTankStopsTheTruckRefillsItTo30AndChargesATowInAJob()
	{
		PlayerPrefs.SetFloat("td_tank_1", 0.01f);
		PlayerPrefs.Save();
		StartJob();
		Run("hold UpArrow", "frames 90");

		Assert.Contains("active=True", Run("show UI/Dialogs/DialogNoFuel"));
		Assert.Equal(30f, Data.tank);
		Assert.Equal(1000, Game.akt_mission.gesamt_abschleppen);
		Vector3 stopped = Truck.objTruck.transform.position;
		Run("frames 30");
		Assert.Equal(stopped, Truck.objTruck.transform.position);

		Run("press UI/Dialogs/DialogNoFuel/ButtonOk", "frames 30");
		Assert.True(Truck.objTruck.transform.position.z > stopped.z);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void AFuelStationFillsTheTankNearItsPumpUpTo100()
	{
		StartGame();
		Run("frames 30", "press UI/Menus/MenuTutorial/ButtonClose", "move ROAD_TRAIN/truck3 146 0 -150", "frames 30");
		Assert.InRange(Data.tank, 13f, 15f);

		Run("frames 900");
		Assert.Equal(100f, Data.tank);
		Assert.Contains("FuelNeedle: angle=120", Run("show UI/HUD/Gauges"));

		// Beyond 6 units of every pump nothing is added.
		Data.tank = 50f;
		Run("move ROAD_TRAIN/truck3 146 0 -160", "frames 30");
		Assert.Equal(50f, Data.tank);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void HittingAnObstacleAnAnimalOrAWallWithTheTrailerInAJobAddsDamageButRoadsAndTerrainDoNot()
	{
		StartJob();
		// Zufall_An leaves each site on at random; this run takes it on.
		Program.Find("LEVEL/BAUSTELLEN/baustelle_1").SetActive(true);
		Run("hold UpArrow", "frames 150", "move ROAD_TRAIN/truck3 -160 0 20", "frames 30");

		int damage = Game.akt_mission.gesamt_schaden;
		Assert.True(damage > 0);
		Assert.Contains("Number: -CR " + damage, Run("key f2", "show UI/Menus/MenuMain/Job/Current/Damage"));

		Game.Init_Schaden(50f, "Road_2");
		Game.Init_Schaden(50f, "Terrain_1");
		Assert.Equal(damage, Game.akt_mission.gesamt_schaden);

		// Once the animal has walked 20 units from its start, the truck is put onto it: it is hit once,
		// hidden and back at its start.
		GameObject animal = GameObject.Find("LEVEL/tier_pfad_1/kuh");
		Vector3 start = animal.transform.position;
		Run("key escape");
		for (int i = 0; i < 60 && Vector3.Distance(animal.transform.position, start) < 20f; i++) Run("frames 15");
		// A lamp over it, as a tree would be, is no vehicle.
		Vector3 at = animal.transform.position;
		Run(FormattableString.Invariant($"move LEVEL/lamp_1 {at.x} 0 {at.z}"), "frames 5", "move LEVEL/lamp_1 -120 0 -20");
		Assert.Equal(damage, Game.akt_mission.gesamt_schaden);
		Assert.True(animal.activeSelf);
		at = animal.transform.position;
		Run(FormattableString.Invariant($"move ROAD_TRAIN/truck3 {at.x} 0 {at.z}"), "frames 5");
		Assert.Equal(damage + 500, Game.akt_mission.gesamt_schaden);
		Assert.False(animal.activeSelf);
		Assert.Equal(start, animal.transform.position);
		Assert.Contains("Number: -CR " + (damage + 500), Run("key f2", "show UI/Menus/MenuMain/Job/Current/Damage"));

		// Stopped and reversing into the south wall, the trailer's hit is booked and the train stops at the wall.
		Transform trailer = GameObject.Find("ROAD_TRAIN/trailer_1").transform;
		Run("key escape", "release UpArrow", "hold DownArrow", "frames 30", "release DownArrow", "move ROAD_TRAIN/truck3 0 0 -3700", "key G", "hold UpArrow", "frames 300");
		Vector3 stopped = trailer.position;
		Assert.True(Game.akt_mission.gesamt_schaden > damage + 500);
		Run("frames 30");
		Assert.Equal(stopped, trailer.position);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void TheTowKeyOpensTheDialogAndBuyingChargesAndPutsTheTrainAtTheNearestPoint()
	{
		StartJob();
		Run("move ROAD_TRAIN/truck3 90 0 -290", "frames 5");
		string train = Truck.road_train_string;

		// With a menu open the key does nothing.
		Assert.Contains("active=False", Run("key f2", "key T", "show UI/Dialogs/DialogTow"));
		Assert.Contains("CR 1,000", Run("key escape", "key T", "show UI/Dialogs/DialogTow"));

		Run("press UI/Dialogs/DialogTow/ButtonBuy", "frames 5");
		Assert.Contains("active=False", Run("show UI/Dialogs/DialogTow"));
		Assert.Equal(1000, Game.akt_mission.gesamt_abschleppen);
		Assert.Equal(new Vector3(100f, 0f, -300f), Truck.objTruck.transform.position);
		Assert.True(Vector3.Distance(Truck.objTruck.transform.position, GameObject.Find("ROAD_TRAIN/trailer_1").transform.position) < 5f);
		Assert.Equal(train, Truck.road_train_string);
		Assert.Equal(0, Engine.ErrorCount);
	}
}
