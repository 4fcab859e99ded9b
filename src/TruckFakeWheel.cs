/*
 * Each frame, copies the world rotation of the object passed to setImitateWheel, and does nothing
 * until one is set.
 */
using UnityEngine;

public class TruckFakeWheel : MonoBehaviour {
	private GameObject imitateWheel;

	public void Start () {
	}
	
	public void setImitateWheel(GameObject go) {
		imitateWheel = go;
	}
	
	public void Update () {
		if (imitateWheel != null)
			this.transform.rotation = imitateWheel.transform.rotation;
	}

}
