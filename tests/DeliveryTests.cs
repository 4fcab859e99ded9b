/*
 * Drives whole jobs through the running game by commands and checks what they book. At the depot,
 * the jobs menu attaches one trailer per chosen cargo. Reaching a site that needs a cargo unloads
 * it into akt_mission and clears that need. Back at the depot the finish report opens, and its OK
 * button books the total into Career, resets the truck and refills the needs. Quitting a job books
 * a fixed penalty instead, and the score of each delivery is traced from set distance, time and
 * pay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeliveryTests : TestWorld
{
	/// <summary>
	/// Each access calls OnMain again instead of keeping an instance, so these properties always
	/// follow the objects of the current start.
	/// </summary>
	static GameScript game { get { return OnMain<GameScript>(); } }
	static TruckScript truck { get { return OnMain<TruckScript>(); } }
	static WirtschaftScript economy { get { return OnMain<WirtschaftScript>(); } }

	[Fact]
	public void AJobFromTheDepotToTheLastPointAndBackIsBookedIntoTheCareer()
	{
		// The fifth list belongs to mp_5 (db_mp[4]), which needs steel and food; the food delivery
		// below empties only its food slot.
		StartWithNeeds("steel", "steel", "steel", "steel", "steel,food");

		// Within 6 units of the depot with no job the jobs menu opens by itself.
		Run("move ROAD_TRAIN/truck3 0 0 -4", "frames 40");
		Assert.True(game.menuJobs.gameObject.activeInHierarchy);
		// After one press of Next the first cargo is db_gut[1], and the menu shows that good's
		// ertrag as the worth.
		string menu = Run("press UI/Menus/MenuJobs/Cargo1/ButtonNext", "show UI/Menus/MenuJobs");
		Assert.Contains("Cargo1/Worth: " + LanguageScript.Currency(economy.db_gut[1].ertrag), menu);
		Run("press UI/Menus/MenuJobs/ButtonStart", "frames 5");
		// A mission_status of 1 marks a running job, and the one chosen cargo becomes the trailer
		// trailer_1 under ROAD_TRAIN. The root menu closes so the drive can begin.
		Assert.Equal(1, game.mission_status);
		Assert.Equal("trailer2;", truck.road_train_string);
		Assert.NotNull(GameObject.Find("ROAD_TRAIN/trailer_1"));
		Assert.False(game.menuRoot.gameObject.activeSelf);
		// At 100 units out the truck is far from the depot, and the status names the next step.
		Assert.Contains("Drive to a delivery point", Run("move ROAD_TRAIN/truck3 0 0 -100", "frames 40", "show UI/HUD/StatusLabel"));

		// mp_5 needs the food at its second icon.
		Run("move ROAD_TRAIN/truck3 800 0 600", "frames 40");
		// The delivery moves the trailer's ertrag into gesamt_gueter, detaches the trailer and
		// hides the icon of the delivered good. The emptied need slot stays as "" until the job
		// ends.
		Assert.Equal(1, game.akt_mission.deliveryCount);
		Assert.Equal(economy.db_gut[1].ertrag, game.akt_mission.gesamt_gueter);
		Assert.Equal("", truck.road_train_string);
		Assert.Null(GameObject.Find("ROAD_TRAIN/trailer_1"));
		Assert.False(GameObject.Find("MISSION/ap_mp_5/icon_2").renderer.enabled);
		Assert.Equal(new[] { "steel", "" }, economy.db_mp[4].benoetigt);
		Assert.Contains("Drive back to the depot", Run("show UI/HUD/StatusLabel"));

		// Within 3 units of the depot, with the cargo delivered, the finish report opens.
		string report = Run("move ROAD_TRAIN/truck3 0 0 -3", "frames 40", "show UI/Dialogs/DialogJobFinish");
		// GetTotal is read while the report is open, so the amounts below are compared against
		// what the dialog showed.
		int total = game.akt_mission.GetTotal();
		Assert.Contains("Deliveries/Number: 1", report);
		Assert.Contains("Net/Number: " + LanguageScript.Currency(total), report);
		Run("press UI/Dialogs/DialogJobFinish/ButtonOk", "frames 10");

		// The career started at 0, so after OK the balance equals the job's total. truck_data[1]
		// counts one finished job, and the truck is back at truck_start1.
		Assert.Equal(total, Career.finances.balance);
		Assert.Equal(1, Career.deliveryCount);
		Assert.Equal(1, truck.truck_data[1].erledigte_missionen);
		Assert.Equal(0, game.mission_status);
		Assert.False(game.dialogJobFinish.gameObject.activeSelf);
		Assert.Equal(GameObject.Find("truck_start1").transform.position, truck.objTruck.transform.position);
		// The end of the job refills the slot that the delivery emptied.
		Assert.DoesNotContain("", economy.db_mp[4].benoetigt);
		// F2 opens the main menu. This job had no costs, so net and gross both equal the total and
		// show green, while the untouched Forgiven row stays white.
		string career = Run("key f2", "show UI/Menus/MenuMain");
		Assert.Contains("Career/Net/Number: " + LanguageScript.Currency(total), career);
		Assert.Contains("Career/Gross/Number: " + LanguageScript.Currency(total), career);
		Assert.Contains("ButtonFunds/Funds: " + LanguageScript.Currency(total), career);
		Assert.Contains("Job/None: No job running.", career);
		Assert.Equal(Color.green, GameObject.Find("UI/Menus/MenuMain/Career/Gross/Number").GetComponent<Text>().color);
		Assert.Equal(Color.white, GameObject.Find("UI/Menus/MenuMain/Career/Forgiven/Number").GetComponent<Text>().color);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void QuittingAJobBooksTheThousandPenaltyAndNoFinishedMission()
	{
		StartWithNeeds();
		// The funds come first so the clamp at zero does not swallow the penalty: 5000 - 1000
		// leaves 4000.
		Career.finances.Adjust(5000, Career.Finance.Category.IAP);

		// F3 opens the jobs menu both to start the job and, while it runs, to reach its quit
		// button, which asks for confirmation and names the penalty.
		Run("key f3", "press UI/Menus/MenuJobs/ButtonStart", "frames 5", "key f3", "press UI/Menus/MenuJobs/ButtonQuit");
		Assert.Contains(LanguageScript.Currency(1000), Run("show UI/Dialogs/DialogJobQuit/Label"));
		string report = Run("press UI/Dialogs/DialogJobQuit/ButtonYes", "show UI/Dialogs/DialogJobFinish");
		Assert.Contains("Cancelled/Number: -" + LanguageScript.Currency(1000), report);
		// A cancelled job shows no score and, as checked below, adds no finished mission to the
		// truck.
		Assert.DoesNotContain("Score", report);
		Run("press UI/Dialogs/DialogJobFinish/ButtonOk", "frames 10");

		Assert.Equal(4000, Career.finances.balance);
		Assert.Equal(-1000, Career.finances.stats[Career.Finance.Category.DeliveryCancelled]);
		Assert.Equal(0, truck.truck_data[1].erledigte_missionen);
		Assert.Equal(0, game.mission_status);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void EachDeliveryScoresItsLocationSlotTimesAverageSpeedTimesPay()
	{
		StartWithNeeds("food", "steel", "wood", "wood", "wood");
		// Marking truck_data[2] as bought lets the truck select step to it, and that truck allows
		// two trailers.
		truck.truck_data[2].gekauft = 1;

		// The second truck hauls two trailers: the second cargo slot opens.
		Run("key f3", "press UI/Menus/MenuJobs/TruckSelect/SelectButtons/ButtonNext");
		Assert.Equal(2, economy.max_trailer);
		// One press on the first cargo slot and two on the second give the road train trailer2 and
		// then trailer3.
		Run("press UI/Menus/MenuJobs/Cargo1/ButtonNext", "press UI/Menus/MenuJobs/Cargo2/ButtonNext", "press UI/Menus/MenuJobs/Cargo2/ButtonNext", "press UI/Menus/MenuJobs/ButtonStart", "frames 5");
		Assert.Equal("trailer2;trailer3;", truck.road_train_string);

		// 6000 m in 60 s: 6000 / 60 / 10 = 10.
		game.akt_mission.gesamt_gefahren = 6000;
		game.akt_mission.timeMs = 60000;
		Assert.Equal(10f, game.akt_mission.GetAverageSpeed());
		// The delivery is triggered directly with site, icon, trailer and a pay of 500: slot 1 ×
		// speed 10 × 500 / 1000 = 5.
		game.Klick_Action_Point("ap_mp_1", "icon_1", "trailer2", 500);
		Assert.Equal(5, game.akt_mission.score);
		// Running frames advances timeMs, so it is set back to 60000 to keep the average speed at
		// 10.
		Run("frames 5");
		game.akt_mission.timeMs = 60000;
		game.Klick_Action_Point("ap_mp_2", "icon_1", "trailer3", 500);
		// The second location counts double: 2 × 10 × 500 / 1000 = 10, for a score of 15.
		Assert.Equal(5 + 2 * 10 * 500 / 1000, game.akt_mission.score);
		Assert.Equal(2, game.akt_mission.GetDeliveryLocationsCount());
		Run("frames 5");
		Assert.Equal("", truck.road_train_string);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void TheLastGoodOfTheTableIsRolledForSitesToo()
	{
		StartGame();
		// Machines, the last good and the only one of rank 2, can be rerolled in at a rank 1 site (mp_3).
		string[] rolled = Enumerable.Range(0, 200).SelectMany(i => economy.Get_Benoetigte_Gueter(economy.db_mp[2].rank)).ToArray();
		// Two hundred rolls for the rank of db_mp[2] are pooled, so a single roll of machines is
		// enough to pass.
		Assert.Contains("machines", rolled);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void AtTheLastPointACargoItDoesNotNeedStaysOnTheTruck()
	{
		// Every other site needs food. mp_5 needs only steel, which the chosen cargo is not, so
		// the drive there unloads nothing.
		StartWithNeeds("food", "food", "food", "food", "steel");
		Run("key f3", "press UI/Menus/MenuJobs/Cargo1/ButtonNext", "press UI/Menus/MenuJobs/ButtonStart", "frames 5");

		Run("move ROAD_TRAIN/truck3 800 0 600", "frames 40");

		// The status still reports reaching the point, but the trailer stays on, nothing is
		// counted, and mp_5 keeps its icon and its steel need.
		Assert.Contains("reached a delivery point", Run("show UI/HUD/StatusLabel"));
		Assert.Equal("trailer2;", truck.road_train_string);
		Assert.Equal(0, game.akt_mission.deliveryCount);
		Assert.Equal(0, game.akt_mission.gesamt_gueter);
		Assert.True(GameObject.Find("MISSION/ap_mp_5/icon_1").renderer.enabled);
		Assert.Equal(new[] { "steel" }, economy.db_mp[4].benoetigt);
		Assert.Equal(0, Engine.ErrorCount);
	}
}
