/*
 * Runs one player truck and a chain of trailers on top of the CarControl and CarSound components.
 * Each frame, Update turns axis, touch and optional tilt input into CarControl inputs, then
 * updates trailer wheel visuals, speed and steering limits, the ground-contact watchdog, the
 * odometer and fuel, and how much the paint reflects. Init_Truck builds the truck under a new
 * ROAD_TRAIN root, and Init_Road_Train must run after it because it hitches trailers and dollies
 * to the truck's coupling using CharacterJoints. Most steps find objects by hierarchy path, so the
 * names set here (body, trailer_N, zwischen_trailer_N) act as keys. Per-truck progress lives in
 * truck_data slots 1 to 5, which are loaded from PlayerPrefs in Awake and written back in
 * GAME_END.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TruckScript : MonoBehaviour
{
	/// <summary>
	/// Index of the current truck, set in Init_Truck from utils.GetTruckNr. It selects the
	/// truck_data slot and the reverse_audio slot used each frame.
	/// </summary>
	public int akt_truck;
	public Shader car_glass2;
	public Shader car_paint2;
	public Material trans_shader;
	public Material rust_car_material;
	public Flare truckFlare;
	public GameObject StaubEmitter;
	public int surfaceIndex;
	private Terrain terrain;
	private TerrainData terrainData;
	private Vector3 terrainPos;
	/// <summary>
	/// Overwritten every frame with setup_script.config_steer by Update_Edy_Verhalten, so a value
	/// set in the inspector does not last.
	/// </summary>
	public float lenkrad_reaktion = 2f;
	/// <summary>
	/// Front-left wheel rpm divided by max_speed * 5 * config_steer_reduce. Update_Edy_Verhalten
	/// uses it to shrink the steering angle as speed rises.
	/// </summary>
	public float rpm_prozent;
	/// <summary>
	/// Base top speed. A loaded trailer lowers the cap by 5 and motor upgrades add 3 per level on
	/// top of this.
	/// </summary>
	private float max_speed = 30f;
	/// <summary>
	/// Steering limit at standstill. Speed reduces it down to a floor of 5.
	/// </summary>
	private float max_lenk_einschlag = 55f;
	/// <summary>
	/// Number of the four truck wheels touching ground at the last sample in Check_Wheel_Contact.
	/// Samples are taken at most every 2 seconds, as timed by wheels_ground_timer.
	/// </summary>
	public int wheels_ground;
	public int cnt_contact_error;
	private float wheels_ground_timer;
	/// <summary>
	/// The last truck pose at which more than two wheels had ground contact. Check_Wheel_Contact
	/// moves the truck back here after repeated loss of contact.
	/// </summary>
	private Vector3 reset_pos;
	private Quaternion reset_rot;
	private Quaternion trailer_rot;
	[SerializeField] private Dialog dialogNoFuel;
	/// <summary>
	/// Only slots 1 to 5 are loaded and saved. Load_Truck_Data writes into those elements without
	/// creating them, so they must already exist when Awake runs.
	/// </summary>
	public c_truck_data[] truck_data = new c_truck_data[6];
	/// <summary>
	/// Snapshot of the train's poses. Slot 0 is the truck, odd slots are trailer_N and even slots
	/// are zwischen_trailer_N, in the order of the chain.
	/// </summary>
	public c_train_info[] road_train_info;
	/// <summary>
	/// Scale applied to the truck body. The constructor derives trailer_scale from it.
	/// </summary>
	private float truck_scale = 2f;
	private float trailer_scale;
	private GameObject dir_trucks_scene;
	public GameObject edy_car;
	public GameObject truckKupplung;
	public GameObject objTruck;
	public GameObject objTrailer;
	public string road_train_string;
	/// <summary>
	/// Trailer prefab names taken from the last list given to Init_Road_Train, in chain order.
	/// Entries of three characters or fewer are not included.
	/// </summary>
	public List<string> road_train_trailers = new List<string>();
	public GameObject dir_road_train;
	/// <summary>
	/// Both arrays are sized in Awake and filled starting at index 1. trailerAnzahlPhysicWheel and
	/// trailerAnzahlWheel each hold the last filled index, not a count from zero.
	/// </summary>
	public WheelCollider[] cc_wheelTrailer;
	public GameObject[] wheelTrailer;
	public int trailerAnzahlWheel;
	public int trailerAnzahlPhysicWheel;
	private float RotationValue;
	/// <summary>
	/// Indexed by akt_truck. Init_Truck_Sound adds the AudioSource for the current truck; Update
	/// uses the clip being null or set to track whether the reverse sound has been started.
	/// </summary>
	public AudioSource[] reverse_audio = new AudioSource[11];
	[SerializeField] private AudioSource horn;
	private Texture2D bmpTacho;
	private float tacho_angle;
	private Texture2D bmpTachoNadel;
	private float tacho_breite;
	private float tacho_hoehe;
	private float tf;
	private int tacho_x;
	private int tacho_y;
	public bool rspiegel_an = true;
	public GameObject rspiegel1_cam;
	public RenderTexture rspiegel1_tex;
	public GameObject rspiegel2_cam;
	public RenderTexture rspiegel2_tex;
	private Texture2D bmpMinicamHG;
	private Texture2D rspiegel1_spr;
	private Texture2D rspiegel2_spr;
	public Material rspiegel_mat;
	private Rect rspiegel1_vrect;
	private Rect rspiegel2_vrect;
	private GameObject swerfer;
	private GameObject brems_1;
	private GameObject brems_2;
	private bool lichter_an;
	private float timer_fahrdaten;
	/// <summary>
	/// Set by Init_Trailer and cleared by Destroy_Trailer and Destroy_Truck. While true,
	/// Update_Edy_Verhalten lowers the speed cap by 5.
	/// </summary>
	public bool trailer_mit_ladung;
	public CarControl cc_script;
	/// <summary>
	/// While true, FixedUpdate skips the road-surface check.
	/// </summary>
	public bool cam_free;
	public CarSound cs_script;
	private GameScript game_script;
	private GUIScript gui_script;
	private SetupScript setup_script;
	private MiniMapScript minimap_script;
	private LanguageScript lang_script;
	public ScreenHUDTouch touchControls;
	/// <summary>
	/// Odometer value in whole km at the last reflectivity refresh. Update_ShinyState uses it to
	/// refresh only every 25 km.
	/// </summary>
	public int lastShinyUpdate;

	public TruckScript()
	{
		// 2 / 1.7, about 1.176. Trailers and dollies are drawn smaller than the truck body.
		trailer_scale = truck_scale / 1.7f;
	}

	/// <summary>
	/// Looks up the sibling scripts on the same GameObject and sizes the trailer wheel arrays. It
	/// also loads truck_data so that Update_ShinyState, which reads it every frame, has data from
	/// the first frame on.
	/// </summary>
	public virtual void Awake()
	{
		game_script = (GameScript)GetComponent(typeof(GameScript));
		gui_script = (GUIScript)GetComponent(typeof(GUIScript));
		setup_script = (SetupScript)GetComponent(typeof(SetupScript));
		minimap_script = (MiniMapScript)GetComponent(typeof(MiniMapScript));
		lang_script = (LanguageScript)GetComponent(typeof(LanguageScript));
		cc_wheelTrailer = new WheelCollider[31];
		wheelTrailer = new GameObject[141];
		cam_free = false;
		if (null == rspiegel_mat)
		{
			Debug.Log("ERROR: TruckScript() rspiegel_mat!");
		}
		Load_Truck_Data();
	}

	/// <summary>
	/// Runs the road-surface speed check once per physics step, and only after Init_Truck has set
	/// cc_script.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (cam_free)
		{
			return;
		}
		if (null != cc_script)
		{
			Check_Truck_On_Road();
		}
	}

	public virtual void Update()
	{
		// cc_script is set only near the end of Init_Truck, so nothing below runs until a truck
		// exists.
		if (null == cc_script)
		{
			return;
		}
		// Input is read only while no menu captures it and no dialog is open. Otherwise the inputs
		// already on cc_script stay as they were.
		if (!Menu.IsInputCaptured() && !game_script.dialogActive)
		{
			// Steering adds up the input axis, the on-screen wheel and, if enabled, the device
			// tilt, then clamps the sum. For example, an axis of 0.8 plus a wheel of 0.5 gives
			// 1.3, which clamps to 1.
			float steer = cInput.GetAxis("Steer");
			steer += touchControls.steeringWheel.amount;
			steer += ((!SetupScript.use_steering_tilt) ? 0f : Input.acceleration.x);
			steer = Mathf.Clamp(steer, -1f, 1f);
			cc_script.steerInput = steer;
			float accel = cInput.GetAxis("Accel");
			accel += ((!touchControls.accelerator.IsPressed()) ? 0f : 1f);
			accel = Mathf.Clamp01(accel);
			cc_script.motorInput = accel;
			float brake = cInput.GetAxis("Brake");
			brake += ((!touchControls.brake.IsPressed()) ? 0f : 1f);
			brake = Mathf.Clamp01(brake);
			cc_script.brakeInput = brake;
			if (cInput.GetKeyDown("GearToggle"))
			{
				ToggleShiftDirection();
			}
			if (cInput.GetKeyDown("Horn"))
			{
				Truck_Horn();
			}
			if (cInput.GetKeyDown("Light"))
			{
				Toggle_Lights();
			}
		}
		// A brake value above 0.05 cancels throttle, so the truck never gets motor and brake input
		// at the same time from this path.
		cc_script.motorInput = ((cc_script.brakeInput <= 0.05f) ? cc_script.motorInput : 0f);
		// The handbrake is set whenever there is no throttle and the rear-left wheel is not
		// turning forward, which includes rolling backwards. Update_Edy_Verhalten runs next and
		// clears it again when there is throttle.
		bool moving = cc_script.motorInput > 0f;
		if (!moving)
		{
			moving = cc_script.WheelRL.m_wheel.rpm > 0f;
		}
		cc_script.handbrakeInput = ((!moving) ? 1 : 0);
		Update_All_Wheels();
		Update_Edy_Verhalten();
		Check_Wheel_Contact();
		Update_Fahrdaten();
		Update_ShinyState(false);
		if (null == cc_script || null == cc_script.WheelRL.m_wheel)
		{
			return;
		}
		// The reverse sound starts once the rear-left rpm is below -15. For example, -20 / 15 is
		// about -1.33. A null clip means it has not started, so utils.Klang is called only once
		// per reverse, and setting the clip back to null marks the reverse as ended.
		if (null != cc_script && !(cc_script.WheelRL.m_wheel.rpm / 15f >= -1f))
		{
			if (null != reverse_audio[akt_truck] && null == reverse_audio[akt_truck].clip)
			{
				utils.Klang(reverse_audio[akt_truck], "reverse_" + akt_truck, 1f, 0.3f, true);
			}
		}
		else if (null != reverse_audio[akt_truck] && null != reverse_audio[akt_truck].clip)
		{
			reverse_audio[akt_truck].clip = null;
		}
	}

	/// <summary>
	/// Persists every truck's data when the game ends.
	/// </summary>
	public virtual void GAME_END()
	{
		Save_Truck_Data();
	}

	public virtual void OnDisable()
	{
		// Outside the editor, disabling this component does not save. Saving then depends on
		// GAME_END.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			Save_Truck_Data();
		}
	}

	/// <summary>
	/// The direction may change only when the rear-left wheel turns at under 5 rpm in either
	/// direction. Without a truck it may never change.
	/// </summary>
	public virtual bool CanShiftDirection()
	{
		return null != cc_script && null != cc_script.WheelRL.m_wheel && Mathf.Abs(cc_script.WheelRL.m_wheel.rpm) < 5f;
	}

	public virtual int GetShiftDirection()
	{
		// Neutral (gearInput 0) counts as forward, and so does having no truck.
		return (!(null != cc_script)) ? 1 : ((cc_script.gearInput >= 0) ? 1 : (-1));
	}

	public virtual void ToggleShiftDirection()
	{
		if (CanShiftDirection())
		{
			// Flips the sign of the current direction: neutral or forward becomes -1 and reverse
			// becomes 1.
			cc_script.gearInput = GetShiftDirection() * -1;
		}
	}

	/// <summary>
	/// Limits speed on certain terrain layers below the truck. It reads the dominant splat layer at
	/// the truck position, and on layers 0 and 2 it forces brake and neutral once the speed
	/// estimate passes 10.
	/// </summary>
	public virtual void Check_Truck_On_Road()
	{
		if (null == objTruck)
		{
			return;
		}
		if (null == Terrain.activeTerrain)
		{
			return;
		}
		// These cached fields must be set before GetMainTexture, because GetTextureMix reads
		// terrainPos and terrainData to map the world position.
		terrain = Terrain.activeTerrain;
		terrainData = terrain.terrainData;
		terrainPos = terrain.transform.position;
		surfaceIndex = this.GetMainTexture(objTruck.transform.position);
		if ((surfaceIndex == 0 || surfaceIndex == 2) && null != cc_script)
		{
			// Speed estimate from the front-left wheel: rpm / 2 * 3.1415 * radius / 12. For
			// example, 120 rpm with radius 0.5 gives 60 * 3.1415 * 0.5 / 12, about 7.85, which is
			// under the limit.
			float speed = cc_script.WheelFL.m_wheel.rpm / 2f * 3.1415f * cc_script.WheelFL.m_wheel.radius / 12f;
			// Update_Edy_Verhalten recomputes maxSpeed every frame, so this value holds only until
			// the next Update.
			cc_script.maxSpeed = 10f;
			if (!(speed <= cc_script.maxSpeed))
			{
				cc_script.gearInput = 0;
				cc_script.brakeInput = 1f;
				cc_script.motorInput = 0f;
			}
		}
	}

	/// <summary>
	/// Builds the trailer chain from a semicolon list of prefab names. The first usable entry is
	/// hitched straight to the truck's coupling. Each later entry gets a dolly at the previous
	/// trailer's kupplung_h, with the trailer placed at the dolly's kuppel_auflieger. With
	/// mit_kupplung false the parts are only placed, not joined by joints.
	/// </summary>
	public virtual void Init_Road_Train(string wie, bool mit_kupplung)
	{
		// The list is kept so that Reset_Truck_Save and Remove_Trailer_From_Train can rebuild the
		// same chain.
		road_train_string = wie;
		road_train_trailers.Clear();
		// Both wheel counters restart at 0, so the wheel arrays are filled again from slot 1 and
		// earlier entries are overwritten.
		trailerAnzahlWheel = 0;
		trailerAnzahlPhysicWheel = 0;
		GameObject trailer = null;
		int zwischen_nr = 0;
		int trailer_nr = 0;
		Debug.Log("Init_Road_Train() " + wie);
		string[] trailer_namen = wie.Split(';');
		for (int i = 0; i < trailer_namen.Length; i++)
		{
			string trailer_name = trailer_namen[i];
			// Entries of three characters or fewer are skipped. This includes the empty string
			// that a trailing semicolon leaves after Split.
			if (i == 0 && trailer_name.Length > 3)
			{
				trailer = Init_Trailer(trailer_name, null, true, null);
				trailer.transform.parent = dir_road_train.transform;
				// Setze_Stuetze chooses its path from the prefab name, so it has to run before the
				// rename below.
				Setze_Stuetze(trailer.name, false);
				trailer_nr++;
				// The trailer_N name is what GameObject.Find uses for the next link and what
				// Get_Road_Train_Info and Set_Road_Train_Info look up.
				trailer.name = "trailer_" + trailer_nr;
				road_train_trailers.Add(trailer_name);
			}
			else if (trailer_name.Length > 3)
			{
				zwischen_nr++;
				// The dolly is placed at the kupplung_h child of the previous trailer, which the
				// trailer variable still holds at this point.
				GameObject zwischen = Make_Zwischen_Trailer(GameObject.Find(trailer.name + "/kupplung_h"), zwischen_nr);
				if (mit_kupplung)
				{
					// Joins the new dolly to the previous trailer at its rear hitch.
					Make_Kupplung(zwischen, trailer, GameObject.Find(trailer.name + "/kupplung_h").transform.position);
				}
				zwischen.transform.parent = dir_road_train.transform;
				trailer = Init_Trailer(trailer_name, null, false, GameObject.Find(zwischen.name + "/kuppel_auflieger"));
				trailer.transform.parent = dir_road_train.transform;
				Setze_Stuetze(trailer.name, false);
				if (mit_kupplung)
				{
					// Joins the new trailer to the dolly. The order is dolly first, then trailer.
					Make_Kupplung(trailer, zwischen, GameObject.Find(zwischen.name + "/kuppel_auflieger").transform.position);
				}
				trailer_nr++;
				trailer.name = "trailer_" + trailer_nr;
				road_train_trailers.Add(trailer_name);
			}
		}
	}

	/// <summary>
	/// Spawns a dolly at the given hitch point, at trailer scale, as a 500 kg rigidbody. It
	/// registers two physics wheels, wheel1 and wheel2, and four visual wheels in the shared
	/// trailer arrays. The dolly is named zwischen_trailer_nr, which the pose snapshot looks up.
	/// </summary>
	public virtual GameObject Make_Zwischen_Trailer(GameObject wo, int nr)
	{
		UnityEngine.Object prefab = Resources.Load("3d/trailer_zwischen/prefab_trailer_zwischen");
		GameObject zwischen = (GameObject)UnityEngine.Object.Instantiate(prefab, wo.transform.position, wo.transform.rotation);
		zwischen.transform.localScale = new Vector3(trailer_scale, trailer_scale, trailer_scale);
		zwischen.name = "zwischen_trailer_" + nr;
		Rigidbody rigidbody = (Rigidbody)zwischen.AddComponent(typeof(Rigidbody));
		rigidbody.mass = 500f;
		rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		// Centre of mass is set 1 below and 2 behind the pivot, in the dolly's local space.
		rigidbody.centerOfMass = new Vector3(0f, -1f, -2f);
		rigidbody.solverIterationCount = 100;
		rigidbody.drag = 1f;
		trailerAnzahlPhysicWheel++;
		// The counter is raised before each store, so these wheels land right after any earlier
		// ones. A missing wheel object stores null.
		cc_wheelTrailer[trailerAnzahlPhysicWheel] = (WheelCollider)Init_Physic_Wheel("wheel1", zwischen, 2);
		trailerAnzahlPhysicWheel++;
		cc_wheelTrailer[trailerAnzahlPhysicWheel] = (WheelCollider)Init_Physic_Wheel("wheel2", zwischen, 2);
		// A missing visual wheel leaves a null slot, which Update_All_Wheels skips.
		for (int i = 1; i <= 4; i++)
		{
			GameObject wheel = GameObject.Find(zwischen.name + "/wheel" + i);
			trailerAnzahlWheel++;
			wheelTrailer[trailerAnzahlWheel] = wheel;
		}
		// The colli1 child gets a BoxCollider and its mesh is hidden, so it acts only as an
		// invisible collision shape.
		GameObject colli = GameObject.Find(zwischen.name + "/colli1");
		if (null != colli)
		{
			colli.AddComponent(typeof(BoxCollider));
			colli.renderer.enabled = false;
		}
		return zwischen;
	}

	/// <summary>
	/// Joins wer to wem with a CharacterJoint anchored at wer's pivot. Twist is limited to ±70 and
	/// swing to 10 about the up axis. Both bodies are kinematic while the joint is set up and are
	/// released afterwards.
	/// </summary>
	public virtual void Make_Kupplung(GameObject wer, GameObject wem, Vector3 achse)
	{
		wer.rigidbody.isKinematic = true;
		wem.rigidbody.isKinematic = true;
		wer.AddComponent(typeof(CharacterJoint));
		((CharacterJoint)wer.GetComponent(typeof(CharacterJoint))).connectedBody = wem.rigidbody;
		((CharacterJoint)wer.GetComponent(typeof(CharacterJoint))).axis = Vector3.up;
		((CharacterJoint)wer.GetComponent(typeof(CharacterJoint))).anchor = Vector3.zero;
		// SoftJointLimit is a struct, so each limit is read, changed and assigned back. Changing
		// the copy alone would have no effect.
		SoftJointLimit lowTwistLimit = ((CharacterJoint)wer.GetComponent(typeof(CharacterJoint))).lowTwistLimit;
		lowTwistLimit.limit = -70f;
		((CharacterJoint)wer.GetComponent(typeof(CharacterJoint))).lowTwistLimit = lowTwistLimit;
		SoftJointLimit highTwistLimit = ((CharacterJoint)wer.GetComponent(typeof(CharacterJoint))).highTwistLimit;
		highTwistLimit.limit = 70f;
		((CharacterJoint)wer.GetComponent(typeof(CharacterJoint))).highTwistLimit = highTwistLimit;
		SoftJointLimit swing1Limit = ((CharacterJoint)wer.GetComponent(typeof(CharacterJoint))).swing1Limit;
		swing1Limit.limit = 10f;
		((CharacterJoint)wer.GetComponent(typeof(CharacterJoint))).swing1Limit = swing1Limit;
		((CharacterJoint)wer.GetComponent(typeof(CharacterJoint))).swingAxis = Vector3.up;
		wer.rigidbody.isKinematic = false;
		wem.rigidbody.isKinematic = false;
	}

	/// <summary>
	/// Copies the world pose of every unit under ROAD_TRAIN into road_train_info, for
	/// Set_Road_Train_Info to restore later.
	/// </summary>
	public virtual void Get_Road_Train_Info()
	{
		// The child count covers the truck, the trailers and the dollies. For example, a truck,
		// trailer_1, zwischen_trailer_1 and trailer_2 give 4: the truck fills slot 0, trailer_1
		// slot 1, zwischen_trailer_1 slot 2 and trailer_2 slot 3.
		int childCount = dir_road_train.transform.childCount;
		road_train_info = new c_train_info[childCount];
		road_train_info[0] = new c_train_info();
		// The truck is found by its current name under ROAD_TRAIN, so it must still be a direct
		// child there.
		road_train_info[0].pos = GameObject.Find("ROAD_TRAIN/" + objTruck.name).transform.position;
		road_train_info[0].rot = GameObject.Find("ROAD_TRAIN/" + objTruck.name).transform.rotation;
		int trailer_nr = 1;
		// trailer_nr counts trailer/zwischen_trailer pairs while i steps over slots two at a time.
		// The i + 1 < childCount bound keeps the last trailer from looking for a zwischen_trailer
		// behind it.
		for (int i = 1; i <= childCount; i += 2)
		{
			if (childCount > 1)
			{
				road_train_info[i] = new c_train_info();
				road_train_info[i].pos = GameObject.Find("ROAD_TRAIN/trailer_" + trailer_nr).transform.position;
				road_train_info[i].rot = GameObject.Find("ROAD_TRAIN/trailer_" + trailer_nr).transform.rotation;
			}
			if (i + 1 < childCount)
			{
				road_train_info[i + 1] = new c_train_info();
				road_train_info[i + 1].pos = GameObject.Find("ROAD_TRAIN/zwischen_trailer_" + trailer_nr).transform.position;
				road_train_info[i + 1].rot = GameObject.Find("ROAD_TRAIN/zwischen_trailer_" + trailer_nr).transform.rotation;
			}
			trailer_nr++;
		}
	}

	/// <summary>
	/// Restores the poses saved by Get_Road_Train_Info, by position in the chain. If the rebuilt
	/// train is shorter, the remaining units take the poses of the first positions. For example,
	/// after the middle trailer of three is removed, the former third trailer becomes trailer_2 and
	/// takes the old trailer_2 pose.
	/// </summary>
	public virtual void Set_Road_Train_Info()
	{
		int childCount = dir_road_train.transform.childCount;
		objTruck.transform.position = road_train_info[0].pos;
		objTruck.transform.rotation = road_train_info[0].rot;
		int trailer_nr = 1;
		for (int i = 1; i <= childCount; i += 2)
		{
			if (childCount > 1)
			{
				Debug.Log("Set_Road_Train_Info() trailer_" + trailer_nr);
				GameObject.Find("ROAD_TRAIN/trailer_" + trailer_nr).transform.position = road_train_info[i].pos;
				GameObject.Find("ROAD_TRAIN/trailer_" + trailer_nr).transform.rotation = road_train_info[i].rot;
			}
			if (i + 1 < childCount)
			{
				Debug.Log("Set_Road_Train_Info() zwischen_trailer_" + trailer_nr);
				GameObject.Find("ROAD_TRAIN/zwischen_trailer_" + trailer_nr).transform.position = road_train_info[i + 1].pos;
				GameObject.Find("ROAD_TRAIN/zwischen_trailer_" + trailer_nr).transform.rotation = road_train_info[i + 1].rot;
			}
			trailer_nr++;
		}
	}

	/// <summary>
	/// Coroutine that removes one trailer name from road_train_string and rebuilds the whole train
	/// in the same place. It saves all poses, tears down ROAD_TRAIN, respawns the truck at a
	/// temporary last_pos marker, and then restores the saved poses one frame later.
	/// </summary>
	public virtual IEnumerator Remove_Trailer_From_Train(string was)
	{
		int pos = road_train_string.IndexOf(was);
		if (pos < 0)
		{
			yield break;
		}
		Get_Road_Train_Info();
		// Cuts out the first match of was plus the one character after it. For example, "a;b;c;"
		// with was "b" gives "a;" + "c;" = "a;c;".
		string neu = road_train_string.Substring(0, pos) + road_train_string.Substring(pos + was.Length + 1);
		road_train_string = neu;
		Debug.Log("neu: " + neu);
		string alt_truck_name = objTruck.name;
		GameObject last_pos = new GameObject("last_pos");
		last_pos.transform.position = road_train_info[0].pos;
		last_pos.transform.rotation = road_train_info[0].rot;
		// The camera is detached first so that it is not destroyed along with the old ROAD_TRAIN.
		game_script.FPC_main_camera.transform.parent = null;
		GameObject alt_road_train = GameObject.Find("ROAD_TRAIN");
		UnityEngine.Object.Destroy(alt_road_train);
		// Destroy takes effect only at the end of the frame. Waiting one frame keeps the path
		// lookups from finding the old train.
		yield return null;
		// StartCoroutine runs Init_Truck right away up to its first yield, so objTruck,
		// truckKupplung and dir_road_train are set before Init_Road_Train uses them.
		StartCoroutine_Auto(Init_Truck(alt_truck_name, "last_pos"));
		Init_Road_Train(road_train_string, true);
		// Waits a frame before restoring poses so the new objects exist and Init_Truck's second
		// half has run.
		yield return null;
		Set_Road_Train_Info();
		UnityEngine.Object.Destroy(last_pos);
	}

	/// <summary>
	/// Spawns a trailer prefab from Resources as a 1300 kg rigidbody at trailer scale and registers
	/// its wheels and colliders. When gekuppelt is true it is placed at the truck's coupling and
	/// jointed to the truck; otherwise it goes to the wohin marker and gets a KuppelActionScript.
	/// objTrailer always ends up pointing at the trailer created last.
	/// </summary>
	public virtual GameObject Init_Trailer(string wer, Texture2D werbung, bool gekuppelt, GameObject wohin)
	{
		Debug.Log("Init_Trailer() " + "3d/" + wer + "/prefab_" + wer);
		UnityEngine.Object prefab = Resources.Load("3d/" + wer + "/prefab_" + wer);
		Vector3 position;
		Quaternion rotation;
		if (gekuppelt)
		{
			position = truckKupplung.transform.position;
			// Keeps the truck's height rather than the coupling's, so the trailer does not spawn
			// raised to the hitch height.
			position.y = objTruck.transform.position.y;
			rotation = truckKupplung.transform.rotation;
		}
		else
		{
			position = wohin.transform.position;
			rotation = wohin.transform.rotation;
		}
		GameObject trailer = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		// The prefab name is used as the object name so that the child paths below, and
		// Setze_Stuetze, can find its parts. Init_Road_Train renames it afterwards.
		trailer.name = wer;
		objTrailer = trailer;
		trailer.transform.localScale = new Vector3(trailer_scale, trailer_scale, trailer_scale);
		Rigidbody rigidbody = (Rigidbody)trailer.AddComponent(typeof(Rigidbody));
		rigidbody.mass = 1300f;
		rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		rigidbody.centerOfMass = new Vector3(0f, 0.1f, 0f);
		rigidbody.solverIterationCount = 100;
		rigidbody.drag = 1f;
		// Only wheel1 to wheel10 that exist are added as visual wheels, so there are no null slots
		// from trailers.
		for (int i = 1; i <= 10; i++)
		{
			GameObject wheel = GameObject.Find(objTrailer.name + "/wheel" + i);
			if (null != wheel)
			{
				trailerAnzahlWheel++;
				wheelTrailer[trailerAnzahlWheel] = wheel;
			}
		}
		// Only j = 1 and 2 pass the check, so each trailer registers exactly two physics wheels,
		// wheel1 and wheel2.
		for (int j = 1; j <= 6; j++)
		{
			if (j <= 2)
			{
				trailerAnzahlPhysicWheel++;
				cc_wheelTrailer[trailerAnzahlPhysicWheel] = (WheelCollider)Init_Physic_Wheel("wheel" + j, objTrailer, 2);
			}
		}
		for (int k = 1; k <= 3; k++)
		{
			GameObject colli = GameObject.Find(objTrailer.name + "/colli" + k);
			if (null != colli)
			{
				colli.AddComponent(typeof(BoxCollider));
				colli.renderer.enabled = false;
			}
		}
		objTrailer.AddComponent(typeof(TruckCollisionScript));
		// Shows the stand while parked. For a hitched trailer, Init_Kupplung hides it again right
		// away.
		Setze_Stuetze(objTrailer.name, true);
		if (gekuppelt)
		{
			Init_Kupplung();
		}
		if (null != werbung)
		{
			Setze_Trailer_Werbung(werbung);
		}
		else
		{
			Verstecke_Werbung();
		}
		Setze_Flares(objTrailer.name, false);
		if (!gekuppelt)
		{
			objTrailer.AddComponent(typeof(KuppelActionScript));
		}
		// Every new trailer counts as loaded, which lowers the speed cap in Update_Edy_Verhalten.
		trailer_mit_ladung = true;
		return trailer;
	}

	/// <summary>
	/// Detaches and destroys the current trailer only. Dollies and earlier trailers in a chain are
	/// left in place.
	/// </summary>
	public virtual void Destroy_Trailer()
	{
		if (null == objTrailer)
		{
			return;
		}
		// The truck stays kinematic until Update_Edy_Verhalten sees throttle and releases it.
		objTruck.rigidbody.isKinematic = true;
		trailerAnzahlWheel = 0;
		// Removes the truck's joint so the truck is no longer connected to anything.
		UnityEngine.Object.Destroy(objTruck.GetComponent(typeof(CharacterJoint)));
		UnityEngine.Object.Destroy(objTrailer.gameObject);
		objTrailer = null;
		trailer_mit_ladung = false;
		objTruck.rigidbody.isKinematic = true;
	}

	/// <summary>
	/// Puts the texture on both advert panels of the current trailer and shows them. Both panels
	/// must exist. Reading renderer.material gives each renderer its own material instance.
	/// </summary>
	public virtual void Setze_Trailer_Werbung(Texture2D bmp)
	{
		GameObject mod_werbung1 = GameObject.Find(objTrailer.name + "/mod_werbung1");
		GameObject mod_werbung2 = GameObject.Find(objTrailer.name + "/mod_werbung2");
		mod_werbung1.renderer.material.mainTexture = bmp;
		mod_werbung2.renderer.material.mainTexture = bmp;
		mod_werbung1.renderer.enabled = true;
		mod_werbung2.renderer.enabled = true;
	}

	public virtual void Verstecke_Werbung()
	{
		GameObject mod_werbung1 = GameObject.Find(objTrailer.name + "/mod_werbung1");
		GameObject mod_werbung2 = GameObject.Find(objTrailer.name + "/mod_werbung2");
		// Either panel may be missing on a trailer, so each one is hidden only if it is found.
		if (null != mod_werbung1)
		{
			mod_werbung1.renderer.enabled = false;
		}
		if (null != mod_werbung2)
		{
			mod_werbung2.renderer.enabled = false;
		}
	}

	public virtual IEnumerator Check_Trailer_MOD()
	{
		GameObject mod_werbung1 = GameObject.Find(objTrailer.name + "/mod_werbung1");
		GameObject mod_werbung2 = GameObject.Find(objTrailer.name + "/mod_werbung2");
		string pfad = "file://" + Application.dataPath + "/../" + "MOD/" + objTrailer.name + "/banner.png";
		WWW www = new WWW(pfad);
		yield return www;
		if (null == www.error && null != www.texture)
		{
			mod_werbung1.renderer.material.mainTexture = www.texture;
			mod_werbung2.renderer.material.mainTexture = www.texture;
		}
	}

	/// <summary>
	/// Places a copy of the StaubEmitter prefab at the named object and parents it there, so the
	/// emitter follows that object. Its script is given this TruckScript and the particle emitter.
	/// Nothing happens if the target is not found.
	/// </summary>
	public virtual void Init_Staub_Emitter(string wo)
	{
		GameObject ziel = GameObject.Find(wo);
		if (null != ziel)
		{
			GameObject staub_emitter = (GameObject)UnityEngine.Object.Instantiate(StaubEmitter, ziel.transform.position, Quaternion.identity);
			staub_emitter.name = "StaubEmitter";
			staub_emitter.transform.parent = ziel.transform;
			StaubEmitterScript staubEmitterScript = (StaubEmitterScript)staub_emitter.AddComponent(typeof(StaubEmitterScript));
			staubEmitterScript.steuer_script = (TruckScript)this.transform.GetComponent(typeof(TruckScript));
			staubEmitterScript.emitter = (ParticleEmitter)staub_emitter.GetComponent(typeof(ParticleEmitter));
		}
	}

	/// <summary>
	/// Spins the trailer and dolly wheel meshes at the rear-left wheel's rate. The truck must
	/// exist, must not be kinematic, and must have its wheels set up.
	/// </summary>
	public virtual void Update_All_Wheels()
	{
		if (null == objTruck)
		{
			return;
		}
		if (objTruck.rigidbody.isKinematic)
		{
			return;
		}
		if (null == cc_script || null == cc_script.WheelRL.m_wheel)
		{
			return;
		}
		// rpm * 6 is degrees per second, since 360 / 60 = 6. For example, 50 rpm over a 0.02 s
		// frame gives 6 degrees.
		RotationValue += cc_script.WheelRL.m_wheel.rpm * 6f * Time.deltaTime;
		// Requires at least one trailer physics wheel registered in slot 1. All trailer wheels use
		// the truck's rate, whatever their own size.
		if (null != objTrailer && null != cc_wheelTrailer[1])
		{
			int i = 1;
			while (i <= trailerAnzahlWheel)
			{
				if (null != wheelTrailer[i])
				{
					wheelTrailer[i].transform.Rotate(cc_script.WheelRL.m_wheel.rpm * 6f * Time.deltaTime, 0f, 0f);
				}
				i++;
			}
		}
	}

	/// <summary>
	/// Creates a WheelCollider child named was + "Collider" at the position and rotation of the
	/// named wheel mesh. Its radius is half the mesh height plus 0.03; for example, a mesh 1.2 high
	/// gives 0.63. typ 1 and 2 get the same spring and damper, and typ 2 also sets the mass to 1.
	/// Returns null if the mesh is missing.
	/// </summary>
	public virtual Collider Init_Physic_Wheel(string was, GameObject par, object typ)
	{
		PhysicMaterial physicMaterial = new PhysicMaterial();
		physicMaterial.dynamicFriction = 1f;
		physicMaterial.staticFriction = 1f;
		physicMaterial.bounciness = 0f;
		physicMaterial.frictionCombine = PhysicMaterialCombine.Maximum;
		physicMaterial.bounceCombine = PhysicMaterialCombine.Average;
		GameObject wheel = GameObject.Find(par.name + "/" + was);
		if (null != wheel)
		{
			GameObject wheel_colli = new GameObject(was + "Collider");
			wheel_colli.transform.parent = par.transform;
			WheelCollider wheelCollider = (WheelCollider)wheel_colli.AddComponent(typeof(WheelCollider));
			wheelCollider.radius = wheel.renderer.bounds.size.y / 2f + 0.03f;
			wheelCollider.center = Vector3.zero;
			wheelCollider.transform.position = par.transform.position;
			wheelCollider.transform.position = wheel.transform.position;
			wheelCollider.transform.rotation = wheel.transform.rotation;
			JointSpring suspensionSpring;
			// typ arrives as an object, so the comparison goes through Boo's
			// RuntimeServices.EqualityOperator. Any value other than 1 or 2 keeps the collider's
			// default suspension and friction.
			if (RuntimeServices.EqualityOperator(typ, 1))
			{
				// JointSpring and WheelFrictionCurve are structs. Each one is copied, changed and
				// written back, because changing only the copy would have no effect.
				suspensionSpring = wheelCollider.suspensionSpring;
				suspensionSpring.spring = 5500f;
				wheelCollider.suspensionSpring = suspensionSpring;
				suspensionSpring = wheelCollider.suspensionSpring;
				suspensionSpring.damper = 50f;
				wheelCollider.suspensionSpring = suspensionSpring;
				suspensionSpring = wheelCollider.suspensionSpring;
				suspensionSpring.targetPosition = 0f;
				wheelCollider.suspensionSpring = suspensionSpring;
				wheelCollider.suspensionDistance = 0f;
				WheelFrictionCurve forwardFriction = wheelCollider.forwardFriction;
				forwardFriction.stiffness = 0.5f;
				wheelCollider.forwardFriction = forwardFriction;
				WheelFrictionCurve sidewaysFriction = wheelCollider.sidewaysFriction;
				sidewaysFriction.stiffness = 0.5f;
				wheelCollider.sidewaysFriction = sidewaysFriction;
			}
			if (RuntimeServices.EqualityOperator(typ, 2))
			{
				suspensionSpring = wheelCollider.suspensionSpring;
				suspensionSpring.spring = 5500f;
				wheelCollider.suspensionSpring = suspensionSpring;
				suspensionSpring = wheelCollider.suspensionSpring;
				suspensionSpring.damper = 50f;
				wheelCollider.suspensionSpring = suspensionSpring;
				suspensionSpring = wheelCollider.suspensionSpring;
				suspensionSpring.targetPosition = 0f;
				wheelCollider.suspensionSpring = suspensionSpring;
				wheelCollider.mass = 1f;
				wheelCollider.suspensionDistance = 0f;
				WheelFrictionCurve forwardFriction2 = wheelCollider.forwardFriction;
				forwardFriction2.stiffness = 0.5f;
				wheelCollider.forwardFriction = forwardFriction2;
				WheelFrictionCurve sidewaysFriction2 = wheelCollider.sidewaysFriction;
				sidewaysFriction2.stiffness = 0.5f;
				wheelCollider.sidewaysFriction = sidewaysFriction2;
			}
			return wheel_colli.collider;
		}
		return null;
	}

	/// <summary>
	/// Joins the truck to objTrailer with a CharacterJoint on the truck, using the same limits as
	/// Make_Kupplung. The anchor is raised to the coupling's local height plus 0.2, in the truck's
	/// local space. Both bodies are kinematic while the joint is built, and the stand is hidden at
	/// the end.
	/// </summary>
	public virtual void Init_Kupplung()
	{
		Debug.Log("Init_Kupplung() ...");
		objTruck.rigidbody.isKinematic = true;
		objTrailer.rigidbody.isKinematic = true;
		objTruck.AddComponent(typeof(CharacterJoint));
		((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).connectedBody = objTrailer.rigidbody;
		((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).axis = Vector3.up;
		((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).anchor = Vector3.zero;
		float y = truckKupplung.transform.localPosition.y + 0.2f;
		Vector3 anchor = ((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).anchor;
		anchor.y = y;
		((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).anchor = anchor;
		SoftJointLimit lowTwistLimit = ((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).lowTwistLimit;
		lowTwistLimit.limit = -70f;
		((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).lowTwistLimit = lowTwistLimit;
		SoftJointLimit highTwistLimit = ((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).highTwistLimit;
		highTwistLimit.limit = 70f;
		((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).highTwistLimit = highTwistLimit;
		SoftJointLimit swing1Limit = ((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).swing1Limit;
		swing1Limit.limit = 10f;
		((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).swing1Limit = swing1Limit;
		((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).swingAxis = Vector3.up;
		objTruck.rigidbody.isKinematic = false;
		objTrailer.rigidbody.isKinematic = false;
		Setze_Stuetze(objTrailer.name, false);
	}

	/// <summary>
	/// Shows or hides a trailer's stand. The prefab names trailer1 to trailer5 have fixed paths and
	/// must contain the stand; any other name is looked up at subD/stuetze and ignored if not
	/// found. The name must still be the prefab name, not trailer_N.
	/// </summary>
	public virtual void Setze_Stuetze(string wer, bool zustand)
	{
		GameObject stuetze = null;
		if (wer == "trailer1")
		{
			stuetze = GameObject.Find(wer + "/subD/subD_7/stuetze");
			stuetze.renderer.enabled = zustand;
		}
		else if (wer == "trailer2")
		{
			stuetze = GameObject.Find(wer + "/subD/subD_1/stuetze");
			stuetze.renderer.enabled = zustand;
		}
		else if (wer == "trailer3")
		{
			stuetze = GameObject.Find(wer + "/subD/stuetze");
			stuetze.renderer.enabled = zustand;
		}
		else if (wer == "trailer4")
		{
			stuetze = GameObject.Find(wer + "/subD/stuetze");
			stuetze.renderer.enabled = zustand;
		}
		else if (wer == "trailer5")
		{
			stuetze = GameObject.Find(wer + "/subD/stuetze");
			stuetze.renderer.enabled = zustand;
		}
		else
		{
			stuetze = GameObject.Find(wer + "/subD/stuetze");
			if (null != stuetze)
			{
				stuetze.renderer.enabled = zustand;
			}
		}
	}

	/// <summary>
	/// Coroutine that replaces the whole train with a new truck named wer and moves it to the
	/// object named wo. It clones the edy_car template, attaches the body mesh, aligns and
	/// reparents the wheels, applies physics settings, paint, lights and mirrors, and sets
	/// cc_script. Then it waits one frame before applying door and plate signs and the cockpit
	/// correction.
	/// </summary>
	public virtual IEnumerator Init_Truck(string wer, string wo)
	{
		Debug.Log("Create_Truck() " + wer + " wo: " + wo);
		game_script.FPC_main_camera.transform.parent = null;
		GameObject alt_road_train = GameObject.Find("ROAD_TRAIN");
		UnityEngine.Object.Destroy(alt_road_train);
		dir_road_train = new GameObject("ROAD_TRAIN");
		akt_truck = utils.GetTruckNr(wer);
		GameObject car = (GameObject)UnityEngine.Object.Instantiate(edy_car, Vector3.zero, Quaternion.identity);
		car.name = wer;
		objTruck = car;
		objTruck.transform.parent = dir_road_train.transform;
		// The body is loaded from "3d/wer/prefab_wer", or from "3d/wer/wer" if that is not found.
		UnityEngine.Object msh = Resources.Load("3d/" + wer + "/prefab_" + wer);
		if (msh == null)
		{
			msh = Resources.Load("3d/" + wer + "/" + wer);
		}
		GameObject truck_msh = (GameObject)UnityEngine.Object.Instantiate(msh, Vector3.zero, Quaternion.identity);
		truck_msh.name = "body";
		truck_msh.transform.localScale = new Vector3(truck_scale, truck_scale, truck_scale);
		truck_msh.transform.parent = car.transform;
		GameObject wheelFL = GameObject.Find(car.name + "/body/WheelFL");
		GameObject wheelFR = GameObject.Find(car.name + "/body/WheelFR");
		GameObject wheelRL = GameObject.Find(car.name + "/body/WheelRL2");
		GameObject wheelRR = GameObject.Find(car.name + "/body/WheelRR2");
		// Brings the FR, RL and RR meshes to FL's height, FR to FL's z and RR to RL's z, so that
		// each axle is square before the wheels are reparented.
		float alle_y = wheelFL.transform.position.y;
		Vector3 pos_fr_y = wheelFR.transform.position;
		pos_fr_y.y = alle_y;
		wheelFR.transform.position = pos_fr_y;
		Vector3 pos_rl_y = wheelRL.transform.position;
		pos_rl_y.y = alle_y;
		wheelRL.transform.position = pos_rl_y;
		Vector3 pos_rr_y = wheelRR.transform.position;
		pos_rr_y.y = alle_y;
		wheelRR.transform.position = pos_rr_y;
		Vector3 pos_fr_z = wheelFR.transform.position;
		pos_fr_z.z = wheelFL.transform.position.z;
		wheelFR.transform.position = pos_fr_z;
		Vector3 pos_rr_z = wheelRR.transform.position;
		pos_rr_z.z = wheelRL.transform.position.z;
		wheelRR.transform.position = pos_rr_z;
		Set_Wheel(car.name + "/body/WheelFL", car.name + "/Mesh/Wheels/PivotFL/WheelMeshFL", car.name + "/CollidersWheels/WheelFL");
		Set_Wheel(car.name + "/body/WheelFR", car.name + "/Mesh/Wheels/PivotFR/WheelMeshFR", car.name + "/CollidersWheels/WheelFR");
		Set_Wheel(car.name + "/body/WheelRL2", car.name + "/Mesh/Wheels/PivotRL/WheelMeshRL", car.name + "/CollidersWheels/WheelRL");
		Set_Wheel(car.name + "/body/WheelRR2", car.name + "/Mesh/Wheels/PivotRR/WheelMeshRR", car.name + "/CollidersWheels/WheelRR");
		GameObject wheelRLFake = GameObject.Find(car.name + "/body/WheelRL1");
		GameObject wheelRRFake = GameObject.Find(car.name + "/body/WheelRR1");
		// The extra rear wheels copy the real rear wheels only when both exist.
		if (null != wheelRLFake && null != wheelRRFake)
		{
			TruckFakeWheel tfw1 = (TruckFakeWheel)wheelRLFake.AddComponent(typeof(TruckFakeWheel));
			tfw1.setImitateWheel(wheelRL);
			TruckFakeWheel tfw2 = (TruckFakeWheel)wheelRRFake.AddComponent(typeof(TruckFakeWheel));
			tfw2.setImitateWheel(wheelRR);
		}
		Init_EdyPhysic(car);
		GameObject com = GameObject.Find(car.name + "/CoM");
		// The car is still at the origin with no rotation here, so this world position is 1.5
		// forward of the car pivot (3 / truck_scale).
		com.transform.position = new Vector3(0f, 0f, (3f / truck_scale));
		// Removes the template's own body and wheel meshes so that only the loaded truck meshes
		// are drawn.
		UnityEngine.Object.Destroy(GameObject.Find(car.name + "/Mesh/Body"));
		UnityEngine.Object.Destroy(GameObject.Find(car.name + "/Mesh/Wheels/PivotFL/WheelMeshFL/Cylinder"));
		UnityEngine.Object.Destroy(GameObject.Find(car.name + "/Mesh/Wheels/PivotFR/WheelMeshFR/Cylinder"));
		UnityEngine.Object.Destroy(GameObject.Find(car.name + "/Mesh/Wheels/PivotRL/WheelMeshRL/Cylinder"));
		UnityEngine.Object.Destroy(GameObject.Find(car.name + "/Mesh/Wheels/PivotRR/WheelMeshRR/Cylinder"));
		Init_Staub_Emitter(car.name + "/Mesh/Wheels/PivotFL");
		Init_Staub_Emitter(car.name + "/Mesh/Wheels/PivotFR");
		GameObject ausstieg = GameObject.Find(car.name + "/body/ausstieg");
		if (null != ausstieg)
		{
			ausstieg.renderer.enabled = false;
		}
		truckKupplung = GameObject.Find(car.name + "/body/kupplung");
		truckKupplung.renderer.enabled = false;
		int i = 1;
		while (i <= 8)
		{
			GameObject colli = GameObject.Find(car.name + "/body/colli" + i);
			if (null != colli)
			{
				colli.AddComponent(typeof(BoxCollider));
				colli.AddComponent(typeof(TruckCollisionScript));
			}
			i++;
		}
		objTruck.AddComponent(typeof(TruckCollisionScript));
		// With an empty wo the truck stays at the origin. Otherwise save_pos is reset to the spawn
		// point, so that Update_Fahrdaten does not count the move as distance driven.
		if (wo != string.Empty)
		{
			GameObject ziel = GameObject.Find(wo);
			if (null != ziel)
			{
				car.transform.position = ziel.transform.position;
				car.transform.rotation = ziel.transform.rotation;
			}
			truck_data[akt_truck].save_pos = objTruck.transform.position;
		}
		Setze_LackFarbe();
		Update_ShinyState(true);
		// cc_script is set only now, so Update and FixedUpdate do nothing while the truck is still
		// being built.
		cc_script = (CarControl)objTruck.GetComponent(typeof(CarControl));
		cs_script = (CarSound)objTruck.GetComponent(typeof(CarSound));
		Destroy_Rueckspiegel();
		Init_Rueckspiegel();
		Init_Lichter();
		StartCoroutine_Auto(Init_Truck_Sound());
		// The sign and cockpit steps below run one frame later. Callers that continue after
		// StartCoroutine must not depend on them.
		yield return null;
		Check_Truck_MOD(akt_truck);
		CarDamage cd = (CarDamage)car.GetComponent(typeof(CarDamage));
		cd.enabled = false;
		CockpitScript cockpit_script = (CockpitScript)GameObject.Find("COCKPIT").GetComponent(typeof(CockpitScript));
		cockpit_script.Korrektur_Cockpit();
	}

	/// <summary>
	/// Destroys only the truck object. The ROAD_TRAIN root and any trailers remain.
	/// </summary>
	public virtual void Destroy_Truck()
	{
		if (null == objTruck)
		{
			return;
		}
		objTruck.rigidbody.isKinematic = true;
		trailerAnzahlWheel = 0;
		UnityEngine.Object.Destroy(objTruck.gameObject);
		objTruck = null;
		trailer_mit_ladung = false;
	}

	/// <summary>
	/// Coroutine that waits 2 seconds and then connects the truck's Audio child sources to
	/// CarSound, loads the engine and transmission clips, and sets the pitch range. It also adds
	/// the reverse AudioSource for akt_truck and applies the volume setting.
	/// </summary>
	public virtual IEnumerator Init_Truck_Sound()
	{
		CarSound cs = (CarSound)objTruck.GetComponent(typeof(CarSound));
		if (null == objTruck)
		{
			yield break;
		}
		yield return new WaitForSeconds(2f);
		AudioSource audio = (AudioSource)GameObject.Find(objTruck.name + "/Audio/Engine").GetComponent(typeof(AudioSource));
		audio.clip = (AudioClip)Resources.Load("Audio/gear_4");
		cs.EngineAudio = audio;
		audio = (AudioSource)GameObject.Find(objTruck.name + "/Audio/Transmission").GetComponent(typeof(AudioSource));
		audio.clip = (AudioClip)Resources.Load("Audio/gear_1");
		cs.TransmissionAudio = audio;
		audio = (AudioSource)GameObject.Find(objTruck.name + "/Audio/Skid").GetComponent(typeof(AudioSource));
		cs.SkidAudio = audio;
		audio = (AudioSource)GameObject.Find(objTruck.name + "/Audio/Offroad").GetComponent(typeof(AudioSource));
		cs.OffroadAudio = audio;
		audio = (AudioSource)GameObject.Find(objTruck.name + "/Audio/BodyDrag").GetComponent(typeof(AudioSource));
		cs.BodyDragAudio = audio;
		cs.engineIdleRPM = 100;
		cs.gearCount = 5;
		cs.engineAudioIdlePitch = 0.69f;
		cs.engineAudioMaxPitch = 0.93f;
		cs.transmissionMinPitch = 0.24f;
		cs.transmissionMaxPitch = 0.71f;
		reverse_audio[akt_truck] = (AudioSource)objTruck.AddComponent(typeof(AudioSource));
		Update_Truck_Volume();
	}

	/// <summary>
	/// Scales each CarSound volume by setup_script.vol_motor. For example, with vol_motor 0.5 the
	/// idle volume is 0.15 and the top engine volume 0.425. Impact sounds and extra engine volume
	/// are always 0.
	/// </summary>
	public virtual void Update_Truck_Volume()
	{
		if (null == objTruck)
		{
			return;
		}
		CarSound cs = (CarSound)objTruck.GetComponent(typeof(CarSound));
		cs.engineAudioIdleVolume = 0.3f * setup_script.vol_motor;
		cs.engineAudioMaxVolume = 0.85f * setup_script.vol_motor;
		cs.transmissionMinVolume = 0.25f * setup_script.vol_motor;
		cs.transmissionMaxVolume = 0.46f * setup_script.vol_motor;
		cs.engineExtraMaxVolume = 0f;
		cs.skidMaxVolume = 0.4f * setup_script.vol_motor;
		cs.offroadMaxVolume = 0.1f * setup_script.vol_motor;
		cs.dragMaxVolume = 0.5f * setup_script.vol_motor;
		cs.impactMinVolume = 0f;
		cs.impactMaxVolume = 0f;
		cs.scratchMaxVolume = 0.3f * setup_script.vol_motor;
		cs.bumpMaxVolume = 0.1f * setup_script.vol_motor;
	}

	/// <summary>
	/// Moves a body wheel mesh under the template's wheel pivot so it steers and spins with it. The
	/// template collider is placed at the wheel's original spot. The pivot is then shifted on x to
	/// the wheel, and the mesh is centred on the pivot's mesh.
	/// </summary>
	public virtual void Set_Wheel(string was, string wohin, string colli)
	{
		GameObject wheel = GameObject.Find(was);
		GameObject wheel_mesh = GameObject.Find(wohin);
		Vector3 wheel_pos = wheel.transform.position;
		// Assigning parent keeps the world position, so the wheel is still at its original place
		// when the collider copies it on the next lines.
		wheel.transform.parent = wheel_mesh.transform;
		GameObject wheel_colli = GameObject.Find(colli);
		wheel_colli.transform.position = wheel.transform.position;
		// Only x is moved to the wheel. y and z keep the template pivot's values.
		Vector3 pivotPosition = wheel_mesh.transform.parent.position;
		pivotPosition.x = wheel_pos.x;
		wheel_mesh.transform.parent.position = pivotPosition;
		((WheelCollider)wheel_colli.GetComponent(typeof(WheelCollider))).radius = wheel.renderer.bounds.size.y / 2f + 0.02f;
		((WheelCollider)wheel_colli.GetComponent(typeof(WheelCollider))).suspensionDistance = 0.1f;
		wheel.transform.localPosition = Vector3.zero;
		// The left colliders shift 0.2 along their own x axis and the right ones -0.2. The
		// substring checks match the last part of the collider path.
		if (colli.IndexOf("WheelFL") >= 0 || colli.IndexOf("WheelRL") >= 0)
		{
			wheel_colli.GetComponent(typeof(WheelCollider)).transform.Translate(0.2f, 0f, 0f);
		}
		if (colli.IndexOf("WheelFR") >= 0 || colli.IndexOf("WheelRR") >= 0)
		{
			wheel_colli.GetComponent(typeof(WheelCollider)).transform.Translate(-0.2f, 0f, 0f);
		}
	}

	/// <summary>
	/// Applies the saved signs for truck nr to its body, found by the truck name at the top level.
	/// </summary>
	public virtual void Check_Truck_MOD(int nr)
	{
		string truckName = utils.GetTruckName(nr);
		Check_Truck_MOD(gameObject, truck_data[nr], truckName + "/body");
	}

	/// <summary>
	/// Applies door, driver and plate signs to the object at path wer. Door and plate textures come
	/// from Resources under mods/ and are hidden when no texture loads. The driver text is set from
	/// truck_data and scaled to fit its sign. If there is no sign_truck, the method returns after
	/// the door and driver steps.
	/// </summary>
	public static void Check_Truck_MOD(GameObject go, c_truck_data truck_data, string wer)
	{
		if (null == GameObject.Find(wer))
		{
			Debug.Log("ERROR: Couldn't find subobject: " + wer);
			return;
		}
		Debug.Log("Check_Truck_MOD found " + wer);
		GameObject sign_door = GameObject.Find(wer + "/sign_door");
		GameObject sign_door2 = GameObject.Find(wer + "/sign_door.2");
		// Both door objects must exist for either one to be changed.
		if (null == sign_door || null == sign_door2)
		{
			Debug.Log("ERROR: kein mod_door!");
		}
		else
		{
			UnityEngine.Object door_tex = Resources.Load("mods/sign_door/" + truck_data.sign_door);
			if (door_tex != null)
			{
				sign_door.renderer.material.mainTexture = (Texture)door_tex;
				sign_door.renderer.enabled = true;
				sign_door2.renderer.material.mainTexture = (Texture)door_tex;
				sign_door2.renderer.enabled = true;
			}
			else
			{
				sign_door.renderer.enabled = false;
				sign_door2.renderer.enabled = false;
			}
		}
		GameObject sign_driver = GameObject.Find(wer + "/sign_driver");
		GameObject sign_driver_text = GameObject.Find(wer + "/sign_driver/sign_driver_text");
		TextMesh textMesh = null;
		if (null == sign_driver_text)
		{
			Debug.Log("ERROR: kein mod_driver!");
		}
		else if (truck_data.sign_driver != null)
		{
			textMesh = null;
			textMesh = (TextMesh)sign_driver_text.GetComponent(typeof(TextMesh));
			if (null != textMesh)
			{
				textMesh.text = truck_data.sign_driver;
			}
			if (null != sign_driver && truck_data.sign_driver.Length > 0)
			{
				// Stretches the driver text along x so its larger extent fills 80% of the sign's
				// larger extent. Example: a sign extent of 2.0 gives 1.6, so a text 0.8 wide is
				// scaled by 2. An empty text has no extent and keeps its scale.
				float sign_x = sign_driver.renderer.bounds.size.x * 0.8f;
				float sign_z = sign_driver.renderer.bounds.size.z * 0.8f;
				float text_x = textMesh.renderer.bounds.size.x;
				float text_z = textMesh.renderer.bounds.size.z;
				float sign_max = ((!(sign_x <= sign_z)) ? sign_x : sign_z);
				float text_max = ((!(text_x <= text_z)) ? text_x : text_z);
				float faktor = sign_max / text_max;
				Vector3 localScale = textMesh.transform.localScale;
				localScale.x *= faktor;
				textMesh.transform.localScale = localScale;
			}
		}
		GameObject sign_truck = GameObject.Find(wer + "/sign_truck");
		if (null == sign_truck)
		{
			Debug.Log("ERROR: kein mod_truck!");
			return;
		}
		UnityEngine.Object plate_tex = Resources.Load("mods/sign_plate/" + truck_data.sign_plate);
		if (plate_tex != null)
		{
			sign_truck.renderer.material.mainTexture = (Texture)plate_tex;
			sign_truck.renderer.enabled = true;
		}
		else
		{
			sign_truck.renderer.enabled = false;
		}
	}

	/// <summary>
	/// Paints the current truck's body in the given colour without saving it.
	/// </summary>
	public virtual void Setze_LackFarbe(Color col)
	{
		GameObject body = GameObject.Find(objTruck.name + "/body");
		Setze_Farbe(body.transform, col);
	}

	/// <summary>
	/// Paints the body in the saved colour of the truck whose number utils.GetTruckNr gets from the
	/// object's name.
	/// </summary>
	public virtual void Setze_LackFarbe()
	{
		Debug.Log("Setze_LackFarbe() ...");
		GameObject body = GameObject.Find(objTruck.name + "/body");
		Setze_Farbe(body.transform, truck_data[utils.GetTruckNr(objTruck.name)].lack_col);
	}

	/// <summary>
	/// Recursively sets _Color on every material whose name contains "CarPaint" in all descendants
	/// of obj, but not on obj itself. Reading renderer.materials gives per-renderer material
	/// instances.
	/// </summary>
	public virtual void Setze_Farbe(Transform obj, Color col)
	{
		foreach (Transform item in obj)
		{
			if (null != item.gameObject.renderer && item.gameObject.renderer.materials.Length > 0)
			{
				for (int i = 0; i < item.gameObject.renderer.materials.Length; i++)
				{
					if (item.gameObject.renderer.materials[i].name.Contains("CarPaint"))
					{
						item.gameObject.renderer.materials[i].SetColor("_Color", col);
					}
				}
			}
			Setze_Farbe(item, col);
		}
	}

	/// <summary>
	/// Sets the paint reflectivity from the km driven since the last cleaning. dirt = km since
	/// cleaning / 750, capped at 1, and pct = 1 - dirt. For example, 400 km driven with a cleaning
	/// at 100 km gives 300 / 750 = 0.4, so pct is 0.6.
	/// </summary>
	public virtual void Update_ShinyState(bool force)
	{
		float km = truck_data[akt_truck].fahr_meter / 1000f;
		float km_since_clean = km - truck_data[akt_truck].km_lastclean;
		float dirt = km_since_clean / 750f;
		if (!(dirt <= 1f))
		{
			dirt = 1f;
		}
		float pct = 1f - dirt;
		// Skips the refresh when the last one was less than 25 km ago and no cleaning has been
		// recorded since then, unless force is true. With lastShinyUpdate at 0 and km_lastclean at
		// 0, the second check fails, so it runs.
		if (!(lastShinyUpdate <= km - 25f) && truck_data[akt_truck].km_lastclean < lastShinyUpdate && !force)
		{
			return;
		}
		lastShinyUpdate = (int)km;
		if (null != objTruck)
		{
			Set_Paint_Shiny(objTruck.transform, pct);
		}
	}

	/// <summary>
	/// Recursively sets _ReflectIntensity on CarPaint materials below obj, from 0.6 when pct is 0
	/// to 1.3 when pct is 1. For example, pct 0.6 gives 1.02.
	/// </summary>
	public virtual void Set_Paint_Shiny(Transform obj, float pct)
	{
		float reflect = 0.6f + 0.7f * pct;
		foreach (Transform item in obj)
		{
			if (null != item.gameObject.renderer && item.gameObject.renderer.materials.Length > 0)
			{
				for (int i = 0; i < item.gameObject.renderer.materials.Length; i++)
				{
					if (item.gameObject.renderer.materials[i].name.Contains("CarPaint"))
					{
						item.gameObject.renderer.materials[i].SetFloat("_ReflectIntensity", reflect);
					}
				}
			}
			Set_Paint_Shiny(item, pct);
		}
	}

	/// <summary>
	/// Finds the truck's swerfer object and turns all lights off. Setze_Lichter needs swerfer to be
	/// set and to have a Light.
	/// </summary>
	public virtual void Init_Lichter()
	{
		swerfer = GameObject.Find(objTruck.name + "/body/swerfer");
		Setze_Lichter(false);
	}

	/// <summary>
	/// Switches the headlight Light and the truck's flare meshes. The trailer's flares change too,
	/// but only while the truck has a CharacterJoint.
	/// </summary>
	public virtual void Setze_Lichter(bool zustand)
	{
		Debug.Log("Truck Setze_Licher() " + zustand);
		lichter_an = zustand;
		swerfer.light.enabled = zustand;
		Setze_Flares(objTruck.name + "/body", zustand);
		if (null != objTrailer && null != objTruck.rigidbody.GetComponent(typeof(CharacterJoint)))
		{
			Setze_Flares(objTrailer.name, zustand);
		}
	}

	/// <summary>
	/// Looks only at the direct children of the named object. Children whose names contain
	/// front_light get the white material and those with back_light get the red one, and both
	/// follow zustand. Does nothing if the object is not found.
	/// </summary>
	public virtual void Setze_Flares(string wer, bool zustand)
	{
		GameObject obj = GameObject.Find(wer);
		if (null == obj)
		{
			return;
		}
		Material mat_rot = (Material)Resources.Load("my_mat/mat_scheinwerfer_rot");
		Material mat_weiss = (Material)Resources.Load("my_mat/mat_scheinwerfer_weiss");
		foreach (Transform item in obj.transform)
		{
			if (item.name.IndexOf("front_light") >= 0)
			{
				item.gameObject.renderer.material = mat_weiss;
				item.gameObject.renderer.enabled = zustand;
			}
			if (item.name.IndexOf("back_light") >= 0)
			{
				item.gameObject.renderer.material = mat_rot;
				item.gameObject.renderer.enabled = zustand;
			}
		}
	}

	/// <summary>
	/// Removes the Light component from swerfer and turns off the flares among the truck root's
	/// direct children.
	/// </summary>
	public virtual void Reset_Lichter()
	{
		if (null != swerfer)
		{
			UnityEngine.Object.Destroy(swerfer.light);
		}
		if (null != objTruck)
		{
			Setze_Flares(objTruck.name, false);
		}
	}

	public virtual void Toggle_Lights()
	{
		Setze_Lichter(!lichter_an);
	}

	public virtual bool AreHeadlightsOn()
	{
		return lichter_an;
	}

	/// <summary>
	/// Configures the template's Rigidbody, CarControl and CarSettings for a 13000 kg truck.
	/// readUserInput is off because Update feeds the inputs. espLevel and reverseRequiresStop are
	/// set twice; the values from setup_script are the ones that remain.
	/// </summary>
	public virtual void Init_EdyPhysic(GameObject was)
	{
		Rigidbody rigidbody = (Rigidbody)was.GetComponent(typeof(Rigidbody));
		rigidbody.mass = 13000f;
		rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		CarControl carControl = (CarControl)was.GetComponent(typeof(CarControl));
		carControl.readUserInput = false;
		carControl.optimized = false;
		carControl.brakeForceFactor = 2;
		carControl.sidewaysDriftFriction = 10000f;
		carControl.rollingFrictionSlip = 0.2f;
		carControl.brakeBalance = 0.5f;
		carControl.steerMax = max_lenk_einschlag;
		carControl.motorMax = 1.75f;
		carControl.reverseRequiresStop = false;
		carControl.brakeMax = 0.5f;
		carControl.antiRollLevel = 1.5f;
		carControl.autoMotorMax = false;
		carControl.autoBrakeMax = false;
		carControl.SidewaysWheelFriction.grip = 1000f;
		carControl.SidewaysWheelFriction.gripRange = 5f;
		carControl.SidewaysWheelFriction.drift = 300f;
		carControl.SidewaysWheelFriction.driftSlope = 0f;
		carControl.motorForceFactor = 0.1f;
		carControl.tractionV3 = true;
		carControl.maxSpeed = max_speed;
		carControl.airDrag = 0f;
		carControl.frictionDrag = 0f;
		CarSettings carSettings = (CarSettings)was.GetComponent(typeof(CarSettings));
		carSettings.abs = false;
		carSettings.espLevel = 1f;
		carSettings.externalInput = false;
		carSettings.hasESP = false;
		carSettings.espLevel = setup_script.config_esp;
		// Update_Edy_Verhalten overwrites motorPerformancePeak every frame based on motor_upgrade,
		// so this setting lasts only until the next frame.
		carControl.motorPerformancePeak = setup_script.config_motor;
		carControl.reverseRequiresStop = setup_script.stop_reverse;
	}

	/// <summary>
	/// Applies driving rules each frame. Throttle wakes the truck, and the trailer if it is
	/// jointed, from a kinematic stop and releases neutral, full brake and handbrake. Then it sets
	/// the speed cap, engine peak and a steering limit that depends on speed.
	/// </summary>
	public virtual void Update_Edy_Verhalten()
	{
		if (null != cc_script)
		{
			if (cc_script.motorInput != 0f)
			{
				objTruck.rigidbody.isKinematic = false;
				if ((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint)) != null && ((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).connectedBody != null)
				{
					objTrailer.rigidbody.isKinematic = false;
				}
				if (cc_script.gearInput == 0)
				{
					cc_script.gearInput = 1;
				}
				if (cc_script.brakeInput == 1f)
				{
					cc_script.brakeInput = 0f;
				}
				if (cc_script.handbrakeInput == 1)
				{
					cc_script.handbrakeInput = 0;
				}
			}
			// Cap = 30, minus 5 with a loaded trailer, plus 3 per motor upgrade level. For
			// example, loaded with upgrade 2 gives 25 + 6 = 31. Upgrade values outside 0 to 3 add
			// nothing.
			if (trailer_mit_ladung)
			{
				cc_script.maxSpeed = max_speed - 5f;
			}
			else
			{
				cc_script.maxSpeed = max_speed;
			}
			int speed_bonus = 0;
			switch (truck_data[akt_truck].motor_upgrade)
			{
			case 0:
				speed_bonus = 0;
				break;
			case 1:
				speed_bonus = 3;
				break;
			case 2:
				speed_bonus = 6;
				break;
			case 3:
				speed_bonus = 9;
				break;
			}
			cc_script.maxSpeed += speed_bonus;
			// While the front-left wheel turns backwards, the cap is 3 regardless of the above.
			if (null != cc_script.WheelFL.m_wheel && !(cc_script.WheelFL.m_wheel.rpm >= 0f))
			{
				cc_script.maxSpeed = 3f;
			}
			switch (truck_data[akt_truck].motor_upgrade)
			{
			case 0:
				cc_script.motorPerformancePeak = 0.4f;
				break;
			case 1:
				cc_script.motorPerformancePeak = 0.45f;
				break;
			case 2:
				cc_script.motorPerformancePeak = 0.5f;
				break;
			case 3:
				cc_script.motorPerformancePeak = 0.55f;
				break;
			default:
				cc_script.motorPerformancePeak = 0.4f;
				break;
			}
			if (null != cc_script.WheelFL.m_wheel)
			{
				rpm_prozent = cc_script.WheelFL.m_wheel.rpm / (max_speed * 5f * setup_script.config_steer_reduce);
			}
			// steerMax = 55 - 30 * rpm_prozent, with a floor of 5. For example, with
			// config_steer_reduce 1 and 75 rpm, rpm_prozent is 0.5 and steerMax is 40. At 300 rpm
			// the result is -5, so 5 is used. Backwards rpm raises it above 55.
			cc_script.steerMax = max_lenk_einschlag - max_speed * rpm_prozent;
			if (!(cc_script.steerMax >= 5f))
			{
				cc_script.steerMax = 5f;
			}
			lenkrad_reaktion = setup_script.config_steer;
		}
	}

	/// <summary>
	/// Returns the splat-layer weights at the alphamap cell under worldPos. For example, a terrain
	/// at x 0 that is 1000 wide with a 512-wide alphamap maps x 250 to column 128. It relies on
	/// terrainPos and terrainData as last cached by Check_Truck_On_Road.
	/// </summary>
	public virtual float[] GetTextureMix(Vector3 worldPos)
	{
		int x = (int)((worldPos.x - terrainPos.x) / terrainData.size.x * terrainData.alphamapWidth);
		int y = (int)((worldPos.z - terrainPos.z) / terrainData.size.z * terrainData.alphamapHeight);
		float[,,] alphamaps = terrainData.GetAlphamaps(x, y, 1, 1);
		// The third dimension of the 1x1 block holds one weight per terrain layer.
		float[] textureMix = new float[alphamaps.GetUpperBound(2) + 1];
		for (int i = 0; i < textureMix.Length; i++)
		{
			textureMix[i] = alphamaps[0, 0, i];
		}
		return textureMix;
	}

	/// <summary>
	/// Returns the index of the layer with the largest weight. On a tie the lower index wins, and
	/// if all weights are zero it returns 0.
	/// </summary>
	public virtual int GetMainTexture(Vector3 worldPos)
	{
		float[] textureMix = GetTextureMix(worldPos);
		float max_mix = 0f;
		int result = 0;
		for (int i = 0; i < textureMix.Length; i++)
		{
			if (!(textureMix[i] <= max_mix))
			{
				result = i;
				max_mix = textureMix[i];
			}
		}
		return result;
	}

	/// <summary>
	/// Every 2 seconds, counts how many of the four truck wheels touch ground. More than two wheels
	/// mark the current pose as the recovery point. Two or fewer raise an error count, and once it
	/// passes 3 the truck is stopped, moved back to the recovery pose, and an accident dialog is
	/// shown.
	/// </summary>
	public virtual void Check_Wheel_Contact()
	{
		if (null == cc_script)
		{
			return;
		}
		if (!(Time.time >= wheels_ground_timer))
		{
			return;
		}
		if (objTruck.rigidbody.isKinematic)
		{
			return;
		}
		wheels_ground = 0;
		WheelHit hit;
		if (cc_script.WheelRL.m_wheel.GetGroundHit(out hit))
		{
			wheels_ground++;
		}
		if (cc_script.WheelRR.m_wheel.GetGroundHit(out hit))
		{
			wheels_ground++;
		}
		if (cc_script.WheelFL.m_wheel.GetGroundHit(out hit))
		{
			wheels_ground++;
		}
		if (cc_script.WheelFR.m_wheel.GetGroundHit(out hit))
		{
			wheels_ground++;
		}
		if (wheels_ground <= 2)
		{
			cnt_contact_error++;
		}
		// After four weak samples in a row (about 8 s), the truck is reset. This branch does not
		// clear cnt_contact_error; Reset_Wheel_Contact does.
		if (cnt_contact_error > 3)
		{
			StartCoroutine_Auto(NotStop(false));
			// Returns the truck to the stored pose, then stores that same pose again as the
			// recovery point.
			objTruck.transform.position = reset_pos;
			objTruck.transform.rotation = reset_rot;
			reset_pos = objTruck.transform.position;
			reset_rot = objTruck.transform.rotation;
			if (null != objTrailer && null != objTruck.GetComponent(typeof(CharacterJoint)) && ((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).connectedBody != null)
			{
				// The trailer gets the truck's stored position and its own stored rotation, and
				// only while it is jointed.
				objTrailer.transform.position = reset_pos;
				objTrailer.transform.rotation = trailer_rot;
				trailer_rot = objTrailer.transform.rotation;
			}
			gui_script.Init_Dialog(2, lang_script._LANG("lang_truck_accident"));
		}
		else if (wheels_ground > 2)
		{
			cnt_contact_error = 0;
			reset_pos = objTruck.transform.position;
			reset_rot = objTruck.transform.rotation;
			if (null != objTrailer && null != objTruck.GetComponent(typeof(CharacterJoint)) && ((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).connectedBody != null)
			{
				trailer_rot = objTrailer.transform.rotation;
			}
		}
		wheels_ground_timer = Time.time + 2f;
	}

	/// <summary>
	/// Restarts the 2 second sampling window, clears the error count and takes the current truck
	/// pose (and the trailer rotation, if jointed) as the recovery point.
	/// </summary>
	public virtual void Reset_Wheel_Contact()
	{
		wheels_ground_timer = Time.time + 2f;
		cnt_contact_error = 0;
		reset_pos = objTruck.transform.position;
		reset_rot = objTruck.transform.rotation;
		if (null != objTrailer && null != objTruck.GetComponent(typeof(CharacterJoint)) && ((CharacterJoint)objTruck.GetComponent(typeof(CharacterJoint))).connectedBody != null)
		{
			trailer_rot = objTrailer.transform.rotation;
		}
	}

	/// <summary>
	/// Coroutine that rebuilds the truck and the train from road_train_string at the next save
	/// point. If there is none, nothing happens. It uses the same detach, destroy, wait one frame,
	/// rebuild sequence as Remove_Trailer_From_Train, then stops the new train.
	/// </summary>
	public virtual IEnumerator Reset_Truck_Save()
	{
		GameObject ort = game_script.Get_Next_SavePoint();
		if (null == ort)
		{
			yield break;
		}
		StartCoroutine_Auto(NotStop(false));
		game_script.FPC_main_camera.transform.parent = null;
		GameObject alt_road_train = GameObject.Find("ROAD_TRAIN");
		string alt_truck_name = objTruck.name;
		UnityEngine.Object.Destroy(alt_road_train);
		yield return null;
		// Init_Truck runs up to its first yield right away, so the new truck exists before
		// Init_Road_Train hitches trailers to it.
		StartCoroutine_Auto(Init_Truck(alt_truck_name, ort.name));
		Init_Road_Train(road_train_string, true);
		// objTruck and objTrailer already refer to the new truck and its last trailer, so this
		// stops those.
		StartCoroutine_Auto(NotStop(true));
		Debug.Log("Reset_Truck_Save() ... fertig");
	}

	/// <summary>
	/// Once a second, while the front-right wheel turns at 1 rpm or more, adds the distance moved
	/// since the last sample to the odometer and to game_script, and uses fuel for it. An empty
	/// tank triggers Tank_Leer.
	/// </summary>
	public virtual void Update_Fahrdaten()
	{
		if (null == objTruck)
		{
			return;
		}
		if (null == cc_script.WheelFR.m_wheel)
		{
			return;
		}
		if (!(Mathf.Abs(cc_script.WheelFR.m_wheel.rpm) >= 1f))
		{
			return;
		}
		if (!(Time.time <= timer_fahrdaten))
		{
			float strecke = Vector3.Distance(truck_data[akt_truck].save_pos, objTruck.transform.position);
			// Jumps of more than 100 m, such as teleports, count as 0. A distance of exactly 100
			// is used for fuel but not added to the odometer.
			if (!(strecke <= 100f))
			{
				strecke = 0f;
			}
			if (!(strecke >= 100f))
			{
				// The sum is truncated to whole metres every second. For example, a scaled step of
				// 12.7 adds 12.
				truck_data[akt_truck].fahr_meter = (int)(truck_data[akt_truck].fahr_meter + strecke * utils.MAP_SCALE);
				game_script.Strecke_Gefahren(strecke * utils.MAP_SCALE);
			}
			truck_data[akt_truck].save_pos = objTruck.transform.position;
			truck_data[akt_truck].save_rot = objTruck.transform.rotation.eulerAngles;
			// Fuel used is distance / 500, measured before MAP_SCALE is applied. For example, 10 m
			// uses 0.02.
			float verbrauch = strecke * 100f / 50000f;
			if (!(verbrauch <= 0f))
			{
				truck_data[akt_truck].tank = truck_data[akt_truck].tank - verbrauch;
			}
			if (!(truck_data[akt_truck].tank > 0f))
			{
				truck_data[akt_truck].tank = 0f;
				Tank_Leer();
			}
			timer_fahrdaten = Time.time + 1f;
		}
	}

	/// <summary>
	/// Stops the truck, shows the no-fuel dialog and refills the tank to 30. If a mission is
	/// running, it also charges the towing cost.
	/// </summary>
	public virtual void Tank_Leer()
	{
		StartCoroutine_Auto(NotStop(false));
		dialogNoFuel.gameObject.SetActive(true);
		truck_data[akt_truck].tank = 30f;
		if (game_script.mission_status > 0)
		{
			game_script.Kosten_Abschleppen();
		}
	}

	/// <summary>
	/// Coroutine that zeroes the truck and trailer velocities, makes them kinematic, and sets
	/// neutral, full brake and handbrake. They stay kinematic until Update_Edy_Verhalten sees
	/// throttle. With pause true it waits 0.5 s at the end.
	/// </summary>
	public virtual IEnumerator NotStop(bool pause)
	{
		if (null != objTruck && !objTruck.rigidbody.isKinematic)
		{
			objTruck.rigidbody.velocity = Vector3.zero;
			objTruck.rigidbody.angularVelocity = Vector3.zero;
			objTruck.rigidbody.isKinematic = true;
		}
		if (null != objTrailer && !objTrailer.rigidbody.isKinematic)
		{
			objTrailer.rigidbody.velocity = Vector3.zero;
			objTrailer.rigidbody.angularVelocity = Vector3.zero;
			objTrailer.rigidbody.isKinematic = true;
		}
		if (null != cc_script)
		{
			cc_script.motorInput = 0f;
			cc_script.brakeInput = 1f;
			cc_script.handbrakeInput = 1;
			cc_script.gearInput = 0;
			if (pause)
			{
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

	/// <summary>
	/// Reads each field of trucks 1 to 5 from PlayerPrefs keys ending in the truck number. Defaults
	/// are a white paint, "sign_blank" signs, an empty driver text and a tank of 10. Truck 1 is
	/// always marked as owned after loading.
	/// </summary>
	public virtual void Load_Truck_Data()
	{
		Debug.Log("Load_Truck_Data() ...");
		for (int i = 1; i <= 5; i++)
		{
			truck_data[i].name = utils.GetTruckName(i);
			truck_data[i].gekauft = PlayerPrefs.GetInt("td_gekauft_" + i, 0);
			truck_data[i].fahr_meter = PlayerPrefs.GetInt("td_km_" + i, 0);
			truck_data[i].km_wartung = PlayerPrefs.GetInt("td_wartung_" + i, 0);
			truck_data[i].km_oel = PlayerPrefs.GetInt("td_oel_" + i, 0);
			truck_data[i].km_filter = PlayerPrefs.GetInt("td_filter_" + i, 0);
			truck_data[i].km_reifen = PlayerPrefs.GetInt("td_reifen_" + i, 0);
			truck_data[i].km_lastclean = PlayerPrefs.GetInt("td_lastclean_" + i, 0);
			truck_data[i].motor_upgrade = PlayerPrefs.GetInt("td_motor_upgrade_" + i, 0);
			truck_data[i].bremsen_upgrade = PlayerPrefs.GetInt("td_bremsen_upgrade_" + i, 0);
			truck_data[i].verbrauch_upgrade = PlayerPrefs.GetInt("td_verbrauch_upgrade_" + i, 0);
			truck_data[i].lack_col.r = PlayerPrefs.GetFloat("td_lack_r_" + i, 1f);
			truck_data[i].lack_col.g = PlayerPrefs.GetFloat("td_lack_g_" + i, 1f);
			truck_data[i].lack_col.b = PlayerPrefs.GetFloat("td_lack_b_" + i, 1f);
			truck_data[i].lack_col.a = 1f;
			truck_data[i].sign_door = PlayerPrefs.GetString("td_sign_door_" + i, "sign_blank");
			truck_data[i].sign_driver = PlayerPrefs.GetString("td_sign_driver_" + i, string.Empty);
			truck_data[i].sign_plate = PlayerPrefs.GetString("td_sign_plate_" + i, "sign_blank");
			truck_data[i].tank = PlayerPrefs.GetFloat("td_tank_" + i, 10f);
			truck_data[i].erledigte_missionen = PlayerPrefs.GetInt("td_erledigt_" + i);
		}
		truck_data[1].gekauft = 1;
	}

	/// <summary>
	/// Writes the same keys that Load_Truck_Data reads, for trucks 1 to 5. The name is not saved,
	/// because Load_Truck_Data rebuilds it from the number.
	/// </summary>
	public virtual void Save_Truck_Data()
	{
		Debug.Log("Save_Truck_Data() ...");
		for (int i = 1; i <= 5; i++)
		{
			PlayerPrefs.SetInt("td_km_" + i, truck_data[i].fahr_meter);
			PlayerPrefs.SetInt("td_wartung_" + i, truck_data[i].km_wartung);
			PlayerPrefs.SetInt("td_oel_" + i, truck_data[i].km_oel);
			PlayerPrefs.SetInt("td_filter_" + i, truck_data[i].km_filter);
			PlayerPrefs.SetInt("td_reifen_" + i, truck_data[i].km_reifen);
			PlayerPrefs.SetInt("td_lastclean_" + i, truck_data[i].km_lastclean);
			PlayerPrefs.SetInt("td_motor_upgrade_" + i, truck_data[i].motor_upgrade);
			PlayerPrefs.SetInt("td_bremsen_upgrade_" + i, truck_data[i].bremsen_upgrade);
			PlayerPrefs.SetInt("td_verbrauch_upgrade_" + i, truck_data[i].verbrauch_upgrade);
			PlayerPrefs.SetFloat("td_lack_r_" + i, truck_data[i].lack_col.r);
			PlayerPrefs.SetFloat("td_lack_g_" + i, truck_data[i].lack_col.g);
			PlayerPrefs.SetFloat("td_lack_b_" + i, truck_data[i].lack_col.b);
			PlayerPrefs.SetString("td_sign_door_" + i, truck_data[i].sign_door);
			PlayerPrefs.SetString("td_sign_driver_" + i, truck_data[i].sign_driver);
			PlayerPrefs.SetString("td_sign_plate_" + i, truck_data[i].sign_plate);
			PlayerPrefs.SetFloat("td_tank_" + i, truck_data[i].tank);
			PlayerPrefs.SetInt("td_gekauft_" + i, truck_data[i].gekauft);
			PlayerPrefs.SetInt("td_erledigt_" + i, truck_data[i].erledigte_missionen);
		}
	}

	/// <summary>
	/// wie 0 removes the mirrors if they exist. wie 1 creates them if they do not, but only when
	/// akt_truck is above 0.
	/// </summary>
	public virtual void Setze_Rueckspiegel(object wie)
	{
		if (RuntimeServices.EqualityOperator(wie, 0) && null != rspiegel1_cam)
		{
			Destroy_Rueckspiegel();
		}
		if (RuntimeServices.EqualityOperator(wie, 1) && null == rspiegel1_cam && akt_truck > 0)
		{
			Init_Rueckspiegel();
		}
	}

	/// <summary>
	/// Creates two mirror cameras, placed at the truck's rspiegel_1 and rspiegel_2 and parented
	/// there so they follow the truck. Their screen rectangles are stored, they are given 512x512
	/// render targets, and Update_Rueckspiegel lays them out for the current cockpit state. Nothing
	/// happens while the show_rueckspiegel PlayerPrefs value is 0.
	/// </summary>
	public virtual void Init_Rueckspiegel()
	{
		if (PlayerPrefs.GetInt("show_rueckspiegel", 0) == 0)
		{
			return;
		}
		int fov = 40;
		int depth = 20;
		rspiegel1_cam = new GameObject("rspiegel_cam1");
		rspiegel1_cam.AddComponent(typeof(Camera));
		rspiegel1_cam.AddComponent(typeof(InvertCameraScript));
		rspiegel1_cam.AddComponent(typeof(CameraAlphaScript));
		rspiegel1_cam.camera.depth = depth;
		rspiegel1_cam.camera.aspect = 0.59090906f;
		// A 100x200 pixel view, 10 px from the left and with its top edge 20 px below the top of
		// the screen. For example, a screen 1080 high gives y 860.
		rspiegel1_cam.camera.pixelRect = new Rect(10f, Screen.height - 200 - 20, 100f, 200f);
		rspiegel1_cam.camera.fieldOfView = fov;
		rspiegel1_cam.camera.renderingPath = RenderingPath.VertexLit;
		rspiegel1_cam.camera.cullingMask = ~8192;
		GameObject spiegel = GameObject.Find(objTruck.name + "/body/rspiegel_1");
		if (null != spiegel)
		{
			rspiegel1_cam.transform.position = spiegel.transform.position;
			// Adds 180 degrees about y and z to the mirror object's rotation, so the camera faces
			// the other way and is turned over.
			Vector3 euler = spiegel.transform.rotation.eulerAngles + new Vector3(0f, 180f, 180f);
			Quaternion rotation = rspiegel1_cam.transform.rotation;
			rotation.eulerAngles = euler;
			rspiegel1_cam.transform.rotation = rotation;
			spiegel.renderer.enabled = false;
			rspiegel1_cam.transform.parent = spiegel.transform;
		}
		else
		{
			Debug.Log("Keine Rueckspiegel gefunden!");
		}
		rspiegel2_cam = new GameObject("rspiegel_cam2");
		rspiegel2_cam.AddComponent(typeof(Camera));
		rspiegel2_cam.AddComponent(typeof(InvertCameraScript));
		rspiegel2_cam.AddComponent(typeof(CameraAlphaScript));
		rspiegel2_cam.camera.depth = depth;
		rspiegel2_cam.camera.aspect = 0.59090906f;
		rspiegel2_cam.camera.pixelRect = new Rect(Screen.width - 100 - 10, Screen.height - 200 - 20, 100f, 200f);
		rspiegel2_cam.camera.fieldOfView = fov;
		rspiegel2_cam.camera.renderingPath = RenderingPath.VertexLit;
		rspiegel2_cam.camera.cullingMask = ~8192;
		spiegel = GameObject.Find(objTruck.name + "/body/rspiegel_2");
		if (null != spiegel)
		{
			rspiegel2_cam.transform.position = spiegel.transform.position;
			Vector3 euler2 = spiegel.transform.rotation.eulerAngles + new Vector3(0f, 180f, 180f);
			Quaternion rotation2 = rspiegel2_cam.transform.rotation;
			rotation2.eulerAngles = euler2;
			rspiegel2_cam.transform.rotation = rotation2;
			spiegel.renderer.enabled = false;
			rspiegel2_cam.transform.parent = spiegel.transform;
		}
		rspiegel1_spr = (Texture2D)Resources.Load("3d/objekte/spiegel_r");
		rspiegel2_spr = (Texture2D)Resources.Load("3d/objekte/spiegel_l");
		// Stored before the render target is assigned. Update_Rueckspiegel restores these
		// rectangles for on-screen mirrors.
		rspiegel1_vrect = rspiegel1_cam.camera.rect;
		rspiegel2_vrect = rspiegel2_cam.camera.rect;
		rspiegel1_tex = new RenderTexture(512, 512, 4);
		rspiegel1_cam.camera.targetTexture = rspiegel1_tex;
		rspiegel2_tex = new RenderTexture(512, 512, 4);
		rspiegel2_cam.camera.targetTexture = rspiegel2_tex;
		CockpitScript cockpitScript = (CockpitScript)GameObject.Find("COCKPIT").GetComponent(typeof(CockpitScript));
		if (cockpitScript.cockpit_an)
		{
			Update_Rueckspiegel(true);
		}
		else
		{
			Update_Rueckspiegel(false);
		}
	}

	/// <summary>
	/// Applies one of three layouts. With the setting off, the cockpit3d mirror meshes are hidden.
	/// In cockpit view, full-frame cameras render into textures shown on the cockpit's mirror
	/// meshes. Otherwise the cameras draw straight to their stored screen rectangles.
	/// </summary>
	public virtual void Update_Rueckspiegel(bool cockpit_an)
	{
		Debug.Log("Update_Rueckspiegel() " + typeof(bool));
		if (setup_script.show_rueckspiegel == 0)
		{
			GameObject spiegel = GameObject.Find("COCKPIT/cockpit3d/rspiegel1");
			if (null != spiegel)
			{
				spiegel.renderer.enabled = false;
			}
			spiegel = GameObject.Find("COCKPIT/cockpit3d/rspiegel2");
			if (null != spiegel)
			{
				spiegel.renderer.enabled = false;
			}
		}
		else if (cockpit_an)
		{
			rspiegel1_cam.camera.rect = new Rect(0f, 0f, 1f, 1f);
			rspiegel2_cam.camera.rect = new Rect(0f, 0f, 1f, 1f);
			rspiegel1_cam.camera.enabled = false;
			rspiegel2_cam.camera.enabled = false;
			rspiegel1_cam.camera.targetTexture = rspiegel1_tex;
			rspiegel2_cam.camera.targetTexture = rspiegel2_tex;
			CockpitScript cockpitScript = (CockpitScript)GameObject.Find("COCKPIT").GetComponent(typeof(CockpitScript));
			GameObject spiegel = GameObject.Find(cockpitScript.cockpit_name + "/rspiegel1");
			if (null != spiegel)
			{
				spiegel.renderer.material.mainTexture = rspiegel1_tex;
				spiegel.renderer.enabled = true;
			}
			spiegel = GameObject.Find(cockpitScript.cockpit_name + "/rspiegel2");
			if (null != spiegel)
			{
				spiegel.renderer.material.mainTexture = rspiegel2_tex;
				spiegel.renderer.enabled = true;
			}
		}
		else
		{
			// The cameras may not exist if Init_Rueckspiegel returned early, so this layout is
			// skipped then.
			if (null == rspiegel1_cam)
			{
				return;
			}
			rspiegel1_cam.camera.rect = rspiegel1_vrect;
			rspiegel2_cam.camera.rect = rspiegel2_vrect;
			rspiegel1_cam.camera.enabled = true;
			rspiegel2_cam.camera.enabled = true;
			rspiegel1_cam.camera.targetTexture = null;
			rspiegel2_cam.camera.targetTexture = null;
		}
	}

	/// <summary>
	/// Destroys both mirror cameras and their render textures, and hides the cockpit3d mirror
	/// meshes. Init_Truck calls this before building new mirrors.
	/// </summary>
	public virtual void Destroy_Rueckspiegel()
	{
		Destroy(rspiegel1_cam);
		Destroy(rspiegel2_cam);
		Destroy(rspiegel1_tex);
		Destroy(rspiegel2_tex);
		GameObject spiegel = GameObject.Find("COCKPIT/cockpit3d/rspiegel1");
		if (null != spiegel)
		{
			spiegel.renderer.enabled = false;
		}
		spiegel = GameObject.Find("COCKPIT/cockpit3d/rspiegel2");
		if (null != spiegel)
		{
			spiegel.renderer.enabled = false;
		}
	}

	public virtual void Truck_Horn()
	{
		// Starts the horn only when it is not already playing, so pressing again does not restart
		// it.
		if (!horn.isPlaying)
		{
			horn.Play();
		}
	}

	public virtual void Main()
	{
	}
}
