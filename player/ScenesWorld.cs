// The world scenes: the map (map_1), the cockpit and the truck preview. Only what the game's scripts look
// up by name or path, read through their fields, or instantiate; a renderer stands for a mesh.
using System.Globalization;
using UnityEngine;

public static partial class Scenes
{
	// ---- map_1 ----
	// The depot is at the origin, the delivery points where db_mp puts them; the truck starts 20 units
	// south of the depot, facing it. The terrain counts as road within about 1000 units of the depot and
	// as grass (off-road) beyond.
	static void BuildMap()
	{
		GameObject level = Obj("LEVEL", null);
		BuildMission(level.transform);
		BuildFuelStation(level.transform);
		Obj("CARS", level.transform);
		GameObject sites = Obj("BAUSTELLEN", level.transform);
		// The obstacles stand on the ground, as high as a truck's chassis and cab reach.
		Box(Obj("baustelle_1", sites.transform, new Vector3(-160f, 0f, 30f)), new Vector3(6f, 2f, 2f));
		GameObject oldCars = Obj("OLD_CAR", level.transform);
		Box(Obj("old_car_1", oldCars.transform, new Vector3(-110f, 0f, -70f)), new Vector3(2f, 1.5f, 4.5f));
		Obj("Directional light", level.transform).AddComponent<Light>().type = LightType.Directional;
		BuildPlacedObjects(level.transform);

		GameObject map = Obj("MAP", null);
		BuildStreet(map.transform);
		BuildTerrain(map.transform);
		BuildTerrainGrid(map.transform);

		GameObject marker = Prefabs.Part("depot_marker", null, new Vector3(0f, 0.1f, 0f), Vector3.one);
		Prefabs.Part("pfeil", marker.transform, Vector3.zero, Vector3.one).AddComponent<ZielPfeilScript>();

		Light sun = Obj("Sun_Moon", null).AddComponent<Light>();
		sun.type = LightType.Directional;
		GameObject ambient = Obj("AMBIENT_SOUND", null);
		Obj("ambient_birds", ambient.transform, typeof(AudioSource));
		Obj("ambient_wind", ambient.transform, typeof(AudioSource));
		BuildUniStorm(sun);
	}

	static BoxCollider Box(GameObject obstacle, Vector3 size)
	{
		BoxCollider box = obstacle.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, size.y / 2f, 0f);
		box.size = size;
		return box;
	}

	static void BuildMission(Transform level)
	{
		Transform mission = Obj("MISSION", level).transform;
		Prefabs.Part("depot", mission, Vector3.zero, new Vector3(12f, 0.1f, 12f));
		TextAsset db = (TextAsset)Resources.Load("_datenbank/db_mp");
		foreach (string record in db.text.Replace("\r", "").Replace("\n", "").Split('#'))
		{
			if (record.Length < 3) continue;
			string[] p = record.Split(';');
			Prefabs.Part(p[0], mission, new Vector3(float.Parse(p[4], CultureInfo.InvariantCulture), 0f, float.Parse(p[5], CultureInfo.InvariantCulture)), new Vector3(8f, 0.1f, 8f));
		}
		Prefabs.Spot("save_1", mission, new Vector3(100f, 0f, -300f));
		Prefabs.Spot("save_2", mission, new Vector3(-500f, 0f, -100f));
		Prefabs.Spot("save_3", mission, new Vector3(400f, 0f, 500f));
		Prefabs.Spot("truck_start1", mission, new Vector3(0f, 0f, -20f));
	}

	// A fuel station: TankstellenScript fills the tank while the truck is within 6 units of a tank_punkt.
	static void BuildFuelStation(Transform level)
	{
		GameObject station = Obj("tankstelle_1", Obj("TANKSTELLE", level).transform, new Vector3(150f, 0f, -150f));
		station.AddComponent<TankstellenScript>();
		Prefabs.Part("tank_punkt_1", station.transform, new Vector3(-4f, 0.05f, 0f), new Vector3(3f, 0.1f, 6f));
		Prefabs.Part("tank_punkt_2", station.transform, new Vector3(4f, 0.05f, 0f), new Vector3(3f, 0.1f, 6f));
	}

	// One of each script the map places, away from the roads between the depot and the delivery points.
	static void BuildPlacedObjects(Transform level)
	{
		// A street lamp: knocked over when something touches it above 0.5.
		GameObject lamp = Obj("lamp_1", level, new Vector3(-120f, 0f, -20f));
		BoxCollider post = lamp.AddComponent<BoxCollider>();
		post.isTrigger = true;
		post.center = new Vector3(0f, 3f, 0f);
		post.size = new Vector3(0.3f, 6f, 0.3f);
		lamp.AddComponent<Rigidbody>().isKinematic = true;
		Light lampLight = Prefabs.Spot("light", lamp.transform, new Vector3(0f, 6f, 0f)).AddComponent<Light>();
		lampLight.gameObject.AddComponent<LensFlare>();
		lamp.AddComponent<LampenScript>().objLight = lampLight;

		Obj("windrad_1", level, new Vector3(-200f, 0f, -60f)).AddComponent<WindradScript>();
		Obj("werbung_drehend", level, new Vector3(-130f, 3f, 10f)).AddComponent<RotateAxisScript>().my_achse = achse.y;
		Obj("schild_depot", level, new Vector3(-140f, 3f, -40f)).AddComponent<LookAtCameraScript>();

		// A fire whose light and smoke are switched off beyond 300 units of the camera.
		GameObject fire = Obj("feuer_1", level, new Vector3(-180f, 0f, 0f));
		DistanceCullComponent cull = fire.AddComponent<DistanceCullComponent>();
		cull.cullDistance = 300;
		cull.ComponentsToDistanceCull = new Behaviour[] { fire.AddComponent<Light>() };
		cull.ParticleEmitterToDistanceCull = fire.AddComponent<ParticleEmitter>();
		cull.ParticleRendererToDistanceCull = fire.AddComponent<ParticleRenderer>();

		// An animal walking between two markers.
		GameObject path = Obj("tier_pfad_1", level);
		AnimationPathScript walk = path.AddComponent<AnimationPathScript>();
		walk.animStringRun = "run";
		walk.animStringIdle = "idle";
		walk.animObj = Obj("kuh", path.transform);
		walk.animObj.AddComponent<Animation>().clip = new AnimationClip { name = "idle" };
		walk.startObj = Prefabs.Part("start", path.transform, new Vector3(-220f, 0f, -80f), Vector3.one);
		walk.startObj.AddComponent<BoxCollider>();
		walk.zielObj = Prefabs.Part("ziel", path.transform, new Vector3(-240f, 0f, -20f), Vector3.one);
		walk.zielObj.AddComponent<BoxCollider>();
	}

	// Street_1: two sections, each with a lane north (lane1a) and one south (lane1b) of ten waypoints
	// p01..p10, so a car runs on into the next section or turns into the opposite lane at an end.
	static void BuildStreet(Transform map)
	{
		Transform street = Obj("Street_1", map).transform;
		for (int s = 0; s < 2; s++)
		{
			Transform section = Obj("section_" + (s + 1), street).transform;
			float south = s == 0 ? -400f : 0f;
			// The road surface under both lanes, a little above the terrain (GameScript.Make_Collider
			// gives the street's meshes their colliders).
			Prefabs.Part("Road_" + (s + 1), section, new Vector3(40f, -0.475f, south + 200f), new Vector3(16f, 1.05f, 400f));
			Transform north = Obj("lane1a", section).transform;
			Transform back = Obj("lane1b", section).transform;
			for (int i = 0; i < 10; i++)
			{
				string name = "p" + (i + 1).ToString("D2");
				Prefabs.Spot(name, north, new Vector3(44f, 0f, south + 20f + i * 40f));
				Prefabs.Spot(name, back, new Vector3(36f, 0f, south + 380f - i * 40f));
			}
		}
		// The boundary walls along the terrain's edges, hidden by GameScript.Make_Grenzen.
		for (int side = 0; side < 4; side++)
		{
			float edge = side < 2 ? 3745f : -3745f;
			Vector3 at = side % 2 == 0 ? new Vector3(0f, 2f, edge) : new Vector3(edge, 2f, 0f);
			Prefabs.Part("grenze_" + (side + 1), street, at, side % 2 == 0 ? new Vector3(7500f, 4f, 1f) : new Vector3(1f, 4f, 7500f));
		}
	}

	// MAP/TERRAIN: the terrain TruckScript reads the surface from (layer 0 grass, layer 1 road).
	static void BuildTerrain(Transform map)
	{
		const int texels = 75;
		const float size = 7500f;
		GameObject ground = Obj("Terrain_1", Obj("TERRAIN", map).transform, new Vector3(-size / 2f, 0f, -size / 2f));
		TerrainData data = new TerrainData { size = new Vector3(size, 600f, size) };
		float[,,] layers = new float[texels, texels, 2];
		for (int z = 0; z < texels; z++)
			for (int x = 0; x < texels; x++)
			{
				bool road = Mathf.Abs(x * size / texels + 50f - size / 2f) <= 1000f && Mathf.Abs(z * size / texels + 50f - size / 2f) <= 1000f;
				layers[z, x, road ? 1 : 0] = 1f;
			}
		data.SetAlphamaps(0, 0, layers);
		ground.AddComponent<Terrain>().terrainData = data;
		Box(ground, new Vector3(size, 1f, size)).center = new Vector3(size / 2f, -0.5f, size / 2f);
	}

	// MAP/Terrains: the 10 x 10 tiles MyTerrainCullingScript culls, row by row, each knowing its neighbours.
	// A tile is 3000 wide (the culling measures to its corner + 1500, the centre); the depot is in Terrain_4_4.
	static void BuildTerrainGrid(Transform map)
	{
		Transform grid = Obj("Terrains", map).transform;
		Terrain[,] tiles = new Terrain[10, 10];
		for (int y = 0; y < 10; y++)
			for (int x = 0; x < 10; x++)
				tiles[x, y] = Obj("Terrain_" + x + "_" + y, grid, new Vector3(-13500f + x * 3000f, 0f, -13500f + y * 3000f)).AddComponent<Terrain>();
		for (int y = 0; y < 10; y++)
			for (int x = 0; x < 10; x++)
			{
				TerrainNeighbors n = tiles[x, y].gameObject.AddComponent<TerrainNeighbors>();
				if (x > 0) n.left = tiles[x - 1, y];
				if (x < 9) n.right = tiles[x + 1, y];
				if (y < 9) n.top = tiles[x, y + 1];
				if (y > 0) n.bottom = tiles[x, y - 1];
			}
	}

	// The weather package: UniStormSystemEditor holds the weather script; Player follows the truck and
	// its Camera follows the main camera (MyUnistormScript). The weather camera is tagged MainCamera, as
	// the package's player camera is, so Camera.main exists while only the map is loaded.
	static void BuildUniStorm(Light sun)
	{
		GameObject prefab = Obj("UniStormPrefab_JS", null);
		UniStormWeatherSystem_JS weather = Obj("UniStormSystemEditor", prefab.transform).AddComponent<UniStormWeatherSystem_JS>();
		Transform player = Obj("Player", prefab.transform).transform;
		GameObject cam = Obj("Camera", player, typeof(Camera));
		cam.tag = "MainCamera";
		weather.sun = sun;
		weather.cameraThing = cam;
		weather.fogScript = cam.AddComponent<GlobalFog>();
		weather.sunShaftScript = cam.AddComponent<SunShafts>();
		weather.lightFlareObject = Obj("LightFlare", player, typeof(Light), typeof(LensFlare));
		weather.windZone = Obj("WindZone", player);
		Transform clouds = Obj("Clouds", player).transform;
		weather.heavyClouds = Cloud("heavyClouds", clouds);
		weather.heavyCloudsLayer1 = Cloud("heavyCloudsLayer1", clouds);
		weather.heavyCloudsLayerLight = Cloud("heavyCloudsLayerLight", clouds);
		weather.lightClouds1 = Cloud("lightClouds1", clouds);
		weather.lightClouds2 = Cloud("lightClouds2", clouds);
		weather.lightClouds3 = Cloud("lightClouds3", clouds);
		weather.lightClouds4 = Cloud("lightClouds4", clouds);
		weather.lightClouds5 = Cloud("lightClouds5", clouds);
		weather.highClouds1 = Cloud("highClouds1", clouds);
		weather.highClouds2 = Cloud("highClouds2", clouds);
		weather.mostlyCloudyClouds = Cloud("mostlyCloudyClouds", clouds);
		weather.partlyCloudyClouds1 = Cloud("partlyCloudyClouds1", clouds);
		weather.partlyCloudyClouds2 = Cloud("partlyCloudyClouds2", clouds);
		weather.butterflies = Obj("butterflies", player, typeof(ParticleEmitter));
		weather.mistFog = Obj("mistFog", player, typeof(ParticleEmitter));
		weather.rain = Obj("rain", player, typeof(ParticleSystem), typeof(ParticleEmitter)).GetComponent<ParticleSystem>();
		weather.rainMist = Obj("rainMist", player, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		weather.snow = Obj("snow", player, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		weather.snowMistFog = Obj("snowMistFog", player, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		weather.windyLeaves = Obj("windyLeaves", player, typeof(ParticleSystem), typeof(ParticleEmitter)).GetComponent<ParticleSystem>();
		weather.rainSound = Obj("rainSound", player, typeof(AudioSource));
		weather.windSound = Obj("windSound", player, typeof(AudioSource));
		weather.windSnowSound = Obj("windSnowSound", player, typeof(AudioSource));
	}

	static GameObject Cloud(string name, Transform parent) { return Obj(name, parent, typeof(MeshRenderer)); }

	// ---- cockpit ----
	// COCKPIT: CockpitScript with its camera and the cockpit models by layout (index 0 unused), and the
	// mirror surfaces TruckScript switches off.
	static void BuildCockpit()
	{
		GameObject cockpit = Obj("COCKPIT", null);
		GameObject cam = Obj("cockpit_cam", cockpit.transform, typeof(Camera));
		Transform model = Obj("cockpit3d", cockpit.transform).transform;
		Prefabs.Part("rspiegel1", model, new Vector3(-0.9f, 1.4f, 0.8f), new Vector3(0.2f, 0.3f, 0.02f));
		Prefabs.Part("rspiegel2", model, new Vector3(0.9f, 1.4f, 0.8f), new Vector3(0.2f, 0.3f, 0.02f));
		// The mirror surfaces of each cab layout (CockpitScript.cockpit_name), which show the mirror
		// cameras' pictures in cockpit view.
		foreach (string layout in new[] { "1-links", "2-links", "2-rechts", "3-links", "3-rechts" })
		{
			Transform cab = Obj(layout, cockpit.transform).transform;
			Prefabs.Part("rspiegel1", cab, new Vector3(-0.9f, 1.4f, 0.8f), new Vector3(0.2f, 0.3f, 0.02f));
			Prefabs.Part("rspiegel2", cab, new Vector3(0.9f, 1.4f, 0.8f), new Vector3(0.2f, 0.3f, 0.02f));
		}
		CockpitScript script = cockpit.AddComponent<CockpitScript>();
		script.cockpit_cam = cam.GetComponent<Camera>();
		script.cockpitPrefabs = new GameObject[6];
		for (int layout = 1; layout <= 5; layout++) script.cockpitPrefabs[layout] = Prefabs.Cockpit(layout);
	}

	// ---- preview_trucks ----
	// PREVIEW: PreviewScript with its camera (which circles the origin) and a pair per truck model, the
	// TRUCKS holder the model is shown under, and the two lights it switches.
	static void BuildPreview()
	{
		GameObject preview = Obj("PREVIEW", null);
		GameObject cam = Obj("preview_cam", preview.transform, typeof(Camera));
		cam.transform.localPosition = new Vector3(0f, 4f, -14f);
		Obj("TRUCKS", preview.transform);
		Obj("light_1", preview.transform, typeof(Light));
		Obj("light_2", preview.transform, typeof(Light));
		PreviewScript script = preview.AddComponent<PreviewScript>();
		script.preview_cam = cam.GetComponent<Camera>();
		script.truckPreviewPairs = new PreviewPair[Prefabs.Trucks.Length];
		for (int i = 0; i < Prefabs.Trucks.Length; i++)
		{
			script.truckPreviewPairs[i].name = Prefabs.Trucks[i];
			script.truckPreviewPairs[i].prefab = (GameObject)Resources.Load(Prefabs.TruckPath(Prefabs.Trucks[i]));
		}
	}
}
