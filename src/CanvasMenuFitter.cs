/*
 * Sets the canvas scaler's reference height once at start from the screen's aspect ratio, then
 * disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CanvasMenuFitter : MonoBehaviour 
{	
	public virtual void Start() 
	{
		var minRatio = 4.0f/3.0f;
		var maxRatio = 3.0f/2.0f;
		var currentRatio = (float)Screen.width/Screen.height;
		currentRatio = Mathf.Clamp(currentRatio, minRatio, maxRatio);

		// Clamps the ratio to the 4:3 to 3:2 range and maps it to 0..1. For example, 16:10 (1.6)
		// clamps to 1.5, which gives factor 1 and height 1080, while 4:3 gives height 1250.
		var ratioFactor = (currentRatio - minRatio)/(maxRatio - minRatio);
		var referenceHeight = Mathf.Lerp(1250, 1080, ratioFactor);


		CanvasScaler canvasScaler = GetComponent<CanvasScaler>();
		canvasScaler.referenceResolution = new Vector2(1920, referenceHeight);

		enabled = false;
	}
}
