using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game root script
/// </summary>
[System.Serializable]
public class GameScript : MonoBehaviour
{
	// Menues
	public Menu menuRoot;
	public Menu menuMain;
	public Menu menuJobs;
	public Menu menuTrucks;
	public Menu menuSettings;
	public Menu menuHelp;
	public Menu menuTutorial;

	public DialogJobFinish dialogJobFinish; // dialog for jobFinish/cargo delivery
	public Dialog dialogTow; // dialog for tow truck service
	public Dialog dialogCheats;

	//branch from the current job for "Play"
	public string MAP = "1";
	public string[] ALL_MAP;
	public int SEL_MAP = 0; // MAP in ALL_Map
	
	public bool paused = false;
	
	public c_mission akt_mission; // aktuelle Mission
	public c_mp[] load_db_mp; // temp data db_mp laden
	
	private bool terrains_active = true;
	
	public GameObject FPC_main_camera;
	
	[HideInInspector] // we show our dialog box in fullscreen
	public bool dialogActive = false;

	public int mission_status = 0; // 0 = keine Mission ; 1 = Mission gestartet
	
	public float debug_entfernung = 0f; // fuer Bildausgabe
	
	public bool danach_init_mission = false; // steuert ob nach Laden gleich init_mission ausgefuehrt wird
	
	public bool map_wechsel = false; // wenn ein SCHNELL-Wechsel noetig ist (auf andere Map)
	
	public GameObject ap_depot; // zum Auffinden
	public GameObject ap_depot_marker; // BONUS-Depot

	public string akt_ort; // gibt an wo der Truck gerade ist (depot, mp_?, )
	private float check_ort_timer = 0f; // Timer
	
	private string load_data_map;
	private int load_data_truck;
	private Vector3 load_data_pos;
	private Vector3 load_data_rot;
	
	public bool load_mission_aktiv = false; // um das Save_Last_Data() zu verhindern
	
	public string load_data_road_train;
		
	//für die mission karte
	public Rect rectMissionGUI;
	
	public Texture2D bmpMissionGUI; // Standardbild fuer GUI
	
	private BlurEffect blur_script;
	
	public bool game_end = false; // erneutes QUIT wird blockiert
	
	// fuer Hindenis-Script
	private TruckScript truck_script;
	private CamMouseOrbit cam_orbit;
	
	// intern vom Wirtschaft Script
	private WirtschaftScript wirt_script;
	
	// intern vom GUI Script
	private GUIScript gui_script;
	
	// intern MAP
	private MiniMapScript map_script;
	
	// intern CAR
	private CarMainScript car_system;
	
	private SetupScript setup_script;
	
	// intern Cull Script
	public MyTerrainCullingScript cull_terrain_script;
	
	// intern Cockpit
	private CockpitScript cockpit_script;
	
	// intern Sprache
	private LanguageScript lang_script;
	
	/// <summary>
	/// Status text for heads up display
	/// </summary>
	[SerializeField]
	private Text statusLabel;

	// Jump Key
	private JumpScript jump_script;
	
	// Touch controls
	public ScreenHUDTouch touchControls = null;

	
	public virtual void Awake()
	{
		MAP = "1";
		ALL_MAP = new string[]{
			"1",
		};
		SEL_MAP = 0;

		// some defaults
		mission_status = 0;
		
		game_end = false; // erneutes QUIT wird blockiert
	
		danach_init_mission = false;
		
		FPC_main_camera = GameObject.Find( "Main Camera" );
		
		// *** Scripte am Game Object ***
		truck_script = (TruckScript) GetComponent( typeof (TruckScript));
		// All these scripts are expected on this same GameObject.
		wirt_script = (WirtschaftScript) GetComponent( typeof (WirtschaftScript));
		gui_script = (GUIScript) GetComponent( typeof (GUIScript));
		map_script = (MiniMapScript) GetComponent( typeof (MiniMapScript));
		cull_terrain_script = (MyTerrainCullingScript) GetComponent( typeof (MyTerrainCullingScript));
		car_system = (CarMainScript) GetComponent( typeof (CarMainScript));
		setup_script = (SetupScript) GetComponent( typeof (SetupScript));
		lang_script = (LanguageScript) GetComponent(typeof (LanguageScript));
		jump_script = (JumpScript) GetComponent(typeof (JumpScript));
		
		// MAIN_CAMERA
		blur_script = (BlurEffect) FPC_main_camera.GetComponent( typeof (BlurEffect));
		// Blur is off until Position_Truck turns it on during a teleport.
		blur_script.enabled = false;
	}
	
	
	public virtual void Start()
	{
		Career.Load();

		// Truck_Camera
		GameObject mainCamera;
		mainCamera = GameObject.Find( "Main Camera" ); 
		cam_orbit = (CamMouseOrbit) mainCamera.GetComponent(typeof (CamMouseOrbit));
		
		// Sonstiges
		map_wechsel = false;
		load_mission_aktiv = false;
		
		StartCoroutine( Load_Fertig() );
	}
	
	
	public virtual void Update()
	{
		// Each frame adds truncated milliseconds, e.g. 16 for a 16.7 ms frame. Job time only runs
		// while a mission is active.
		Career.timeMs += (int)(Time.deltaTime * 1000);

		if (mission_status != 0)
			akt_mission.timeMs += (int)(Time.deltaTime * 1000);

		// Menu keys are ignored while cInput is scanning for a key binding or a fullscreen dialog
		// is open. The F-keys below are not.
		if (!cInput.scanning && !dialogActive) {
			if (Input.GetKeyDown ("escape") || cInput.GetKeyDown("Menu")) {
				if (menuRoot.gameObject.activeSelf) {
					menuRoot.gameObject.SetActive (false);
				} else {
					menuMain.SetVisible(true); 
				}
			} else if (Input.GetKeyDown (KeyCode.JoystickButton1)) {
				menuRoot.gameObject.SetActive (false);
			}
		}
		
		if (Input.GetKeyDown ("f1")) {
			menuHelp.SetVisible(true); 
		}
		if (Input.GetKeyDown ("f2")) {
			menuMain.SetVisible(true); 
		}
		if (Input.GetKeyDown ("f3")) {
			menuJobs.SetVisible(true); 
		}
		if (Input.GetKeyDown ("f4")) {
			menuTrucks.SetVisible(true); 
		}
		if (Input.GetKeyDown ("f5")) {
			menuSettings.SetVisible(true); 
		}
		if (Input.GetKeyDown ("f8")) {
			menuTutorial.SetVisible(true);
		}
		
		if (cInput.GetKeyDown("Radio")) {
			Radio radio = Radio.Create();
			if (radio.isPlaying) {
				radio.Stop();
			} else {
				radio.PlayNext(0);
			}
		}
		
		// Dialog Tow
		if (!Menu.IsAnyVisible())
		{

			if (cInput.GetKeyUp("Tow")) {
				dialogTow.gameObject.SetActive(true);
			}
			
			if (cInput.GetKeyDown("MapUI")) {
				map_script.Cycle();
			}
			
			if (_Static.DEBUG_ON) {
				if (Input.GetKeyDown ("backspace")) {
					dialogCheats.gameObject.SetActive(true);
				}
				if (Input.GetKeyDown ("j")) {
					jump_script.enabled = !jump_script.enabled;
				}
				if (Input.GetKeyDown ("n")) {
					StartCoroutine(truck_script.NotStop( true));	// Neustart
				}
			}
		}
		Check_Ort();
		Update_Mission_Hinweise();
	}

	
	public virtual void Main ()
	{
	}
	
	public virtual IEnumerator GAME_ALL_END()
	{
		print( "QUIT !!!" );
		// BroadcastMessage reaches this GameObject and its children.
		BroadcastMessage( "GAME_END" ); // Enemy_Manager
		// Yielding the bool resumes on the next frame. The game is saved before career data, and
		// both happen before Quit.
		yield return Save_Last_Data();
		Career.Save();
		Application.Quit(); // muss gleich sein
	}

	

	public virtual void Init_Start_Scene() 
	{
		print( "Init_Start_Scene() ..." );

		// Without a valid save, the player starts with truck3, and the tutorial is shown once,
		// tracked by a PlayerPrefs flag.
		if (!Check_Last_Data ()) {
			Debug.Log ("Kein Last_Data() ... ");
			StartCoroutine( truck_script.Init_Truck( "truck3", "truck_start1") );
			
			if (PlayerPrefs.GetInt("tutorial", 0) == 0) {
				PlayerPrefs.SetInt("tutorial", 1);
				print ("*** Tutorial zeigen ...");
				menuTutorial.SetVisible(true);
			}
		} else {
			Load_Last_Data(); // ohne WAIT

			print ("Last_Data() gefunden ..." + load_data_road_train);
			StartCoroutine( truck_script.Init_Truck(utils.GetTruckName(load_data_truck), "truck_start1") );
			truck_script.Init_Road_Train(load_data_road_train, true );
			truck_script.Set_Road_Train_Info();
		}
		
		// True when a loaded save had a running mission.
		StartCoroutine( wirt_script.Init_Missionen( mission_status > 0) ); // true
	}
	
	public virtual void Init_TestScene()
	{
		print( "Init_TestScene" );
		truck_script = (TruckScript) GetComponent(typeof (TruckScript));
		if (load_data_truck > 0) {
			print( "Save_Data da ..." );
			StartCoroutine( truck_script.Init_Truck( utils.GetTruckName(load_data_truck), "truck_start1") );										
    		truck_script.objTruck.transform.position = load_data_pos;
			truck_script.objTruck.transform.rotation = Quaternion.Euler(load_data_rot);
		} else {
			print( "Save_Data nicht da ..." );
			StartCoroutine( truck_script.Init_Truck( "truck3", "truck_start1") );								
		}
		if (PlayerPrefs.GetInt("tutorial", 0) == 0) {
			PlayerPrefs.SetInt("tutorial", 1);
			print ("*** Tutorial zeigen ...");
		}
	}
	
	
	/// <summary>
	/// Can the currently hauled trailers carry the cargo?
	/// </summary>
	/// <returns><c>true</c>, if action point eligible was checked, <c>false</c> otherwise.</returns>
	public virtual bool Check_Action_Point_Eligible( string trailer_info)
	{
		// This is a substring search in the road-train string, e.g. "trailer3" inside
		// "trailer3;trailer5;".
		if( truck_script.road_train_string.IndexOf( trailer_info) < 0)
			return false;
		return true;
	}
	
	
	/// <summary>
	/// Is one of the currently hauled trailers required by the job?
	/// </summary>
	/// <returns><c>true</c>, if map icon eligible <c>false</c> otherwise.</returns>
	public virtual bool Check_Map_Icon_Eligible( string goods_name) 
	{
		// A goods name with no trailer type is never eligible.
		string trailer_name = wirt_script.Get_Trailer_Name( goods_name);
		if (trailer_name == null)
			return false;

		if( truck_script.road_train_string.IndexOf( trailer_name) < 0)
			return false;
		return true;
	}
	
	
	/// <summary>
	/// Klick_Action_Point
	/// </summary>
	/// <param name="wo">Wo.</param>
	/// <param name="was">Was.</param>
	/// <param name="trailer_info">Trailer info.</param>
	/// <param name="gutschrift">Gutschrift.</param>
	public virtual void Klick_Action_Point( string wo, string was, string trailer_info, int gutschrift)
	{
		// wo looks like "mp_6_3". Substring(3) drops the "mp_" prefix to match db_mp ids.
		print( "Klick_Action_Point() " + wo.Substring(3) + " " + was +  " " + trailer_info); 	// mp_6_3 waffen_3 6

		if( !Check_Action_Point_Eligible( trailer_info))
		{
			print( "TrailerTyp nicht vorhanden!");		
			return;
		}
	
		int i = 0;
		
		for( i=0; i < akt_mission.deliveryLocations.Length; i++)
		{
			if( null == akt_mission.deliveryLocations[i])
			 	akt_mission.deliveryLocations[i] = wo;
			
			
			if( wo == akt_mission.deliveryLocations[i])
			{
				i++;
				break;
			}	
		}
		
		// i is the 1-based slot of this location in deliveryLocations, and a new location takes
		// the first empty slot, so later stops in a job pay more. For example, the third location
		// with average speed 20 and gutschrift 500 adds 3 * 20 * 500 / 1000 = 30 to the score.
		akt_mission.score = (int)(akt_mission.score + i * akt_mission.GetAverageSpeed() * gutschrift / 1000);
		
		StartCoroutine( truck_script.Remove_Trailer_From_Train( trailer_info ));
		
		// make icon invisible
		GameObject icon = GameObject.Find( wo + "/" + was );
		if( icon != null )
			 icon.renderer.enabled = false;						

		akt_mission.gesamt_gueter += gutschrift;
		akt_mission.deliveryCount += 1;

		//update database for save
		string[] wert = was.Split('_');
		// was looks like "waffen_3", so nr is the zero-based index 2 into benoetigt. Clearing that
		// entry records the delivery in the data that Save_Last_Data writes.
		int nr = int.Parse( wert[1] ) - 1;
		
		for( i=0; i < wirt_script.db_mp.Length; i++) {
			if( wirt_script.db_mp[i].map==ALL_MAP[SEL_MAP] && wirt_script.db_mp[i].id==wo.Substring(3) ) {
				print( "Delete Gut " + wirt_script.db_mp[i].id+ " " + nr);
				wirt_script.db_mp[i].benoetigt[nr] = "";
			}
		}
	}
	
	
	public virtual void Check_Ort()
	{
		if (Time.time > check_ort_timer && truck_script.objTruck != null)
		{
			bool close = false;
			akt_ort = "";
			float entfernung = 0f;
			
			// Depot is always present
			if (ap_depot == null)
				ap_depot = GameObject.Find( "MISSION/depot");
			if( ap_depot != null && truck_script.objTruck != null ) {							
				entfernung = Vector3.Distance( ap_depot.transform.position, truck_script.objTruck.transform.position);
				// The truck counts as at a place within 50 units and as close within 6. Leaving
				// the 6-unit radius re-arms the jobs menu, so it opens only once per approach.
				if( entfernung < 50) akt_ort = "depot";
				if( entfernung < 6) close = true;
				else justShowedVeryCloseMenu = false;
			}

			// Measure points are only checked when the truck is not at the depot. If several are
			// within 50 units, the last one in db_mp wins.
			if (akt_ort == "")
			{
				// loop trough all others
				for( int i=0; i < wirt_script.db_mp.Length; i++) {
					if( wirt_script.db_mp[i].map == ALL_MAP[SEL_MAP]) {
						entfernung = Vector3.Distance( wirt_script.db_mp[i].pos, truck_script.objTruck.transform.position);
						if( entfernung < 50) akt_ort = wirt_script.db_mp[i].id; 
					}
				}
			}
			if (akt_ort == "depot" && mission_status == 1 && truck_script.road_train_string == "") {
				if (close) {
					// The job is finished by driving to the depot after every trailer has been
					// delivered. This fires on each once-per-second check while the truck stays
					// close.
					dialogJobFinish.Show (DialogJobFinish.FinishType.Completed);
				}
			}

			if (akt_ort == "depot" && mission_status == 0) {
				if (close && !justShowedVeryCloseMenu) {
					menuJobs.SetVisible(true);
					justShowedVeryCloseMenu = true;
				}
			}
			
			// Location checks run at most once per second. The pulse below still updates every
			// frame.
			check_ort_timer = Time.time + 1;
		}
		
		if (ap_depot_marker == null)
			ap_depot_marker = GameObject.Find("depot_marker");
		float pulse;
		if (mission_status == 1 && truck_script.road_train_string == "") {
			// flash to guide player home with trailer
			pulse = 0.5f + Mathf.Cos(Time.time * 12) * 0.5f;
			tempDepotColor.a = pulse;
		} else if (mission_status == 0) {
			// trigger the big depot (with the bonus icon) not at full alpha all the time so that users are less disturbed by this
			pulse = 0.75f + Mathf.Cos(Time.time * 5) * 0.25f;
			tempDepotColor.a = pulse;
		} else {
			// reset/default
			tempDepotColor.a = 0.5f;
		}
		ap_depot_marker.renderer.material.SetColor("_Color", tempDepotColor);
	}
	
	private Color tempDepotColor = new Color(1,1,1,1);
	private bool justShowedVeryCloseMenu = false;
	
	/// <summary>
	/// Inits the mission.
	/// </summary>
	/// <returns>The mission.</returns>
	public virtual IEnumerator Init_Mission() {
		print ("Init_Mission() ...");
		
		// Alte Position merken
    	if (truck_script.objTruck != null) {
		    Vector3 pos = truck_script.objTruck.transform.position;
		    Quaternion rot = truck_script.objTruck.transform.rotation;

			// The old truck pose is kept as a scene object named "alt_pos".
			GameObject alt_pos = new GameObject("alt_pos");
			alt_pos.transform.position = pos;
    		alt_pos.transform.rotation = rot ;
		}

		// *** Aktionen ***
		FPC_main_camera.transform.parent = null;
		
		// FALSE macht die Kuh kaputt
		cockpit_script = (CockpitScript) GameObject.Find("COCKPIT").GetComponent(typeof (CockpitScript));
		cockpit_script.Exit_Cockpit();
		
		// ALT
		GameObject alt_road_train = GameObject.Find("ROAD_TRAIN");
		Destroy(alt_road_train);
		
		// Destroy only takes effect at the end of the frame. Waiting one frame keeps
		// GameObject.Find("ROAD_TRAIN") from returning the old train while the new one is built.
		yield return null;
		
		// ROAD_TRAIN
		string rt_string = "";
		for (int i = 0; i < akt_mission.trailer.Length; i++) {
			// This builds the road-train string, e.g. trailers 3 and 5 give "trailer3;trailer5;".
			rt_string = rt_string + "trailer" + akt_mission.trailer[i] + ";";
		}	
		print( "Baue RoadTrain: " + rt_string + "truck: " + utils.GetTruckName(akt_mission.truck)  );	

		// TRUCK
		StartCoroutine( truck_script.Init_Truck(utils.GetTruckName(akt_mission.truck), "truck_start1"));						
						
		truck_script.Init_Road_Train(rt_string, true ); // vorher true
		
		akt_mission.gesamt_schaden = 0;
		
		// Nur in der Stadt
		Zufall_An( "LEVEL/BAUSTELLEN");
		Zufall_An( "LEVEL/OLD_CAR");
		
		// The mission counts as running only after the new truck and train are set up.
		mission_status = 1;
	}
	
	
	/// <summary>
	/// Zufaelliges Ein- und Ausschalten
	/// </summary>
	public virtual void Zufall_An( string was) {
    	 GameObject parent = GameObject.Find( was);
    	 if( parent != null)
    	 foreach (Transform child in parent.transform)	
	     {
	       // Random.Range with ints excludes the maximum, so this draws 1..99 and disables each
	       // child with a chance of 49 in 99.
	       if (Random.Range(1, 100) > 50 )
	       	child.gameObject.SetActive(false);
		   else
			child.gameObject.SetActive(true);
		 }
			 
		 
	}
	
	
	public virtual void Init_Load_Mission() {
		print ("Init_Load_Mission() ...");
	
		danach_init_mission = false;

		// Fake Trans
		GameObject fake = new GameObject("t_pos");
		fake.transform.position = load_data_pos;
		fake.transform.rotation = Quaternion.Euler(load_data_rot);												
		
		// TRUCK
		StartCoroutine( truck_script.Init_Truck(utils.GetTruckName(akt_mission.truck), "t_pos") );
		// StartCoroutine runs Init_Truck up to its first yield immediately, and Destroy is
		// deferred to the end of the frame, so "t_pos" still exists during that part.
		Destroy(fake);
	}
	
	
	public virtual void Reset_Mission() {
		mission_status = 0;
	}
	
	
	/// <summary>
	/// Erstellt die Hinweise fuer die Mission
	/// </summary>
	/// <returns>is beeing handled by: Setup_script -> akt_mission</returns>
	public virtual void Update_Mission_Hinweise() {
		if (!statusLabel.gameObject.activeInHierarchy)
			return;

		string s = "";
		
		if (1 == mission_status) {																	
			if ("" == truck_script.road_train_string)
				s = "lang_finish_back_depot";
			else {
				if ("depot" == akt_ort)
					s = "lang_location_depot";
				else if ( akt_ort.IndexOf("mp_") >= 0)
					s = "lang_reached_place";
				else
					s = "lang_travel_outback";
			}
		} else
			s = "lang_make_road_train";
		
		// The text is looked up by language key. "F2" is replaced with "F3" because F3 is the key
		// that opens the jobs menu in Update.
		s = LanguageScript.Text(s).Replace("F2", "F3");
		
		// The label is only assigned when the text changes, because this runs every frame.
		if (statusLabel.text != s)
			statusLabel.text = s;
	}
	
	/// <summary>
	/// Listens to hit messages and processes them for the career
	/// </summary>
	/// <param name="staerke">Staerke.</param>
	/// <param name="wer">Wer.</param>
	public virtual void Init_Schaden( float staerke, string wer) {
		print( "Truck Schaden - " + staerke + " wer: " + wer);
		// Contacts with roads and terrain never count as damage.
		if (wer.IndexOf( "Road") >= 0) {
			return;
		}
		if (wer.IndexOf( "Terrain") >= 0) {
			return;
		}
		// Fuer die Mission
		if( mission_status > 0) {
			if( wer.IndexOf( "TIER") >=0 )
				akt_mission.gesamt_schaden = (int)(akt_mission.gesamt_schaden + staerke); // fuer Tiere ist es ein float
			else
				akt_mission.gesamt_schaden += (int)staerke*1;  // Truck etwas krasser
		}
	}
	
	/// <summary>
	/// Add cost to pull someone to career
	/// </summary>
	public virtual void Kosten_Abschleppen() {
		// Each tow adds a flat 1000 to the mission costs.
		akt_mission.gesamt_abschleppen += 1000;
	}
	
	/// <summary>
	/// Listens to driven distance
	/// </summary>
	/// <param name="dazu">Dazu.</param>
	public virtual void Strecke_Gefahren( float dazu) {
		if( mission_status == 0 ) return;
		akt_mission.gesamt_gefahren += dazu;
		// Fuel cost is distance in km times the per-km rate. For example, 12500 m at a rate of 2
		// gives 25.
		akt_mission.gesamt_sprit = (int)((akt_mission.gesamt_gefahren/1000f)*_Static.kosten_sprit_km) ;
	}
	

	public virtual IEnumerator Load_Fertig() {

		// *** Scenes laden ***
		if (GameObject.Find("PREVIEW") == null) {
			Application.LoadLevelAdditive("preview_trucks"); // Vorschau Truck
		}
		if (GameObject.Find("COCKPIT") == null) {
    		Application.LoadLevelAdditive("cockpit");  // Cockpit
		}
		
		GameObject obj = GameObject.Find( "MAP");
		Make_Scene( obj.transform);
		
		// LoadLevelAdditive finishes at the end of the frame. Waiting one frame lets the preview
		// and cockpit scenes exist before setup and truck init run.
		yield return null;
		setup_script.Set_Ambient_Volume ();
		_Sound.Init_SoundCache();
		cull_terrain_script.Init_Terrains();
		car_system.Find_Street();
		car_system.Init_Waypoints(car_system.street_map.transform);
		StartCoroutine( car_system.Init_CarSystem());
		Init_Start_Scene();
    	
	}
	
	/// <summary>
	/// Remove objects of current level
	/// </summary>	
	public virtual void Unload_Scene()
	{
		Destroy( GameObject.Find( "LEVEL"));
		Resources.UnloadUnusedAssets();
	}
	
	///////////////////////////////////////////////////////////
	// try to make collider(s) / lower obstacle detail
	///////////////////////////////////////////////////////////
	/// <summary>
	/// Make_Scene the specified was.
	/// </summary>
	/// <param name="was">Was.</param>
	public virtual void Make_Scene( Transform was) {
		// Missions-Plaetze verschwinden
		Hide_Mission_Points();		
		
		GameObject dL = GameObject.Find( "LEVEL/Directional light");
		if( dL != null) {
			// The scene light is switched off because the light is carried by the car.
			dL.SetActive(false); // Licht ist am Car
		}
		
		// Collider bestimmen
		GameObject street;
		street = GameObject.Find( "Street_" + MAP);
		
		if( street != null)
		{
			Make_Collider( street.transform);
			Make_Grenzen( street.transform);
		}

	 	// Ambient -> Setup_Script
		setup_script.Setze_Wetter();	// setzt ambient
		setup_script.Setze_Terrain(); // setzt die Max-Entfernung
		
		if( terrains_active == false)
		{
			GameObject terrainsGO = GameObject.Find( "Terrains");
			if( terrainsGO != null) terrainsGO.SetActive( false);						
		}
	}


	/// <summary>
	/// Hides the mission points.
	/// </summary>
	public virtual void Hide_Mission_Points()
	{
		GameObject mission_points = GameObject.Find( "LEVEL/MISSION");
		
		if( mission_points == null) return;		
		
		foreach (Transform tr in mission_points.transform)	
     	{	
			// The mission points lose their colliders and become invisible. Positions are still
			// read from them by name.
			Destroy(tr.collider);
			if( tr.renderer != null) tr.renderer.enabled = false; // unsichtbar
		}
				
	}
	
	/// <summary>
	/// Erstellt die Grenzen fuer das Terrain
	/// </summary>
	public virtual void Make_Grenzen( Transform wo) {
		// Collider und Co suchen
		foreach (Transform tr in wo)	
     	{		
	   	 	// Boundary meshes named with "grenze" are hidden at every depth below wo. wo itself is
	   	 	// not checked.
	   	 	if( tr.GetComponent(typeof (MeshRenderer)) != null)
	   	 		 if( tr.name.IndexOf("grenze") >= 0)
	   	 		 		tr.gameObject.renderer.enabled = false;

			// weitersuchen
			Make_Grenzen( tr);
 		} 	
	}

	/// <summary>
	/// Erstellt passende Collider
	/// </summary>
	public virtual void Make_Collider( Transform wo) {
	   	// A MeshCollider is added wherever a MeshRenderer is found, recursing through the whole
	   	// hierarchy.
	   	if( wo.GetComponent(typeof (MeshRenderer)) != null) // Collider
	   		wo.gameObject.AddComponent(typeof(MeshCollider));
			
		// Collider und Co suchen
		foreach (Transform tr in wo)	
     	{		
	   	 	if( tr.GetComponent(typeof (MeshRenderer)) != null) // Collider
	   	 		tr.gameObject.AddComponent(typeof(MeshCollider));

			// weitersuchen
			Make_Collider( tr);
 		} 	
	}
	
	
	/// <summary>
	/// Setze_Trailer the specified nr and texture.
	/// </summary>
	/// <param name="nr">Nr.</param>
	/// <param name="werbung">Werbung.</param>
	public virtual IEnumerator Setze_Trailer( int nr, Texture2D werbung) {
		truck_script.Destroy_Trailer();
		yield return null;

		string[] tex = {
			 "AirHoppers-Transportation",
			 "airplane_1",
			 "animals_1",
			 "Atalas-Furniture",
			 "BlueDog-Animals",
			 "chemie_1",
			 "FairRate-Shipping",
			 "Farben",
			 "fastfood_1",
			 "fish_1",
			 "fish_2",
			 "Footprint-Trans",
			 "Garden-more",
			 "garden_1",
			 "Mode",
			 "post_1",
			 "Recycling",
			 "shoes_1",
			 "Trade-Devil"
		};
	
		// The passed texture is always replaced by a random logo. Int Random.Range excludes the
		// maximum, so every entry of tex can be picked.
		werbung = (Texture2D)Resources.Load( "_datenbank/logos/" + tex[Random.Range(0, tex.Length)]);
			
		// *** Trailer ***
		truck_script.Init_Trailer("trailer" + nr, werbung, true, null); // muss vor dem Spawn noch da sein.
	}
	
	public virtual IEnumerator Setze_Truck( int nr)
	{
		// Only 1 to 5 are handled, and any other number leaves the current truck in place. Each
		// case destroys the truck and waits a frame before spawning.
		switch (nr) {
			case 1:
				truck_script.Destroy_Truck();
				yield return null;
				StartCoroutine( truck_script.Init_Truck("truck3", "truck_start1"));	// STDardtruck
				break;
			case 2:
				truck_script.Destroy_Truck();
				yield return null;
				StartCoroutine( truck_script.Init_Truck("truck6", "truck_start1"));	// Flatbed
				break;
			case 3:
				truck_script.Destroy_Truck();
				yield return null;
				StartCoroutine( truck_script.Init_Truck("truck7", "truck_start1"));	// TruckWindows
				break;
			case 4:
				truck_script.Destroy_Truck();
				yield return null;
				StartCoroutine( truck_script.Init_Truck("truck8", "truck_start1"));	// Tanker
				break;
			case 5:
				truck_script.Destroy_Truck();
				yield return null;
				StartCoroutine( truck_script.Init_Truck("truck9", "truck_start1"));	// Mixer
				break;
		}
	}
	
	
	
	/// <summary>
	/// Moves the truck to the object with the given name.
	/// </summary>
	/// <param name="wo">Name of the target object.</param>
	public virtual void Position_Truck(string wo) {
		GameObject pos = GameObject.Find(wo);
		if (pos == null) {
			print ("ERROR Position_Truck() " + wo);
		} else {
			Position_Truck(pos);
		}
	}

	/// <summary>
	/// Position_Truck the specified pos.
	/// </summary>
	/// <param name="pos">Position.</param>
	public virtual void Position_Truck( GameObject pos) {
		print ("Position_Truck() " + Time.time);	
			
		// BLUR
		blur_script.enabled = true;
		
		bool trailer = false; 
		
		// The trailer is moved only when the truck's CharacterJoint has a connected body. A
		// detached trailer stays where it is.
		if (truck_script.objTrailer != null) {
			// pruefen ob Trailer dran haengt 
			CharacterJoint joint = (CharacterJoint) truck_script.objTruck.GetComponent(typeof (CharacterJoint));
			if( joint != null) { // zum Anhaenger
				if( joint.connectedBody != null) {
					trailer = true;	// stimmt
				}
			}
		}
		
		// fuer Physic_Update
		truck_script.objTruck.rigidbody.isKinematic = true;
		
		if (truck_script.objTrailer != null)
			if( trailer) truck_script.objTrailer.rigidbody.isKinematic = true;	// None Joint Anhaenger
		
		// *** Truck_Wipe ***
		truck_script.objTruck.transform.position = pos.transform.position;
		truck_script.objTruck.transform.rotation = pos.transform.rotation;
		
	
		if( truck_script.objTrailer != null)
			if( trailer)
			{
				truck_script.objTrailer.transform.position = pos.transform.position;
				truck_script.objTrailer.transform.rotation = pos.transform.rotation;
			}
		
		// Wheel contact is reset before physics is re-enabled, so the new position starts without
		// stale contact state.
		truck_script.Reset_Wheel_Contact();
		
		// wieder erlauben
		truck_script.objTruck.rigidbody.isKinematic = false;
		
		if( truck_script.objTrailer != null)
			if( trailer) truck_script.objTrailer.rigidbody.isKinematic = false;
		
		print ("Position_Truck() fertig ... " + Time.time);
		
		blur_script.enabled = false; // BLUR raus	
	}

	
	private static string savedDataPath {
		get {
			// The save is a plain text file with one value per line in persistentDataPath.
			return Application.persistentDataPath + "/last_data.dat";
		}
	}
	
	private static int savedDataVersion {
		get {
			// A file with any other version is treated as no save at all.
			return 2;
		}
	}
	
	public virtual bool Save_Last_Data() {
		Debug.Log ("Save_Last_Data() ... ");
		
		// Road_Train Info direkt
		truck_script.Get_Road_Train_Info();

		// *** Open File ***
		System.IO.StreamWriter sr = new System.IO.StreamWriter( savedDataPath);		
		
		// The version comes first so Check_Last_Data and Load_Last_Data can reject a file by
		// reading one line. Change savedDataVersion whenever the line layout below changes.
		sr.WriteLine( savedDataVersion);	// Version to save
		
		// *** LEVEL -> ok
		sr.WriteLine( MAP);									
		
		// check if a mission is running
		sr.WriteLine( mission_status);								
		
		// Truck *****************************
		sr.WriteLine( truck_script.akt_truck);										
		
		sr.WriteLine( truck_script.road_train_string);
		
		// läuft falls mission_status == 0
		sr.WriteLine( truck_script.road_train_info.Length);										
		
		for (var i = 0; i < truck_script.road_train_info.Length; i++) {
			sr.WriteLine( truck_script.road_train_info[i].pos);											
			sr.WriteLine( truck_script.road_train_info[i].rot.ToString("F4"));												
		}
		
		// Wird nur geschrieben wenn mission_status>0...
		if( mission_status > 0) {
		
			sr.WriteLine( akt_mission.entf);						
			sr.WriteLine( akt_mission.kosten_pro_km);						
			sr.WriteLine( akt_mission.truck);					
	
			sr.WriteLine( akt_mission.trailer.Length);
	
			for (var i = 0; i < akt_mission.trailer.Length; i++) {
				sr.WriteLine( akt_mission.trailer[i]);											
			}
	
			sr.WriteLine( akt_mission.gesamt_schaden);
	
			sr.WriteLine( akt_mission.gesamt_abschleppen);
	
			sr.WriteLine( akt_mission.gesamt_gefahren);
	
			sr.WriteLine( akt_mission.gesamt_gueter);
			
			sr.WriteLine( akt_mission.gesamt_sprit);
			
			sr.WriteLine( akt_mission.timeMs);
			
			sr.WriteLine( akt_mission.deliveryCount);
	
			// Wirtschaft am Ersatzteilhaendler
			sr.WriteLine( wirt_script.db_gut.Length);
			for (var i = 0; i < wirt_script.db_gut.Length; i++) {
				sr.WriteLine( wirt_script.db_gut[i].ertrag);
			}
			
			// *** Wirtschaft an den Ortspunkten
			sr.WriteLine( wirt_script.db_mp.Length);
			
			for (var i = 0; i < wirt_script.db_mp.Length; i++) {
				string txt = "";
				
				// map
				txt = wirt_script.db_mp[i].map + ";";
				txt = txt + wirt_script.db_mp[i].ort + ";";
						
				for (var n = 0; n < wirt_script.db_mp[i].benoetigt.Length; n++) {
					txt = txt + wirt_script.db_mp[i].benoetigt[n] + ";";
				}
				sr.WriteLine( txt );
			}
		}
		// *** Close it ***
		sr.Close();	
		
		return true;
	}
	
	public virtual bool Load_Last_Data() {
		System.IO.StreamReader sr = new System.IO.StreamReader( savedDataPath);
		int saveDataVersion = int.Parse( sr.ReadLine());
		if (saveDataVersion != GameScript.savedDataVersion) {
			return false;
		}
		string tex = sr.ReadLine(); // *** Name des texturierten LEVEL OBJ ***
		string tm = sr.ReadLine(); // mission_status					
		string tr = sr.ReadLine(); // *** Truck ***											
		string rt = sr.ReadLine(); // Road_Train											
		int anz = int.Parse( sr.ReadLine());// Road_Train TRAILERINFO											

		truck_script.road_train_info = new c_train_info[anz];
		for ( var i = 0; i < anz; i++) {
			string pos = sr.ReadLine();
			string rot = sr.ReadLine();
			
			truck_script.road_train_info[i] = new c_train_info();
			truck_script.road_train_info[i].pos = GetVector3(pos);
			truck_script.road_train_info[i].rot = GetQuaternion(rot);
		}
		// This block mirrors the one Save_Last_Data writes only when mission_status > 0. The reads
		// must stay in exactly the same order as the writes.
		if (int.Parse(tm) > 0) {
			
			akt_mission = new c_mission();
				
			// *** Mission befindet sich im Archiv ***
			akt_mission.entf = float.Parse(sr.ReadLine());						
			akt_mission.kosten_pro_km = float.Parse(sr.ReadLine());						
			akt_mission.truck = int.Parse(sr.ReadLine());										

			int anzTrailer = int.Parse(sr.ReadLine());
			akt_mission.trailer = new int[ anzTrailer];
	
			for (var i = 0; i < akt_mission.trailer.Length; i++) {
				akt_mission.trailer[i] = int.Parse(sr.ReadLine());							
			}
		
				
			akt_mission.gesamt_schaden = (int) float.Parse(sr.ReadLine());
			akt_mission.gesamt_abschleppen = (int) float.Parse(sr.ReadLine());
			akt_mission.gesamt_gefahren = float.Parse(sr.ReadLine());
			akt_mission.gesamt_gueter = (int) float.Parse(sr.ReadLine());
			akt_mission.gesamt_sprit = (int) float.Parse(sr.ReadLine());
			akt_mission.timeMs = int.Parse(sr.ReadLine());
			akt_mission.deliveryCount = int.Parse(sr.ReadLine());

			int anz_gut = int.Parse(sr.ReadLine()); // db_gut
			for (var i = 0; i < anz_gut; i++) {
				wirt_script.db_gut[i].ertrag = int.Parse(sr.ReadLine());
			}
					
			int anz_mp = int.Parse(sr.ReadLine());
		
			load_db_mp = new c_mp[anz_mp];
			
			int mpi = 0;
			// The mp lines are the last block in the file, so they are read until end of stream
			// rather than by the count written before them.
			while (!sr.EndOfStream) {
				string txt = sr.ReadLine();
				string[] str = txt.Split(';');
				load_db_mp[mpi] = new c_mp();
				
				load_db_mp[mpi].map = str[0];
				load_db_mp[mpi].ort = str[1];

				// Every line is written with a trailing ';', so Split yields one empty element at
				// the end. For example, "1;mp_6;a;b;" splits into 5 parts, which gives 2 needed
				// goods.
				load_db_mp[mpi].benoetigt = new string[str.Length-3]; // Position [0]+[1]+[end] abschneiden
						
				for (var i = 0; i < load_db_mp[mpi].benoetigt.Length; i++) {
					load_db_mp[mpi].benoetigt[i] = str[i+2];									
				}
				mpi++;
			}
		}
		sr.Close(); 
		
		load_data_map = tex;
		load_data_truck = int.Parse( tr);
		load_data_road_train = rt;
		mission_status = int.Parse( tm);
		
		akt_mission.map = tex;
		
		Debug.Log( "Load_Last_Data() ... fertig");
		
		return true;
	}
	
	public virtual bool Check_Last_Data() {
		try {
			System.IO.StreamReader sr = new System.IO.StreamReader( savedDataPath);
			int saveDataVersion = int.Parse( sr.ReadLine());
			sr.Close();
			// Any missing file or unreadable first line counts as no save.
			return GameScript.savedDataVersion == saveDataVersion;
		} catch (System.Exception) {
			Debug.Log( "Kein Spielstand da ...");
			return false;
		}
	}
	
	public virtual Quaternion GetQuaternion(string was) {
		Quaternion erg = new Quaternion();
		
		// This strips the enclosing brackets that ToString writes around the components, e.g.
		// "(0.0000, 0.7071, 0.0000, 0.7071)".
		string etxt = was.Substring(1, was.Length-2);
		string[] grd = etxt.Split(',');

		erg.x = float.Parse(grd[0]);
		erg.y = float.Parse(grd[1]);
		erg.z = float.Parse(grd[2]);
		erg.w = float.Parse(grd[3]);
	
		return erg;	
	}
	
	public virtual Vector3 GetVector3(string was) {
		Vector3 erg = new Vector3();
		string etxt = was.Substring(1, was.Length-2);
		string[] grd = etxt.Split(',');

		erg.x = float.Parse(grd[0]);
		erg.y = float.Parse(grd[1]);
		erg.z = float.Parse(grd[2]);
	
		return erg;	
	}
	
	/// <summary>
	/// Naechster Save_Point / MP
	/// </summary>
	public virtual GameObject Get_Next_SavePoint() {
		GameObject erg = null;
		GameObject mp = GameObject.Find( "LEVEL/MISSION");
		
		// Points farther than 10000 units are never picked. The result is null if none qualify.
		float entfernung = 10000; // so gross wie moeglich
		
		///////////////////////////////////////////////////////////
		// loop through all childs
		foreach (Transform tr in mp.transform)	
     	{		
			// only mp_?
			if( tr.name.Substring(0,3) == "mp_" || tr.name.Substring(0,5) == "save_") {
		
				float z = Vector3.Distance( truck_script.objTruck.transform.position, tr.gameObject.transform.position);
				if( z < entfernung) { // merken
					entfernung = z;
					erg = tr.gameObject;
				}			
			}
	    }	
		
		return erg;
	}
	
	
	/// <summary>
	/// Get the index of the map by its name
	/// </summary>
	/// <returns>The index of the map.</returns>
	/// <param name="was">Name of the map.</param>
	public virtual int Get_MAP_From_String(string was) {
		// The last matching index wins. An unknown name gives 0, the same as the first map.
		int erg = 0; // If not exist, then return 0
		
		for (var i = 0; i < ALL_MAP.Length; i++) {
			if( ALL_MAP[i] == was) erg = i;
		}
		
		return erg;			
	}
}
