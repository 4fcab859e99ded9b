/*
 * Connects a weather settings page to the setup script. Each weather and time-of-day toggle, when
 * switched on, sends its code from 0 to 3, and the sliders write day length and fog as whole
 * numbers. OnRefresh reads the stored codes back and turns on only the toggle whose code matches.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MenuSettingsWeather : MenuSettingsPage
{
    public Toggle weatherDynamic;
    public Toggle weatherSunny;
    public Toggle weatherCloudy;
    public Toggle weatherSnowy;
    public Toggle todDynamic;
    public Toggle todMorning;
    public Toggle todAfternoon;
    public Toggle todEvening;
    public Text dayLengthLabel;
    public Slider dayLengthSlider;
    public Slider fogSlider;
#region weather
    public void OnWeatherDynamic(bool isOn)
    {
        // Only the toggle being switched on acts; the one switched off in the same group is
        // ignored, so each change sends one code.
        if (isOn) setupScript.Setze_Day_Weather(0);
    }

    public void OnWeatherSunny(bool isOn)
    {
        if (isOn) setupScript.Setze_Day_Weather(1);
    }

    public void OnWeatherCloudy(bool isOn)
    {
        if (isOn) setupScript.Setze_Day_Weather(2);
    }
    
    public void OnWeatherSnowy(bool isOn)
    {
        if (isOn) setupScript.Setze_Day_Weather(3);
    }

    // synchron
    public void OnTODDynamicChanged(bool isOn)
    {
        if (isOn) setupScript.Setze_Day_Synchron(0);
    }

    public void OnTODMorningChanged(bool isOn)
    {
        if (isOn) setupScript.Setze_Day_Synchron(1);
    }

    public void OnTODAfternoonChanged(bool isOn)
    {
        if (isOn) setupScript.Setze_Day_Synchron(2);
    }

    public void OnTODEveningChanged(bool isOn)
    {
        if (isOn) setupScript.Setze_Day_Synchron(3);
    }

    // other
    public void OnDayLengthChanged(float minutes)
    {
        setupScript.day_period = (int)minutes;
        setupScript.Setze_Day_Period();
        // Refreshing updates the day length label, which only OnRefresh writes; the guard stops
        // the slider write-back from recursing.
        Refresh();
    }

    public void OnFogChanged(float amount)
    {
        setupScript.show_fog = (int)amount;
        setupScript.Setze_Nebel();
    }
#endregion
    protected override void OnRefresh()
    {
        weatherDynamic.isOn = 0 == setupScript.day_weather;
        weatherSunny.isOn = 1 == setupScript.day_weather;
        weatherCloudy.isOn = 2 == setupScript.day_weather;
        weatherSnowy.isOn = 3 == setupScript.day_weather;
        todDynamic.isOn = 0 == setupScript.day_synchron;
        todMorning.isOn = 1 == setupScript.day_synchron;
        todAfternoon.isOn = 2 == setupScript.day_synchron;
        todEvening.isOn = 3 == setupScript.day_synchron;
        dayLengthSlider.value = setupScript.day_period;
        // Example: a slider at 20 shows the localized caption, a space, then 20.
        dayLengthLabel.text = LanguageScript.Text("lang_day_period_minutes") + " " + dayLengthSlider.value;
        fogSlider.value = setupScript.show_fog;
    }
}
