/*
 * Settings menu that destroys the mobile navigation controls on init and saves the options
 * whenever it is hidden.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuSettings : Menu
{
	public SetupScript settingsScript;

	[SerializeField]
	GameObject navControlsMobile;
	[SerializeField]
	GameObject navControlsPC;

	#region From GameController (eg, game object hierarchy)
	protected override void OnMenuInit()
	{
		// Only the mobile set is destroyed; the PC set is left in place.
		Destroy(navControlsMobile);
	}
	#endregion

	#region From IGUIController
	protected override void OnMenuHidden()
	{
		settingsScript.Save_Options();
	}
	#endregion
}
