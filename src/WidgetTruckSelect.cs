/*
 * Defines UnityEventInt for int-carrying events and a widget that cycles through owned trucks,
 * showing the chosen one through a PreviewScript found in the scene. NextTruck steps one slot in
 * the given direction, wraps within 1..count and skips trucks whose gekauft is zero. SetTruck
 * updates the preview and raises onValueChanged only on a real change. The preview is turned off
 * in OnDisable and turned back on in Update if anything disables it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class UnityEventInt : UnityEngine.Events.UnityEvent<int>
{
}

[System.Serializable]
public class WidgetTruckSelect : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject selectButtons;
	public UnityEngine.UI.RawImage truckImage;
	public TruckScript truckScript;
	public WirtschaftScript economy;
	public UnityEventInt onValueChanged;
	private int truckNumber = 0;
	private PreviewScript truckPreview;

	public virtual void NextTruck(int direction)
	{
		if (direction == 0) return;
		// Any larger magnitude is clamped, so each pass moves exactly one slot.
		direction = UnityEngine.Mathf.Clamp(direction, -1, 1);
		int candidate = this.truckNumber;
		int count = this.economy.truck_trailer_count.Length;
		// At least one truck in 1..count must have a nonzero gekauft, or this loop never ends.
		// Example: count 3, current 3, direction 1 wraps 4 to 1.
		for (;;)
		{
			candidate += direction;
			if (candidate > count) candidate = 1;
			 else if (candidate < 1) candidate = count;
			if (0 != this.truckScript.truck_data[candidate].gekauft)
			{
				break;
			}
		}
		SetTruck(candidate);
	}

	public virtual void SetTruck(int number)
	{
		if (this.truckNumber != number)
		{
			this.truckNumber = number;
			this.UpdateTruckPreview();
			this.onValueChanged.Invoke(this.truckNumber);
		}
	}

	public virtual void OnEnable()
	{
		if (null == this.truckPreview)
		{
			this.truckPreview = UnityEngine.Object.FindObjectOfType<PreviewScript>();
			if (null != this.truckPreview)
			{
				this.truckImage.texture = this.truckPreview.preview_cam.targetTexture;
				// If the stored index equals the starting 0, SetTruck does nothing, but
				// UpdateTruckPreview below still shows that truck.
				SetTruck(this.economy.GetSelectedTruckIndex());
			}
		}
		if (null != this.truckPreview)
		{
			this.truckPreview.enabled = true;
			this.UpdateTruckPreview();
		}
	}

	public virtual void OnDisable()
	{
		if (null != this.truckPreview) this.truckPreview.enabled = false;
	}

	public virtual void Update()
	{
		if (null != this.truckPreview && !this.truckPreview.enabled) this.truckPreview.enabled = true;
	}

	private void UpdateTruckPreview()
	{
		if (null != this.truckPreview) this.truckPreview.Show_Truck(this.truckScript.truck_data[this.truckNumber].name);
	}

	public virtual void Main()
	{
	}
}
