/*
 * Marks an action point as usable or not by tinting its material white or grey. Eligibility is
 * refreshed from GameScript on the first frame and then every five seconds, and activation is
 * forwarded to GameScript.Klick_Action_Point.
 */
using UnityEngine;
using System;

[Serializable()]
public class ActionPointScript : MonoBehaviour {
	public GameObject main_cam;
	public GameScript game_script;
	public string		icon_trailer_info;
	public int			gutschrift;
	
	private float checkTimer;
	
	public bool isEligible;
	
	private Color colorDisabled;
	
	public void Start(){
		main_cam = GameObject.Find("Main Camera");
		game_script = GameObject.Find("_MAIN").GetComponent( typeof(GameScript) ) as GameScript;
		
		colorDisabled = new Color(0.5f,0.5f,0.5f,0.5f);
	}
	
  public void Update(){

		checkTimer -= Time.deltaTime;
		if ( checkTimer <= 0 ) {
			isEligible = game_script.Check_Action_Point_Eligible(icon_trailer_info);

      if ( isEligible ) gameObject.renderer.material.color = Color.white;
      else              gameObject.renderer.material.color = colorDisabled;

			checkTimer = 5f;
		}
				
  } // end Update
      
	
	public bool CheckEligible() {
		// Asks GameScript afresh instead of using the cached isEligible, so a trigger sees the
		// current state. A hidden renderer makes the point unusable.
		return ( renderer.enabled && game_script.Check_Action_Point_Eligible(icon_trailer_info) );
	}
	
	public void Activate(){
		if( renderer.enabled) game_script.Klick_Action_Point( gameObject.transform.parent.name, gameObject.name, icon_trailer_info, gutschrift );
	}
}
