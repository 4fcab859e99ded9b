// The main_game scene's UI, built in code: the HUD, the touch controls, the menus and the dialogs.
// Each control is wired to the handler the game's scripts offer for it, as the scene's persistent
// listeners would be; labels hold keys of localized/<language>/in_game that TextLocalized translates.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the main_game interface from static helpers. Build reads the five script references below
/// from the main object, and every builder then uses them. Build must therefore run before any
/// other member. The builders also run in a fixed order, because later ones use menus, dialogs and
/// fields that earlier ones set.
/// </summary>
static class MainGameUI
{
	/// <summary>
	/// Set by Build from the main object and read by every builder in place of new lookups. They
	/// stay unset until Build has run.
	/// </summary>
	static GameScript game;
	static TruckScript truck;
	static WirtschaftScript economy;
	static SetupScript setup;
	static MiniMapScript map;

	/// <summary>
	/// Takes the object that carries the game scripts, and the orbit script that the touch camera
	/// drives. It caches the scripts, creates the root canvas, HUD and touch controls, then an
	/// empty Menus node, then the dialogs, and only then fills the menus. GetComponent returns null
	/// when main lacks a script, and the builders then fail the first time they use it.
	/// </summary>
	public static void Build(GameObject main, CamMouseOrbit orbit)
	{
		game = main.GetComponent<GameScript>();
		truck = main.GetComponent<TruckScript>();
		economy = main.GetComponent<WirtschaftScript>();
		setup = main.GetComponent<SetupScript>();
		map = main.GetComponent<MiniMapScript>();

		// The root of the interface, created with no parent. Node adds the Canvas, CanvasScaler
		// and CanvasMenuFitter after the RectTransform.
		GameObject ui = Node("UI", null, typeof(Canvas), typeof(CanvasScaler), typeof(CanvasMenuFitter));
		Transform hud = BuildHUD(ui.transform);
		// The same ScreenHUDTouch instance goes to both the game and truck scripts, so both drive
		// one set of touch controls.
		game.touchControls = truck.touchControls = BuildTouch(ui.transform, orbit);
		// Created here, before the dialogs, so that Menus comes earlier among the UI's children.
		// Unity draws later siblings on top, so the dialogs cover the menus. The node stays empty
		// until BuildMenus fills it.
		Transform menus = Node("Menus", ui.transform).transform;
		// Must come before BuildMenus. Menu buttons capture dialogIAP, dialogQuit and
		// dialogJobQuit through Show at the moment they are built. If the dialogs were built
		// later, those captured references would be null and the buttons would fail when clicked.
		BuildDialogs(ui.transform);
		// hud is passed on so that BuildMenus can add the multi menu entries at its very end, once
		// every game.menu field has been assigned.
		BuildMenus(menus, hud);
		// Runs last because game.menuMain is assigned only inside BuildMenus. The cast expects
		// that field to hold the MenuMain that BuildMenuMain returned.
		dialogIAP.menuMain = (MenuMain)game.menuMain;
	}

	// ---- HUD ----
	static Transform BuildHUD(Transform ui)
	{
		GameObject hud = Node("HUD", ui, typeof(Animator));
		ScreenHUDMonitor monitor = hud.AddComponent<ScreenHUDMonitor>();
		// Created with empty text; the game script receives the Text under the name statusLabel.
		Scenes.Set(game, "statusLabel", Txt("StatusLabel", hud.transform, ""));
		// The small 300 by 300 map window goes to the monitor. The large 900 by 900 window goes to
		// the map script itself as windowLarge.
		RectTransform mapFrame = Frame("MapFrame", hud.transform, 300, 300);
		Scenes.Set(monitor, "map", map);
		Scenes.Set(monitor, "mapFrame", mapFrame);
		Scenes.Set(map, "windowLarge", Frame("MapFrameLarge", hud.transform, 900, 900));

		WidgetGauges gauges = Node("Gauges", hud.transform).AddComponent<WidgetGauges>();
		Scenes.Set(gauges, "truckScript", truck);
		// The fuel needle is handed over twice, as a transform and as an Image. The speed needle
		// is handed over only as a transform.
		Image fuelNeedle = Img("FuelNeedle", gauges.transform);
		Scenes.Set(gauges, "fuelNeedleXform", fuelNeedle.transform);
		Scenes.Set(gauges, "fuelNeedleImage", fuelNeedle);
		Scenes.Set(gauges, "speedNeedleXform", Img("SpeedNeedle", gauges.transform).transform);
		// The gear labels are plain D and R texts with no TextLocalized. The gauges receive their
		// GameObjects rather than the Text components.
		Scenes.Set(gauges, "gearForward", Txt("GearForward", gauges.transform, "D").gameObject);
		Scenes.Set(gauges, "gearReverse", Txt("GearReverse", gauges.transform, "R").gameObject);
		Scenes.Set(gauges, "headlightsImage", Img("Headlights", gauges.transform));

		// WidgetFunds sits on the same object as an initially empty Text.
		Txt("Funds", hud.transform, "").gameObject.AddComponent<WidgetFunds>();

		WidgetRadio radio = Node("Radio", hud.transform).AddComponent<WidgetRadio>();
		Key("Title", radio.transform, "lang_radio");
		Scenes.Set(radio, "musicLabel", Txt("Music", radio.transform, ""));
		// Btn gets no label key here. The button instead holds two localized children, Play and
		// Stop, which both go to the radio by field name.
		Button play = Btn("ButtonPlay", radio.transform, null, radio.OnPlayToggle);
		Scenes.Set(radio, "playLabel", Key("Play", play.transform, "lang_radio_play").gameObject);
		Scenes.Set(radio, "stopLabel", Key("Stop", play.transform, "lang_radio_stop").gameObject);
		Btn("ButtonNext", radio.transform, "lang_radio_next", radio.OnPlayNext);
		Btn("ButtonClose", radio.transform, "lang_close", radio.OnClose);
		// Hidden only after all its children and listeners exist. The HUD's Radio button, created
		// next, toggles it through radio.Toggle.
		radio.gameObject.SetActive(false);
		Btn("ButtonRadio", hud.transform, "lang_radio", radio.Toggle);

		// The menu that opens while the pointer is held down; its entries are picked on release.
		GameObject multiMenu = Node("MultiMenu", hud.transform);
		// The map script receives the same MultiMenu object under the name multimenu.
		Scenes.Set(map, "multimenu", multiMenu);
		MomentaryMenu momentary = Node("MultiMenuButton", hud.transform).AddComponent<MomentaryMenu>();
		// The button's open and close events only show and hide MultiMenu, which is the button's
		// sibling under the HUD, not its child.
		momentary.onOpen.AddListener(() => multiMenu.SetActive(true));
		momentary.onClose.AddListener(() => multiMenu.SetActive(false));
		// DragDummy is a child of the menu button and carries a CanvasGroup alongside
		// MomentaryMenuDragDummy.
		Node("DragDummy", momentary.transform, typeof(CanvasGroup)).AddComponent<MomentaryMenuDragDummy>();
		// Starts hidden and becomes visible only when momentary raises onOpen.
		multiMenu.SetActive(false);
		return hud.transform;
	}

	// The multi menu's entries open the menus built later.
	static void BuildMultiMenu(Transform hud)
	{
		Transform multiMenu = hud.Find("MultiMenu");
		MenuButton("ButtonMain", multiMenu, "lang_menu_main", Show(game.menuMain));
		MenuButton("ButtonJobs", multiMenu, "lang_menu_orders", Show(game.menuJobs));
		MenuButton("ButtonTrucks", multiMenu, "lang_menu_trucks", Show(game.menuTrucks));
		MenuButton("ButtonSettings", multiMenu, "lang_menu_setup", Show(game.menuSettings));
		MenuButton("ButtonHelp", multiMenu, "lang_menu_help", Show(game.menuHelp));
		// This entry calls map.Cycle directly instead of opening a menu.
		MenuButton("ButtonMap", multiMenu, "lang_command_mapui", map.Cycle);
	}

	static void MenuButton(string name, Transform parent, string key, UnityAction onClick)
	{
		// A labelled Btn that also carries a MomentaryMenuButton.
		Btn(name, parent, key, onClick).gameObject.AddComponent<MomentaryMenuButton>();
	}

	// ---- touch controls (their canvas hides itself on Awake) ----
	static ScreenHUDTouch BuildTouch(Transform ui, CamMouseOrbit orbit)
	{
		ScreenHUDTouch touch = Node("HUDTouch", ui, typeof(Canvas)).AddComponent<ScreenHUDTouch>();
		Scenes.Set(touch, "map", map);
		// A 300 by 300 map frame of its own, separate from the HUD's frame of the same name.
		Scenes.Set(touch, "mapFrame", Frame("MapFrame", touch.transform, 300, 300));

		touch.steeringWheel = (Img("SteeringWheel", touch.transform).gameObject).AddComponent<TouchSteeringWheel>();
		touch.steeringWheel.truckScript = truck;
		// The horn image is a child of the wheel object, and the wheel receives it as a
		// GameObject.
		touch.steeringWheel.touchHorn = Img("Horn", touch.steeringWheel.transform).gameObject;
		touch.accelerator = Pedal("Accelerator", touch.transform);
		touch.brake = Pedal("Brake", touch.transform);

		TouchCamera touchCamera = (Img("TouchCamera", touch.transform).gameObject).AddComponent<TouchCamera>();
		touchCamera.cameraScript = orbit;

		// Built with no label and no click handler. The CameraLockButton component does not exist
		// until the next line, so its Toggle is added as the click listener only after that.
		Button lockButtonControl = Btn("CameraLockButton", touch.transform, null, null);
		CameraLockButton lockButton = lockButtonControl.gameObject.AddComponent<CameraLockButton>();
		lockButtonControl.onClick.AddListener(lockButton.Toggle);
		Scenes.Set(lockButton, "buttonImage", Img("Icon", lockButton.transform));
		// Each lock state gets its own new Sprite object.
		Scenes.Set(lockButton, "orbitLock", new Sprite());
		Scenes.Set(lockButton, "orbitUnlock", new Sprite());
		// Receives the touchCamera built above, so TouchCamera has to be created first.
		Scenes.Set(lockButton, "touchCamera", touchCamera);

		// Only the ViewToggleButton component is attached; this code adds no click listener.
		Btn("ViewToggleButton", touch.transform, null, null).gameObject.AddComponent<ViewToggleButton>();

		// A click calls truck.ToggleShiftDirection directly. The ShifterButton component receives
		// the icon image, two sprites and the truck script.
		ShifterButton shifter = Btn("ShifterButton", touch.transform, null, truck.ToggleShiftDirection).gameObject.AddComponent<ShifterButton>();
		shifter.shiftImage = Img("Icon", shifter.transform);
		shifter.shiftForward = new Sprite();
		shifter.shiftReverse = new Sprite();
		shifter.truckScript = truck;
		return touch;
	}

	static TouchPedal Pedal(string name, Transform parent)
	{
		// An Image carrying a TouchPedal. Its child Graphic image's transform is stored as the
		// pedal's graphic.
		TouchPedal pedal = (Img(name, parent).gameObject).AddComponent<TouchPedal>();
		pedal.graphic = Img("Graphic", pedal.transform).transform;
		return pedal;
	}

	// ---- menus ----
	// The menu root's object comes before the dialogs in the UI; the dialogs are built first so that
	// the menus' buttons can open them.
	static void BuildMenus(Transform menus, Transform hud)
	{
		// The root Menu is added to the Menus node that Build created.
		Menu root = menus.gameObject.AddComponent<Menu>();
		game.menuRoot = root;
		// The title gets a Gradient on top of its localized text.
		Key("Title", root.transform, "lang_menu_main").gameObject.AddComponent<Gradient>();
		game.menuMain = BuildMenuMain(root.transform);
		game.menuJobs = BuildMenuJobs(root.transform);
		game.menuTrucks = BuildMenuTrucks(root.transform);
		game.menuSettings = BuildMenuSettings(root.transform);
		game.menuHelp = BuildMenuHelp(root.transform);
		game.menuTutorial = BuildMenuTutorial(root.transform);
		// Main is the sub menu the root falls back to.
		root.subMenuDefault = game.menuMain;
		// Six tab toggles, each driving one top-level menu's visibility. The tutorial has a tab
		// here but no multi menu entry.
		Tabs(Node("Tabs", root.transform).transform,
			Tab("TabMain", "lang_menu_main", game.menuMain),
			Tab("TabJobs", "lang_menu_orders", game.menuJobs),
			Tab("TabTrucks", "lang_menu_trucks", game.menuTrucks),
			Tab("TabSettings", "lang_menu_setup", game.menuSettings),
			Tab("TabHelp", "lang_menu_help", game.menuHelp),
			Tab("TabTutorial", "lang_menu_tutorial", game.menuTutorial));
		// Closes all menus through the root.
		Btn("ButtonClose", root.transform, "lang_close", root.CloseAll);
		BuildMultiMenu(hud);
	}

	/// <summary>
	/// Builds the main report. It has a career block and a job block of report rows, followed by
	/// buttons for funds, achievements, leaderboards and quit. The rows are stored on the MenuMain.
	/// Currency rows are colorized; count and time rows are not.
	/// </summary>
	static MenuMain BuildMenuMain(Transform parent)
	{
		MenuMain menu = Node("MenuMain", parent).AddComponent<MenuMain>();
		menu.game = game;
		menu.truck = truck;
		menu.economy = economy;

		Transform career = Node("Career", menu.transform).transform;
		Key("Title", career, "lang_report_career");
		menu.careerDistance = Row("Distance", career, "lang_report_distance", NumberFormat.Integer, false);
		menu.careerTime = Row("Time", career, "lang_report_time", NumberFormat.Time, false);
		menu.careerDeliveries = Row("Deliveries", career, "lang_report_deliveries", NumberFormat.Integer, false);
		menu.careerGross = Row("Gross", career, "lang_report_gross", NumberFormat.Currency, true);
		menu.careerCargoCancelled = Row("Cancelled", career, "lang_report_cancelled", NumberFormat.Currency, true);
		menu.careerEquipment = Row("Equipment", career, "lang_report_equipment", NumberFormat.Currency, true);
		menu.careerFuel = Row("Fuel", career, "lang_report_fuel", NumberFormat.Currency, true);
		menu.careerDamage = Row("Damage", career, "lang_report_damage", NumberFormat.Currency, true);
		menu.careerTowed = Row("Towed", career, "lang_report_towed", NumberFormat.Currency, true);
		menu.careerForgiven = Row("Forgiven", career, "lang_report_forgiven", NumberFormat.Currency, true);
		menu.careerNet = Row("Net", career, "lang_report_net", NumberFormat.Currency, true);

		Transform job = Node("Job", menu.transform).transform;
		Key("Title", job, "lang_report_job");
		// None and Current both go to the menu as separate objects. None is a single localized
		// label, while Current holds all the job rows.
		menu.jobLayoutNone = Key("None", job, "lang_job_none").gameObject;
		Transform current = Node("Current", job).transform;
		menu.jobLayoutCurrent = current.gameObject;
		menu.jobDistance = Row("Distance", current, "lang_report_distance", NumberFormat.Integer, false);
		menu.jobTime = Row("Time", current, "lang_report_time", NumberFormat.Time, false);
		menu.jobDeliveries = Row("Deliveries", current, "lang_report_deliveries", NumberFormat.Integer, false);
		menu.jobCargoCurrent = Row("CargoCurrent", current, "lang_report_cargo_current", NumberFormat.Currency, true);
		menu.jobCargoDelivered = Row("CargoDelivered", current, "lang_report_cargo_delivered", NumberFormat.Currency, true);
		menu.jobGross = Row("Gross", current, "lang_report_gross", NumberFormat.Currency, true);
		menu.jobFuel = Row("Fuel", current, "lang_report_fuel", NumberFormat.Currency, true);
		menu.jobDamage = Row("Damage", current, "lang_report_damage", NumberFormat.Currency, true);
		menu.jobTowed = Row("Towed", current, "lang_report_towed", NumberFormat.Currency, true);
		menu.jobNet = Row("Net", current, "lang_report_net", NumberFormat.Currency, true);
		Scenes.Set(menu, "jobScoreDeliveryLocations", Row("DeliveryLocations", current, "lang_report_delivery_locations", NumberFormat.Integer, false));
		Scenes.Set(menu, "jobScoreSpeed", Row("AverageSpeed", current, "lang_report_average_speed", NumberFormat.Integer, false));
		Scenes.Set(menu, "jobScore", Row("Score", current, "lang_report_score", NumberFormat.Integer, false));

		// Opens the IAP dialog, which must already have been built by BuildDialogs. The button
		// also shows current funds through its own WidgetFunds text.
		Button funds = Btn("ButtonFunds", menu.transform, "lang_funds", Show(dialogIAP));
		Txt("Funds", funds.transform, "").gameObject.AddComponent<WidgetFunds>();
		Button achievements = Btn("ButtonAchievements", menu.transform, "lang_achievements", menu.OnButtonAchievements);
		Btn("ButtonLeaderboards", menu.transform, "lang_leaderboards", menu.OnButtonLeaderboards);
		Btn("ButtonQuit", menu.transform, "lang_quit", Show(dialogQuit));
		// Achievements, not Funds, is the menu's default selection.
		Scenes.Set(menu, "selectedDefault", achievements);
		return menu;
	}

	/// <summary>
	/// Builds the job setup page. It has a truck selector whose changes go to OnTruckChanged, four
	/// trailer cargo slots, start and quit buttons, a back-to-depot label and a 600 by 600 map
	/// frame.
	/// </summary>
	static MenuJobs BuildMenuJobs(Transform parent)
	{
		MenuJobs menu = Node("MenuJobs", parent).AddComponent<MenuJobs>();
		menu.game = game;
		menu.economy = economy;
		menu.truck = truck;
		menu.map = map;
		Key("Title", menu.transform, "lang_menu_orders");
		menu.truckSelector = TruckSelect(menu.transform);
		menu.truckSelector.onValueChanged.AddListener(menu.OnTruckChanged);
		Key("Cargo", menu.transform, "lang_job_cargo");
		// Trailer slots 0 to 3, named Cargo1 to Cargo4. slot is only copied into trailerSlot. The
		// arrow lambdas capture cargo, which is declared inside the loop, so each pair of arrows
		// steps its own slot.
		for (int slot = 0; slot < 4; slot++)
		{
			WidgetTruckCargo cargo = Node("Cargo" + (slot + 1), menu.transform, typeof(CanvasGroup)).AddComponent<WidgetTruckCargo>();
			cargo.trailerSlot = slot;
			cargo.game = game;
			cargo.truck = truck;
			cargo.economy = economy;
			// Each slot gets its own new 1 by 1 texture as trailerNone.
			cargo.trailerNone = new Texture2D(1, 1);
			cargo.image = Raw("Image", cargo.transform);
			cargo.worth = Txt("Worth", cargo.transform, "");
			cargo.buttonPrev = Btn("ButtonPrev", cargo.transform, null, () => cargo.NextTrailer(-1));
			cargo.buttonNext = Btn("ButtonNext", cargo.transform, null, () => cargo.NextTrailer(1));
		}
		Button start = Btn("ButtonStart", menu.transform, "lang_job_start", menu.OnButtonStartJob);
		menu.buttonJobStart = start.gameObject;
		// Quit opens the job quit dialog, which BuildDialogs has already created.
		menu.buttonJobQuit = Btn("ButtonQuit", menu.transform, "lang_job_quit", Show(dialogJobQuit)).gameObject;
		menu.labelDepot = Key("LabelDepot", menu.transform, "lang_finish_back_depot").gameObject;
		Scenes.Set(map, "windowJobs", Frame("MapFrame", menu.transform, 600, 600));
		// Start is the page's default selection.
		Scenes.Set(menu, "selectedDefault", start);
		return menu;
	}

	// A truck selector: arrows through the owned trucks, the preview image; onValueChanged is wired by the caller.
	static WidgetTruckSelect TruckSelect(Transform parent)
	{
		// The arrows step -1 and +1 through NextTruck. Both lambdas capture select.
		WidgetTruckSelect select = Node("TruckSelect", parent).AddComponent<WidgetTruckSelect>();
		select.truckScript = truck;
		select.economy = economy;
		select.truckImage = Raw("Preview", select.transform);
		// selectButtons is a GameObject that holds the arrows. BuildMenuTrucks later finds
		// ButtonNext under it by that name.
		select.selectButtons = Node("SelectButtons", select.transform);
		Btn("ButtonPrev", select.selectButtons.transform, null, () => select.NextTruck(-1));
		Btn("ButtonNext", select.selectButtons.transform, null, () => select.NextTruck(1));
		return select;
	}

	/// <summary>
	/// Builds the trucks menu around one shared truck selector and five pages: select, purchase,
	/// upgrade, maintenance and design. The info widget and the upgrade, maintenance and design
	/// pages listen to the selector, so one truck change updates them together; the purchase page
	/// does not listen. Each later page's back button shows the select page, so select is built
	/// before them.
	/// </summary>
	static Menu BuildMenuTrucks(Transform parent)
	{
		Menu menu = Node("MenuTrucks", parent).AddComponent<Menu>();
		Key("Title", menu.transform, "lang_menu_trucks");
		// Beside the pages, not in one: every page works on the selected truck, shown in the preview.
		WidgetTruckSelect selector = TruckSelect(menu.transform);

		Menu select = Node("PageSelect", menu.transform).AddComponent<Menu>();
		WidgetTruckInfo info = Node("Info", select.transform).AddComponent<WidgetTruckInfo>();
		info.economy = economy;
		info.truck = truck;
		info.priceUI = Value("Price", info.transform, "lang_truck_price");
		info.powerUI = Value("Power", info.transform, "lang_truck_power");
		info.trailersUI = Value("Trailers", info.transform, "lang_truck_trailers");
		info.distanceUI = Value("Distance", info.transform, "lang_truck_distance");
		// Looks up the arrow by the name TruckSelect gave it. If that button is renamed, Find
		// returns null and GetComponent throws.
		Scenes.Set(select, "selectedDefault", selector.selectButtons.transform.Find("ButtonNext").GetComponent<Button>());

		Menu purchase = BuildPagePurchase(menu.transform, select);
		MenuTrucksUpgrade upgrade = BuildPageUpgrade(menu.transform, select);
		MenuTrucksMaintenance maintenance = BuildPageMaintenance(menu.transform, select);
		MenuTrucksDesign design = BuildPageDesign(menu.transform, select);

		selector.onValueChanged.AddListener(info.SetTruck);
		selector.onValueChanged.AddListener(upgrade.SetTruck);
		selector.onValueChanged.AddListener(maintenance.SetTruck);
		selector.onValueChanged.AddListener(design.SetTruck);
		// Select is the page shown by default.
		menu.subMenuDefault = select;
		Tabs(Node("Tabs", menu.transform).transform,
			Tab("TabSelect", "lang_menu_trucks", select),
			Tab("TabPurchase", "lang_buy", purchase),
			Tab("TabUpgrade", "lang_trucks_upgrade", upgrade),
			Tab("TabMaintenance", "lang_trucks_maintenance", maintenance),
			Tab("TabDesign", "lang_trucks_design", design));
		return menu;
	}

	static Menu BuildPagePurchase(Transform parent, Menu select)
	{
		// Five truck offers with a back button to select. Each offer receives that back button
		// under the name closeButton.
		Menu page = Node("PagePurchase", parent).AddComponent<Menu>();
		Button close = Btn("ButtonClose", page.transform, "lang_back", Show(select));
		WidgetTruckPurchase[] trucks = new WidgetTruckPurchase[5];
		for (int i = 0; i < trucks.Length; i++)
		{
			WidgetTruckPurchase w = trucks[i] = Node("Truck" + (i + 1), page.transform).AddComponent<WidgetTruckPurchase>();
			w.economy = economy;
			w.truck = truck;
			w.priceLabel = Txt("Price", w.transform, "");
			w.powerLabel = Txt("Power", w.transform, "");
			w.capacityLabel = Txt("Trailers", w.transform, "");
			w.purchaseButton = Btn("ButtonBuy", w.transform, "lang_buy", w.OnPurchase);
			w.purchaseButtonObj = w.purchaseButton.gameObject;
			// truckNumber is zero-based: Truck1 gets 0 and Truck5 gets 4.
			Scenes.Set(w, "truckNumber", i);
			Scenes.Set(w, "closeButton", close);
			// Chains each offer to the one after it, so Truck1's next is Truck2, through Truck4's
			// next being Truck5. Truck5 gets no next.
			if (i > 0) Scenes.Set(trucks[i - 1], "next", w);
		}
		Scenes.Set(page, "selectedDefault", close);
		return page;
	}

	static MenuTrucksUpgrade BuildPageUpgrade(Transform parent, Menu select)
	{
		// Three upgrade rows of three levels each. Engine uses base price 10000, brakes 5000 and
		// fuel 8000; the fuel row calls OnUpgradeConsumption.
		MenuTrucksUpgrade page = Node("PageUpgrade", parent).AddComponent<MenuTrucksUpgrade>();
		page.truckScript = truck;
		page.engineUpgrades = Upgrades("Engine", page.transform, "lang_upgrade_engine", 10000, page.OnUpgradeEngine);
		page.brakeUpgrades = Upgrades("Brakes", page.transform, "lang_upgrade_brakes", 5000, page.OnUpgradeBrakes);
		page.fuelUpgrades = Upgrades("Fuel", page.transform, "lang_upgrade_fuel", 8000, page.OnUpgradeConsumption);
		Button close = Btn("ButtonClose", page.transform, "lang_back", Show(select));
		Scenes.Set(page, "closeButton", close);
		Scenes.Set(page, "selectedDefault", close);
		return page;
	}

	// Levels 1 to 3 of one upgrade, each level dearer by the base price.
	static WidgetTruckUpgrade[] Upgrades(string name, Transform parent, string key, int basePrice, UnityAction onPurchase)
	{
		// The label is a sibling of the level widgets, named for example EngineLabel.
		Key(name + "Label", parent, key);
		WidgetTruckUpgrade[] levels = new WidgetTruckUpgrade[3];
		for (int i = 0; i < levels.Length; i++)
		{
			WidgetTruckUpgrade w = levels[i] = Node(name + (i + 1), parent).AddComponent<WidgetTruckUpgrade>();
			w.level = i + 1;
			// With engine base 10000, levels 1, 2 and 3 cost 10000, 20000 and 30000.
			w.price = basePrice * (i + 1);
			w.priceLabel = Txt("Price", w.transform, "");
			// The Buy button gets no click listener here. The page handler is added to the
			// widget's onPurchase instead.
			w.purchaseButton = Btn("ButtonBuy", w.transform, "lang_buy", null);
			w.purchaseButtonObj = w.purchaseButton.gameObject;
			w.purchasedMark = Key("Owned", w.transform, "lang_truck_purchased").gameObject;
			w.onPurchase.AddListener(onPurchase);
		}
		return levels;
	}

	static MenuTrucksMaintenance BuildPageMaintenance(Transform parent, Menu select)
	{
		// The four interval rows are stored on the page. The cleaning row is built but not stored.
		MenuTrucksMaintenance page = Node("PageMaintenance", parent).AddComponent<MenuTrucksMaintenance>();
		page.truckScript = truck;
		// Arguments are price, then interval: service 2500 every 500, oil 500 every 250, filter
		// 300 every 250, tires 1500 every 1000.
		page.truckBasic = Maintenance("Service", page.transform, "lang_maintenance_service", 2500, 500, page.OnPurchaseBasic);
		page.truckOil = Maintenance("Oil", page.transform, "lang_maintenance_oil", 500, 250, page.OnPurchaseOil);
		page.truckFilter = Maintenance("Filter", page.transform, "lang_maintenance_filter", 300, 250, page.OnPurchaseFilter);
		page.truckTires = Maintenance("Tires", page.transform, "lang_maintenance_tires", 1500, 1000, page.OnPurchaseTires);
		// Cleaning has no interval: it can be bought at any time.
		Maintenance("Cleaning", page.transform, "lang_maintenance_cleaning", 100, 0, page.OnPurchaseCleaning);
		Button close = Btn("ButtonClose", page.transform, "lang_back", Show(select));
		Scenes.Set(page, "selectedDefault", close);
		return page;
	}

	static WidgetTruckMaintenance Maintenance(string name, Transform parent, string key, int price, int interval, UnityAction onPurchase)
	{
		// One maintenance row. A null key skips the label, though every caller here passes a key.
		WidgetTruckMaintenance w = Node(name, parent).AddComponent<WidgetTruckMaintenance>();
		if (key != null) Key("Label", w.transform, key);
		w.price = price;
		w.interval = interval;
		w.priceUI = Value("Price", w.transform, "lang_truck_price");
		// A row without an interval (cleaning) shows only its price and Buy.
		if (interval > 0)
		{
			// With interval 0, as for cleaning, these two widgets are never created, so intervalUI
			// and deltaUI stay unassigned on that row.
			w.intervalUI = Value("Interval", w.transform, "lang_maintenance_interval");
			w.deltaUI = Value("Due", w.transform, "lang_maintenance_due");
		}
		// No click listener on Buy. The page handler is attached to the widget's onPurchase.
		w.purchaseButton = Btn("ButtonBuy", w.transform, "lang_buy", null);
		w.purchaseButtonObj = w.purchaseButton.gameObject;
		w.onPurchase.AddListener(onPurchase);
		return w;
	}

	static MenuTrucksDesign BuildPageDesign(Transform parent, Menu select)
	{
		// Door and plate selectors read their image lists from the mods paths. A name field, a
		// door swatch and hue, saturation and value sliders follow, each slider ranging 0 to 1
		// with its own handler.
		MenuTrucksDesign page = Node("PageDesign", parent).AddComponent<MenuTrucksDesign>();
		page.truckScript = truck;
		page.doorSelector = ImageSelector("Door", page.transform, "lang_design_door", "mods/sign_door/list", page.SetTruckDoor);
		page.plateSelector = ImageSelector("Plate", page.transform, "lang_design_plate", "mods/sign_plate/list", page.SetTruckPlate);
		page.signField = Node("Name", page.transform).AddComponent<InputField>();
		Key("Label", page.signField.transform, "lang_design_name");
		// SetTruckName runs when editing ends, not on every keystroke.
		page.signField.onEndEdit.AddListener(page.SetTruckName);
		Key("ColorLabel", page.transform, "lang_design_color");
		page.doorSwatch = Img("Swatch", page.transform);
		page.colorHueSlider = Sld("Hue", page.transform, null, 0, 1, page.SetColorHue);
		page.colorSaturationSlider = Sld("Saturation", page.transform, null, 0, 1, page.SetColorSaturation);
		page.colorValueSlider = Sld("Value", page.transform, null, 0, 1, page.SetColorValue);
		// The saturation and value sliders each get a Swatch child. The door swatch is a separate
		// child of the page.
		page.colorSaturationSwatch = Img("Swatch", page.colorSaturationSlider.transform);
		page.colorValueSwatch = Img("Swatch", page.colorValueSlider.transform);
		Button close = Btn("ButtonClose", page.transform, "lang_back", Show(select));
		Scenes.Set(page, "selectedDefault", close);
		return page;
	}

	static WidgetImageResourceSelector ImageSelector(string name, Transform parent, string key, string listPath, UnityAction<string> onChanged)
	{
		WidgetImageResourceSelector w = Node(name, parent).AddComponent<WidgetImageResourceSelector>();
		Key("Label", w.transform, key);
		Scenes.Set(w, "image", Raw("Image", w.transform));
		// The list file path is handed to the selector as a plain string.
		Scenes.Set(w, "imageListFilePath", listPath);
		Btn("ButtonPrev", w.transform, null, () => w.NextImage(-1));
		Btn("ButtonNext", w.transform, null, () => w.NextImage(1));
		// onChanged receives the selected value as a string.
		w.onValueChanged.AddListener(onChanged);
		return w;
	}

	static MenuSettings BuildMenuSettings(Transform parent)
	{
		// Five settings pages: audio, controls, graphics, weather and keys. Tabs are built only
		// into NavPC; NavMobile gets its platform component but no tabs here.
		MenuSettings menu = Node("MenuSettings", parent).AddComponent<MenuSettings>();
		menu.settingsScript = setup;
		Key("Title", menu.transform, "lang_menu_setup");
		GameObject navMobile = Node("NavMobile", menu.transform);
		// Each nav object gets the platform component that matches its name, and both objects are
		// handed to the menu.
		navMobile.AddComponent<PlatformMobileOnly>();
		GameObject navPC = Node("NavPC", menu.transform);
		navPC.AddComponent<PlatformStandaloneOnly>();
		Scenes.Set(menu, "navControlsMobile", navMobile);
		Scenes.Set(menu, "navControlsPC", navPC);

		MenuSettingsAudio audio = SettingsPage<MenuSettingsAudio>("PageAudio", menu.transform);
		Scenes.Set(audio, "truckScript", truck);
		// Every volume slider ranges 0 to 1.
		Scenes.Set(audio, "musicVolSlider", Sld("Music", audio.transform, "lang_setup_volume_music", 0, 1, audio.OnMusicVolChanged));
		Scenes.Set(audio, "motorVolSlider", Sld("Motor", audio.transform, "lang_setup_volume_sound", 0, 1, audio.OnMotorVolChanged));
		Scenes.Set(audio, "ambientVolSlider", Sld("Ambient", audio.transform, "lang_setup_volume_ambient", 0, 1, audio.OnAmbientVolChanged));
		Scenes.Set(audio, "weatherVolSlider", Sld("Weather", audio.transform, "lang_setup_menu_weather", 0, 1, audio.OnWeatherVolChanged));

		MenuSettingsControls controls = SettingsPage<MenuSettingsControls>("PageControls", menu.transform);
		Scenes.Set(controls, "steeringSensitivityAtSpeed", Sld("SteeringAtSpeed", controls.transform, "lang_less_steering_high_speed", 0, 1, controls.OnSensitivityAtSpeedChanged));
		// The lambda drops isOn, because OnSteeringTiltToggled takes no argument.
		Scenes.Set(controls, "steeringTiltToggle", Tgl("SteeringTilt", controls.transform, "lang_setup_steering_tilt", isOn => controls.OnSteeringTiltToggled()));

		MenuSettingsGraphics graphics = SettingsPage<MenuSettingsGraphics>("PageGraphics", menu.transform);
		// Quality items are localization keys, so localize is true. Resolution gets an empty item
		// list and localize false. All three spinners call OnResolutionChanged.
		Scenes.Set(graphics, "qualitySpinner", Spinner("Quality", graphics.transform, "lang_setup_quality", true, graphics.OnResolutionChanged,
			"lang_quality_fastest", "lang_quality_fast", "lang_quality_simple", "lang_quality_good", "lang_quality_beautiful", "lang_quality_fantastic"));
		Scenes.Set(graphics, "resolutionSpinner", Spinner("Resolution", graphics.transform, "lang_setup_resolution", false, graphics.OnResolutionChanged));
		Scenes.Set(graphics, "fullscreenSpinner", Spinner("Display", graphics.transform, "lang_setup_display", true, graphics.OnResolutionChanged,
			"lang_setup_windowed", "lang_setup_fullscreen"));
		// Both distance sliders range 500 to 2000.
		Scenes.Set(graphics, "horizonSlider", Sld("Horizon", graphics.transform, "lang_setup_camera_far", 500, 2000, graphics.OnHorizonDistanceChanged));
		Scenes.Set(graphics, "treesSlider", Sld("Trees", graphics.transform, "lang_setup_trees_far", 500, 2000, graphics.OnTreesDistanceChanged));
		Scenes.Set(graphics, "buttonApply", Btn("ButtonApply", graphics.transform, "lang_apply", graphics.OnApply));
		// The graphics page's close button calls menu.CloseAll.
		Scenes.Set(graphics, "buttonClose", Btn("ButtonClose", graphics.transform, "lang_close", menu.CloseAll));

		MenuSettingsWeather weather = SettingsPage<MenuSettingsWeather>("PageWeather", menu.transform);
		Key("WeatherLabel", weather.transform, "lang_setup_weather_control");
		weather.weatherDynamic = Tgl("WeatherDynamic", weather.transform, "lang_setup_weather_dynamic", weather.OnWeatherDynamic);
		weather.weatherSunny = Tgl("WeatherSunny", weather.transform, "lang_setup_weather_sun", weather.OnWeatherSunny);
		weather.weatherCloudy = Tgl("WeatherCloudy", weather.transform, "lang_setup_weather_cloudy", weather.OnWeatherCloudy);
		weather.weatherSnowy = Tgl("WeatherSnowy", weather.transform, "lang_setup_weather_snow", weather.OnWeatherSnowy);
		// The four weather toggles form one group and the four time toggles a second. Turning one
		// on turns off only the others in its own group.
		Group(weather.weatherDynamic, weather.weatherSunny, weather.weatherCloudy, weather.weatherSnowy);
		Key("TimeLabel", weather.transform, "lang_setup_weather_daytime_control");
		weather.todDynamic = Tgl("TimeDynamic", weather.transform, "lang_setup_weather_dynamic", weather.OnTODDynamicChanged);
		weather.todMorning = Tgl("TimeMorning", weather.transform, "lang_setup_weather_morning", weather.OnTODMorningChanged);
		weather.todAfternoon = Tgl("TimeAfternoon", weather.transform, "lang_setup_weather_noon", weather.OnTODAfternoonChanged);
		weather.todEvening = Tgl("TimeEvening", weather.transform, "lang_setup_weather_evening", weather.OnTODEveningChanged);
		Group(weather.todDynamic, weather.todMorning, weather.todAfternoon, weather.todEvening);
		// Day length ranges 5 to 60, with an initially empty label under the slider. Fog ranges 3
		// to 9.
		weather.dayLengthSlider = Sld("DayLength", weather.transform, null, 5, 60, weather.OnDayLengthChanged);
		weather.dayLengthLabel = Txt("Label", weather.dayLengthSlider.transform, "");
		weather.fogSlider = Sld("Fog", weather.transform, "lang_strength_fog", 3, 9, weather.OnFogChanged);

		MenuSettingsKeys keys = SettingsPage<MenuSettingsKeys>("PageKeys", menu.transform);
		// Twenty commands, each becoming a row named Command_ plus the command, for example
		// Command_Horn.
		foreach (string command in new[] { "SteerLeft", "SteerRight", "AccelBtn", "BrakeBtn", "GearToggle", "GearForward", "GearReverse", "Horn", "Light", "Tow", "View", "ViewVertUp", "ViewVertDown", "ViewHorzLeft", "ViewHorzRight", "ViewZoomIn", "ViewZoomOut", "MapUI", "Radio", "Menu" })
			Command(command, keys.transform);
		// The true flag adds an invert toggle, so Accel and Brake get none.
		Axis("Steer", keys.transform, true);
		Axis("Accel", keys.transform, false);
		Axis("Brake", keys.transform, false);
		Axis("ViewVert", keys.transform, true);
		Axis("ViewHorz", keys.transform, true);
		Axis("ViewZoom", keys.transform, true);

		// Audio is the page shown by default.
		menu.subMenuDefault = audio;
		Tabs(navPC.transform,
			Tab("TabAudio", "lang_setup_menu_sound", audio),
			Tab("TabControls", "lang_setup_menu_controller", controls),
			Tab("TabGraphics", "lang_setup_menu_graphic", graphics),
			Tab("TabWeather", "lang_setup_menu_weather", weather),
			Tab("TabKeys", "lang_setup_menu_keys", keys));
		return menu;
	}

	static T SettingsPage<T>(string name, Transform parent) where T : MenuSettingsPage
	{
		// Every settings page receives setupScript by field name.
		T page = Node(name, parent).AddComponent<T>();
		Scenes.Set(page, "setupScript", setup);
		return page;
	}

	static WidgetSpinner Spinner(string name, Transform parent, string key, bool localize, UnityAction onChange, params string[] items)
	{
		// items is the params array and is empty when no items are passed.
		WidgetSpinner w = Node(name, parent).AddComponent<WidgetSpinner>();
		Key("Title", w.transform, key);
		w.items = items;
		Scenes.Set(w, "label", Txt("Label", w.transform, ""));
		Scenes.Set(w, "buttonPrev", Btn("ButtonPrev", w.transform, null, () => w.SelectNext(-1)));
		Scenes.Set(w, "buttonNext", Btn("ButtonNext", w.transform, null, () => w.SelectNext(1)));
		Scenes.Set(w, "localize", localize);
		// The spinner's onChange passes an index, which this lambda drops. The handler is called
		// with no argument.
		w.onChange.AddListener(index => onChange());
		return w;
	}

	// A cInput command with its two bound keys; pressing a key button rebinds that slot.
	static void Command(string command, Transform parent)
	{
		// Each key label is the Key text inside its own button. Clicking a button calls
		// OnClickPrimary or OnClickSecondary.
		WidgetCommand w = Node("Command_" + command, parent).AddComponent<WidgetCommand>();
		Scenes.Set(w, "command", command);
		Scenes.Set(w, "commandLabel", Txt("Label", w.transform, ""));
		Scenes.Set(w, "primaryLabel", Txt("Key", Btn("ButtonPrimary", w.transform, null, w.OnClickPrimary).transform, ""));
		Scenes.Set(w, "secondaryLabel", Txt("Key", Btn("ButtonSecondary", w.transform, null, w.OnClickSecondary).transform, ""));
	}

	static void Axis(string axis, Transform parent, bool invertible)
	{
		WidgetCommandAxis w = Node("Axis_" + axis, parent).AddComponent<WidgetCommandAxis>();
		// The label key is built from the axis name: Steer gives lang_command_steer and ViewZoom
		// gives lang_command_viewzoom.
		Key("Label", w.transform, "lang_command_" + axis.ToLowerInvariant());
		Scenes.Set(w, "axisName", axis);
		// Sensitivity ranges 0 to 100. Its value text is a child of the slider.
		Slider sensitivity = Sld("Sensitivity", w.transform, "lang_setup_sensitivity", 0, 100, w.OnSensitivityChanged);
		Scenes.Set(w, "sensitivitySlider", sensitivity);
		Scenes.Set(w, "sensitivityLabel", Txt("Value", sensitivity.transform, ""));
		if (invertible) Scenes.Set(w, "invertToggle", Tgl("Invert", w.transform, "lang_setup_invert", w.OnInvertChanged));
	}

	static Menu BuildMenuHelp(Transform parent)
	{
		// A scroll list whose content holds three tab toggles. The help pages are children of the
		// menu, not of the list.
		Menu menu = Node("MenuHelp", parent).AddComponent<Menu>();
		Key("Title", menu.transform, "lang_menu_help");
		ScrollRect list = Node("List", menu.transform).AddComponent<ScrollRect>();
		list.content = (RectTransform)Node("Content", list.transform).transform;
		MenuHelpCategory driving = HelpCategory("driving", menu.transform);
		MenuHelpCategory jobs = HelpCategory("jobs", menu.transform);
		MenuHelpCategory trucks = HelpCategory("trucks", menu.transform);
		menu.subMenuDefault = driving;
		Tabs(list.content,
			Tab("TabDriving", "lang_help_driving", driving),
			Tab("TabJobs", "lang_help_jobs", jobs),
			Tab("TabTrucks", "lang_help_trucks", trucks));
		// Iterates only the content's direct children, which are the three tab toggles. Their
		// labels sit one level deeper.
		foreach (Transform tab in list.content) tab.gameObject.AddComponent<ScrollRectItem>();
		return menu;
	}

	// A help page: its text names the help file, which MenuHelpCategory loads in its place.
	static MenuHelpCategory HelpCategory(string page, Transform parent)
	{
		GameObject g = Node(page, parent);
		// The page name, for example jobs, becomes the Text's initial text.
		g.AddComponent<Text>().text = page;
		MenuHelpCategory category = g.AddComponent<MenuHelpCategory>();
		category.scrollRect = g.AddComponent<ScrollRect>();
		// Each page scrolls itself: its own transform is the ScrollRect content.
		category.scrollRect.content = (RectTransform)g.transform;
		return category;
	}

	// Shown by itself on a first start: how a job goes.
	static Menu BuildMenuTutorial(Transform parent)
	{
		Menu menu = Node("MenuTutorial", parent).AddComponent<Menu>();
		Key("Title", menu.transform, "lang_menu_tutorial");
		// A second jobs page is built under the tutorial, separate from the one in the help menu.
		menu.subMenuDefault = HelpCategory("jobs", menu.transform);
		Button close = Btn("ButtonClose", menu.transform, "lang_close", menu.CloseAll);
		Scenes.Set(menu, "selectedDefault", close);
		return menu;
	}

	// ---- dialogs (hidden until something opens them) ----
	static DialogJobQuit dialogJobQuit;
	/// <summary>
	/// Set by BuildDialogs and captured by Show in menu buttons. These are kept as fields because
	/// the menu builders need them after BuildDialogs returns.
	/// </summary>
	static DialogQuit dialogQuit;
	static DialogIAP dialogIAP;

	static void BuildDialogs(Transform ui)
	{
		Transform dialogs = Node("Dialogs", ui).transform;

		DialogJobFinish finish = Node("DialogJobFinish", dialogs).AddComponent<DialogJobFinish>();
		finish.game = game;
		finish.truck = truck;
		Scenes.Set(finish, "economy", economy);
		Key("Title", finish.transform, "lang_job_finished");
		finish.jobDistance = Row("Distance", finish.transform, "lang_report_distance", NumberFormat.Integer, false);
		finish.jobTime = Row("Time", finish.transform, "lang_report_time", NumberFormat.Time, false);
		finish.jobDeliveries = Row("Deliveries", finish.transform, "lang_report_deliveries", NumberFormat.Integer, false);
		finish.jobGross = Row("Gross", finish.transform, "lang_report_gross", NumberFormat.Currency, true);
		finish.jobCancelled = Row("Cancelled", finish.transform, "lang_report_cancelled", NumberFormat.Currency, true);
		finish.jobFuel = Row("Fuel", finish.transform, "lang_report_fuel", NumberFormat.Currency, true);
		finish.jobDamage = Row("Damage", finish.transform, "lang_report_damage", NumberFormat.Currency, true);
		finish.jobTowed = Row("Towed", finish.transform, "lang_report_towed", NumberFormat.Currency, true);
		Scenes.Set(finish, "jobScoreDeliveryLocations", Row("DeliveryLocations", finish.transform, "lang_report_delivery_locations", NumberFormat.Integer, false));
		Scenes.Set(finish, "jobScoreSpeed", Row("AverageSpeed", finish.transform, "lang_report_average_speed", NumberFormat.Integer, false));
		// An empty Rule node, placed between the average speed row and the score row.
		Scenes.Set(finish, "jobRule", Node("Rule", finish.transform));
		Scenes.Set(finish, "jobScore", Row("Score", finish.transform, "lang_report_score", NumberFormat.Integer, false));
		finish.jobNet = Row("Net", finish.transform, "lang_report_net", NumberFormat.Currency, true);
		// OK calls OnButtonOk and is also the default selection.
		Scenes.Set(finish, "selectedDefault", Btn("ButtonOk", finish.transform, "lang_ok", finish.OnButtonOk));
		game.dialogJobFinish = finish;

		dialogJobQuit = Node("DialogJobQuit", dialogs).AddComponent<DialogJobQuit>();
		// The job quit dialog refers to the finish dialog, so finish is built first.
		dialogJobQuit.jobFinish = finish;
		dialogJobQuit.label = Txt("Label", dialogJobQuit.transform, "");
		Btn("ButtonYes", dialogJobQuit.transform, "lang_yes", dialogJobQuit.OnQuitJob);
		// No is the default selection; Yes calls OnQuitJob.
		Scenes.Set(dialogJobQuit, "selectedDefault", Btn("ButtonNo", dialogJobQuit.transform, "lang_no", dialogJobQuit.OnButtonClose));

		DialogTow tow = Node("DialogTow", dialogs).AddComponent<DialogTow>();
		tow.game = game;
		tow.truckScript = truck;
		tow.label = Txt("Label", tow.transform, "");
		Btn("ButtonBuy", tow.transform, "lang_tow", tow.OnPurchaseTow);
		Scenes.Set(tow, "selectedDefault", Btn("ButtonCancel", tow.transform, "lang_cancel", tow.OnButtonClose));
		game.dialogTow = tow;

		dialogQuit = Node("DialogQuit", dialogs).AddComponent<DialogQuit>();
		dialogQuit.game = game;
		dialogQuit.label = Txt("Label", dialogQuit.transform, "");
		Btn("ButtonQuit", dialogQuit.transform, "lang_quit", dialogQuit.OnButtonQuit);
		Scenes.Set(dialogQuit, "selectedDefault", Btn("ButtonCancel", dialogQuit.transform, "lang_cancel", dialogQuit.OnButtonClose));

		Dialog noFuel = Node("DialogNoFuel", dialogs).AddComponent<Dialog>();
		Key("Title", noFuel.transform, "lang_no_fuel");
		Key("Label", noFuel.transform, "lang_no_fuel_refilled");
		Scenes.Set(noFuel, "selectedDefault", Btn("ButtonOk", noFuel.transform, "lang_ok", noFuel.OnButtonClose));
		// The truck gets a plain Dialog that has only localized text and an OK button.
		Scenes.Set(truck, "dialogNoFuel", noFuel);

		DialogIAP iap = dialogIAP = Node("DialogIAP", dialogs, typeof(CanvasGroup)).AddComponent<DialogIAP>();
		Key("Title", iap.transform, "lang_funds");
		// Three offers. offerIds is indexed with the same i, so StoreManager.itemIds needs at
		// least three entries, or the offerId line throws IndexOutOfRangeException.
		int[] amounts = { 10000, 50000, 100000 };
		string[] offerIds = StoreManager.itemIds;
		iap.offers = new DialogIAP.OfferInfo[amounts.Length];
		iap.offerButtons = new Button[amounts.Length];
		for (int i = 0; i < amounts.Length; i++)
		{
			// A fresh copy for each iteration. A for loop's i is one variable shared by all the
			// lambdas, so capturing i would make every button call Purchase(3).
			int index = i;
			iap.offers[i].amount = amounts[i];
			iap.offers[i].offerId = offerIds[i];
			Button offer = iap.offerButtons[i] = Btn("Offer" + (i + 1), iap.transform, null, () => iap.Purchase(index));
			// The amount, for example 10000, is the label's text. Its TextLocalized is set to
			// ContentType.Currency.
			Txt("Label", offer.transform, amounts[i].ToString()).gameObject.AddComponent<TextLocalized>().type = ContentType.Currency;
		}
		Scenes.Set(iap, "selectedDefault", Btn("ButtonClose", iap.transform, "lang_close", iap.OnDialogIAPClose));

		DialogCheats cheats = Node("DialogCheats", dialogs).AddComponent<DialogCheats>();
		// No children; the dialog only receives economy and is handed to the game.
		cheats.economy = economy;
		game.dialogCheats = cheats;

		// Runs only after every dialog is wired. It covers the direct children of Dialogs, which
		// are all six dialogs.
		foreach (Transform dialog in dialogs) dialog.gameObject.SetActive(false);
	}

	// ---- building blocks ----

	// A UI object: its transform is a RectTransform.
	static GameObject Node(string name, Transform parent, params Type[] components)
	{
		// Scenes.Obj makes the named object under parent. Adding a RectTransform then replaces
		// Unity's plain Transform, which is why the casts to RectTransform elsewhere succeed. The
		// extra components are added in the order given.
		GameObject g = Scenes.Obj(name, parent);
		g.AddComponent<RectTransform>();
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}

	static RectTransform Frame(string name, Transform parent, float width, float height)
	{
		RectTransform rect = (RectTransform)Node(name, parent).transform;
		// With RectTransform's default anchors meeting in one point, sizeDelta is the size, for
		// example 300 by 300.
		rect.sizeDelta = new Vector2(width, height);
		return rect;
	}


	static Text Txt(string name, Transform parent, string text)
	{
		// Fields that scripts fill in later are created with an empty string.
		Text t = Node(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	// A label holding a key of in_game.txt, translated on its first frame.
	static Text Key(string name, Transform parent, string key)
	{
		// The text is the key itself. TextLocalized is added only after the text is set, so it
		// finds the key.
		Text t = Txt(name, parent, key);
		t.gameObject.AddComponent<TextLocalized>();
		return t;
	}

	static Image Img(string name, Transform parent)
	{
		return Node(name, parent).AddComponent<Image>();
	}

	static RawImage Raw(string name, Transform parent)
	{
		return Node(name, parent).AddComponent<RawImage>();
	}

	static Button Btn(string name, Transform parent, string key, UnityAction onClick)
	{
		// A null key adds no Label child. A null onClick adds no listener; that is used where a
		// component added afterwards, or the caller, wires the click.
		Button b = Node(name, parent).AddComponent<Button>();
		if (key != null) Key("Label", b.transform, key);
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	static Toggle Tgl(string name, Transform parent, string key, UnityAction<bool> onChanged)
	{
		// Same null rules as Btn, for the label and the value listener.
		Toggle t = Node(name, parent).AddComponent<Toggle>();
		if (key != null) Key("Label", t.transform, key);
		if (onChanged != null) t.onValueChanged.AddListener(onChanged);
		return t;
	}

	static Slider Sld(string name, Transform parent, string key, float min, float max, UnityAction<float> onChanged)
	{
		// The range runs from min to max, for example 500 to 2000 for horizon. Unlike Btn and Tgl,
		// there is no null check on the handler, and every caller passes one.
		Slider s = Node(name, parent).AddComponent<Slider>();
		s.maxValue = max;
		s.minValue = min;
		if (key != null) Key("Label", s.transform, key);
		s.onValueChanged.AddListener(onChanged);
		return s;
	}

	static WidgetValue Value(string name, Transform parent, string key)
	{
		// A localized label and a value text that starts empty.
		WidgetValue w = Node(name, parent).AddComponent<WidgetValue>();
		w.label = Key("Label", w.transform, key);
		w.value = Txt("Value", w.transform, "");
		return w;
	}

	static MenuMainReportItem Row(string name, Transform parent, string key, NumberFormat format, bool colorized)
	{
		// Stores the number format and the colorize flag on the report item, next to an empty
		// Number text.
		MenuMainReportItem item = Node(name, parent).AddComponent<MenuMainReportItem>();
		Key("Label", item.transform, key);
		item.numberText = Txt("Number", item.transform, "");
		item.numberFormat = format;
		item.numberColorized = colorized;
		return item;
	}

	static UnityAction Show(Menu menu)
	{
		// Captures the menu reference at the time Show is called, not at click time; a null passed
		// here stays null.
		return () => menu.SetVisible(true);
	}

	static UnityAction Show(Dialog dialog)
	{
		// Shows a dialog by activating its GameObject, not through SetVisible.
		return () => dialog.gameObject.SetActive(true);
	}

	/// <summary>
	/// Gathers one tab's object name, label key and target menu for Tabs.
	/// </summary>
	struct TabInfo
	{
		public string name, key;
		public Menu menu;
	}

	static TabInfo Tab(string name, string key, Menu menu)
	{
		return new TabInfo { name = name, key = key, menu = menu };
	}

	// The tab toggles of sibling menus: each menu pulls its visibility from its tab, and the tabs
	// form a toggle group.
	static void Tabs(Transform bar, params TabInfo[] tabs)
	{
		Toggle[] toggles = new Toggle[tabs.Length];
		for (int i = 0; i < tabs.Length; i++)
		{
			// Each toggle calls the menu's SetVisible with its on state. The menu also gets its
			// toggle back in menu.toggle.
			toggles[i] = Tgl(tabs[i].name, bar, tabs[i].key, tabs[i].menu.SetVisible);
			tabs[i].menu.toggle = toggles[i];
		}
		// The group is formed only after every toggle exists, so each listener sees the whole
		// array.
		Group(toggles);
	}

	// A toggle group: a toggle turned on turns the others off.
	static void Group(params Toggle[] toggles)
	{
		foreach (Toggle t in toggles)
		{
			// A per-toggle copy that the listener compares against, so a toggle never turns itself
			// off.
			Toggle self = t;
			t.onValueChanged.AddListener(isOn =>
			{
				// Setting other.isOn to false fires that toggle's own listeners with false, which
				// hides its menu; its group listener ignores false, so nothing loops. Turning a
				// toggle off never turns another on, so all of them can be off at once.
				if (isOn) foreach (Toggle other in toggles) if (other != self) other.isOn = false;
			});
		}
	}
}
