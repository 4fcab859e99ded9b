/*
 * Tints a target ring every frame, pulsing its alpha while any linked action point is visible and
 * eligible and otherwise showing the inactive color, and holds the ring at its starting rotation.
 */
using UnityEngine;

[System.Serializable]
public class ZielKreisScript : MonoBehaviour {

	Renderer rend;
	Color tempColor;
	public ActionPointScript[] ap_list;
	public Color colorActive;
	public Color colorInactive;
	Quaternion defaultRotation;

	public virtual void Start() {
		rend = gameObject.renderer;
		defaultRotation = transform.rotation;
	}

	public virtual void Update() {
		if ( activeAPs() ) {
			// cos(12·t) makes alpha swing between 0 and 1 about every 0.52 seconds.
			float alpha = 0.5f + Mathf.Cos( Time.time * 12 ) * 0.5f;
			tempColor.r = colorActive.r;
			tempColor.g = colorActive.g;
			tempColor.b = colorActive.b;
			tempColor.a = alpha;
		} else {
			tempColor = colorInactive;
		}
		rend.material.SetColor( "_Color", tempColor );
		// Restoring the world rotation every frame keeps the ring upright even if its parent
		// turns.
		transform.rotation = defaultRotation;
	}

	public virtual bool activeAPs() {
		for ( int i = 0; i < ap_list.Length; i++ ) {
			if ( ap_list[ i ].renderer.enabled == true && ap_list[ i ].isEligible == true ) {
				return true;
			}
		}
		return false;
	}

	public virtual void Main() {}

}
