/*
 * Quits through the main menu with a job running, then starts again in the same save folder. The
 * first run saves into last_data.dat the truck's place, the mission with its tow cost and driven
 * distance, the trailers, the sites' needs and the truck's meters. The second start must restore
 * all of them. A save whose first line is changed is dropped, and a new game starts instead.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : TestWorld
{
	// A first start that takes a job with the truck's one trailer, then runs the given commands and
	// quits through the main menu's quit dialog; returns what the dialog showed.
	static string StartAJobAndQuit(params string[] commands)
	{
		StartGame();
		// With the default cargo the job gets one trailer, trailer1, which the continued game must
		// rebuild.
		Run("frames 30", "press UI/Menus/MenuTutorial/ButtonClose", "key f3", "press UI/Menus/MenuJobs/ButtonStart", "frames 5");
		Run(commands);
		// The dialog text is read before its quit button ends the run.
		string dialog = Run("key f2", "press UI/Menus/MenuMain/ButtonQuit", "show UI/Dialogs/DialogQuit");
		Run("press UI/Dialogs/DialogQuit/ButtonQuit", "frames 5");
		return dialog;
	}

	[Fact]
	public void AQuitWithAJobRunningContinuesWithItsCostsTrailersAndGoods()
	{
		// The tow truck (1000) takes the truck to the nearest save point, away from the delivery points; then a drive.
		string dialog = StartAJobAndQuit("key t", "press UI/Dialogs/DialogTow/ButtonBuy", "frames 10", "hold UpArrow", "frames 300", "release UpArrow");
		GameScript game = OnMain<GameScript>();
		TruckScript truck = OnMain<TruckScript>();
		c_mission job = game.akt_mission;
		Vector3 at = truck.objTruck.transform.position;
		// These values of the first run are kept so they can be compared after the restart.
		int meters = truck.truck_data[1].fahr_meter;
		string[][] goods = OnMain<WirtschaftScript>().db_mp.Select(p => p.benoetigt).ToArray();
		Assert.Contains("Your position and game will be saved.", dialog);
		Assert.True(Engine.QuitRequested);
		Assert.True(File.Exists(Path.Combine(SaveDir, "last_data.dat")));
		Assert.Equal(0, Engine.ErrorCount);

		StartGame();
		Run("frames 30");
		game = OnMain<GameScript>();
		truck = OnMain<TruckScript>();

		Assert.Equal(1, game.mission_status);
		Assert.Equal("trailer1;", truck.road_train_string);
		Assert.NotNull(GameObject.Find("ROAD_TRAIN/trailer_1"));
		// Positions and distances are compared rounded to one decimal place.
		Assert.Equal(0f, Vector3.Distance(at, truck.objTruck.transform.position), 1);
		Assert.Equal(1000, game.akt_mission.gesamt_abschleppen);
		Assert.Equal(job.gesamt_gefahren, game.akt_mission.gesamt_gefahren, 1);
		Assert.Equal(job.trailer, game.akt_mission.trailer);
		// A positive count shows the drive was recorded, so the equality below cannot pass on two
		// zeros.
		Assert.True(meters > 0);
		Assert.Equal(meters, truck.truck_data[1].fahr_meter);
		Assert.Equal(goods, OnMain<WirtschaftScript>().db_mp.Select(p => p.benoetigt));
		// A continued game does not open the tutorial again.
		Assert.False(game.menuTutorial.gameObject.activeInHierarchy);
		Assert.Contains("Towed/Number: -" + LanguageScript.Currency(1000), Run("key f2", "show UI/Menus/MenuMain/Job"));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void ASaveOfAnotherVersionStartsANewGame()
	{
		StartAJobAndQuit();
		string path = Path.Combine(SaveDir, "last_data.dat");
		string[] lines = File.ReadAllLines(path);
		// The first line of the save is set to "1", which the start does not accept. It begins a
		// new game at truck_start1 with no job.
		lines[0] = "1";
		File.WriteAllLines(path, lines);

		StartGame();
		Run("frames 30");

		Assert.Equal(0, OnMain<GameScript>().mission_status);
		Assert.Null(GameObject.Find("ROAD_TRAIN/trailer_1"));
		Assert.Equal(GameObject.Find("truck_start1").transform.position, OnMain<TruckScript>().objTruck.transform.position);
		Assert.Contains("press F3", Run("show UI/HUD/StatusLabel"));
		Assert.Equal(0, Engine.ErrorCount);
	}
}
