/*
 * Runs the traffic as a whole: it holds every waypoint in alle_wp, spawns cars that each carry a
 * CarKIScript, and sets the shared headlight flag licht_an from the time of day. Init_Waypoints
 * must fill alle_wp and cnt_wp before Init_All_Cars places cars from that list. Cars call back
 * into Get_Next_Abschnitt_WP and Check_Alternative when a lane ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarMainScript : MonoBehaviour {
	public bool aktiv;
	public GameObject[] prefabCar;
	public GameObject street_map;
	public GameObject dir_car;
	public GameObject[] alle_wp;
	public int cnt_wp;
	public int max_cars = 200;
	public bool licht_an;
	private float licht_timer;
	public UniStormWeatherSystem_JS unistorm_script;
	public GameObject unistorm_sun;
	public GameObject main_cam;
	
	void Start () {
		licht_an = false;
		main_cam = GameObject.Find("Main Camera");
		unistorm_script = GameObject.Find("UniStormSystemEditor").GetComponent(typeof(UniStormWeatherSystem_JS)) as UniStormWeatherSystem_JS;
		unistorm_sun = GameObject.Find("Sun_Moon");
	}
	
	void Update () {
		Check_Tageszeit();
	}
	
	public void Check_Tageszeit(){
		if(Time.time <= licht_timer)return;
		bool neu_licht_an;
		if(RenderSettings.ambientLight.r <= 0.2f) neu_licht_an = true;
		else neu_licht_an = false;
		// When Sun_Moon exists, this line alone decides, because the else belongs to the inner if.
		// Lights go on if the sun's red channel is at most 0.3 or its light is off, and the
		// ambient result is overwritten.
		if(unistorm_sun != null) if((unistorm_sun.GetComponent(typeof(Light)) as Light).color.r <= 0.3f || !(unistorm_sun.GetComponent(typeof(Light)) as Light).enabled) neu_licht_an = true;
		else neu_licht_an = false;
		
		if(neu_licht_an != licht_an) licht_an = neu_licht_an;
		licht_timer = Time.time+2f;
	}
	
	public IEnumerator Init_CarSystem(){
		Init_All_Cars();
		aktiv = true;
		yield return 1;
	}
	
	public void Reset_CarSystem(){
	}
	
	public void Init_All_Cars(){
		dir_car = GameObject.Find("LEVEL/CARS");
		if (dir_car == null){
			GameObject level = GameObject.Find("LEVEL");
			dir_car = new GameObject("CARS");
			dir_car.transform.parent = level.transform;
		}
		Shader shad = Shader.Find("Particles/VertexLit Blended");
		Object mat_w = Resources.Load("my_mat/mat_scheinwerfer_weiss");
		Object mat_r = Resources.Load("my_mat/mat_scheinwerfer_rot");
		// Integer division gives 15 percent of the waypoints, rounded down: 200 waypoints give 30
		// cars.
		max_cars = cnt_wp*15/100;
		for(int e=0;e<max_cars;e++){
			int nr = Random.Range(0,prefabCar.Length);
			GameObject car = (GameObject)Instantiate(prefabCar[nr], Vector3.zero, Quaternion.identity);
			car.transform.localScale = new Vector3(100,100,100);
			// The name must be unique, because CarKIScript's linecasts ignore hits on objects
			// carrying the car's own name.
			car.name = "car_"+e;
			CarKIScript script = car.gameObject.AddComponent(typeof(CarKIScript)) as CarKIScript;
			script.car_main = GetComponent(typeof(CarMainScript)) as CarMainScript;
			script.main_cam = main_cam;
			script.mat_weiss = mat_w as Material;
			script.mat_rot = mat_r as Material;
			GameObject pos = null;
			// Random.Range excludes its int upper bound, so the first car gets an index from 2 to
			// cnt_wp-4.
			if(e == 0)pos = alle_wp[Random.Range(2,cnt_wp-3)];
			else pos = GetNewPos();
			// With no free waypoint left, no further cars are placed.
			if(pos == null){
				Destroy(car);
				break;
			}
			script.start_pos = pos;
			car.transform.position = pos.transform.position;
			car.transform.parent = dir_car.transform;
		}
	}
	
	public GameObject GetNewPos(){
		Vector3 cam_pos = new Vector3(main_cam.transform.position.x,0,main_cam.transform.position.z);
		bool gefunden = false;
		GameObject go = null;
		// Random waypoints are tried until one qualifies; after ten tries per waypoint it gives up
		// and returns null.
		int versuche = 0;
		// A waypoint qualifies when no car under dir_car is within 30 units and it is at least 50
		// units from the camera, whose height is set to zero.
		while(!gefunden && versuche++ < cnt_wp*10){
			int rd_num = Random.Range(0,cnt_wp);
			bool ok = true;
			foreach (Transform car in this.dir_car.transform){
				float entf = Vector3.Distance(car.transform.position,alle_wp[rd_num].transform.position);
				if(entf < 30) {
					ok = false;
					break;
				}
			}
			if(Vector3.Distance(cam_pos,alle_wp[rd_num].transform.position) < 50) ok = false;
			if(ok){
				gefunden = true;
				go = alle_wp[rd_num];
			}
		}
		return go;
	}
	
	public void Find_Street(){
		GameObject map = GameObject.Find("MAP");
		foreach (Transform myChild0 in map.transform){
			// The last active child of MAP whose name contains "Street_" wins.
			if((myChild0.gameObject).activeSelf && myChild0.name.IndexOf("Street_")>=0){
				street_map = myChild0.gameObject;
			}
		}
	}
	
	public void Init_Waypoints(Transform was){
		foreach (Transform myChild1 in was){
			// Children whose names start with "lane" add their own children as waypoints, and
			// recursion then descends into every child. alle_wp must already be large enough, and
			// cnt_wp keeps counting from its current value.
			if(myChild1.name.IndexOf("lane") == 0){
				foreach (Transform myChild00 in myChild1){
					alle_wp[cnt_wp] = myChild00.gameObject;
					cnt_wp = cnt_wp+1;
				}
			}
			Init_Waypoints(myChild1);
		}
	}
	
	public GameObject Get_Next_Abschnitt_WP(GameObject wo, GameObject aber_nicht){
		float best_d = 10000;
		GameObject best_go = null;
		for(int jk=0;jk<cnt_wp;jk++){
			float compare_d = Vector3.Distance(alle_wp[jk].transform.position,wo.transform.position);
			GameObject comapre_go = (alle_wp[jk].transform.parent.transform.parent).gameObject;
			// Only waypoints containing "p01" from another lane group count; the nearest wins, but
			// nothing is returned beyond 50 units.
			if(compare_d < best_d && comapre_go != aber_nicht && alle_wp[jk].name.IndexOf("p01") >= 0){
				best_go = alle_wp[jk];
				best_d = compare_d;
			}
		}
		if(best_d > 50)best_go = null;
		if(best_go != null && best_go.name.IndexOf("*") >= 0)  best_go =Check_Alternative(best_go);
		return best_go;
	}
	
	public GameObject Check_Alternative(GameObject gefunden){
		GameObject alt_gef = gefunden;
		// With two '*' in the name there are three parts, each equally likely. Part 0 keeps the
		// given waypoint; any other part names a sibling lane whose p01 is used, or the given
		// waypoint if no lane matches.
		string[] namen = gefunden.name.Split('*');
		int rd = Random.Range(0,namen.Length);
		if(rd == 0) return alt_gef;
		else{
			string wer = namen[rd];
			foreach (Transform myChild01 in gefunden.transform.parent.transform.parent){
				if(myChild01.name == wer){
					foreach (Transform myChild001 in myChild01){
						if(myChild001.name.IndexOf("p01") >= 0){
							alt_gef = myChild001.gameObject;
							return alt_gef;
						}
					}
				}
			}
		}
		return alt_gef;
	}
}
