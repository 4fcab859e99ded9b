/*
 * Checks the world systems through the scene: traffic cars, terrain tiles, lamps and time of day,
 * and the mini map. Play starts the game and closes the tutorial. EnabledTiles reads the terrain
 * listing, and the tests move the truck or cars with Run commands and watch what follows.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The world around the truck: traffic, terrain culling, weather and time of day, lamps, the mini map.
public class WorldTests : TestWorld
{
	const string Weather = "UI/Menus/MenuSettings/PageWeather/";

	static void Play()
	{
		StartGame();
		Run("frames 30", "press UI/Menus/MenuTutorial/ButtonClose", "frames 5");
	}

	static string[] EnabledTiles()
	{
		// Captures the names of tiles whose terrain is enabled, in the order the listing gives
		// them.
		return Regex.Matches(Run("show MAP/Terrains"), @"(Terrain_\d_\d): terrain enabled=True").Select(m => m.Groups[1].Value).ToArray();
	}

	[Fact]
	public void TrafficCarsArePlacedOnTheStreetsWaypointsAndDriveAlongTheirLanes()
	{
		Play();
		CarKIScript[] cars = GameObject.Find("LEVEL/CARS").GetComponentsInChildren<CarKIScript>();
		Vector3[] start = cars.Select(c => c.transform.position).ToArray();
		Run("frames 60");

		// 15% of the street's 40 waypoints.
		Assert.Equal(6, cars.Length);
		for (int i = 0; i < cars.Length; i++)
		{
			Assert.StartsWith("lane", cars[i].start_pos.transform.parent.name);
			// Each car's x must equal its current waypoint's x to two decimals, and each must have
			// moved more than 20 units in the 60 frames.
			Assert.Equal(cars[i].akt_wp.transform.position.x, cars[i].transform.position.x, 2);
			Assert.True(Vector3.Distance(start[i], cars[i].transform.position) > 20);
		}
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void ATrafficCarStopsBehindTheTruckStandingInItsLaneAndDrivesOnOnceTheWayIsClear()
	{
		Play();
		Run("frames 30");
		// The first car that is active and already moving, so that its stop can be seen.
		CarKIScript car = GameObject.Find("LEVEL/CARS").GetComponentsInChildren<CarKIScript>().First(c => c.car_aktiv && c.speed > 0f);
		// A point 15 units ahead along the car's heading, where the truck is set down to block the
		// lane.
		Vector3 ahead = car.transform.position + car.transform.forward * 15f;
		Run(FormattableString.Invariant($"move ROAD_TRAIN/truck3 {ahead.x} 0 {ahead.z}"), "frames 30");
		Assert.Equal(0, car.status);
		Assert.Equal(0f, car.speed);
		Vector3 waiting = car.transform.position;

		Run(FormattableString.Invariant($"move ROAD_TRAIN/truck3 {ahead.x - 20f} 0 {ahead.z}"), "frames 30");
		// Moving the truck 20 units along x clears the lane. Status 1 and a move of more than 1
		// unit show the car driving on.
		Assert.Equal(1, car.status);
		Assert.True(Vector3.Distance(waiting, car.transform.position) > 1f);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void ATrafficCarStopsAtTheEndOfALaneWithNoSectionOrOppositeLaneAfterIt()
	{
		Play();
		// With the opposite lanes renamed, lane1a's end in section_2 and lane1b's in section_1 lead nowhere.
		GameObject.Find("MAP/Street_1/section_1/lane1a").name = "lane3a";
		GameObject.Find("MAP/Street_1/section_2/lane1b").name = "lane3b";
		CarKIScript[] cars = GameObject.Find("LEVEL/CARS").GetComponentsInChildren<CarKIScript>();
		// Runs up to 120 rounds of 15 frames, stopping as soon as any car has no next waypoint.
		for (int i = 0; i < 120 && cars.All(c => c.next_wp != null); i++) Run("frames 15");
		CarKIScript car = cars.First(c => c.next_wp == null);
		Vector3 end = car.transform.position;
		Run("frames 30");

		// That car must stand at p10 and not move in the next 30 frames.
		Assert.Equal("p10", car.akt_wp.name);
		Assert.Equal(end, car.transform.position);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void OnlyTheThreeByThreeTerrainTilesAroundTheCameraStayEnabled()
	{
		Play();
		// At the start the 3 × 3 block is centred on Terrain_4_4. After the truck moves to (2500,
		// 0, 2500), the block is centred on Terrain_5_5.
		Assert.Equal(new[] { "Terrain_3_3", "Terrain_4_3", "Terrain_5_3", "Terrain_3_4", "Terrain_4_4", "Terrain_5_4", "Terrain_3_5", "Terrain_4_5", "Terrain_5_5" }, EnabledTiles());

		Run("move ROAD_TRAIN/truck3 2500 0 2500", "frames 60");
		Assert.Equal(new[] { "Terrain_4_4", "Terrain_5_4", "Terrain_6_4", "Terrain_4_5", "Terrain_5_5", "Terrain_6_5", "Terrain_4_6", "Terrain_5_6", "Terrain_6_6" }, EnabledTiles());
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void StreetLampsAndTrafficLightUpAtNightAndAKnockedOverLampPlaysItsCrash()
	{
		Play();
		Run("frames 60");
		// The lamp's light is off before evening is chosen.
		Assert.Contains("active=False", Run("show LEVEL/lamp_1/light"));

		Run("key f5", "set UI/Menus/MenuSettings/NavPC/TabWeather true", "set " + Weather + "TimeEvening true", "key escape", "frames 90");
		Assert.Contains("active=True", Run("show LEVEL/lamp_1/light"));
		Assert.True(OnMain<CarMainScript>().licht_an);

		// No sound has played yet in this world.
		_Sound.last_sound_timer = 0;
		Run("move ROAD_TRAIN/truck3 -120 0 -20", "frames 5");
		GameObject lamp = GameObject.Find("LEVEL/lamp_1");
		// A knocked-over lamp is solid and no longer kinematic, and its crash sets the sound timer
		// above 0.
		Assert.False(lamp.collider.isTrigger);
		Assert.False(lamp.rigidbody.isKinematic);
		Assert.True(_Sound.last_sound_timer > 0);

		// A traffic car, whose origin lies below its body, knocks it over too.
		Run("move ROAD_TRAIN/truck3 0 0 -20", "send LEVEL/lamp_1 ResetObject");
		Assert.True(lamp.collider.isTrigger);
		Transform car = GameObject.Find("LEVEL/CARS/car_1").transform;
		Vector3 at = new Vector3(-120f, 0f, -20f) - car.forward * 2.5f;
		Run(FormattableString.Invariant($"move LEVEL/CARS/car_1 {at.x} 0 {at.z}"), "frames 2");
		Assert.False(lamp.collider.isTrigger);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void TheMapUIKeyCyclesTheMiniMapFromSmallToLargeToHiddenButNotWhileAMenuIsOpen()
	{
		StartGame();
		// With the tutorial still open, M must leave the small map frame as it is.
		Run("frames 30", "key M");
		Assert.Contains("active=True", Run("show UI/HUD/MapFrame"));

		Run("press UI/Menus/MenuTutorial/ButtonClose", "key M");
		Assert.Contains("active=False", Run("show UI/HUD/MapFrame"));
		Assert.Contains("active=True", Run("show UI/HUD/MapFrameLarge"));
		Run("key M");
		Assert.Contains("active=False", Run("show UI/HUD/MapFrameLarge"));
		// The third state hides both frames and disables MiniMapScript. The next M brings back the
		// small frame.
		Assert.False(OnMain<MiniMapScript>().enabled);
		Run("key M");
		Assert.Contains("active=True", Run("show UI/HUD/MapFrame"));
		Assert.Equal(0, Engine.ErrorCount);
	}
}
