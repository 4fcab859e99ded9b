/*
 * Looks up the game and truck scripts on "_MAIN" at start. Each collision is then reported as
 * damage, with its relative speed and the other object's name, when its first contact point lies
 * above the truck's position.
 */
using UnityEngine;

public class TruckCollisionScript : MonoBehaviour {
	private GameScript game_script;
	private TruckScript truck_script;
	
	public void Start () {
		game_script = (GameScript)GameObject.Find("_MAIN").GetComponent(typeof(GameScript));
		truck_script = (TruckScript)GameObject.Find("_MAIN").GetComponent(typeof(TruckScript));
	}
	
	public void OnCollisionEnter (Collision collision) {
		var other_name = collision.gameObject.name;
		var pContact = collision.contacts[0];
		var truck_height = truck_script.objTruck.transform.position.y;
		// Contacts no more than 0.1 above the truck's y, such as the ground under the wheels,
		// cause no damage.
		if (pContact.point.y > (truck_height + 0.1f)) {
			Debug.Log("Truck Collision " + other_name + " " + pContact.point + " " + (transform.name));
			game_script.Init_Schaden(collision.relativeVelocity.magnitude,other_name);
		}
	}

}
