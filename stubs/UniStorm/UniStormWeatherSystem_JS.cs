// Stand-in for the missing half of the third-party UniStorm class UniStormWeatherSystem_JS (its other
// half, WeatherForecaster, is in src/): the fields, the Update that advances the day and calls
// WeatherForecaster, and a plain Lightning. Written from how the game's files use the class.
using UnityEngine;

public partial class UniStormWeatherSystem_JS : MonoBehaviour
{
		// Time of day as a fraction of the day (0.3 morning, 0.5 noon, 0.9 evening), set by SetupScript.
		public float startTime = 0.5f;
		// Length of a whole day in minutes (SetupScript's day period, 5 to 60).
		public float dayLength = 10;
		public bool timeStopped;
		// While true the forecast stays as it is when a new day begins.
		public bool staticWeather;
		public int weatherForecaster;
		public int lastWeatherType;
		public int monthCounter;
		public int temperature;
		// 1: temperature in degrees Fahrenheit (freezing at 32), 2: in degrees Celsius.
		public int temperatureType = 1;
		public int cloudType;
		public bool randomizedPrecipitation;
		public int randomizedRainIntensity;
		public int currentGeneratedIntensity;
		public bool overrideFog;

		public float fogDensity;
		public float fogStartDistance;
		public float fogEndDistance;
		public float stormyFogDistanceStart;
		public float stormyFogDistance;

		public float maxLightRainIntensity = 300;
		public float maxStormRainIntensity = 1000;
		public float maxLightSnowIntensity = 500;
		public float maxSnowStormIntensity = 1000;
		public float maxLightSnowDustIntensity = 20;
		public float maxHeavySnowDustIntensity = 40;
		public float maxHeavyRainMistIntensity = 5;
		public float maxStormMistCloudsIntensity = 10;

		public float fade;
		public float fade2;
		public float fadeStormClouds;
		public float fadeHorizon;
		public float fadeHorizonController;
		public float stormClouds;
		public float clearClouds;
		public float partlyCloudyFader;
		public float butterfliesFade;
		public float windyLeavesFade;
		public float windControl;
		public float windControlUp;
		public float windSnowSoundHandler;
		public float time;
		public float sunIntensity;
		public float sunShaftFade;
		public float dynamicSnowFade;
		public float minRainIntensity;
		public float minFogIntensity;
		public float minHeavyRainMistIntensity;
		public float minSnowIntensity;
		public float minSnowFogIntensity;

		public Light sun;
		public GameObject lightFlareObject;
		public GameObject cameraThing;
		public GlobalFog fogScript;
		public SunShafts sunShaftScript;
		public GameObject windZone;
		public GameObject heavyClouds;
		public GameObject heavyCloudsLayer1;
		public GameObject heavyCloudsLayerLight;
		public GameObject lightClouds1;
		public GameObject lightClouds2;
		public GameObject lightClouds3;
		public GameObject lightClouds4;
		public GameObject lightClouds5;
		public GameObject highClouds1;
		public GameObject highClouds2;
		public GameObject mostlyCloudyClouds;
		public GameObject partlyCloudyClouds1;
		public GameObject partlyCloudyClouds2;
		public GameObject butterflies;
		public GameObject mistFog;
		public ParticleSystem rain;
		public ParticleSystem rainMist;
		public ParticleSystem snow;
		public ParticleSystem snowMistFog;
		public ParticleSystem windyLeaves;
		public GameObject rainSound;
		public GameObject windSound;
		public GameObject windSnowSound;

		/// <summary>
		/// Advances the time of day (a whole day takes dayLength minutes), lights the sun and the
		/// ambient light by the sun's height, and eases the weather toward the forecast. When a new
		/// day begins without static weather, a new forecast is drawn.
		/// </summary>
		public virtual void Update ()
		{
			if (!timeStopped) {
				startTime += Time.deltaTime / (dayLength * 60);
				if (startTime >= 1) {
					startTime -= 1;
					if (!staticWeather) weatherForecaster = Random.Range(1, 14);
				}
			}
			// 1 from 8:00 to 16:00, 0.5 at 6:00 and 18:00, 0 from 20:00 to 4:00; at or below 0.3 (night
			// for the lamps, the traffic's lights and the dust) from about 18:45 to 5:15.
			float daylight = Mathf.Clamp01(0.5f - Mathf.Cos(startTime * 2 * Mathf.PI));
			sun.color = new Color(daylight, daylight, daylight);
			RenderSettings.ambientLight = sun.color;
			WeatherForecaster();
		}

		// Called every frame of a thunderstorm: the flashes would be drawn here; nothing is drawn.
		public virtual void Lightning ()
		{
		}
}
