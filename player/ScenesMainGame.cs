// The main_game scene: `_MAIN` with the game's scripts, the main camera with its effects and orbit,
// the camera's focus point, an EventSystem, and the UI (ScenesMainGameUI.cs).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public static partial class Scenes
{
	static void BuildMainGame()
	{
		GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(AudioListener), typeof(BlurEffect), typeof(BloomAndLensFlares), typeof(SSAOPro));
		cam.tag = "MainCamera";
		CamMouseOrbit orbit = cam.AddComponent<CamMouseOrbit>();
		// The focus point CamTargetScript moves along with the truck; the orbit camera looks at it.
		CamTargetScript camTarget = Obj("CamTarget", null).AddComponent<CamTargetScript>();
		camTarget.orbit_script = orbit;
		orbit.target = camTarget.transform;

		// Every script the others look up on _MAIN, in the order their Awake runs.
		GameObject main = Obj("_MAIN", null);
		foreach (Type script in new[] { typeof(GameScript), typeof(TruckScript), typeof(WirtschaftScript), typeof(GUIScript), typeof(SetupScript), typeof(LanguageScript), typeof(MiniMapScript), typeof(MyTerrainCullingScript), typeof(CarMainScript), typeof(JumpScript), typeof(AchievementScript), typeof(ProfilDataScript), typeof(MyUnistormScript) })
			main.AddComponent(script);
		TruckScript truck = main.GetComponent<TruckScript>();
		CarMainScript cars = main.GetComponent<CarMainScript>();

		truck.edy_car = (GameObject)Resources.Load(Prefabs.EdyCar);
		truck.StaubEmitter = (GameObject)Resources.Load(Prefabs.DustEmitter);
		truck.rspiegel_mat = new Material(Shader.Find("Diffuse"));
		Set(truck, "horn", Obj("Horn", main.transform).AddComponent<AudioSource>());
		cars.prefabCar = Array.ConvertAll(Prefabs.TrafficCars, path => (GameObject)Resources.Load(path));
		// Room for the waypoints of the street's lanes (Init_Waypoints fills it).
		cars.alle_wp = new GameObject[2000];

		GameObject events = Obj("EventSystem", null, typeof(EventSystem));
		events.AddComponent<SelectionManager>();

		MainGameUI.Build(main, orbit);
	}
}
