/*
 * Drives the trucks menu (F4) through its purchase, upgrade, maintenance and design pages. It
 * checks the balance and the per-category finance stats, the truck_data entries, what each page
 * shows and where keyboard focus lands.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TrucksMenuTests : TestWorld
{
	const string Trucks = "UI/Menus/MenuTrucks/";

	// Money as deliveries would have brought it, then the trucks menu (F4) on one of its pages.
	static void Open(int balance, string tab)
	{
		// Adjust under Delivery sets the balance. The tests below expect it to equal the given
		// amount afterwards, e.g. 120000 spent leaves 0.
		Career.finances.Adjust(balance, Career.Finance.Category.Delivery);
		Run("key f4", "set " + Trucks + "Tabs/" + tab + " true");
	}

	static GameObject Selected() { return EventSystem.current.currentSelectedGameObject; }

	[Fact]
	public void BuyingATruckBooksItsPriceAndTheSelectorStepsOntoIt()
	{
		StartGame();
		// 120000 is exactly Truck2's price, so the balance ends at 0 and TruckPurchase at -120000.
		Open(120000, "TabPurchase");
		// The Buy button is selected first, so that when the bought row disappears, focus must
		// step to ButtonClose.
		Program.Find(Trucks + "PagePurchase/Truck2/ButtonBuy").GetComponent<Button>().Select();
		Run("press " + Trucks + "PagePurchase/Truck2/ButtonBuy");

		Assert.Equal(0, Career.finances.balance);
		Assert.Equal(-120000, Career.finances.stats[Career.Finance.Category.TruckPurchase]);
		Assert.Equal(1, OnMain<TruckScript>().truck_data[2].gekauft);
		Assert.DoesNotContain("Truck2/ButtonBuy", Run("show " + Trucks + "PagePurchase"));
		Assert.Equal(Program.Find(Trucks + "PagePurchase/ButtonClose"), Selected());

		string next = Trucks + "TruckSelect/SelectButtons/ButtonNext";
		// The selector's next truck shows power 310 with p_truck6 in the preview, and the one
		// after shows 235 with p_truck3.
		Assert.Contains("Power/Value: 310", Run("set " + Trucks + "Tabs/TabSelect true", "press " + next, "show " + Trucks + "PageSelect"));
		Assert.NotNull(GameObject.Find("PREVIEW/TRUCKS/p_truck6"));
		Assert.Contains("Power/Value: 235", Run("press " + next, "show " + Trucks + "PageSelect"));
		Assert.NotNull(GameObject.Find("PREVIEW/TRUCKS/p_truck3"));
		Assert.Contains("Number: -CR 120,000", Run("key f2", "show UI/Menus/MenuMain/Career/Equipment"));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void ATruckDearerThanTheBalanceIsNotBought()
	{
		StartGame();
		// One credit short of the price.
		Open(119999, "TabPurchase");
		string pressed = Run("press " + Trucks + "PagePurchase/Truck2/ButtonBuy");
		// Calling Kauf_Truck directly must refuse the purchase too, not only the unusable button.
		OnMain<WirtschaftScript>().Kauf_Truck(2);

		Assert.Contains("button not usable", pressed);
		Assert.Equal(119999, Career.finances.balance);
		Assert.Equal(0, Career.finances.stats[Career.Finance.Category.TruckPurchase]);
		Assert.Equal(0, OnMain<TruckScript>().truck_data[2].gekauft);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void UpgradesChargeTheirPriceRaiseTheLevelAndMoveFocusToTheNextRow()
	{
		StartGame();
		// 60000 pays for exactly three engine levels, leaving 0. Focus then moves to the Brakes1
		// row, whose Buy button is not interactable.
		Open(60000, "TabUpgrade");
		string page = Trucks + "PageUpgrade/";
		Run("press " + page + "Engine1/ButtonBuy", "press " + page + "Engine2/ButtonBuy", "press " + page + "Engine3/ButtonBuy");

		Assert.Equal(0, Career.finances.balance);
		Assert.Equal(-60000, Career.finances.stats[Career.Finance.Category.TruckUpgrade]);
		Assert.Equal(3, OnMain<TruckScript>().truck_data[1].motor_upgrade);
		Assert.Contains("Engine3/Owned", Run("show " + Trucks + "PageUpgrade"));
		Assert.Equal(Program.Find(page + "Brakes1/ButtonBuy"), Selected());
		Assert.False(Selected().GetComponent<Button>().interactable);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void AServiceChargesItsPriceAndCountsItsKilometresAgain()
	{
		StartGame();
		// 600000 in fahr_meter shows as 600 km due for service.
		OnMain<TruckScript>().truck_data[1].fahr_meter = 600000; // 600 km driven
		Open(2500, "TabMaintenance");
		string page = Trucks + "PageMaintenance";
		Assert.Contains("Service/Due/Value: 600", Run("show " + page));
		string after = Run("press " + page + "/Service/ButtonBuy", "show " + page);

		Assert.Equal(0, Career.finances.balance);
		Assert.Equal(-2500, Career.finances.stats[Career.Finance.Category.TruckMaintenance]);
		// The service records the 600 km in km_wartung, so due restarts at 0, while Oil, which was
		// not serviced, still shows 600.
		Assert.Equal(600, OnMain<TruckScript>().truck_data[1].km_wartung);
		Assert.Contains("Service/Due/Value: 0", after);
		Assert.DoesNotContain("Service/ButtonBuy", after);
		Assert.Contains("Oil/Due/Value: 600", after);
		// Cleaning has no interval: its row shows only its price and Buy.
		Assert.DoesNotContain("Cleaning/Interval", after);
		Assert.Equal(0, Engine.ErrorCount);
	}

	static Color Paint(string truck) { return GameObject.Find(truck + "/karosserie").renderer.material.color; }

	static float Slider(string name) { return Program.Find(Trucks + "PageDesign/" + name).GetComponent<Slider>().value; }

	[Fact]
	public void PaintAndSignsGoOnTheTrucksAndAreKeptAcrossAQuitAndRestart()
	{
		StartGame();
		string page = Trucks + "PageDesign/";
		Open(0, "TabDesign");
		Assert.Contains("PREVIEW/light_1: active=True", Run("show PREVIEW/light_1"));
		// The plate list ends with a line break: Prev from the first plate steps onto the last one.
		Run("press " + page + "Door/ButtonNext", "press " + page + "Plate/ButtonPrev", "set " + page + "Name Anna",
			"set " + page + "Saturation 0.8", "set " + page + "Hue 0.5", "set " + page + "Value 0.6");
		// HSV (0.5, 0.8, 0.6) gives max 0.6 and min 0.6 × (1 − 0.8) = 0.12. Hue 0.5 puts the
		// minimum on red, which gives RGB (0.12, 0.6, 0.6).
		Color paint = OnMain<TruckScript>().truck_data[1].lack_col;
		Assert.Equal("RGBA(0.120, 0.600, 0.600, 1.000)", paint.ToString());
		Assert.Equal(paint, Paint("PREVIEW/TRUCKS/p_truck3"));
		Assert.Equal("plate_us", GameObject.Find("PREVIEW/TRUCKS/p_truck3/sign_truck").renderer.material.mainTexture.name);
		// Closing the menu puts the preview's paint and door sign onto the truck in ROAD_TRAIN.
		Run("press UI/Menus/ButtonClose");
		Assert.Equal(paint, Paint("ROAD_TRAIN/truck3/body"));
		Assert.Equal("sign_star", GameObject.Find("ROAD_TRAIN/truck3/body/sign_door").renderer.material.mainTexture.name);
		Run("key f2", "press UI/Menus/MenuMain/ButtonQuit", "press UI/Dialogs/DialogQuit/ButtonQuit");

		// A fresh start after quitting must read the signs and colour back, and the design sliders
		// must show the same hue, saturation and value to three decimals.
		StartGame();
		c_truck_data truck = OnMain<TruckScript>().truck_data[1];
		Assert.Equal(("sign_star", "plate_us", "Anna"), (truck.sign_door, truck.sign_plate, truck.sign_driver));
		Run("key f4", "set " + Trucks + "Tabs/TabDesign true");
		Assert.Equal(0.5f, Slider("Hue"), 3);
		Assert.Equal(0.8f, Slider("Saturation"), 3);
		Assert.Equal(0.6f, Slider("Value"), 3);
		Assert.Equal(0, Engine.ErrorCount);
	}
}
