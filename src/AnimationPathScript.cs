/*
 * Walks animObj back and forth between the startObj and zielObj markers, keeping it on the ground
 * and pausing between trips. Once the _MAIN GameScript is found, each frame snaps the animal to
 * the ground, moves it, and every half second looks ahead for obstacles. Arrival is detected when
 * the distance to the target starts to grow, after which the animal turns and idles. A road train
 * collider below, after the first three seconds, deals Schaden damage and restarts the walk from
 * startObj.
 */
using UnityEngine;
using System;


[Serializable()]
public class AnimationPathScript : MonoBehaviour {
	public GameObject animObj;
	public GameObject startObj;
	public GameObject zielObj;
	public float	  speed = 5.0f;
	public string	  animStringRun;
	public string	  animStringIdle;
	public int		  Schaden=500;
	
	/// <summary>
	/// Horizontal distance to the current target on the previous moving frame; 0 means no reading
	/// yet.
	/// </summary>
	private float 	entf;
	private int		mode=0;
	/// <summary>
	/// 0 while heading for zielObj, 1 while heading back to startObj.
	/// </summary>
	private int		richtung;
	private float	warte_timer;
	private float	voraus_timer;
	
	private float 	start_timer;
	
	private GameScript	game_script=null;
	

  public void Start () {
		// Truck contact is ignored until three seconds after Start.
		start_timer = Time.time + 3.0f;
		Init_Start();
  } // end Start
 
	
  public void Update () {
		if( game_script == null ) {
			GameObject g_main = GameObject.Find("_MAIN");
			if( g_main != null ) game_script = g_main.GetComponent( typeof(GameScript) ) as GameScript;
			
		 } else {
			// zum Boden
			Get_Boden();
			
			Update_Bewegen();
			
			Update_Voraussicht();
		 }
  } // end Update

	
	public void OnTriggerEnter( Collider other )
	{
		Debug.Log( "AnimationPathScript() Colli: "+other.name);
	}
	
	public void OnCollisionEnter( Collision colli )
	{
		Debug.Log( "colli: "+colli.transform.name);
	}
	
	public void Update_Voraussicht(){
		if( Time.time > voraus_timer ){
			Vector3 start_ray = animObj.transform.position + new Vector3(0.0f, 0.5f, 0.0f);
			Vector3 vec = animObj.transform.rotation * new Vector3(0.0f, 0.0f, 5.0f);
			Vector3 end_ray = start_ray + vec;
			
			RaycastHit hit;
			
			// Any collider within 5 units ahead, measured along the facing from half a unit above
			// the pivot, switches to idle and holds movement for 0.7 s. Because the check repeats
			// every 0.5 s, a lasting obstacle keeps the animal standing.
			if( Physics.Linecast( start_ray, end_ray, out hit ) ){
				animObj.animation.CrossFade( animStringIdle, 0.3f );
				warte_timer = Time.time + 0.7f;
			}
			
			voraus_timer = Time.time + 0.5f;
		}
	}
	
	public void Update_Bewegen(){
		
		if( Time.time < warte_timer ) return;
		
		if( mode == 1 ){
			float akt_distance = 0f;
			
			if( Time.time >= warte_timer )
			{
				// vorwaerts gehen
				animObj.transform.Translate( 0.0f, 0.0f, speed * Time.deltaTime);

				// Zielentfernung			
				if( richtung == 0 ) akt_distance = Vector2.Distance( new Vector2(animObj.transform.position.x, animObj.transform.position.z), 
																	 new Vector2(zielObj.transform.position.x, zielObj.transform.position.z) );
															 else 
					akt_distance = Vector2.Distance( new Vector2(animObj.transform.position.x, animObj.transform.position.z), 
														new Vector2(startObj.transform.position.x, startObj.transform.position.z) );

				if( animObj.animation.clip.name != animStringIdle ) animObj.animation.CrossFade( animStringRun, 0.3f );
				
				animObj.SetActive(true);
			}
			
			// Example: readings 3.0, 1.2 and 0.4, then 0.6 after passing the target; 0.6 > 0.4
			// triggers the turn. The entf > 0 test stops the first frame after a reset, when entf
			// is 0, from counting as an overshoot.
			if( akt_distance > entf && entf > 0){
				entf = 0;
				if( richtung == 0 ) richtung = 1; else richtung = 0;
				// After the flip, the animal is placed on the marker it just reached and faces the
				// other one.
				if( richtung == 0 ){
					animObj.transform.position = startObj.transform.position;
					animObj.transform.LookAt( zielObj.transform );
				} else {
					animObj.transform.position = zielObj.transform.position;
					animObj.transform.LookAt( startObj.transform );
				}
				Warte_Pause();
				animObj.animation.CrossFade( animStringIdle, 0.3f );

			}else{
				entf = akt_distance;
			}
		}
	}
	
	public void Warte_Pause(){
		// Random.Range with ints excludes the upper bound, so the pause lasts 13 to 22 whole
		// seconds.
		warte_timer = Time.time + 3 + UnityEngine.Random.Range(10,20);
	}

	public void Init_Start()
	{
		Warte_Pause();
		
		// The markers keep only their positions. Without colliders and renderers they cannot block
		// the ground or look-ahead casts, and they stay invisible.
		Destroy(startObj.collider);
		Destroy(zielObj.collider);
		startObj.renderer.enabled = false;
		zielObj.renderer.enabled = false;
		
		animObj.transform.position = startObj.transform.position;
		animObj.transform.LookAt( zielObj.transform );

		richtung = 0;
		mode = 1;
		entf = 0;

		animObj.animation.Play( animStringIdle );
	}
  
	public void Get_Boden()
	{
		Vector3 start_ray = animObj.transform.position;
		RaycastHit hit;
		
		// Linecast returns the nearest hit on the line from 30 units above to 100 below, so the
		// topmost collider decides. A hit whose name holds none of the ground words and whose root
		// is not ROAD_TRAIN leaves the position unchanged.
		if( Physics.Linecast( start_ray + new Vector3(0.0f, 30.0f, 0.0f), start_ray + new Vector3(0.0f, -100.0f, 0.0f), out hit ) ){
			
			if( hit.collider.name.IndexOf("Road") >= 0 )				animObj.transform.position = hit.point;
												else if(  hit.collider.name.IndexOf("Terrain") >= 0 ||
												  		  hit.collider.name.IndexOf("Boeschung") >= 0) animObj.transform.position = hit.point;
												else if( hit.transform.root.name == "ROAD_TRAIN" )
			{
				// truck
				if( Time.time > start_timer )
				{
					Debug.Log( "hit.collider.name: "+hit.collider.name );
					
					// A road train collider below counts as the vehicle. Damage is applied, and the
					// animal is hidden and reset to startObj. Update_Bewegen activates it again
					// after the new pause.
					if( game_script != null ) game_script.Init_Schaden( Schaden, "TIER");
					utils.Klang( animObj, "impact_1", 1.0f, 1.0f, false );
					
					animObj.transform.position = startObj.transform.position;
					animObj.SetActive(false);
					
					Debug.Log( "SCHADEN TIER "+Schaden);
					
					Init_Start();
				}
				
			}	
		}
	}

	public void Get_Boden_Alt()
	{
		RaycastHit[] hits = null;
		Vector3 start_ray = animObj.transform.position;
		
		// Collects every hit along the downward ray, and the loop below acts on the first one in
		// array order whose name contains a vehicle or ground word.
		hits = Physics.RaycastAll( start_ray + new Vector3(0.0f, 30.0f, 0.0f), new Vector3(0.0f, -100.0f, 0.0f) );
		
		bool found_both = false;

	  int i;
		string found = "";
		
		for( i=0; i<hits.Length; i++) found += hits[i].collider.name+",";
		
		Debug.Log( "found: "+found);

		// durchs Array
		for( i=0; i<hits.Length; i++){
			RaycastHit hit = hits[i];
			
			if( hit.collider.name.IndexOf("truck") >= 0 ||
				hit.collider.name.IndexOf("trailer") >= 0 ){
				// Kollision mit Fahrzeug

				// Schaden??
				if( game_script != null ) game_script.Init_Schaden( Schaden, "TIER");
				
				animObj.transform.position = startObj.transform.position;
				animObj.SetActive(false);
				
				Debug.Log( "SCHADEN TIER "+Schaden);
				
				Init_Start();
				break;

			}else if( hit.collider.name.IndexOf("Road") >= 0 ){
				// gefunden!
				animObj.transform.position = hit.point;
				found_both = true;
				break;
			 
			}else if( hit.collider.name.IndexOf("Terrain") >= 0 && ! found_both ){
				// gefunden!
				animObj.transform.position = hit.point;
				found_both = true;
				break;
			 
			}else if( hit.collider.name.IndexOf("Boeschung") >= 0 && ! found_both ){
				// gefunden!
				animObj.transform.position = hit.point;
				found_both = true;
				break;

			} else{
				if( found_both ){
					break;
				}
			}
		} // end for
		
		Debug.Log( "fertig ...");
		
	}
	
}  // end Class
