/*
 * Drives one traffic car along chains of waypoint objects. Every 0.1 s, three linecasts from
 * marker cubes ahead of the car set status, and Update turns status into braking or acceleration.
 * Update_Car then moves the car forward and moves on to the next waypoint once it has passed one.
 * Check_Main_Cam switches the car on or off by its distance to the camera, and the first time it
 * is on, Init_Car builds the lights and collider and picks the first target. The lights follow
 * CarMainScript.licht_an.
 */
using UnityEngine;

[System.Serializable]
public class CarKIScript : MonoBehaviour {
	public string INFO ;
	public LayerMask mask;
	public GameObject akt_wp;
	public int akt_wp_nr;
	public int akt_wp_max;
	public GameObject next_wp;
	public float entf_next_wp;
	public CarMainScript car_main;
	public GameObject lane_parent;
	private float car_update_timer;
	private float car_update_intervall=0.1f;
	private GameObject ray_ziel1;
	private GameObject ray_ziel2;
	private GameObject ray_ziel3;
	public float speed;
	private float max_speed = 15;
	public int status;
	public float hit_distance;
	private float check_timer;
	public GameObject main_cam;
	public bool car_aktiv;
	private float check_ziel_timer;
	public GameObject start_pos;
	public Material mat_weiss;
	public Material mat_rot;
	public GameObject car_light;
	public GameObject frontlight1;
	public GameObject frontlight2;
	public GameObject backlight1;
	public GameObject backlight2;
	public float licht_timer;
	public bool my_licht_an;
	private bool init_fertig;
	
	void Start () {
		// The linecasts test every layer except layer 12; Init_Car puts each car on layer 15, so
		// cars block one another.
		mask = ~(1 << 12);
		Make_Ziel();
		Show_Car_Renderer(false);
	}
	
	void Update () {
		// passt die Geschwindikeiet an
		if(status == 0){
			// Braking at 30 per second is six times the acceleration below, so a car slows from 15
			// to 0 in half a second.
			if(speed > 0)speed-=30f*Time.deltaTime;
			// hit_distance is 10 minus the hit's distance from the marker, so a hit more than 4
			// units from the marker, nearer the car, stops it at once.
			if(hit_distance < 6)speed = 0;	
			if(speed < 0) speed = 0;			
		}
		if(status == 1){
			if(speed < max_speed)speed+=5f*Time.deltaTime;	
			if(speed > max_speed)speed = max_speed;			
		}
		Check_Main_Cam();
		Check_Licht();
		// Init_Car needs start_pos, and Check_Main_Cam only sets car_aktiv once start_pos is
		// assigned.
		if(car_aktiv){
			if(!init_fertig)Init_Car();
			Update_Car();
		}
	}
	
	void FixedUpdate () {
		// Status and hit_distance change at most every 0.1 s, while Update applies them every
		// frame.
		if(Time.time >check_ziel_timer){
			Check_Ziel();
			check_ziel_timer = Time.time+0.1f;
		}
	}
	
	void OnDrawGizmosSelected(){
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(ray_ziel1.transform.position,transform.position);
		Gizmos.DrawLine(ray_ziel2.transform.position,transform.position);
		Gizmos.DrawLine(ray_ziel3.transform.position,transform.position);
	}
	
	public void Check_Licht(){
		if(!init_fertig)return;
		if(Time.time < licht_timer)return;
		if(car_main.licht_an != my_licht_an) Setze_Car_Lichter(car_main.licht_an);
		licht_timer = Time.time+2f;
	}
	
	public void Check_Main_Cam(){
		if(main_cam == null)return;
		if(start_pos == null)return;
		if(Time.time < check_timer)return;
		float entf = Vector3.Distance(gameObject.transform.position,main_cam.transform.position);
		// Cars more than 3000 units from the camera are hidden and stop moving; renderers are only
		// touched when car_aktiv actually flips, and the test repeats every 2 s.
		if(entf > 3000){
			if(car_aktiv) Show_Car_Renderer(false);
			car_aktiv = false;
		}else{
			if(!car_aktiv) Show_Car_Renderer(true);
			car_aktiv = true;
		}
		check_timer = Time.time+2f;
	}
	
	public void Show_Car_Renderer(bool zustand){
		// Only direct children are visited; the "spotlight_" mesh stays hidden even when the car
		// is shown, because the Light added in Init_Car does the lighting.
		foreach (Transform myChild in this.gameObject.transform){
			if(myChild.GetComponent(typeof(MeshRenderer)) != null){
				(myChild.GetComponent(typeof(MeshRenderer)) as MeshRenderer).enabled = zustand;
				if(myChild.name == "spotlight_"){
					(myChild.GetComponent(typeof(MeshRenderer)) as MeshRenderer).enabled = false;
				}
			}
		}
		Setze_Car_Lichter(car_main.licht_an);
		// The marker cubes stay invisible either way; they only supply positions for the
		// linecasts.
		ray_ziel1.renderer.enabled = false;
		ray_ziel2.renderer.enabled = false;
		ray_ziel3.renderer.enabled = false;
	}
	
	void Update_Car(){	
		if(next_wp == null)return;
		if(Time.time < car_update_timer)return;
		// Passing a waypoint is detected when the distance grows again. entf_next_wp keeps the
		// smallest distance seen: after 5, a reading of 4 is stored, and a later 4.2 exceeds 4, so
		// the waypoint counts as reached.
		float entf = Vector3.Distance(gameObject.transform.position,next_wp.transform.position);
		if(entf > entf_next_wp){
			Waypoint_Erreicht();
			Get_Next_WP();
		}else{
			entf_next_wp = entf;
		}
		transform.Translate(0,0,speed*Time.deltaTime);
	}
	
	void Init_Car(){
		speed = 15;
		
		gameObject.transform.position = start_pos.transform.position;
		
		foreach (Transform myChild in transform){
			if(myChild.name == "spotlight_"){
				GameObject spotlight = myChild.gameObject;
				spotlight.renderer.enabled = false;
				spotlight.AddComponent(typeof(Light));
				spotlight.light.type = LightType.Spot;
				spotlight.light.range = 50;
				spotlight.light.spotAngle = 80;
				spotlight.light.intensity = 3;
				Quaternion d_rot = spotlight.transform.rotation;
				d_rot.eulerAngles = new Vector3(10, 0, 0	);
				spotlight.transform.rotation = d_rot;
				car_light = spotlight;
			}
			if(myChild.name == "front_light_"){
				frontlight1 = myChild.gameObject;
				frontlight1.renderer.material = mat_weiss;
			}
			if(myChild.name == "front_light_.2"){
				frontlight2 = myChild.gameObject;
				frontlight2.renderer.material = mat_weiss;
			}
			if(myChild.name == "back_light_"){
				backlight1 = myChild.gameObject;
				backlight1.renderer.material = mat_rot;
			}
			if(myChild.name == "back_light_.2"){
				backlight2 = myChild.gameObject;
				backlight2.renderer.material = mat_rot;
			}
		}
		// The car is scaled by 100 in CarMainScript, so this box is about 1.5 by 2 by 5 world
		// units, shifted forward by half its length.
		BoxCollider box = (BoxCollider)gameObject.AddComponent(typeof(BoxCollider));
		box.size = new Vector3(0.015f, 0.02f, 0.05f);
		box.center = new Vector3(0, 0.013f, 0.025f);
		gameObject.layer = 15;
		Setze_Car_Lichter(false);
		akt_wp = start_pos;
		// Waypoints are children of a lane, and lanes are children of lane_parent.
		akt_wp_max = akt_wp.transform.parent.childCount;
		lane_parent = ((akt_wp.transform.parent).transform.parent).gameObject;
		try{
			// The number is taken from the two characters after the first, so a name starting
			// "p07" gives 7; if parsing fails, it is only logged and akt_wp_nr keeps its old
			// value.
			akt_wp_nr = int.Parse(akt_wp.name.Substring(1, 2));
		}catch(System.Exception ){
			Debug.Log("ERROR: "+akt_wp.name+" lane: "+akt_wp.transform.parent.name);
		}
		Get_Next_WP();
		init_fertig = true;
	}
	
	public void Setze_Car_Lichter(bool zustand){
		if(frontlight1 == null)return;
		frontlight1.renderer.enabled = zustand;
		frontlight2.renderer.enabled = zustand;
		backlight1.renderer.enabled = zustand;
		backlight2.renderer.enabled = zustand;
		(car_light.GetComponent(typeof(Light)) as Light).enabled = zustand;
		my_licht_an = zustand;
	}
	
	void Waypoint_Erreicht(){
		akt_wp = next_wp;
		akt_wp_nr = int.Parse(akt_wp.name.Substring(1, 2));
		akt_wp_max = akt_wp.transform.parent.childCount;
	}
	
	void Highway_Ende(){
		string lane_name = akt_wp.transform.parent.name;
		string other_lane = null;
		// The sixth character of the lane name picks the opposite lane: "lane1a" leads to
		// "lane1b", and any other name leads to "lane1a".
		if( lane_name.Substring(5, 1) =="a")other_lane = "lane1b";	 else other_lane = "lane1a";
		foreach (Transform lane in lane_parent.transform){
			if(lane.name == other_lane){
				foreach (Transform myChild in lane){
					if(myChild.name.IndexOf("p01")>=0){
						akt_wp = myChild.gameObject;
						if(akt_wp.name.IndexOf("*") >= 0) akt_wp = car_main.Check_Alternative(akt_wp);
						
						// The car is placed directly on the opposite lane's first waypoint instead
						// of driving there.
						gameObject.transform.position = akt_wp.transform.position;
						akt_wp_nr = int.Parse(akt_wp.name.Substring(1, 2));
						akt_wp_max = akt_wp.transform.parent.childCount;
						next_wp = Get_Lane_Next_WP();
						return;
					}
				}
			}
		}
	}
	
	public bool Get_Next_WP(){
		akt_wp_nr = int.Parse(akt_wp.name.Substring(1, 2));
		akt_wp_max = akt_wp.transform.parent.childCount;
		lane_parent = ((akt_wp.transform.parent).transform.parent).gameObject;
		// Lane waypoints are taken to be numbered 1 to childCount. On a lane of 12, p12 gives 13 >
		// 12, so CarMainScript supplies the nearest p01 of another lane group, and failing that
		// the opposite lane is used.
		if(akt_wp_nr+1 <= akt_wp_max){
			next_wp = Get_Lane_Next_WP();
			gameObject.transform.LookAt(next_wp.transform);
		}else{
			next_wp = car_main.Get_Next_Abschnitt_WP(akt_wp,lane_parent);
			 if(next_wp == null)Highway_Ende();
		}
		// With neither a section nor an opposite lane the car stays at the lane's end.
		if(next_wp == null)return false;
		entf_next_wp = Vector3.Distance(gameObject.transform.position,next_wp.transform.position);
		return true;
	}
	
	public GameObject Get_Lane_Next_WP(){
		// D2 pads to two digits, so akt_wp_nr 7 searches for "p08"; the first child whose name
		// contains that text is returned, or null if none does.
		string searchWord = "p"+(akt_wp_nr+1).ToString("D2");
		foreach (Transform myChild in akt_wp.transform.parent){
			if(myChild.name.IndexOf(searchWord)>=0){
				return myChild.gameObject;
			}
		}
		return null;
	}
	
	void Make_Ziel(){//ray
		ray_ziel1 = GameObject.CreatePrimitive(PrimitiveType.Cube);
		// Each marker loses its collider, so the car's own linecasts cannot hit it.
		Destroy(ray_ziel1.collider);
		ray_ziel1.name = "ziel1";
		ray_ziel1.transform.parent = transform;
		ray_ziel1.transform.position = transform.position;
		ray_ziel1.transform.rotation = transform.rotation;
		// The markers sit 30 units ahead and 2 up along the car's axes; the second is 1 unit left
		// and the third 1 unit right.
		ray_ziel1.transform.Translate(0,2,30);
		ray_ziel1.transform.localScale = new Vector3(0.005f,0.06f,0.005f);
		ray_ziel1.renderer.material.color = Color.green;	
		ray_ziel1.renderer.enabled = true;
		
		ray_ziel2 = GameObject.CreatePrimitive(PrimitiveType.Cube);
		Destroy(ray_ziel2.collider);
		ray_ziel2.name = "ziel2";
		ray_ziel2.transform.parent = transform;
		ray_ziel2.transform.position = transform.position;
		ray_ziel2.transform.rotation = transform.rotation;
		ray_ziel2.transform.Translate(-1,2,30);
		ray_ziel2.transform.localScale = new Vector3(0.005f,0.06f,0.005f);
		ray_ziel2.renderer.material.color = Color.green;
		ray_ziel2.renderer.enabled = true;
		
		ray_ziel3 = GameObject.CreatePrimitive(PrimitiveType.Cube);
		Destroy(ray_ziel3.collider);
		ray_ziel3.name = "ziel3";
		ray_ziel3.transform.parent = transform;
		ray_ziel3.transform.position = transform.position;
		ray_ziel3.transform.rotation = transform.rotation;
		ray_ziel3.transform.Translate(1,2,30);
		ray_ziel3.transform.localScale = new Vector3(0.005f,0.06f,0.005f);
		ray_ziel3.renderer.material.color = Color.green;	
		ray_ziel3.renderer.enabled = true;
		
		status = 0;
	}
	
	void Check_Ziel(){
		ray_ziel1.renderer.material.color = Color.green;	
		ray_ziel2.renderer.material.color = Color.green;
		ray_ziel3.renderer.material.color = Color.green;
		INFO = string.Empty;
		// Each check starts from a free road. Any ray that hits something not named like this car
		// or "prefabSperre" switches back to braking and turns its marker red.
		status = 1;
		RaycastHit hit = new RaycastHit();
		// The line runs from the marker to half a unit above the car, so hit.distance counts from
		// the marker. When several rays hit, the last one sets hit_distance.
		if (Physics.Linecast(ray_ziel1.transform.position,transform.position + new Vector3(0,0.5f,0), out hit, mask)){ // Test for linecast
			if (hit.transform.name != transform.name && hit.transform.name != "prefabSperre"){
				hit_distance = 10-hit.distance;
				ray_ziel1.renderer.material.color = Color.red;				
				status = 0;
				INFO=INFO+"vorne";
			}
		}
		if (Physics.Linecast(ray_ziel2.transform.position,transform.position + new Vector3(0,0.5f,0), out hit, mask)){ 
			if (hit.transform.name != transform.name && hit.transform.name != "prefabSperre"){
				hit_distance = 10-hit.distance;
				ray_ziel2.renderer.material.color = Color.red;
				status = 0;
				INFO=INFO+" links";
			}
		}
		if (Physics.Linecast(ray_ziel3.transform.position,transform.position + new Vector3(-0.3f,0.5f,0), out hit, mask)){ 
			if (hit.transform.name != transform.name && hit.transform.name != "prefabSperre"){
				hit_distance = 10-hit.distance;
				ray_ziel3.renderer.material.color = Color.red;
				status = 0;
				INFO=INFO+" rechts";
			}
		}
	}
}
