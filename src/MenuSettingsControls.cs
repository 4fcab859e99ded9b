/*
 * Controls settings page that maps a 0..1 sensitivity slider to the setup script's steering
 * reduction and a toggle to tilt steering.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MenuSettingsControls : MenuSettingsPage
{	
	[SerializeField]
	private Slider steeringSensitivityAtSpeed;
	[SerializeField]
	private Toggle steeringTiltToggle;
	
	public virtual void OnSensitivityAtSpeedChanged(float amount)
	{
		// Maps 0..1 to 5..1; for example, 0.5 gives 3. OnRefresh applies the inverse mapping to
		// set the slider.
		setupScript.config_steer_reduce = (1 - amount)*4 + 1;
	}
	
	public virtual void OnSteeringTiltToggled()
	{
		SetupScript.use_steering_tilt = steeringTiltToggle.isOn;
	}
	
	protected override void OnRefresh()
	{
		steeringTiltToggle.isOn = SetupScript.use_steering_tilt;
		float percent = (1 - (setupScript.config_steer_reduce - 1)/4);
		steeringSensitivityAtSpeed.value = percent;
	}
	
	protected override void OnMenuHidden()
	{
		setupScript.Save_Options();
	}
}
