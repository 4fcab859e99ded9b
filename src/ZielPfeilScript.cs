/*
 * Animates a marker above its parent object. Start picks the height offset and colour from the
 * parent's name, and finds the camera once. Each frame, Update bobs the marker vertically and
 * turns it toward that camera.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ZielPfeilScript : MonoBehaviour
{
	public GameObject main_cam;

	private float abstand;

	public ZielPfeilScript()
	{
		abstand = 0f;
	}

	public virtual void Start()
	{
		main_cam = GameObject.Find("Main Camera");
		this.transform.localScale = new Vector3(0.2f, 0.4f, 0.2f);
		if (this.transform.parent.name == "prefabMissionAbfahrt")
		{
			abstand = 2.5f;
			this.renderer.material.color = Color.green;
			Color col = this.renderer.material.color;
			col.a = 0.5f;
			this.renderer.material.color = col;
		}
		else
		{
			abstand = 8f;
			this.renderer.material.color = Color.red;
		}
	}

	public virtual void Update()
	{
		// The bob ranges from -0.2 to 2.2 above abstand, because the cosine spans -1 to 1, is
		// scaled by 1.2 and is shifted by 1.
		float v = 1f + Mathf.Cos(Time.time * 3) * 1.2f;
		this.transform.localPosition = new Vector3(0, abstand + v, 0);
		if (main_cam != null)
		{
			this.transform.LookAt(main_cam.transform);
			Quaternion rot = this.transform.rotation;
			Vector3 euler = rot.eulerAngles;
			// Keeps the yaw that LookAt produced, but forces x to 90 and then z to 0.
			euler.x = 90f;
			rot.eulerAngles = euler;
			this.transform.rotation = rot;
			Quaternion rot2 = this.transform.rotation;
			Vector3 euler2 = rot2.eulerAngles;
			euler2.z = 0f;
			rot2.eulerAngles = euler2;
			this.transform.rotation = rot2;
		}
	}

	public virtual void Main()
	{
	}
}
