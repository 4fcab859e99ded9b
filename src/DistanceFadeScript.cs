/*
 * Every two seconds sets the halo's brightness to 1 − distance / fadeDistance, floored at 0; with
 * the default 500, a camera 250 units away gives 0.5.
 */
using UnityEngine;

[System.Serializable]
public class DistanceFadeScript : MonoBehaviour {

	public float fadeDistance = 500.0f;
	public LensFlare halo;

	private float check_time;
	private float check_rand;

	public virtual void Start () {
		check_rand = Random.Range(-0.05f, 0.05f);

	}
	
	public virtual void Update () {

		if (Time.time >= check_time){
			
			check_time = Time.time + 2.0f + check_rand;

			Vector3 pDelta = Camera.main.transform.position - transform.position;
			float rFak = 1 - pDelta.magnitude / fadeDistance;
			if (rFak < 0) rFak = 0;		
			
			if (halo != null) halo.brightness = rFak;
		
			
		}
		
	}
	
}
