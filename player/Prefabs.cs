// The prefabs, built in code: every path the game's scripts load with Resources.Load, and the assets the
// scenes hold in fields (the vehicle, the dust emitter, the traffic car, the cockpits). Only the children
// and components the scripts look up or read; a renderer stands for a mesh. The engine builds each one the
// first time it is asked for, outside the scene.
using UnityEngine;

public static class Prefabs
{
	// Assets held in fields, registered under paths of their own: TruckScript.edy_car (the vehicle that
	// Init_Truck puts a truck model on), TruckScript.StaubEmitter (the dust on the front wheels; TruckScript
	// adds StaubEmitterScript), CarMainScript.prefabCar (CarMainScript adds CarKIScript) and
	// CockpitScript.cockpitPrefabs (by layout, 1 to 5).
	public const string EdyCar = "prefabs/vehicle";
	public const string DustEmitter = "prefabs/staub_emitter";
	public static readonly string[] TrafficCars = { "prefabs/traffic_car" };
	const string CockpitPath = "prefabs/cockpit_";

	// The truck models (utils' truck names, whose first is empty) and the trailer numbers of db_goods.
	internal static readonly string[] Trucks = System.Array.FindAll(utils.truckNames, name => name.Length > 0);
	static readonly int[] TrailerNumbers = { 1, 2, 3, 4 };

	public static void Register()
	{
		Engine.RegisterPrefab(EdyCar, BuildVehicle);
		Engine.RegisterPrefab(DustEmitter, BuildStaubEmitter);
		foreach (string path in TrafficCars) Engine.RegisterPrefab(path, BuildTrafficCar);
		for (int n = 1; n <= 5; n++)
		{
			int layout = n;
			Engine.RegisterPrefab(CockpitPath + layout, () => BuildCockpit(layout));
		}
		foreach (string truck in Trucks)
		{
			string t = truck;
			Engine.RegisterPrefab(TruckPath(t), () => BuildTruck(t));
		}
		foreach (int number in TrailerNumbers)
		{
			int nr = number;
			Engine.RegisterPrefab("3d/trailer" + nr + "/prefab_trailer" + nr, () => BuildTrailer(nr));
		}
		Engine.RegisterPrefab("3d/trailer_zwischen/prefab_trailer_zwischen", BuildTrailerZwischen);
		Engine.RegisterPrefab("3d/action_point/prefab_action_icons", BuildActionIcons);
		Engine.RegisterPrefab("lampen/signal", BuildSignal);
	}

	internal static GameObject Cockpit(int layout) { return (GameObject)Resources.Load(CockpitPath + layout); }

	internal static string TruckPath(string truck) { return "3d/" + truck + "/prefab_" + truck; }

	// ---- building blocks ----

	// An object with a renderer (a unit cube) at a local position, scaled to the given size.
	internal static GameObject Part(string name, Transform parent, Vector3 localPosition, Vector3 size)
	{
		GameObject g = Spot(name, parent, localPosition);
		g.transform.localScale = size;
		g.AddComponent<MeshRenderer>();
		return g;
	}

	// An empty object at a local position.
	internal static GameObject Spot(string name, Transform parent, Vector3 localPosition)
	{
		GameObject g = Scenes.Obj(name, parent);
		g.transform.localPosition = localPosition;
		return g;
	}


	internal static Material NamedMaterial(string name) { return new Material((Shader)null) { name = name }; }

	// ---- the vehicle: what Init_Truck, Init_EdyPhysic and Init_Truck_Sound find on it ----
	static GameObject BuildVehicle()
	{
		GameObject car = Scenes.Obj("vehicle", null, typeof(Rigidbody), typeof(CarSettings), typeof(CarSound), typeof(CarDamage));
		CarControl control = car.AddComponent<CarControl>();
		Spot("CoM", car.transform, Vector3.zero);
		GameObject mesh = Spot("Mesh", car.transform, Vector3.zero);
		Spot("Body", mesh.transform, Vector3.zero);
		GameObject wheels = Spot("Wheels", mesh.transform, Vector3.zero);
		GameObject colliders = Spot("CollidersWheels", car.transform, Vector3.zero);
		string[] sides = { "FL", "FR", "RL", "RR" };
		Vector3[] at = { new Vector3(-1f, 0.5f, 1.5f), new Vector3(1f, 0.5f, 1.5f), new Vector3(-1f, 0.5f, -1.5f), new Vector3(1f, 0.5f, -1.5f) };
		CarWheel[] carWheels = new CarWheel[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject pivot = Spot("Pivot" + sides[i], wheels.transform, at[i]);
			GameObject wheelMesh = Spot("WheelMesh" + sides[i], pivot.transform, Vector3.zero);
			Spot("Cylinder", wheelMesh.transform, Vector3.zero);
			GameObject wheel = Spot("Wheel" + sides[i], colliders.transform, at[i]);
			carWheels[i] = wheel.AddComponent<CarWheel>();
			carWheels[i].m_wheel = wheel.AddComponent<WheelCollider>();
		}
		control.WheelFL = carWheels[0];
		control.WheelFR = carWheels[1];
		control.WheelRL = carWheels[2];
		control.WheelRR = carWheels[3];
		GameObject audio = Spot("Audio", car.transform, Vector3.zero);
		foreach (string source in new[] { "Engine", "Transmission", "Skid", "Offroad", "BodyDrag" })
			Scenes.Obj(source, audio.transform, typeof(AudioSource));
		return car;
	}

	// ---- a truck model: Init_Truck parents it to the vehicle as "body" at truck_scale 2 ----
	static GameObject BuildTruck(string truck)
	{
		GameObject body = Scenes.Obj("prefab_" + truck, null);
		Transform t = body.transform;
		Part("karosserie", t, new Vector3(0f, 1.3f, 0.4f), new Vector3(2f, 1.6f, 4f)).renderer.material = NamedMaterial("CarPaint");
		Vector3 wheel = new Vector3(0.25f, 0.5f, 0.5f);
		Part("WheelFL", t, new Vector3(-0.9f, 0.25f, 1.6f), wheel);
		Part("WheelFR", t, new Vector3(0.9f, 0.25f, 1.6f), wheel);
		Part("WheelRL2", t, new Vector3(-0.9f, 0.25f, -1.4f), wheel);
		Part("WheelRR2", t, new Vector3(0.9f, 0.25f, -1.4f), wheel);
		// The heavier trucks have a second rear axle that copies the driven one.
		if (truck == "truck8" || truck == "truck9")
		{
			Part("WheelRL1", t, new Vector3(-0.9f, 0.25f, -0.8f), wheel);
			Part("WheelRR1", t, new Vector3(0.9f, 0.25f, -0.8f), wheel);
		}
		Part("kupplung", t, new Vector3(0f, 0.6f, -1.2f), new Vector3(0.4f, 0.1f, 0.4f));
		Part("ausstieg", t, new Vector3(-1.1f, 0.6f, 1.2f), new Vector3(0.1f, 0.4f, 0.3f));
		Light headlights = Spot("swerfer", t, new Vector3(0f, 0.8f, 2.5f)).AddComponent<Light>();
		headlights.type = LightType.Spot;
		Part("front_light_1", t, new Vector3(-0.8f, 0.6f, 2.45f), new Vector3(0.3f, 0.2f, 0.05f));
		Part("front_light_2", t, new Vector3(0.8f, 0.6f, 2.45f), new Vector3(0.3f, 0.2f, 0.05f));
		Part("back_light_1", t, new Vector3(-0.8f, 0.5f, -2.1f), new Vector3(0.3f, 0.2f, 0.05f));
		Part("back_light_2", t, new Vector3(0.8f, 0.5f, -2.1f), new Vector3(0.3f, 0.2f, 0.05f));
		Part("rspiegel_1", t, new Vector3(-1.2f, 1.6f, 2f), new Vector3(0.05f, 0.4f, 0.2f));
		Part("rspiegel_2", t, new Vector3(1.2f, 1.6f, 2f), new Vector3(0.05f, 0.4f, 0.2f));
		Part("sign_door", t, new Vector3(-1.02f, 1.2f, 1.4f), new Vector3(0.02f, 0.5f, 0.8f));
		Part("sign_door.2", t, new Vector3(1.02f, 1.2f, 1.4f), new Vector3(0.02f, 0.5f, 0.8f));
		GameObject driver = Part("sign_driver", t, new Vector3(0f, 2.05f, 2f), new Vector3(1.2f, 0.2f, 0.05f));
		GameObject driverText = Part("sign_driver_text", driver.transform, Vector3.zero, Vector3.one);
		driverText.AddComponent<TextMesh>();
		Part("sign_truck", t, new Vector3(0f, 0.4f, 2.45f), new Vector3(0.5f, 0.12f, 0.02f));
		// Cab and chassis: Init_Truck gives each colliN a BoxCollider and a TruckCollisionScript.
		Spot("colli1", t, new Vector3(0f, 1.3f, 1.5f)).transform.localScale = new Vector3(2.2f, 1.6f, 1.6f);
		Spot("colli2", t, new Vector3(0f, 0.7f, -0.6f)).transform.localScale = new Vector3(2f, 0.6f, 3.2f);
		// The standard truck carries the beacon that turns while a trailer is hauled.
		if (truck == "truck3")
		{
			GameObject beacon = Part("rundumleuchte", t, new Vector3(0f, 2.2f, 1.5f), new Vector3(0.2f, 0.15f, 0.2f));
			beacon.AddComponent<Light>();
			beacon.renderer.material = NamedMaterial("orange");
			beacon.AddComponent<RundumLeuchteScript>();
		}
		return body;
	}

	// ---- a trailer: what Init_Trailer, Setze_Stuetze, the advert and light calls find on it ----
	// Its front (the king pin) is at the origin; Init_Trailer scales it by about 1.18.
	static GameObject BuildTrailer(int nr)
	{
		GameObject trailer = Scenes.Obj("prefab_trailer" + nr, null);
		Transform t = trailer.transform;
		GameObject subD = Spot("subD", t, Vector3.zero);
		Transform standParent = subD.transform;
		if (nr == 1) standParent = Spot("subD_7", subD.transform, Vector3.zero).transform;
		if (nr == 2) standParent = Spot("subD_1", subD.transform, Vector3.zero).transform;
		Part("stuetze", standParent, new Vector3(0f, 0.4f, -1.5f), new Vector3(2f, 0.8f, 0.2f));
		Vector3 wheel = new Vector3(0.25f, 0.5f, 0.5f);
		Part("wheel1", t, new Vector3(-0.9f, 0.25f, -7.4f), wheel);
		Part("wheel2", t, new Vector3(0.9f, 0.25f, -7.4f), wheel);
		Part("wheel3", t, new Vector3(-0.9f, 0.25f, -8.2f), wheel);
		Part("wheel4", t, new Vector3(0.9f, 0.25f, -8.2f), wheel);
		Part("colli1", t, new Vector3(0f, 1.6f, -4.8f), new Vector3(2.4f, 2.4f, 9.2f));
		Spot("kupplung_h", t, new Vector3(0f, 0f, -9.8f));
		Part("mod_werbung1", t, new Vector3(-1.22f, 1.8f, -4.8f), new Vector3(0.02f, 1.5f, 6f));
		Part("mod_werbung2", t, new Vector3(1.22f, 1.8f, -4.8f), new Vector3(0.02f, 1.5f, 6f));
		Part("back_light_1", t, new Vector3(-1f, 0.5f, -9.45f), new Vector3(0.3f, 0.2f, 0.05f));
		Part("back_light_2", t, new Vector3(1f, 0.5f, -9.45f), new Vector3(0.3f, 0.2f, 0.05f));
		return trailer;
	}

	// The dolly between two trailers: hooked at the front trailer's kupplung_h, the next trailer at
	// kuppel_auflieger (both on the ground, where the units' origins are).
	static GameObject BuildTrailerZwischen()
	{
		GameObject dolly = Scenes.Obj("prefab_trailer_zwischen", null);
		Transform t = dolly.transform;
		Vector3 wheel = new Vector3(0.25f, 0.5f, 0.5f);
		Part("wheel1", t, new Vector3(-0.9f, 0.25f, -1f), wheel);
		Part("wheel2", t, new Vector3(0.9f, 0.25f, -1f), wheel);
		Part("wheel3", t, new Vector3(-0.9f, 0.25f, -1.8f), wheel);
		Part("wheel4", t, new Vector3(0.9f, 0.25f, -1.8f), wheel);
		Part("colli1", t, new Vector3(0f, 0.6f, -1.5f), new Vector3(2f, 0.5f, 2.5f));
		Spot("kuppel_auflieger", t, new Vector3(0f, 0f, -2.5f));
		return dolly;
	}

	// ---- an action point: a trigger around a delivery point, five goods icons and the ring ----
	static GameObject BuildActionIcons()
	{
		GameObject ap = Scenes.Obj("prefab_action_icons", null);
		BoxCollider area = ap.AddComponent<BoxCollider>();
		area.isTrigger = true;
		area.center = new Vector3(0f, 3f, 0f);
		area.size = new Vector3(16f, 6f, 16f);
		ActionPointTrigger trigger = ap.AddComponent<ActionPointTrigger>();
		ActionPointScript[] icons = new ActionPointScript[5];
		for (int j = 1; j <= 5; j++)
			icons[j - 1] = Part("icon_" + j, ap.transform, new Vector3(-6f + 2f * j, 6f, 0f), new Vector3(1.5f, 1.5f, 0.1f)).AddComponent<ActionPointScript>();
		trigger.ActionPoints = icons;
		ZielKreisScript ring = Part("kreis", ap.transform, Vector3.zero, new Vector3(16f, 0.05f, 16f)).AddComponent<ZielKreisScript>();
		ring.ap_list = icons;
		ring.colorActive = Color.green;
		ring.colorInactive = new Color(1f, 1f, 1f, 0.3f);
		return ap;
	}

	// The blinking light WindradScript puts on top of a windmill; its halo fades with distance.
	static GameObject BuildSignal()
	{
		GameObject signal = Scenes.Obj("signal", null);
		Light light = signal.AddComponent<Light>();
		light.color = Color.red;
		signal.AddComponent<DistanceFadeScript>().halo = signal.AddComponent<LensFlare>();
		return signal;
	}

	static GameObject BuildStaubEmitter()
	{
		return Scenes.Obj("StaubEmitter", null, typeof(ParticleEmitter), typeof(ParticleRenderer));
	}

	// A traffic car: CarMainScript scales it by 100, so its parts are small. CarKIScript lights the
	// parts it finds by name.
	static GameObject BuildTrafficCar()
	{
		GameObject car = Scenes.Obj("traffic_car", null);
		Transform t = car.transform;
		Part("body", t, new Vector3(0f, 0.008f, 0.025f), new Vector3(0.018f, 0.012f, 0.045f));
		Part("spotlight_", t, new Vector3(0f, 0.008f, 0.048f), new Vector3(0.002f, 0.002f, 0.002f));
		Part("front_light_", t, new Vector3(-0.006f, 0.007f, 0.048f), new Vector3(0.003f, 0.002f, 0.001f));
		Part("front_light_.2", t, new Vector3(0.006f, 0.007f, 0.048f), new Vector3(0.003f, 0.002f, 0.001f));
		Part("back_light_", t, new Vector3(-0.006f, 0.007f, 0.002f), new Vector3(0.003f, 0.002f, 0.001f));
		Part("back_light_.2", t, new Vector3(0.006f, 0.007f, 0.002f), new Vector3(0.003f, 0.002f, 0.001f));
		return car;
	}

	// Cockpit layout 1 has a "lenkrad", the others a "Steuer" (CockpitScript.Show_Cockpit).
	static GameObject BuildCockpit(int layout)
	{
		GameObject cockpit = Scenes.Obj("cockpit_" + layout, null);
		Spot(layout == 1 ? "lenkrad" : "Steuer", cockpit.transform, new Vector3(-0.4f, 1.1f, 0.3f));
		return cockpit;
	}
}
