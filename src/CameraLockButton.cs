/*
 * Toggles the touch camera's orbit lock from a button and keeps the button's sprite in step with
 * that flag.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CameraLockButton : MomentaryMenuButton
{
	[SerializeField]
	private Image buttonImage;
	[SerializeField]
	private Sprite orbitLock;
	[SerializeField]
	private Sprite orbitUnlock;
	[SerializeField]
	private TouchCamera touchCamera;

	public void Toggle()
	{
		touchCamera.orbitIsLocked = !touchCamera.orbitIsLocked;
	}

	public void LateUpdate()
	{
		// The choice is inverted: an unlocked orbit shows the orbitLock sprite.
		buttonImage.sprite = !touchCamera.orbitIsLocked ? orbitLock : orbitUnlock;
	}
}
