/*
 * Finds the game and truck components on the "_MAIN" object, then collects every descendant whose
 * name starts with "tank_punkt" as a fuel point. Every quarter second it strips each point's
 * collider and adds 1 to the current truck's tank while the truck is within 6 units of that point,
 * clamped at 100. It also colours each point green while refuelling and otherwise blinks it
 * between opaque and half-transparent white.
 */
using UnityEngine;
using System.Collections;

public class TankstellenScript : MonoBehaviour {
	private int anzahl_tankpunkte;
	public GameObject[] obj_tankpunkt;
	private float timer_tankpunkte;
	private bool blink_tankpunkte;
	public GameScript game_script;
	public TruckScript truck_script;
	
	public TankstellenScript () {
		blink_tankpunkte = true;
		// Slot 0 is never filled, so at most 49 points fit.
		obj_tankpunkt = new GameObject[50];
	}
	
	
	public void Update () {

		if (null == truck_script) {
			GameObject _main;
			_main = GameObject.Find("_MAIN");
			if (_main != null) {
				game_script = (GameScript)_main.GetComponent(typeof(GameScript));
				truck_script = (TruckScript)_main.GetComponent(typeof(TruckScript));
			}
			// Runs on every frame while the truck script is missing. The count is reset first, so
			// each run rebuilds the list instead of appending duplicates.
			Init_Tankpunkte ();
		}
		
		if (null == truck_script) return;

		Update_Tankpunkte ();
	}
	
	public void Init_Tankpunkte () {
		anzahl_tankpunkte = 0;
		Create_TP(gameObject.transform,"tank_punkt");
	}
	
	public void Create_TP (object obj, string was) {
		// Walks the whole hierarchy depth first, so points may be nested at any level.
		foreach (Transform child in (IEnumerable)obj) {
			if (child.name.Length >= was.Length) {
				if (child.name.Substring(0,was.Length) == was) {
					anzahl_tankpunkte ++;
					// The count is raised before the store, so points sit at indices 1 to
					// anzahl_tankpunkte, which is the range the update loop reads.
					obj_tankpunkt[anzahl_tankpunkte] = child.gameObject;
        }
      }
      Create_TP(child,was);
    }
  }
	
	public void Update_Tankpunkte () {
		if (Time.time > timer_tankpunkte) {
			if (blink_tankpunkte == true) blink_tankpunkte = false;
			else blink_tankpunkte = true;
			for (int i = 1; i <= anzahl_tankpunkte; i ++) {
				if (obj_tankpunkt[i].collider != null) Destroy(obj_tankpunkt[i].collider);
				bool tanken = false;
				if (truck_script != null) {
					if (truck_script.objTruck != null) {
						if (Vector3.Distance(truck_script.objTruck.transform.position,obj_tankpunkt[i].transform.position) < 6) {
							if (game_script != null) {
								// Without a game script the tank is raised unconditionally and
								// only the clamp below caps it, so 99.5 becomes 100.5 and then
								// 100.
								if (truck_script.truck_data[truck_script.akt_truck].tank < 100) truck_script.truck_data[truck_script.akt_truck].tank +=1;
							} else truck_script.truck_data[truck_script.akt_truck].tank +=1;
							tanken = true;
              if (truck_script.truck_data[truck_script.akt_truck].tank > 100) truck_script.truck_data[truck_script.akt_truck].tank = 100;
            }
						
					}
				}
				// Idle points alternate alpha 1 and 0.5 on each tick.
				if (blink_tankpunkte == true) {
					if (tanken == true) obj_tankpunkt[i].renderer.material.color = new Color(0,1,0,1);
					else obj_tankpunkt[i].renderer.material.color = new Color(1,1,1,1);
				} else {
					if (tanken == true) obj_tankpunkt[i].renderer.material.color = new Color(0,1,0,1);
					else obj_tankpunkt[i].renderer.material.color = new Color(1,1,1,0.5f);
				}
			}
      timer_tankpunkte = Time.time + 0.25f;
    }
  }
}
