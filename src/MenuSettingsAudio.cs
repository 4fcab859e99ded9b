/*
 * Audio settings page. Each slider writes its volume straight to the radio or the setup script,
 * and the motor and ambient handlers also reapply it immediately. OnRefresh copies the stored
 * values back into the sliders. The radio is found on init and saves its own settings when the
 * page is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MenuSettingsAudio : MenuSettingsPage
{
	[SerializeField]
	private Slider musicVolSlider;
	[SerializeField]
	private Slider motorVolSlider;
	[SerializeField]
	private Slider ambientVolSlider;
	[SerializeField]
	private Slider weatherVolSlider;
	[SerializeField]
	private TruckScript truckScript;
	private Radio radio;
	
	public virtual void OnMusicVolChanged(float volume)
	{
		radio.volume = volume;
	}
	
	public virtual void OnMotorVolChanged(float volume)
	{
		setupScript.vol_motor = volume;
		truckScript.Update_Truck_Volume();
	}
	
	public virtual void OnAmbientVolChanged(float volume)
	{
		setupScript.vol_ambient = volume;
		setupScript.Set_Ambient_Volume();
	}
	
	public virtual void OnWeatherVolChanged(float volume)
	{
		// Weather volume is only stored; nothing here reapplies it.
		setupScript.vol_weather = volume;
	}
	
	protected override void OnRefresh()
	{
		musicVolSlider.value = radio.volume;
		motorVolSlider.value = setupScript.vol_motor;
		ambientVolSlider.value = setupScript.vol_ambient;
		weatherVolSlider.value = setupScript.vol_weather;
	}
	
	protected override void OnMenuInit()
	{
		base.OnMenuInit();
		// radio stays null until this runs, and OnRefresh, OnMusicVolChanged and OnMenuHidden all
		// use it.
		radio = UnityEngine.Object.FindObjectOfType<Radio>();
	}

	protected override void OnMenuHidden()
	{
		base.OnMenuHidden();
		radio.SaveSettings();
	}
}
