/*
 * Changes settings through the settings menu and checks both their effect on the running game and
 * what the next start restores. Each test opens a page with OpenSettings and sets sliders, toggles
 * and buttons by command. QuitAndStartAgain then quits through the main menu and starts again in
 * the same save folder, and the page is reopened so its values can be read back. Audio, steering,
 * weather, key bindings and view distances act at once, while quality and resolution wait for the
 * apply button.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : TestWorld
{
	const string Menu = "UI/Menus/MenuSettings/";

	// Closes the tutorial of the first start and opens the settings on a page.
	static void OpenSettings(string tab)
	{
		// Escape closes the tutorial of the first start, F5 opens the settings, and setting a
		// tab's toggle on shows its page.
		Run("key escape", "key f5", "set " + Menu + "NavPC/" + tab + " true");
	}

	// Leaves the menus, quits through the main menu and starts the game again in the same save folder.
	static void QuitAndStartAgain()
	{
		Run("key escape", "key f2", "press UI/Menus/MenuMain/ButtonQuit", "press UI/Dialogs/DialogQuit/ButtonQuit", "frames 3");
		// These are checked before the restart so that a failed quit shows up here and not in the
		// next run.
		Assert.True(Engine.QuitRequested);
		Assert.Equal(0, Engine.ErrorCount);
		StartGame();
	}

	[Fact]
	public void AudioVolumesApplyAtOnceAndTheNextStartRestoresThem()
	{
		StartGame();
		OpenSettings("TabAudio");
		Run("set " + Menu + "PageAudio/Music 0.3", "set " + Menu + "PageAudio/Motor 0.4", "set " + Menu + "PageAudio/Ambient 0.2", "set " + Menu + "PageAudio/Weather 0.7");

		// Music goes straight to the radio's volume, and ambient goes to every source under
		// AMBIENT_SOUND.
		Assert.Equal(0.3f, Object.FindObjectOfType<Radio>().volume);
		// The motor slider is scaled by 0.85: 0.4 gives 0.34, compared to four decimals.
		Assert.Equal(0.85f * 0.4f, OnMain<TruckScript>().objTruck.GetComponent<CarSound>().engineAudioMaxVolume, 4);
		foreach (Transform source in GameObject.Find("AMBIENT_SOUND").transform)
			Assert.Equal(0.2f, source.GetComponent<AudioSource>().volume);

		QuitAndStartAgain();
		// After the restart F5 reopens the settings, and the audio page holds the stored values.
		string page = Run("key f5", "show " + Menu + "PageAudio");
		Assert.Contains("Music: value=0.3", page);
		Assert.Contains("Motor: value=0.4", page);
		Assert.Contains("Ambient: value=0.2", page);
		Assert.Contains("Ambient/Label: Ambient volume", page);
		Assert.Contains("Weather: value=0.7", page);
		Assert.Equal(0.85f * 0.4f, OnMain<TruckScript>().objTruck.GetComponent<CarSound>().engineAudioMaxVolume, 4);
		foreach (Transform source in GameObject.Find("AMBIENT_SOUND").transform)
			Assert.Equal(0.2f, source.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void SteeringAtSpeedMapsTheSliderToTheReductionAndBack()
	{
		StartGame();
		OpenSettings("TabControls");
		// The default reduction 1.5 shows as 0.875 on the slider.
		Assert.Contains("SteeringAtSpeed: value=0.875", Run("show " + Menu + "PageControls"));

		Run("set " + Menu + "PageControls/SteeringAtSpeed 0.25", "set " + Menu + "PageControls/SteeringTilt true");
		// Both shown pairs lie on reduction = 5 - 4 × slider: 0.875 gives 1.5 and 0.25 gives 4.
		Assert.Equal(4f, OnMain<SetupScript>().config_steer_reduce);
		Assert.True(SetupScript.use_steering_tilt);

		QuitAndStartAgain();
		// After the restart the controls tab has to be set again before the page is read.
		string page = Run("key f5", "set " + Menu + "NavPC/TabControls true", "show " + Menu + "PageControls");
		Assert.Equal(4f, OnMain<SetupScript>().config_steer_reduce);
		Assert.Contains("SteeringAtSpeed: value=0.25", page);
		Assert.Contains("SteeringTilt: isOn=True", page);
	}

	[Fact]
	public void QualityAndResolutionWaitForApplyWhileDistancesApplyAtOnce()
	{
		StartGame();
		OpenSettings("TabGraphics");
		// The apply button shows only while a change is pending.
		Assert.DoesNotContain("ButtonApply", Run("show " + Menu + "PageGraphics"));

		Run("press " + Menu + "PageGraphics/Quality/ButtonPrev", "press " + Menu + "PageGraphics/Quality/ButtonPrev",
			"press " + Menu + "PageGraphics/Resolution/ButtonNext", "press " + Menu + "PageGraphics/Display/ButtonNext");
		// Until Apply, the quality level and the screen width keep their old values.
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Assert.Equal(1280, Screen.width);
		Assert.True(GameObject.Find("Main Camera").GetComponent<SSAOPro>().enabled);

		Run("press " + Menu + "PageGraphics/ButtonApply", "frames 1");
		// Two presses of Prev take the quality from 5 to 3, which turns off the component checked
		// on Main Camera. The Display step gives full screen.
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.False(GameObject.Find("Main Camera").GetComponent<SSAOPro>().enabled);
		Assert.Equal(new[] { 1920, 1080 }, new[] { Screen.width, Screen.height });
		Assert.True(Screen.fullScreen);
		string page = Run("show " + Menu + "PageGraphics");
		// Once the change is applied, the apply button is hidden again.
		Assert.DoesNotContain("ButtonApply", page);
		Assert.Contains("Resolution/Label: 1920x1080x60Hz", page);

		Run("set " + Menu + "PageGraphics/Horizon 800", "set " + Menu + "PageGraphics/Trees 900");
		// Horizon sets the camera's far clip plane and Trees sets each terrain's tree distance.
		// The billboard distance is an eighth of that: 900 / 8 = 112.5.
		Assert.Equal(800f, GameObject.Find("Main Camera").GetComponent<Camera>().farClipPlane);
		foreach (Transform t in GameObject.Find("MAP/TERRAIN").transform)
		{
			Assert.Equal(900f, t.GetComponent<Terrain>().treeDistance);
			Assert.Equal(112.5f, t.GetComponent<Terrain>().treeBillboardDistance);
		}

		QuitAndStartAgain();
		page = Run("key f5", "set " + Menu + "NavPC/TabGraphics true", "show " + Menu + "PageGraphics");
		// Quality level 3 is labelled Good.
		Assert.Contains("Quality/Label: Good", page);
		Assert.Contains("Horizon: value=800", page);
		Assert.Contains("Trees: value=900", page);
		Assert.Contains("Resolution/Label: 1920x1080x60Hz", page);
		Assert.True(Screen.fullScreen);
		Assert.False(GameObject.Find("Main Camera").GetComponent<SSAOPro>().enabled);
		Assert.Equal(800f, GameObject.Find("Main Camera").GetComponent<Camera>().farClipPlane);
	}

	[Fact]
	public void WeatherChoicesReachTheWeatherSystemAndTheNextStartRestoresThem()
	{
		StartGame();
		OpenSettings("TabWeather");
		Run("set " + Menu + "PageWeather/WeatherSnowy true", "set " + Menu + "PageWeather/TimeEvening true",
			"set " + Menu + "PageWeather/DayLength 33.7", "set " + Menu + "PageWeather/Fog 4");

		UniStormWeatherSystem_JS storm = GameObject.Find("UniStormSystemEditor").GetComponent<UniStormWeatherSystem_JS>();
		// Snowy maps to weatherForecaster 3 and fixes the weather, and Evening sets a startTime of
		// 0.9.
		Assert.Equal(3, storm.weatherForecaster);
		Assert.True(storm.staticWeather);
		Assert.Equal(0.9f, storm.startTime);
		// DayLength keeps whole minutes, so 33.7 becomes 33. Fog 4 gives a density of 4 × 0.0001.
		Assert.Equal(33f, storm.dayLength);
		Assert.Equal(0.0004f, storm.fogDensity, 6);
		// The snow emits only after frames have run.
		Run("frames 60");
		Assert.True(storm.snow.emissionRate > 0);
		string page = Run("show " + Menu + "PageWeather");
		Assert.Contains("WeatherDynamic: isOn=False", page);
		Assert.Contains("TimeDynamic: isOn=False", page);
		Assert.Contains("DayLength/Label: Day length in minutes 33", page);

		QuitAndStartAgain();
		storm = GameObject.Find("UniStormSystemEditor").GetComponent<UniStormWeatherSystem_JS>();
		Assert.Equal(3, storm.weatherForecaster);
		// After the restart, startTime is compared to two decimals only.
		Assert.Equal(0.9f, storm.startTime, 2);
		Assert.Equal(0.0004f, storm.fogDensity, 6);
		page = Run("key f5", "set " + Menu + "NavPC/TabWeather true", "show " + Menu + "PageWeather");
		Assert.Contains("WeatherSnowy: isOn=True", page);
		Assert.Contains("TimeEvening: isOn=True", page);
		Assert.Contains("DayLength: value=33", page);
		Assert.Contains("Fog: value=4", page);
	}

	[Fact]
	public void AKeyIsReboundByPressingItAndTheBindingAndAxisSettingsSurviveARestart()
	{
		StartGame();
		OpenSettings("TabKeys");
		// The row of the Light command on the keys page, bound to L at first.
		string command = Menu + "PageKeys/Command_Light";
		Assert.Contains("ButtonPrimary/Key: L", Run("show " + command));
		// Pressing the primary button waits for a key and shows "..."; the next key pressed, J,
		// becomes the binding.
		Assert.Contains("ButtonPrimary/Key: ...", Run("press " + command + "/ButtonPrimary", "frames 1", "show " + command));
		Assert.Contains("ButtonPrimary/Key: J", Run("key J", "show " + command));

		Run("set " + Menu + "PageKeys/Axis_Steer/Sensitivity 25", "set " + Menu + "PageKeys/Axis_Steer/Invert true");
		// The sensitivity slider is divided by ten, so 25 gives 2.5.
		Assert.Equal(2.5f, cInput.GetAxisSensitivity("Steer"));
		Assert.True(cInput.AxisInverted("Steer"));

		TruckScript truck = OnMain<TruckScript>();
		// L is no longer bound, so pressing it leaves the headlights off.
		Run("press UI/Menus/ButtonClose", "key L");
		Assert.False(truck.AreHeadlightsOn());

		QuitAndStartAgain();
		truck = OnMain<TruckScript>();
		Assert.Contains("ButtonPrimary/Key: J", Run("key f5", "set " + Menu + "NavPC/TabKeys true", "show " + command));
		Assert.Contains("Sensitivity/Value: 2.50", Run("show " + Menu + "PageKeys/Axis_Steer"));
		Assert.True(cInput.AxisInverted("Steer"));
		// After the restart, J still switches the headlights on.
		Run("press UI/Menus/ButtonClose", "key J");
		Assert.True(truck.AreHeadlightsOn());
	}

	[Fact]
	public void TheRadioPlaysStopsAndSkipsAndKeepsItsStateForTheNextStart()
	{
		StartGame();
		Run("key escape");
		Radio radio = Object.FindObjectOfType<Radio>();
		// Closing the tutorial leaves the radio playing.
		Assert.True(radio.isPlaying);

		// The HUD button opens the radio widget, which shows the current title and a Stop button
		// while playing.
		string widget = Run("press UI/HUD/ButtonRadio", "show UI/HUD/Radio");
		Assert.Contains("Music: dust_and_diesel", widget);
		Assert.Contains("ButtonPlay/Stop: Stop", widget);
		Assert.Contains("Music: night_drive", Run("press UI/HUD/Radio/ButtonNext", "show UI/HUD/Radio"));

		// R stops the radio and the widget drops the title. Pressing R again plays the title after
		// the one that was stopped.
		widget = Run("key R", "show UI/HUD/Radio");
		Assert.False(radio.isPlaying);
		Assert.Contains("ButtonPlay/Play: Play", widget);
		Assert.DoesNotContain("night_drive", widget);
		Assert.Contains("Music: open_road", Run("key R", "show UI/HUD/Radio"));
		Assert.True(radio.isPlaying);
		// When a title ends the next one starts.
		Assert.Contains("Music: dust_and_diesel", Run("frames 45", "show UI/HUD/Radio"));

		// The play button also stops the radio, and the stopped state carries over to the next
		// start.
		widget = Run("press UI/HUD/Radio/ButtonPlay", "show UI/HUD/Radio");
		Assert.False(radio.isPlaying);
		Assert.Contains("ButtonPlay/Play: Play", widget);
		Assert.DoesNotContain("open_road", widget);

		QuitAndStartAgain();
		Assert.False(Object.FindObjectOfType<Radio>().isPlaying);
		Assert.Contains("ButtonPlay/Play: Play", Run("press UI/HUD/ButtonRadio", "show UI/HUD/Radio"));
		Assert.Equal(0, Engine.ErrorCount);
	}
}
