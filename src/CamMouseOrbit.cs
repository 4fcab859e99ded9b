using System;
using UnityEngine;

/// <summary>
/// Orbit camera on "Main Camera" around the focus point that CamTargetScript moves. The orbit
/// angles are taken from the focus point's heading, so the view turns with the truck.
/// </summary>
[Serializable]
public class CamMouseOrbit : MonoBehaviour
{
	/// <summary>The focus point, the object carrying CamTargetScript.</summary>
	public Transform target;
	public float distance = 15f;
	public float distanceMinLimit = 5f;
	public float distanceMaxLimit = 50f;
	public float yMinLimit = 5f;
	public float yMaxLimit = 50f;

	/// <summary>Yaw to turn to when look_at_target is set; 0 looks along the truck's heading.</summary>
	public float look_target_x;
	public bool look_at_target;

	private float x;
	private float y = 20f;

	/// <summary>Turns the view by dx degrees of yaw and dy degrees of pitch.</summary>
	public virtual void Orbit(float dx, float dy)
	{
		x += dx;
		y -= dy;
	}

	public virtual void LateUpdate()
	{
		// Outside the cockpit the view input turns the orbit, as CockpitScript turns its camera
		// inside it: the right mouse button with the mouse, and the view keys by their axis value
		// in degrees per frame. ViewZoom moves the camera out (positive) or in.
		if (Input.GetMouseButton(1))
		{
			float rfak = 45f;
			Orbit(Input.GetAxis("Mouse X") * rfak * Time.deltaTime, Input.GetAxis("Mouse Y") * rfak * Time.deltaTime);
		}
		float rdY = cInput.GetAxis("ViewVert");
		float rdX = cInput.GetAxis("ViewHorz");
		if (rdY != 0 || rdX != 0) Orbit(rdX, rdY);
		distance += cInput.GetAxis("ViewZoom");

		// A new look direction is taken once; the orbit is free again afterwards.
		if (look_at_target)
		{
			x = look_target_x;
			look_at_target = false;
		}
		y = Mathf.Clamp(y, yMinLimit, yMaxLimit);
		distance = Mathf.Clamp(distance, distanceMinLimit, distanceMaxLimit);
		Quaternion rotation = Quaternion.Euler(y, target.eulerAngles.y + x, 0f);
		transform.rotation = rotation;
		transform.position = target.position - rotation * Vector3.forward * distance;
	}
}
