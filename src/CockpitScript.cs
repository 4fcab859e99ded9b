/*
 * Switches the player's view between an orbiting main camera and an in-cab cockpit view of the
 * current truck. Show_Cockpit picks a layout from the truck index, disables the orbit behaviour,
 * attaches the main camera to the truck, spawns the matching cockpit prefab under this object and
 * enables the cockpit camera. Exit_Cockpit detaches the camera and re-enables orbiting. While the
 * cockpit is on, Update turns the steering wheel from the truck's steer input and applies one
 * shared look offset to both cameras.
 */
using UnityEngine;

[System.Serializable]
public class CockpitScript : MonoBehaviour {

	/// <summary>
	/// True between Show_Cockpit and Exit_Cockpit; Update only moves the wheel and cameras while it
	/// is set.
	/// </summary>
	public bool cockpit_an;
	public Camera cockpit_cam;
	public GameObject lenkrad;
	/// <summary>
	/// Layout whose prefab is currently spawned; it decides the wheel's rotation axis in Update and
	/// whether Show_Cockpit rebuilds the prefab.
	/// </summary>
	public int akt_lenkrad;
	
	/// <summary>
	/// Look offsets in degrees: cam_dreh_y is applied as yaw within ±50, cam_dreh_x as negated
	/// pitch within ±20.
	/// </summary>
	private float cam_dreh_y;
	private float cam_dreh_x;
	/// <summary>
	/// Set by RotateCamera and cleared at the end of each cockpit Update; a frame without it lets
	/// the offsets ease back.
	/// </summary>
	private bool cam_input;
	
	private GameObject cockpit_object;
	public string cockpit_name;
	
	private GameObject main_cam;
	private GameScript game_script;
	private TruckScript truck_script;
	private CarControl cc_script;
	private GUIScript gui_script;
	
	public GameObject[] cockpitPrefabs;

	public virtual void Awake () {
		cockpit_cam.enabled = false;
		cockpit_cam.fieldOfView = 40f;
	}
	
	// Use this for initialization
	public virtual void Start () {
		game_script = (GameScript)GameObject.Find("_MAIN").GetComponent(typeof(GameScript));
		main_cam = game_script.FPC_main_camera;

		truck_script = (TruckScript)GameObject.Find("_MAIN").GetComponent(typeof(TruckScript));
		gui_script = (GUIScript)GameObject.Find("_MAIN").GetComponent(typeof(GUIScript));

		cockpit_an = false;
		lenkrad = null;
	}
	
	/// <summary>
	/// deltaX feeds pitch and deltaY feeds yaw, so callers pass vertical movement first; a yaw of
	/// 45 plus 10 clamps to 50.
	/// </summary>
	public virtual void RotateCamera (float deltaX, float deltaY){
		cam_dreh_y = Mathf.Clamp (cam_dreh_y + deltaY, -50f, 50f);
		cam_dreh_x = Mathf.Clamp (cam_dreh_x + deltaX, -20f, 20f);
		cam_input = true;
	}
	
	// Update is called once per frame
	public virtual void Update () {

		if (cInput.GetKeyUp("View") && !Menu.IsAnyVisible()) Toggle();
	
		// Mirror backgrounds follow the ambient light darkened by 0.2 per channel, even outside
		// the cockpit.
		if (truck_script.rspiegel1_cam != null) truck_script.rspiegel1_cam.camera.backgroundColor = RenderSettings.ambientLight - new Color (0.2f, 0.2f, 0.2f);
		if (truck_script.rspiegel2_cam != null) truck_script.rspiegel2_cam.camera.backgroundColor = RenderSettings.ambientLight - new Color (0.2f, 0.2f, 0.2f);
	
		if (cockpit_an == true) {
		
			if (main_cam != null){
				//*** Lenkrad steuern...	
						
				float lr_r_max = 2f; // maximale Drehung der Lenkraeder
			
				// Layout 1 turns the wheel about local y, layouts 2 and 3 about z, and 4 and 5
				// about z from a -90 degree base. The angle is steerInput × 360, so 0.25 gives 90
				// degrees.
				if (akt_lenkrad == 1) {
					float lr_y_neu;
					lr_y_neu = cc_script.steerInput * 180f * lr_r_max;
					Quaternion rot_lenkrad = lenkrad.transform.localRotation;
					Vector3 erad_lenkrad = rot_lenkrad.eulerAngles;
					erad_lenkrad.y = lr_y_neu;
					rot_lenkrad.eulerAngles = erad_lenkrad;
					lenkrad.transform.localRotation = rot_lenkrad;
				} else if (akt_lenkrad == 2 || akt_lenkrad == 3) {
					float lr_z_neu;
					lr_z_neu = cc_script.steerInput * 180f * lr_r_max;
					Quaternion rot_lenkrad = lenkrad.transform.localRotation;
					Vector3 erad_lenkrad = rot_lenkrad.eulerAngles;
					erad_lenkrad.z = lr_z_neu;
					rot_lenkrad.eulerAngles = erad_lenkrad;
					lenkrad.transform.localRotation = rot_lenkrad;				
				} else if (akt_lenkrad == 4 || akt_lenkrad == 5) {
					float lr_z_neu;
					lr_z_neu = -90 + (cc_script.steerInput * 180f * lr_r_max);
					Quaternion rot_lenkrad = lenkrad.transform.localRotation;
					Vector3 erad_lenkrad = rot_lenkrad.eulerAngles;
					erad_lenkrad.z = lr_z_neu;
					rot_lenkrad.eulerAngles = erad_lenkrad;
					lenkrad.transform.localRotation = rot_lenkrad;				
				}
				
				//*** Kameraschwenken...
				if (Input.GetMouseButton (1)) {
					float rfak = 45;
					RotateCamera (Input.GetAxis ("Mouse Y") * rfak * Time.deltaTime, Input.GetAxis ("Mouse X") * rfak * Time.deltaTime);
				}
				
				float rdY = cInput.GetAxis ("ViewVert");
				float rdX = cInput.GetAxis ("ViewHorz");
				if (rdY != 0 || rdX != 0) RotateCamera (rdY, rdX);
				
				// With no look input this frame both offsets shrink by 5%, e.g. yaw 50 becomes
				// 47.5, then 45.125.
				if (cam_input == false) {
					cam_dreh_x *= 0.95f;
					cam_dreh_y *= 0.95f;
				}
				
				cam_input = false;
			
				Vector3 rc = new Vector3(-cam_dreh_x, cam_dreh_y, 0);
				Quaternion rot_cam = main_cam.transform.localRotation;
				rot_cam.eulerAngles = rc;
				main_cam.transform.localRotation = rot_cam;

				rc = new Vector3(-cam_dreh_x, cam_dreh_y, 0);
				rot_cam = cockpit_cam.transform.localRotation;
				rot_cam.eulerAngles = rc;
				cockpit_cam.transform.localRotation = rot_cam;
			}	
			
		}
		
	}
	
	public virtual void Toggle () {
		if (cockpit_an == true) {
			Exit_Cockpit();	
		} else {
			Show_Cockpit();
		}
	}
	
	/// <summary>
	/// Repeats Show_Cockpit's camera placement, only while the cockpit is on, without touching the
	/// prefab, wheel, steering source or mirrors.
	/// </summary>
	public virtual void Korrektur_Cockpit () {
	
		if (cockpit_an == false) return;
	
		Debug.Log ("Korrektur_Cockpit() ... ");
		int ck = 1;
	
		// Truck 1 maps to layout 1, trucks 2 and 3 to layout 2, trucks 4 and 5 to layout 4; any
		// other value keeps layout 1.
		int r = truck_script.akt_truck;
		if (r == 1) ck = 1;
		else if (r == 2) ck = 2;
		else if (r == 3) ck = 2;
		else if (r == 4) ck = 4;
		else if (r == 5) ck = 4;
	
		CamMouseOrbit cam_script = (CamMouseOrbit) main_cam.GetComponent(typeof(CamMouseOrbit));
		cam_script.enabled = false;

		// Translate works in the camera's own space after copying the truck's rotation, so it
		// lands 3 up and 7 ahead along the truck's axes.
		main_cam.transform.position = truck_script.objTruck.transform.position;
		main_cam.transform.rotation = truck_script.objTruck.transform.rotation;
	
		main_cam.transform.Translate(0,3,7);
		
		switch (ck){
			case 1 :
				cockpit_cam.transform.localPosition = new Vector3(-0.32f, 1.3f, -0.1f);
				break;
			case 2 :
				cockpit_cam.transform.localPosition = new Vector3(-0.46f, 1.35f, -0.2f);		
				break;
			case 3 :
				cockpit_cam.transform.localPosition = new Vector3(0.46f, 1.35f, -0.2f);		
				break;
			case 4 :
				cockpit_cam.transform.localPosition = new Vector3(-0.46f, 1.35f, -0.2f);		
				break;
			case 5 :
				cockpit_cam.transform.localPosition = new Vector3(0.46f, 1.35f, -0.2f);		
				break;
		}
		
		// Every layout except 1 turns the main camera a further 270 degrees about its own y axis.
		switch (ck){
			case 2 :
				main_cam.transform.Rotate(0f, 270, 0f);
				break;
			case 3 :
				main_cam.transform.Rotate(0f, 270, 0f);
				break;
			case 4 :
				main_cam.transform.Rotate(0f, 270, 0f);
				break;
			case 5 :
				main_cam.transform.Rotate(0f, 270, 0f);
				break;
		}

		main_cam.transform.parent = truck_script.objTruck.transform;
		
		transform.rotation = truck_script.objTruck.transform.rotation;
		
	}
	
	/// <summary>
	/// Enters the cockpit, reusing or replacing the cockpit prefab, then centres the wheel and
	/// resets the look offsets.
	/// </summary>
	public virtual void Show_Cockpit () {

		int ck = 1;
	
		int r = truck_script.akt_truck;
		if (r == 1) ck = 1;
		else if (r == 2) ck = 2;
		else if (r == 3) ck = 2;
		else if (r == 4) ck = 4;
		else if (r == 5) ck = 4;
	
		CamMouseOrbit cam_script = (CamMouseOrbit) main_cam.GetComponent(typeof(CamMouseOrbit));
		cam_script.enabled = false;

		main_cam.transform.position = truck_script.objTruck.transform.position;
		main_cam.transform.rotation = truck_script.objTruck.transform.rotation;
	
		main_cam.transform.Translate(0,3,7);
		
		switch (ck){
			case 1 :
				cockpit_cam.transform.localPosition = new Vector3(-0.32f, 1.3f, -0.1f);
				break;
			case 2 :
				cockpit_cam.transform.localPosition = new Vector3(-0.46f, 1.35f, -0.2f);		
				break;
			case 3 :
				cockpit_cam.transform.localPosition = new Vector3(0.46f, 1.35f, -0.2f);		
				break;
			case 4 :
				cockpit_cam.transform.localPosition = new Vector3(-0.46f, 1.35f, -0.2f);		
				break;
			case 5 :
				cockpit_cam.transform.localPosition = new Vector3(0.46f, 1.35f, -0.2f);		
				break;
		}
		
		switch (ck){
			case 2 :
				main_cam.transform.Rotate(0f, 270, 0f);
				break;
			case 3 :
				main_cam.transform.Rotate(0f, 270, 0f);
				break;
			case 4 :
				main_cam.transform.Rotate(0f, 270, 0f);
				break;
			case 5 :
				main_cam.transform.Rotate(0f, 270, 0f);
				break;
		}

		main_cam.transform.parent = truck_script.objTruck.transform;
		
		transform.rotation = truck_script.objTruck.transform.rotation;
		
		cc_script = (CarControl)truck_script.objTruck.GetComponent(typeof(CarControl));

		// Re-entering a truck with the same layout keeps the existing cockpit object and wheel
		// reference.
		if (ck != akt_lenkrad) {
			if (cockpit_object != null) {
				Destroy(cockpit_object);
				cockpit_object = null;
			}
			
			// cockpitPrefabs is indexed by layout number, so it needs an entry at index ck.
			cockpit_object = Instantiate (cockpitPrefabs[ck]);
			Transform cockpit_trans = cockpit_object.transform;
			cockpit_trans.SetParent(transform, false);
			switch (ck) {
				case 1:
					// The wheel child is found by name: "lenkrad" in layout 1, "Steuer" in the
					// others.
					lenkrad = cockpit_trans.FindChild("lenkrad").gameObject;
					cockpit_name = "COCKPIT/1-links";
					break;
				case 2:
					lenkrad = cockpit_trans.FindChild("Steuer").gameObject;
					cockpit_name = "COCKPIT/2-links";
					break;
				case 3:
					lenkrad = cockpit_trans.FindChild("Steuer").gameObject;
					cockpit_name = "COCKPIT/2-rechts";
					break;
				case 4:
					lenkrad = cockpit_trans.FindChild("Steuer").gameObject;
					cockpit_name = "COCKPIT/3-links";
					break;
				case 5:
					lenkrad = cockpit_trans.FindChild("Steuer").gameObject;
					cockpit_name = "COCKPIT/3-rechts";
					break;
			}
		}
		akt_lenkrad = ck;

		// Centres the wheel on the same axis Update drives.
		if (akt_lenkrad == 1) {
			Quaternion rot_lenkrad = lenkrad.transform.localRotation;
			Vector3 erad_lenkrad = rot_lenkrad.eulerAngles;
			erad_lenkrad.y = 0;
			rot_lenkrad.eulerAngles = erad_lenkrad;
			lenkrad.transform.localRotation = rot_lenkrad;
		} else {
			Quaternion rot_lenkrad = lenkrad.transform.localRotation;
			Vector3 erad_lenkrad = rot_lenkrad.eulerAngles;
			erad_lenkrad.z = 0;
			rot_lenkrad.eulerAngles = erad_lenkrad;
			lenkrad.transform.localRotation = rot_lenkrad;
		}
		
		truck_script.Update_Rueckspiegel(true);

		cockpit_an = true;
		cockpit_cam.enabled = true;
		cam_dreh_x = 0;
		cam_dreh_y = 0;

	}
	
	/// <summary>
	/// Leaves the cockpit; the cockpit object stays in place for the next entry.
	/// </summary>
	public virtual void Exit_Cockpit () {
		cockpit_an = false;
		cockpit_cam.enabled = false;
		main_cam.transform.parent = null;
		CamMouseOrbit cam_script = (CamMouseOrbit) main_cam.GetComponent(typeof(CamMouseOrbit));
		cam_script.enabled = true;
		
		truck_script.Update_Rueckspiegel(false);
		
	}
}
