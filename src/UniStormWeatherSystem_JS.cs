/*
 * Moves a running scene from one kind of weather toward another by stepping a set of persistent
 * fields a little on each call and pushing them into cloud materials, particle emitters, audio
 * sources, a wind zone, RenderSettings fog and the GlobalFog and SunShafts effects on the camera.
 * Fields such as fade, fade2 and the min...Intensity values are shared by every branch and carry
 * over between calls, so each transition starts from wherever the previous forecast left them.
 * Rain and snow branches can cap their intensity with a random value, rolled once per change of
 * forecast and kept in lastWeatherType and currentGeneratedIntensity. The overrideFog flag also
 * links branches: forecast 1 sets it and most others clear it, and it changes how the snow and
 * storm branches move GlobalFog. A weatherForecaster value that no branch tests, such as 0, makes
 * a call change nothing.
 */
using System;
using UnityEngine;
using UnityScript;
using Boo;
using UnityScript.Lang;
using UnityEngine.UI;

public partial class UniStormWeatherSystem_JS : MonoBehaviour
{
		/// <summary>
		/// Eases the scene one step toward the forecast in weatherForecaster and is meant to run
		/// once per frame. Each forecast value has its own branch. The method never changes
		/// weatherForecaster, so at most one branch runs per call. Forecasts 10, 12 and 13 also
		/// test the month or the temperature, and when that test fails no branch runs and every
		/// value holds. The camera on cameraThing must carry GlobalFog and SunShafts components,
		/// because both are fetched with GetComponent and used directly.
		/// </summary>
		public virtual void WeatherForecaster ()
		{
			// Forecast 1 is the only branch that sets overrideFog true, which caps GlobalFog at
			// 0.0038 in the storm branches that follow.
			if (weatherForecaster == 1) {
				// fade rises 0.04 per second, so the heavy clouds go from clear (0) to opaque (1)
				// in 25 s.
				fade += (Time.deltaTime * 0.04f);
				fade2 += (Time.deltaTime * 0.04f);
				// These steps are a fixed amount per call, not scaled by Time.deltaTime, so their
				// pace follows the frame rate. This covers butterfliesFade, windyLeavesFade, the
				// rain, fog, mist and snow intensities, sunIntensity, the flare and the sun
				// shafts. At 60 calls a second minRainIntensity falls by 60 per second; at 30 it
				// falls by 30.
				butterfliesFade -= 0.04f;
				windyLeavesFade -= 0.04f;
				fadeStormClouds -= (Time.deltaTime * 0.04f);
				// windControl, time, sunShaftFade, sunIntensity, stormClouds and fadeStormClouds
				// are only stepped and clamped in this method; none of them is written to a
				// component here. Of these, windControl, sunShaftFade and sunIntensity have no
				// bound anywhere in the method, so they keep drifting for as long as a branch
				// keeps stepping them.
				windControl += (Time.deltaTime * 0.01f);
				// time rises 0.14 per second and is capped at 1 further down, which it reaches
				// from 0 in about 7.1 s.
				time += (Time.deltaTime * 0.14f);
				sunShaftFade -= Time.deltaTime * 0.14f;
				// Rain drains a whole 1 per call whatever the frame time. Worked: from 300 it
				// takes 300 calls, which is 5 s at 60 calls a second and 10 s at 30.
				minRainIntensity -= 1;
				minFogIntensity -= 0.04f;
				minHeavyRainMistIntensity -= 0.080f;
				minSnowFogIntensity -= 0.024f;
				// Snow drains 0.9 per call and stops at 0. Worked: snow of 500 is gone after about
				// 556 calls.
				minSnowIntensity -= 0.9f;
				// stormClouds falls 0.011 per second and stops at 0; from the storm cap of 0.55
				// this takes 50 s.
				stormClouds -= (Time.deltaTime * 0.011f);
				sunIntensity -= 0.005f;
				overrideFog = true;
				// Outside the cold branches, snow cover falls 0.0095 per second and stops at 0.25.
				// Worked: from 0.59 it takes about 36 s.
				dynamicSnowFade -= (Time.deltaTime * 0.0095f);
				// The flare dims 0.0022 per call, so it goes from 1 to 0 in about 455 calls.
				lightFlareObject.light.intensity -= 0.0022f;
				// Clamps in this method are mostly written as negated comparisons. Any comparison
				// with NaN is false, so a form like !(x > 0) also resets a NaN value to the bound,
				// which x <= 0 would not do.
				if(!(lightFlareObject.light.intensity > 0))  lightFlareObject.light.intensity = 0;
				// The mist is clamped here, before rainMist is written further down, so in this
				// branch the mist emitter never receives a negative rate.
				if(!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;
				// Distance fog moves only in Linear mode. It steps 0.75 per call and stops at the
				// stormy distances. RenderSettings.fogDensity below changes in every fog mode.
				if (RenderSettings.fogMode == FogMode.Linear) {				
					// Worked: with fogStartDistance at 200 and stormyFogDistanceStart at 50, the
					// start distance reaches its floor after 200 calls. Start and end move by the
					// same amount, so the gap between them holds until one of them reaches its
					// floor.
					RenderSettings.fogStartDistance -= 0.75f;
					RenderSettings.fogEndDistance -= 0.75f;
					if (!(RenderSettings.fogStartDistance > stormyFogDistanceStart)) RenderSettings.fogStartDistance = stormyFogDistanceStart;
					if (!(RenderSettings.fogEndDistance > stormyFogDistance)) RenderSettings.fogEndDistance = stormyFogDistance;
				}
				RenderSettings.fogDensity -= ((0.00017f * (Time.deltaTime)));
				// RenderSettings.fogDensity thins 0.00017 per second and stops at 0.0005.
				if(!(RenderSettings.fogDensity > 0.0005f)) RenderSettings.fogDensity = 0.0005f;
				// material.color returns a Color struct, which is a copy. The alpha change takes
				// effect only when it is written back on the next line. Reading renderer.material
				// also gives this renderer its own material instance.
				var cloudColor = heavyClouds.renderer.material.color;
				// fade is written to the material here and only clamped to 1 further down. Once it
				// has reached 1, each call therefore writes 1 plus one step before the clamp pulls
				// it back; at 60 calls a second that is about 1.0007.
				cloudColor.a = fade;
				heavyClouds.renderer.material.color = cloudColor;
				var layer1Color = heavyCloudsLayer1.renderer.material.color;
				layer1Color.a = fade2;
				heavyCloudsLayer1.renderer.material.color = layer1Color;
				var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
				layerLightColor.a = fade2;
				heavyCloudsLayerLight.renderer.material.color = layerLightColor;
				// fade2 stops at 0.75, so the two upper heavy layers never become fully opaque. It
				// is reached after 18.75 s at 0.04 per second.
				if (!(fade2 < 0.75f)) fade2 = 0.75f;
				// Every branch that is not a cold one holds snow cover at a floor of 0.25, while
				// the cold branches cap it at 0.59 instead.
				if (!(dynamicSnowFade > 0.25f)) dynamicSnowFade = 0.25f;
				// Setting minEmission and maxEmission to the same value gives a steady rate
				// instead of a random range.
				butterflies.particleEmitter.minEmission = butterfliesFade;
				butterflies.particleEmitter.maxEmission = butterfliesFade;
				if (!(butterfliesFade > 0)) butterfliesFade = 0;
				if (!(windyLeavesFade > 0)) windyLeavesFade = 0;
				// Snow, snow fog, rain and mist fog are written here before their zero clamps
				// further down, and the butterflies just above before theirs. Once a value has run
				// out, each call steps it below zero, writes that, then resets it, so for example
				// the rain emitter is handed -1 and the snow emitter -0.9 on every call. Windy
				// leaves are the exception, because their clamp comes before the write.
				snow.emissionRate = minSnowIntensity;
				snowMistFog.emissionRate = minSnowFogIntensity;
				rain.emissionRate = minRainIntensity;
				rainMist.emissionRate = minHeavyRainMistIntensity;
				mistFog.particleEmitter.minEmission = minFogIntensity;
				mistFog.particleEmitter.maxEmission = minFogIntensity;
				windyLeaves.emissionRate = windyLeavesFade;
				// Worked: GlobalFog startDistance moves from 300 down to its floor of 30 in 54 s
				// at 5 per second. globalDensity climbs from 0 to its cap of 0.0070 in 14 s.
				fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
				// Here GlobalFog moves in every fog mode and without waiting for
				// RenderSettings.fogDensity. The snow and storm branches, by contrast, move it
				// only once RenderSettings.fogDensity sits at its floor.
				fogScript.globalDensity += ((0.0005f * (Time.deltaTime)));
				fogScript.startDistance -= (5 * (Time.deltaTime));			
				if (!(fogScript.globalDensity < 0.0070f)) fogScript.globalDensity = 0.0070f;
				if (!(fogScript.startDistance > 30)) fogScript.startDistance = 30;
				if(!(minSnowIntensity > 0)) minSnowIntensity = 0;					
				if(!(minSnowFogIntensity > 0)) minSnowFogIntensity = 0;					
				// All three sounds fade here and nothing in this branch clamps them. Rain fades
				// fastest at 0.07 per second, so from 0.8 it falls to 0 in about 11.4 s; wind and
				// snowy wind fade at 0.04 per second.
				rainSound.audio.volume -= ((Time.deltaTime * 0.07f));
				windSound.audio.volume -= ((Time.deltaTime * 0.04f));
				windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
				// fadeStormClouds falls 0.04 per second, so from its storm cap of 1 it reaches 0
				// in 25 s.
				if (!(fadeStormClouds > 0)) fadeStormClouds = 0;
				if (!(stormClouds > 0)) stormClouds = 0;
				// Rain between 0 and 1 runs neither this block nor the next, so the wind zone
				// keeps its last yaw.
				if (!(minRainIntensity > 0)) {
					minRainIntensity = 0;
					// Resetting the rotation makes eulerAngles.y read 0, so the test below always
					// passes and the yaw is set to 1. Every call without rain repeats this, so the
					// yaw stays parked at 1 degree.
					windZone.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
					if (!(windZone.transform.eulerAngles.y > 0)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 1;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				// With at least 1 rain left, the wind zone turns back 5 degrees per second and is
				// snapped to 0 once its yaw reads 1 or less. Worked: rain drained 1 per call from
				// 300 lasts 5 s at 60 calls a second, so a yaw of 180 only turns back to about 155
				// before the rain runs out and the block above parks it.
				if (!(minRainIntensity < 1)) {
					// eulerAngles.y is reported in the range 0 to 360. A negative Rotate from 0
					// reads just under 360, not a negative value, so the snap to 0 does not catch
					// it.
					windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 5);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				// The sun also comes back once the mist fog has fully faded.
				if (!(minFogIntensity > 0)) {
					minFogIntensity = 0;
					sun.enabled = true;
				}
				// Forecast 1 only ever enables the sun. Once fade reaches 0.30 it is switched on
				// every call.
				if(!(fade < 0.5f)) sun.enabled = true;
				if (!(fade < 1)) fade = 1;
				if(!(fade < 0.30f)) sun.enabled = true;
				if (!(time < 1)) time = 1;
				sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
				sunShaftScript.sunShaftIntensity -= 0.005f;
				// Shafts drop 0.005 per call and are zeroed once they reach 0.1. Worked: from 2
				// this takes 380 calls, after which they switch off.
				if (!(sunShaftScript.sunShaftIntensity > 0.1f)) {
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 0;
				}
				// When dayLength is between 0 and 15 inclusive, fade is forced to 1 after all the
				// easing above. The heavy clouds then snap to full instead of fading in. Worked:
				// dayLength 10 gives fade 1 on the very first call.
				if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 1;
			}
			// Forecast 2 splits on temperature into a snow branch and a rain branch. With any
			// temperatureType other than 1 or 2, neither test passes and the call changes nothing.
			if (weatherForecaster == 2) {
				// With temperatureType 1 the split is at 32 and 33, with type 2 at 0 and 1. The
				// cold branch is snow and the warm branch is rain.
				if ((temperature <= 32 && temperatureType == 1) || (temperatureType == 2 && temperature <= 0)) {
					fade += ((Time.deltaTime * 0.04f));
					fade2 += ((Time.deltaTime * 0.04f));
					butterfliesFade -= 0.04f;
					windyLeavesFade -= 0.04f;
					// This method only ever raises fadeHorizonController, here and in the storm
					// branches, and never clamps it or writes it to a component. Worked: at 0.04
					// per second it grows by 2.4 for each minute of snow.
					fadeHorizonController += ((Time.deltaTime * 0.04f));
					fadeStormClouds += ((Time.deltaTime * 0.04f));
					// time rises only 0.0014 per second in snow, so reaching 1 from 0 takes about
					// 714 s.
					time += ((Time.deltaTime * 0.0014f));
					// windControlUp grows 1 per call with no bound in this method, so its growth
					// follows the frame rate: 60 per second at 60 calls a second.
					windControlUp += 1;
					sunIntensity -= 0.005f;
					sunShaftFade -= Time.deltaTime * 0.14f;
					// Leftover rain from an earlier forecast drains 1 per call. While at least 1
					// remains, the wind zone is turned and activated further down; after that the
					// zone holds its yaw.
					minRainIntensity -= 1;
					minSnowIntensity += 0.2f;
					// Mist fog drains 0.008 per call here, a fifth of the 0.04 used by the clear
					// branches. Worked: from 2 it takes 250 calls instead of 50.
					minFogIntensity -= 0.008f;
					// Snow fog grows 0.008 per call up to maxLightSnowDustIntensity. Worked: with
					// a cap of 4 it gets there after 500 calls.
					minSnowFogIntensity += 0.008f;
					stormClouds += ((Time.deltaTime * 0.011f));
					// windSnowSoundHandler rises 0.01 per second and is capped at 0.5 further
					// down, 50 s from 0. This method does not write it to a component, and no
					// branch here lowers it.
					windSnowSoundHandler += ((Time.deltaTime * 0.01f));
					// Snow cover grows slowly. Worked: at 0.0008 per second it takes 425 s to go
					// from 0.25 to the 0.59 cap.
					dynamicSnowFade += ((Time.deltaTime * 0.0008f));
					// The lens flare dims here as in forecast 1 and both forecast 3 branches;
					// forecast 12 leaves the flare alone.
					lightFlareObject.light.intensity -= 0.0022f;
					if(!(lightFlareObject.light.intensity > 0))  lightFlareObject.light.intensity = 0;
					minHeavyRainMistIntensity -= 0.080f;
					// The intensity is rolled once, on the first call after the forecast changes.
					// lastWeatherType is updated only inside blocks like this one, so with
					// randomizedPrecipitation off it keeps its old value, and a roll happens as
					// soon as the flag is switched on. The cast truncates the roll to a whole
					// number of at least 100.
					if (!(lastWeatherType == weatherForecaster) && randomizedPrecipitation == true) {
						randomizedRainIntensity = (int)UnityEngine.Random.Range(100, maxLightSnowIntensity);
						currentGeneratedIntensity = randomizedRainIntensity;
						lastWeatherType = weatherForecaster;
					}
					if (RenderSettings.fogMode == FogMode.Linear) {				
						RenderSettings.fogStartDistance -= 0.75f;
						RenderSettings.fogEndDistance -= 0.75f;
						if (!(RenderSettings.fogStartDistance > stormyFogDistanceStart)) RenderSettings.fogStartDistance = stormyFogDistanceStart;
						if (!(RenderSettings.fogEndDistance > stormyFogDistance)) RenderSettings.fogEndDistance = stormyFogDistance;
					}				
					if (!(minRainIntensity < 1)) {
						// The wind zone turns on and rotates only while leftover rain is at least
						// 1.
						windZone.transform.Rotate(Vector3.up * Time.deltaTime * 3);
						// Once activated here, the wind zone stays active, because nothing in this
						// branch turns it off. Only forecasts 4, 5, 6, 10, 11 and 13 deactivate
						// it, and only when their rain reaches 0.
						windZone.gameObject.SetActive(true);
					}				
					// The yaw is capped at 180 degrees. From 0 at 3 degrees per second this takes
					// 60 s. A yaw left just under 360 by a wrap already counts as 180 or more, so
					// it snaps straight to 180.
					if (!(windZone.transform.eulerAngles.y < 180)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 180;
						windZone.transform.eulerAngles = windEuler;
					}
					var cloudColor = heavyClouds.renderer.material.color;
					cloudColor.a = fade;
					heavyClouds.renderer.material.color = cloudColor;
					var layer1Color = heavyCloudsLayer1.renderer.material.color;
					layer1Color.a = fade2;
					heavyCloudsLayer1.renderer.material.color = layer1Color;
					var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
					layerLightColor.a = fade2;
					heavyCloudsLayerLight.renderer.material.color = layerLightColor;
					if (!(fade2 < 0.75f)) fade2 = 0.75f;
					// Snow cover is capped at 0.59 here, while warm and clear branches pull it
					// back down to 0.25.
					if (!(dynamicSnowFade < 0.59f)) dynamicSnowFade = 0.59f;
					butterflies.particleEmitter.minEmission = butterfliesFade;
					butterflies.particleEmitter.maxEmission = butterfliesFade;
					if (!(butterfliesFade > 0)) butterfliesFade = 0;
					if (!(windyLeavesFade > 0)) windyLeavesFade = 0;
					snow.emissionRate = minSnowIntensity;
					snowMistFog.emissionRate = minSnowFogIntensity;
					rain.emissionRate = minRainIntensity;
					rainMist.emissionRate = minHeavyRainMistIntensity;
					// This clamp runs after rainMist was written just above, so the mist emitter
					// is handed the unclamped value. Once the mist is gone, that value is one step
					// of 0.08 below zero.
					if (!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;
					mistFog.particleEmitter.minEmission = minFogIntensity;
					mistFog.particleEmitter.maxEmission = minFogIntensity;
					windyLeaves.emissionRate = windyLeavesFade;
					// This branch's floor is 0.0006; some other branches stop at 0.0005. Reaching
					// it is what lets the GlobalFog changes below begin.
					RenderSettings.fogDensity -= ((0.00012f * (Time.deltaTime)));
					// GlobalFog changes only after RenderSettings.fogDensity sits at its 0.0006
					// floor. Worked: without overrideFog, globalDensity rises 0.0008 + 0.0005 =
					// 0.0013 per second. Once startDistance is pinned at 30 the rise is 0.0008 per
					// second, which reaches the 0.0038 cap in about 4.75 s from zero.
					if (!(RenderSettings.fogDensity > 0.0006f)) {
						// Worked: from a density of 0.001, thinning at 0.00012 per second reaches
						// this 0.0006 floor in about 3.3 s, and GlobalFog starts moving only after
						// that.
						RenderSettings.fogDensity = 0.0006f;
						fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
						fogScript.globalDensity += ((0.0008f * (Time.deltaTime)));
						fogScript.startDistance -= (5 * (Time.deltaTime));					
						if (!(fogScript.startDistance > 30)) {
							fogScript.startDistance = 30;
							fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));
						}
						if(!overrideFog) fogScript.globalDensity += ((0.0005f * (Time.deltaTime)));
						if(!overrideFog) if (!(fogScript.globalDensity < 0.0038f)) fogScript.globalDensity = 0.0038f;
					}
					// overrideFog is set true only by forecast 1 and false by most other branches,
					// and this branch never sets it. The fog here therefore depends on the
					// previous forecast. After forecast 1, globalDensity eases down from as high
					// as 0.0070 and stops at 0.0038; otherwise the block above raises it to
					// 0.0038. This block also relies on fogScript already holding the GlobalFog,
					// because fogScript is fetched above only once the density floor has been
					// reached.
					if (overrideFog == true) {
						fogScript.globalDensity -= ((0.0010f * (Time.deltaTime)));
						if (!(fogScript.globalDensity > 0.0038f)) fogScript.globalDensity = 0.0038f;
					}
					// Rain sound fades 0.07 per second and both wind sounds fade 0.04 per second,
					// with no floor on any of them in this branch.
					rainSound.audio.volume -= ((Time.deltaTime * 0.07f));
					windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
					windSound.audio.volume -= ((Time.deltaTime * 0.04f));
					if (!(windSnowSoundHandler < 0.5f)) windSnowSoundHandler = 0.5f;
					if (!(minRainIntensity > 0)) minRainIntensity = 0;
					if (!(minFogIntensity > 0)) minFogIntensity = 0;
					// Without randomization the snow cap is maxLightSnowIntensity; with it, the
					// cap is the rolled value. Worked: snow grows 0.2 per call, so a cap of 500 is
					// reached after 2500 calls.
					if(!randomizedPrecipitation) 
					if (!(minSnowIntensity < maxLightSnowIntensity)) minSnowIntensity = maxLightSnowIntensity;
					if(randomizedPrecipitation) 
					if (!(minSnowIntensity < currentGeneratedIntensity)) minSnowIntensity = currentGeneratedIntensity;
					// Snow fog is capped at maxLightSnowDustIntensity and has no zero floor here,
					// since it only rises in this branch.
					if (!(minSnowFogIntensity < maxLightSnowDustIntensity)) minSnowFogIntensity = maxLightSnowDustIntensity;
					// stormClouds rises 0.011 per second toward its 0.55 cap, which it reaches 50
					// s from 0.
					if (!(stormClouds < 0.55f)) stormClouds = 0.55f;
					// In light snow the sun turns off once fade reaches 0.40. In light rain it
					// turns off earlier, at 0.15.
					if (!(fade < 0.40f)) sun.enabled = false;
					if (!(fade < 1)) fade = 1;
					if (!(fadeStormClouds < 1)) fadeStormClouds = 1;
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity -= 0.005f;
					if (!(sunShaftScript.sunShaftIntensity > 0.1f)) {
						sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
						sunShaftScript.sunShaftIntensity = 0;
					}
					if (!(time < 1)) time = 1;
					if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 1;
				}
				// Both temperature branches of forecast 2 share one lastWeatherType value.
				// Crossing the threshold while the forecast stays 2 therefore does not re-roll,
				// and a snow roll from the range 100 to maxLightSnowIntensity becomes the rain
				// cap.
				if ((temperature >= 33 && temperatureType == 1) || (temperatureType == 2 && temperature >= 1)) {
					// In light rain the heavy clouds still thicken and linear fog still closes in.
					// GlobalFog and RenderSettings density, however, ease toward thinner values
					// instead of thickening.
					fade += ((Time.deltaTime * 0.04f));
					fade2 += ((Time.deltaTime * 0.04f));
					butterfliesFade -= 0.04f;
					windyLeavesFade -= 0.04f;
					fadeStormClouds += ((Time.deltaTime * 0.04f));
					// fadeHorizon drops a large 0.4 per call and stops at 0, so from 1 it is gone
					// within 3 calls. Nothing in this method raises it.
					fadeHorizon -= 0.4f;
					// windControl rises 0.009 per second here, slightly slower than the 0.01 of
					// forecast 1.
					windControl += ((Time.deltaTime * 0.009f));
					time += ((Time.deltaTime * 0.14f));
					sunShaftFade -= Time.deltaTime * 0.14f;
					sunIntensity -= 0.005f;
					minRainIntensity += 0.2f;
					minFogIntensity -= 0.008f;
					minSnowFogIntensity -= 0.024f;
					minSnowIntensity -= 0.9f;
					stormClouds += ((Time.deltaTime * 0.011f));
					// Clearing overrideFog here matters for a later switch to a snow or storm
					// branch: GlobalFog there is then raised to 0.0038 rather than eased down from
					// a forecast 1 level.
					overrideFog = false;
					dynamicSnowFade -= ((Time.deltaTime * 0.0095f));
					minHeavyRainMistIntensity -= 0.080f;
					// rainMist is written here with the value before its clamp, then written again
					// further down with the clamped value. The later write is the one left at the
					// end of the call.
					rainMist.emissionRate = minHeavyRainMistIntensity;
					if(!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;
					var cloudColor = heavyClouds.renderer.material.color;
					cloudColor.a = fade;
					heavyClouds.renderer.material.color = cloudColor;
					var layer1Color = heavyCloudsLayer1.renderer.material.color;
					layer1Color.a = fade2;
					heavyCloudsLayer1.renderer.material.color = layer1Color;
					var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
					layerLightColor.a = fade2;
					heavyCloudsLayerLight.renderer.material.color = layerLightColor;
					lightFlareObject.light.intensity -= 0.0022f;
					if(!(lightFlareObject.light.intensity > 0))  lightFlareObject.light.intensity = 0;
					if (!(lastWeatherType == weatherForecaster)) if (randomizedPrecipitation == true) {
						randomizedRainIntensity = (int)UnityEngine.Random.Range(100, maxLightRainIntensity);
						currentGeneratedIntensity = randomizedRainIntensity;
						lastWeatherType = weatherForecaster;
					}
					// Worked: light rain grows 0.2 per call, so a cap of 300 is reached after 1500
					// calls.
					if (!(randomizedPrecipitation)) if (!(minRainIntensity < maxLightRainIntensity)) minRainIntensity = maxLightRainIntensity;
					if (randomizedPrecipitation) if (!(minRainIntensity < currentGeneratedIntensity)) minRainIntensity = currentGeneratedIntensity;
					if (RenderSettings.fogMode == FogMode.Linear) {				
						RenderSettings.fogStartDistance -= 0.75f;
						RenderSettings.fogEndDistance -= 0.75f;
						if (!(RenderSettings.fogStartDistance > stormyFogDistanceStart)) RenderSettings.fogStartDistance = stormyFogDistanceStart;
						if (!(RenderSettings.fogEndDistance > stormyFogDistance)) RenderSettings.fogEndDistance = stormyFogDistance;
					}
					if (!(fadeHorizon > 0)) fadeHorizon = 0;
					if (!(fade2 < 0.75f)) fade2 = 0.75f;
					if (!(dynamicSnowFade > 0.25f)) dynamicSnowFade = 0.25f;
					butterflies.particleEmitter.minEmission = butterfliesFade;
					butterflies.particleEmitter.maxEmission = butterfliesFade;
					if (!(butterfliesFade > 0)) butterfliesFade = 0;
					if (!(windyLeavesFade > 0)) windyLeavesFade = 0;
					snow.emissionRate = minSnowIntensity;
					snowMistFog.emissionRate = minSnowFogIntensity;
					rain.emissionRate = minRainIntensity;
					rainMist.emissionRate = minHeavyRainMistIntensity;
					if (!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;
					mistFog.particleEmitter.minEmission = minFogIntensity;
					mistFog.particleEmitter.maxEmission = minFogIntensity;
					windyLeaves.emissionRate = windyLeavesFade;
					// GlobalFog eases toward clear here in every fog mode: density falls 0.0005
					// per second to 0 and the start distance climbs 5 per second to 300. Worked:
					// from 0.0038 the density is gone in 7.6 s.
					fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
					fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));
					fogScript.startDistance += (5 * (Time.deltaTime));				
					// Light rain thins RenderSettings.fogDensity 0.0005 per second, down to
					// 0.0005.
					RenderSettings.fogDensity -= ((0.0005f * (Time.deltaTime)));
					if (!(RenderSettings.fogDensity > 0.0005f)) RenderSettings.fogDensity = 0.0005f;
					if (!(fogScript.globalDensity > 0)) fogScript.globalDensity = 0;
					if (!(fogScript.startDistance < 300)) fogScript.startDistance = 300;
					if(!(minSnowIntensity > 0)) minSnowIntensity = 0;					
					if(!(minSnowFogIntensity > 0)) minSnowFogIntensity = 0;					
					// The rain sound rises 0.01 per second toward its 0.3 cap, which takes 30 s
					// from silence.
					rainSound.audio.volume += ((Time.deltaTime * 0.01f));
					// The wind sound also rises 0.01 per second but is only floored at 0 further
					// down, with no upper cap in this branch. The snowy wind keeps fading at 0.04
					// per second.
					windSound.audio.volume += ((Time.deltaTime * 0.01f));
					windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
					if (!(minRainIntensity < 1)) windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 3);
					// In light rain, a yaw of 10 degrees or less is parked at 1 while rain of 1 or
					// more turns it back 3 degrees per second.
					if (!(windZone.transform.eulerAngles.y > 10)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 1;
						windZone.transform.eulerAngles = windEuler;
					}				
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity -= 0.005f;
					if (!(sunShaftScript.sunShaftIntensity > 0.1f)) {
						sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
						sunShaftScript.sunShaftIntensity = 0;
					}
					if (!(stormClouds < 0.55f)) stormClouds = 0.55f;
					if(!(randomizedPrecipitation)) 
					if (!(minRainIntensity < maxLightRainIntensity)) minRainIntensity = maxLightRainIntensity;
					if(randomizedPrecipitation) 
					if (!(minRainIntensity < currentGeneratedIntensity)) minRainIntensity = currentGeneratedIntensity;
					if (!(minFogIntensity > 0)) minFogIntensity = 0;
					if (!(fade < 0.15f)) sun.enabled = false;
					if (!(fade < 1)) fade = 1;
					if (!(fadeStormClouds < 1)) fadeStormClouds = 1;
					// Only the wind sound gets a floor here, while the rain sound gets the 0.3 cap
					// and the snowy wind has no bound in this branch.
					if (!(windSound.audio.volume > 0)) windSound.audio.volume = 0;
					// Light rain caps the rain sound at 0.3.
					if (!(rainSound.audio.volume < 0.3f)) rainSound.audio.volume = 0.3f;
					// Light rain holds time at 0.5, which it reaches in about 3.6 s at 0.14 per
					// second. Other precipitation branches allow up to 1.
					if (!(time < 0.5f)) time = 0.5f;
					if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 1;
				}
			}
			// Unlike forecast 2, the snowstorm branch never changes sun.enabled.
			if (weatherForecaster == 3) {
				// The snowstorm is the cold branch, split on the same temperature as forecast 2.
				// Compared with light snow, it adds snow twice as fast, rolls its cap from a
				// higher floor and starts the wind on snow rather than on rain.
				if ((temperature <= 32 && temperatureType == 1) || (temperatureType == 2 && temperature <= 0)) {
					fade += ((Time.deltaTime * 0.04f));
					fade2 += ((Time.deltaTime * 0.04f));
					butterfliesFade -= 0.04f;
					windyLeavesFade -= 0.04f;
					fadeHorizonController += ((Time.deltaTime * 0.04f));
					fadeStormClouds += ((Time.deltaTime * 0.04f));
					time += ((Time.deltaTime * 0.0014f));
					windControlUp += 1;
					sunShaftFade -= Time.deltaTime * 0.14f;
					minRainIntensity -= 1;
					// Snow grows 0.4 per call. Worked: a cap of 1000 is reached after 2500 calls,
					// about 42 s at 60 calls a second.
					minSnowIntensity += 0.4f;
					minFogIntensity -= 0.008f;
					// Snow fog grows 0.010 per call up to maxHeavySnowDustIntensity; with a cap of
					// 5 that takes 500 calls.
					minSnowFogIntensity += 0.010f;
					stormClouds += ((Time.deltaTime * 0.011f));
					// At 0.0012 per second, snow cover goes from 0.25 to 0.59 in about 283 s.
					dynamicSnowFade += ((Time.deltaTime * 0.0012f));
					sunIntensity -= 0.005f;
					lightFlareObject.light.intensity -= 0.0022f;
					if(!(lightFlareObject.light.intensity > 0))  lightFlareObject.light.intensity = 0;
					if (!(lastWeatherType == weatherForecaster)) if (randomizedPrecipitation == true) {
						// The snowstorm roll uses a floor of 400 instead of the 100 used by light
						// snow and light rain.
						randomizedRainIntensity = (int)UnityEngine.Random.Range(400, maxSnowStormIntensity);
						currentGeneratedIntensity = randomizedRainIntensity;
						lastWeatherType = weatherForecaster;
					}
					if (RenderSettings.fogMode == FogMode.Linear) {				
						RenderSettings.fogStartDistance -= 0.75f;
						RenderSettings.fogEndDistance -= 0.75f;
						if (!(RenderSettings.fogStartDistance > stormyFogDistanceStart)) RenderSettings.fogStartDistance = stormyFogDistanceStart;
						if (!(RenderSettings.fogEndDistance > stormyFogDistance)) RenderSettings.fogEndDistance = stormyFogDistance;
					}				
					// In a snowstorm the wind starts once snow emission reaches 50, not on rain.
					if(!(minSnowIntensity < 50)) {
						windZone.transform.Rotate(Vector3.up * Time.deltaTime * 3);
						windZone.gameObject.SetActive(true);
					}				
					if (!(windZone.transform.eulerAngles.y < 180)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 180;
						windZone.transform.eulerAngles = windEuler;
					}
					var cloudColor = heavyClouds.renderer.material.color;
					cloudColor.a = fade;
					heavyClouds.renderer.material.color = cloudColor;
					var layer1Color = heavyCloudsLayer1.renderer.material.color;
					layer1Color.a = fade2;
					heavyCloudsLayer1.renderer.material.color = layer1Color;
					var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
					layerLightColor.a = fade2;
					heavyCloudsLayerLight.renderer.material.color = layerLightColor;
					if (!(fade2 < 0.75f)) fade2 = 0.75f;
					butterflies.particleEmitter.minEmission = butterfliesFade;
					butterflies.particleEmitter.maxEmission = butterfliesFade;
					if (!(butterfliesFade > 0)) butterfliesFade = 0;
					if (!(windyLeavesFade > 0)) windyLeavesFade = 0;
					snow.emissionRate = minSnowIntensity;
					snowMistFog.emissionRate = minSnowFogIntensity;
					rain.emissionRate = minRainIntensity;
					// Heavy rain mist drains 0.08 per call here and is written before its clamp,
					// so once it is gone the emitter is handed -0.08 on each call.
					minHeavyRainMistIntensity -= 0.080f;
					rainMist.emissionRate = minHeavyRainMistIntensity;
					if(!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;
					mistFog.particleEmitter.minEmission = minFogIntensity;
					mistFog.particleEmitter.maxEmission = minFogIntensity;
					windyLeaves.emissionRate = windyLeavesFade;
					// From here the fog path matches light snow: RenderSettings density thins
					// 0.00012 per second to 0.0006. Only then does GlobalFog move, toward the same
					// 0.0038 target and with the same dependence on overrideFog.
					RenderSettings.fogDensity -= ((0.00012f * (Time.deltaTime)));
					if (!(RenderSettings.fogDensity > 0.0006f)) {
						RenderSettings.fogDensity = 0.0006f;
						fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
						fogScript.globalDensity += ((0.0008f * (Time.deltaTime)));
						fogScript.startDistance -= (5 * (Time.deltaTime));					
						if (!(fogScript.startDistance > 30)) {
							fogScript.startDistance = 30;
							fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));
						}
						if(!overrideFog) fogScript.globalDensity += ((0.0005f * (Time.deltaTime)));
						if(!overrideFog) if (!(fogScript.globalDensity < 0.0038f)) fogScript.globalDensity = 0.0038f;
					}
					if (overrideFog == true) {
						fogScript.globalDensity -= ((0.0010f * (Time.deltaTime)));
						if (!(fogScript.globalDensity > 0.0038f)) fogScript.globalDensity = 0.0038f;
					}
					if (!(dynamicSnowFade < 0.59f)) dynamicSnowFade = 0.59f;
					rainSound.audio.volume -= ((Time.deltaTime * 0.07f));
					// The snowy wind sound rises 0.01 per second with no cap in this branch, while
					// the rain and wind sounds fade.
					windSnowSound.audio.volume += ((Time.deltaTime * 0.01f));
					windSound.audio.volume -= ((Time.deltaTime * 0.04f));
					if (!(minRainIntensity > 0)) minRainIntensity = 0;
					if (!(minFogIntensity > 0)) minFogIntensity = 0;
					if(!randomizedPrecipitation) 
					if (!(minSnowIntensity < maxSnowStormIntensity)) minSnowIntensity = maxSnowStormIntensity;
					if(randomizedPrecipitation) 
					if (!(minSnowIntensity < currentGeneratedIntensity)) minSnowIntensity = currentGeneratedIntensity;
					if (!(minSnowFogIntensity < maxHeavySnowDustIntensity)) minSnowFogIntensity = maxHeavySnowDustIntensity;				
					if (!(stormClouds < 0.55f)) stormClouds = 0.55f;
					if (!(fade < 1)) fade = 1;
					if (!(fadeStormClouds < 1)) fadeStormClouds = 1;
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity -= 0.005f;
					if (!(sunShaftScript.sunShaftIntensity > 0.1f)) {
						sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
						sunShaftScript.sunShaftIntensity = 0;
					}
					if (!(time < 1)) time = 1;
					if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 1;
				}
				// The warm branch is the thunderstorm: heavy rain, rising mist clouds and heavy
				// mist, lightning, and the same gated fog path as the snow branches.
				if ((temperature >= 33 && temperatureType == 1) || (temperatureType == 2 && temperature >= 1)) {
					fade += ((Time.deltaTime * 0.04f));
					fade2 += ((Time.deltaTime * 0.04f));
					butterfliesFade -= 0.04f;
					windyLeavesFade -= 0.04f;
					fadeHorizonController += ((Time.deltaTime * 0.04f));
					fadeStormClouds += ((Time.deltaTime * 0.04f));
					time += ((Time.deltaTime * 0.0014f));
					windControlUp += 1;
					sunShaftFade -= Time.deltaTime * 0.14f;
					// Storm rain grows 5 per call, so a cap of 1000 is reached after 200 calls.
					minRainIntensity += 5;
					// Mist clouds rise 0.008 per call here instead of draining. Worked: a cap of 2
					// is reached after 250 calls.
					minFogIntensity += 0.008f;
					minSnowFogIntensity -= 0.024f;
					minSnowIntensity -= 0.9f;
					stormClouds += ((Time.deltaTime * 0.011f));
					sunIntensity -= 0.005f;
					dynamicSnowFade -= ((Time.deltaTime * 0.0095f));
					minHeavyRainMistIntensity += 0.008f;
					lightFlareObject.light.intensity -= 0.0022f;
					if(!(lightFlareObject.light.intensity > 0))  lightFlareObject.light.intensity = 0;
					if (!(lastWeatherType == weatherForecaster)) if (randomizedPrecipitation == true) {
						// Storm rain rolls between 400 and maxStormRainIntensity, and forecast 12
						// uses the same range.
						randomizedRainIntensity = (int)UnityEngine.Random.Range(400, maxStormRainIntensity);
						currentGeneratedIntensity = randomizedRainIntensity;
						lastWeatherType = weatherForecaster;
					}
					// Lightning is called every frame, and only in the warm storm branch.
					Lightning();
					if (RenderSettings.fogMode == FogMode.Linear) {				
						RenderSettings.fogStartDistance -= 0.75f;
						RenderSettings.fogEndDistance -= 0.75f;
						if (!(RenderSettings.fogStartDistance > stormyFogDistanceStart)) RenderSettings.fogStartDistance = stormyFogDistanceStart;
						if (!(RenderSettings.fogEndDistance > stormyFogDistance)) RenderSettings.fogEndDistance = stormyFogDistance;
					}
					// Here the wind starts on rain and turns 3 degrees per second once rain
					// reaches 1. Since rain rises 5 per call, starting from 0 this happens on the
					// first call.
					if(!(minRainIntensity < 1)) {
						windZone.transform.Rotate(Vector3.up * Time.deltaTime * 3);
						windZone.gameObject.SetActive(true);
					}				
					if (!(windZone.transform.eulerAngles.y < 180)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 180;
						windZone.transform.eulerAngles = windEuler;
					}				
					if (!(dynamicSnowFade > 0.25f)) dynamicSnowFade = 0.25f;
					var cloudColor = heavyClouds.renderer.material.color;
					cloudColor.a = fade;
					heavyClouds.renderer.material.color = cloudColor;
					var layer1Color = heavyCloudsLayer1.renderer.material.color;
					layer1Color.a = fade2;
					heavyCloudsLayer1.renderer.material.color = layer1Color;
					var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
					layerLightColor.a = fade2;
					heavyCloudsLayerLight.renderer.material.color = layerLightColor;
					if (!(fade2 < 0.75f)) fade2 = 0.75f;
					butterflies.particleEmitter.minEmission = butterfliesFade;
					butterflies.particleEmitter.maxEmission = butterfliesFade;
					if (!(butterfliesFade > 0)) butterfliesFade = 0;
					if (!(windyLeavesFade > 0)) windyLeavesFade = 0;
					snow.emissionRate = minSnowIntensity;
					snowMistFog.emissionRate = minSnowFogIntensity;
					rain.emissionRate = minRainIntensity;
					// rainMist is written before the cap just below. Once the cap is reached, each
					// call hands the emitter one step of 0.008 above maxHeavyRainMistIntensity
					// before the value is pulled back.
					rainMist.emissionRate = minHeavyRainMistIntensity;			
					mistFog.particleEmitter.minEmission = minFogIntensity;
					mistFog.particleEmitter.maxEmission = minFogIntensity;
					windyLeaves.emissionRate = windyLeavesFade;
					// Heavy rain mist grows 0.008 per call and is capped at
					// maxHeavyRainMistIntensity.
					if (minHeavyRainMistIntensity > maxHeavyRainMistIntensity) minHeavyRainMistIntensity = maxHeavyRainMistIntensity;
					RenderSettings.fogDensity -= ((0.00012f * (Time.deltaTime)));
					if (!(RenderSettings.fogDensity > 0.0006f)) {
						RenderSettings.fogDensity = 0.0006f;
						fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
						fogScript.globalDensity += ((0.0008f * (Time.deltaTime)));
						fogScript.startDistance -= (5 * (Time.deltaTime));					
						if (!(fogScript.startDistance > 30)) {
							fogScript.startDistance = 30;
							fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));
						}
						if(!overrideFog) fogScript.globalDensity += ((0.0005f * (Time.deltaTime)));
						if(!overrideFog) if (!(fogScript.globalDensity < 0.0038f)) fogScript.globalDensity = 0.0038f;
					}
					if (overrideFog == true) {
						fogScript.globalDensity -= ((0.0010f * (Time.deltaTime)));
						if (!(fogScript.globalDensity > 0.0038f)) fogScript.globalDensity = 0.0038f;
					}			
					if(!(minSnowIntensity > 0)) minSnowIntensity = 0;					
					if(!(minSnowFogIntensity > 0)) minSnowFogIntensity = 0;					
					// Rain and wind sounds rise 0.01 per second here. The rain sound stops at 0.8,
					// which it reaches in 80 s from silence, while the wind sound has no cap in
					// this branch.
					rainSound.audio.volume += ((Time.deltaTime * 0.01f));
					windSound.audio.volume += ((Time.deltaTime * 0.01f));
					windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
					// Storm rain caps the rain sound at 0.8.
					if (!(rainSound.audio.volume < 0.8f)) rainSound.audio.volume = 0.8f;
					if (!(randomizedPrecipitation)) 
					if (!(minRainIntensity < maxStormRainIntensity)) minRainIntensity = maxStormRainIntensity;
					if (randomizedPrecipitation) 
					if (!(minRainIntensity < currentGeneratedIntensity)) minRainIntensity = currentGeneratedIntensity;
					// Storm mist clouds are capped at maxStormMistCloudsIntensity.
					if (!(minFogIntensity < maxStormMistCloudsIntensity)) minFogIntensity = maxStormMistCloudsIntensity;
					if (!(stormClouds < 0.55f)) stormClouds = 0.55f;
					if (!(fade2 < 0.75f)) fade2 = 0.75f;
					if (!(fade < 1)) fade = 1;
					if (!(fadeStormClouds < 1)) fadeStormClouds = 1;
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity -= 0.005f;
					if (!(sunShaftScript.sunShaftIntensity > 0.1f)) {
						sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
						sunShaftScript.sunShaftIntensity = 0;
					}
					if (!(time < 1)) time = 1;
					if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 1;
				}
			}
			// The clear pattern begins here and repeats, with small changes, in forecasts 5, 6, 7,
			// 8, 10, 11 and 13. Clouds, rain, snow and mist drain, the flare and sun shafts come
			// back, GlobalFog and linear fog relax, and the sun is switched on at the top of every
			// call.
			if (weatherForecaster == 4) {
				// fade falls 0.09 per second, from 1 to 0 in about 11.1 s. fade2 falls 0.08 per
				// second, from 0.75 to 0 in about 9.4 s.
				fade -= ((Time.deltaTime * 0.09f));
				fade2 -= ((Time.deltaTime * 0.08f));
				butterfliesFade -= 0.04f;
				windyLeavesFade -= 0.04f;
				fadeStormClouds -= ((Time.deltaTime * 0.04f));
				// windControl falls 1 per second here, a hundred times faster than forecast 1
				// raises it, and has no floor in this method.
				windControl -= ((Time.deltaTime * 1f));
				// time falls back 0.14 per second and stops at 0; from 1 that takes about 7.1 s.
				time -= ((Time.deltaTime * 0.14f));
				sunShaftFade += Time.deltaTime * 0.14f;
				minRainIntensity -= 1;
				minFogIntensity -= 0.04f;
				minHeavyRainMistIntensity -= 0.080f;
				minSnowFogIntensity -= 0.024f;
				minSnowIntensity -= 0.9f;
				stormClouds -= ((Time.deltaTime * 0.011f));
				// sunIntensity rises 0.005 per call with no cap in this method, so over 200 calls
				// it gains 1.
				sunIntensity += 0.005f;
				sun.enabled = true;
				dynamicSnowFade -= ((Time.deltaTime * 0.0095f));
				overrideFog = false;
				// The flare brightens 0.0022 per call up to 1.
				lightFlareObject.light.intensity += 0.0022f;
				if(!(lightFlareObject.light.intensity < 1f))  lightFlareObject.light.intensity = 1f;
				var cloudColor = heavyClouds.renderer.material.color;
				cloudColor.a = fade;
				heavyClouds.renderer.material.color = cloudColor;
				var layer1Color = heavyCloudsLayer1.renderer.material.color;
				layer1Color.a = fade2;
				heavyCloudsLayer1.renderer.material.color = layer1Color;
				var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
				layerLightColor.a = fade2;
				heavyCloudsLayerLight.renderer.material.color = layerLightColor;
				// In clear forecasts the linear distances climb 0.75 per call back to the
				// fogStartDistance and fogEndDistance fields.
				if (RenderSettings.fogMode == FogMode.Linear) {				
					RenderSettings.fogStartDistance += 0.75f;
					RenderSettings.fogEndDistance += 0.75f;
					if (!(RenderSettings.fogStartDistance < fogStartDistance)) RenderSettings.fogStartDistance = fogStartDistance;
					if (!(RenderSettings.fogEndDistance < fogEndDistance)) RenderSettings.fogEndDistance = fogEndDistance;
				}
				// fade2 only falls here, so it needs just the floor at 0.
				if (!(fade2 > 0)) fade2 = 0;
				// With cloudType 2, each clear forecast enables its own fixed set of light, high
				// and mostly-cloudy layers and disables the rest, so layers from an earlier
				// forecast do not linger.
				if (cloudType == 2) {
					lightClouds2.renderer.enabled = true;
					lightClouds3.renderer.enabled = false;
					lightClouds4.renderer.enabled = false;
					lightClouds5.renderer.enabled = false;
					highClouds1.renderer.enabled = true;
					highClouds2.renderer.enabled = false;
					mostlyCloudyClouds.renderer.enabled = false;
				}
				// The fader moves 0.0025 per call for every cloudType. It is clamped to 1 only
				// inside the cloudType 1 block. Worked: from 0 it reaches 1 after 400 calls.
				partlyCloudyFader += 0.0025f;
				if (cloudType == 1) {
					// The partly cloudy layers take their color from lightClouds1 and only their
					// alpha from the fader.
					partlyCloudyClouds1.renderer.material.color = new Color(lightClouds1.renderer.material.color.r, lightClouds1.renderer.material.color.g, lightClouds1.renderer.material.color.b, partlyCloudyFader);					
					partlyCloudyClouds2.renderer.material.color = new Color(lightClouds1.renderer.material.color.r, lightClouds1.renderer.material.color.g, lightClouds1.renderer.material.color.b, partlyCloudyFader);
					if (!(partlyCloudyFader < 1)) partlyCloudyFader = 1;
				}
				// As in forecast 1, the emitters here are written before their zero clamps, except
				// windyLeaves, whose clamp comes first. A drained value is therefore handed to its
				// emitter one step below zero on each call, for example -0.04 for butterflies.
				butterflies.particleEmitter.minEmission = butterfliesFade;
				butterflies.particleEmitter.maxEmission = butterfliesFade;
				if (!(butterfliesFade > 0)) butterfliesFade = 0;
				if (!(windyLeavesFade > 0)) windyLeavesFade = 0;
				snow.emissionRate = minSnowIntensity;
				snowMistFog.emissionRate = minSnowFogIntensity;
				rain.emissionRate = minRainIntensity;
				rainMist.emissionRate = minHeavyRainMistIntensity;
				if(!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;
				mistFog.particleEmitter.minEmission = minFogIntensity;
				mistFog.particleEmitter.maxEmission = minFogIntensity;
				windyLeaves.emissionRate = windyLeavesFade;
				// In clear forecasts GlobalFog returns to no density and a start distance of 300.
				// Worked: from 30 this takes 54 s.
				fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
				fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));
				fogScript.startDistance += (5 * (Time.deltaTime));			
				if (!(dynamicSnowFade > 0.25f)) dynamicSnowFade = 0.25f;
				if (!(fogScript.globalDensity > 0)) fogScript.globalDensity = 0;
				if (!(fogScript.startDistance < 300)) fogScript.startDistance = 300;
				if(!(minSnowIntensity > 0)) minSnowIntensity = 0;					
				if(!(minSnowFogIntensity > 0)) minSnowFogIntensity = 0;					
				rainSound.audio.volume -= ((Time.deltaTime * 0.07f));
				windSound.audio.volume -= ((Time.deltaTime * 0.04f));
				windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
				if (!(stormClouds > 0)) stormClouds = 0;
				if (!(minRainIntensity > 0)) {
					minRainIntensity = 0;
					// Clear forecasts also deactivate the wind zone once rain reaches 0. Forecasts
					// 1, 7, 8 and 9 only reset its rotation and leave it active.
					windZone.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
					windZone.gameObject.SetActive(false);
					// Straight after the rotation reset the yaw reads 0, so this block always runs
					// once rain is 0. It writes 0 again and repeats the deactivation.
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
						windZone.gameObject.SetActive(false);
					}
				}
				// Worked: rain of 300 drains in 300 calls, which is 5 s at 60 calls a second. At
				// 12 degrees per second, a yaw of 180 therefore turns back to about 120 before the
				// reset above sets it to 0.
				if (!(minRainIntensity < 1)) {
					windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 12);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				if (!(minFogIntensity > 0)) minFogIntensity = 0;			
				if (!(fade > 0)) fade = 0;
				if (!(fadeStormClouds > 0)) fadeStormClouds = 0;
				if (!(time > 0)) time = 0;
				sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));		
				sunShaftScript.sunShaftIntensity += 0.005f;
				// RenderSettings.fogDensity eases back only after the shafts have reached 2. It
				// rises 0.00012 per second up to the fogDensity field. Worked: shafts rising from
				// 0 hold the fog back for 400 calls.
				if (!(sunShaftScript.sunShaftIntensity < 2)) {
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 2;
					sun.enabled = true;
					RenderSettings.fogDensity += ((0.00012f * (Time.deltaTime)));
					// Worked: with the fogDensity field at 0.001, RenderSettings density climbs
					// from 0.0005 back to it in about 4.2 s.
					if (!(RenderSettings.fogDensity < fogDensity)) RenderSettings.fogDensity = fogDensity;
				}
				if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 0;
			}
			// Forecast 5 runs the same steps as forecast 4 and also lowers clearClouds 1 per
			// second. With cloudType 2 it shows lightClouds3, lightClouds4 and highClouds2
			// instead.
			if (weatherForecaster == 5) {
				fade -= ((Time.deltaTime * 0.09f));
				fade2 -= ((Time.deltaTime * 0.08f));
				butterfliesFade -= 0.04f;
				windyLeavesFade -= 0.04f;
				fadeStormClouds -= ((Time.deltaTime * 0.04f));
				windControl -= ((Time.deltaTime * 1f));
				time -= ((Time.deltaTime * 0.14f));
				sunShaftFade += Time.deltaTime * 0.14f;
				minRainIntensity -= 1;
				minFogIntensity -= 0.04f;
				minHeavyRainMistIntensity -= 0.080f;
				minSnowFogIntensity -= 0.024f;
				minSnowIntensity -= 0.9f;
				// clearClouds falls 1 per second here and in forecasts 6 and 10, and rises at that
				// rate in 7 and 8. This method never bounds it or writes it to a component.
				clearClouds -= ((Time.deltaTime * 1f));
				stormClouds -= ((Time.deltaTime * 0.011f));
				sunIntensity += 0.005f;
				sun.enabled = true;
				dynamicSnowFade -= ((Time.deltaTime * 0.0095f));
				overrideFog = false;
				var cloudColor = heavyClouds.renderer.material.color;
				cloudColor.a = fade;
				heavyClouds.renderer.material.color = cloudColor;
				var layer1Color = heavyCloudsLayer1.renderer.material.color;
				layer1Color.a = fade2;
				heavyCloudsLayer1.renderer.material.color = layer1Color;
				var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
				layerLightColor.a = fade2;
				heavyCloudsLayerLight.renderer.material.color = layerLightColor;
				lightFlareObject.light.intensity += 0.0022f;
				if(!(lightFlareObject.light.intensity < 1f))  lightFlareObject.light.intensity = 1f;
				if (RenderSettings.fogMode == FogMode.Linear) {				
					RenderSettings.fogStartDistance += 0.75f;
					RenderSettings.fogEndDistance += 0.75f;
					if (!(RenderSettings.fogStartDistance < fogStartDistance)) RenderSettings.fogStartDistance = fogStartDistance;
					if (!(RenderSettings.fogEndDistance < fogEndDistance)) RenderSettings.fogEndDistance = fogEndDistance;
				}
				if (!(fade2 > 0)) fade2 = 0;
				if (cloudType == 2) {
					lightClouds2.renderer.enabled = false;
					lightClouds3.renderer.enabled = true;
					lightClouds4.renderer.enabled = true;
					lightClouds5.renderer.enabled = false;
					highClouds1.renderer.enabled = false;
					highClouds2.renderer.enabled = true;
					mostlyCloudyClouds.renderer.enabled = false;
				}
				partlyCloudyFader += 0.0025f;
				if (cloudType == 1) {
					partlyCloudyClouds1.renderer.material.color = new Color(lightClouds1.renderer.material.color.r, lightClouds1.renderer.material.color.g, lightClouds1.renderer.material.color.b, partlyCloudyFader);					
					partlyCloudyClouds2.renderer.material.color = new Color(lightClouds1.renderer.material.color.r, lightClouds1.renderer.material.color.g, lightClouds1.renderer.material.color.b, partlyCloudyFader);
					if (!(partlyCloudyFader < 1)) partlyCloudyFader = 1;
				}
				butterflies.particleEmitter.minEmission = butterfliesFade;
				butterflies.particleEmitter.maxEmission = butterfliesFade;
				if (!(butterfliesFade > 0)) butterfliesFade = 0;
				if (!(windyLeavesFade > 0)) windyLeavesFade = 0;
				snow.emissionRate = minSnowIntensity;
				snowMistFog.emissionRate = minSnowFogIntensity;
				rain.emissionRate = minRainIntensity;
				rainMist.emissionRate = minHeavyRainMistIntensity;
				if(!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;
				mistFog.particleEmitter.minEmission = minFogIntensity;
				mistFog.particleEmitter.maxEmission = minFogIntensity;
				windyLeaves.emissionRate = windyLeavesFade;			
				fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
				fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));
				fogScript.startDistance += (5 * (Time.deltaTime));
				if (!(dynamicSnowFade > 0.25f)) dynamicSnowFade = 0.25f;
				if (!(fogScript.globalDensity > 0)) fogScript.globalDensity = 0;
				if (!(fogScript.startDistance < 300)) fogScript.startDistance = 300;
				if(!(minSnowIntensity > 0)) minSnowIntensity = 0;					
				if(!(minSnowFogIntensity > 0)) minSnowFogIntensity = 0;					
				rainSound.audio.volume -= ((Time.deltaTime * 0.07f));
				windSound.audio.volume -= ((Time.deltaTime * 0.04f));
				windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
				if (!(stormClouds > 0)) stormClouds = 0;
				if (!(minRainIntensity > 0)) {
					minRainIntensity = 0;
					windZone.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
					windZone.gameObject.SetActive(false);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
						windZone.gameObject.SetActive(false);
					}
				}
				if (!(minRainIntensity < 1)) {
					windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 12);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				if (!(minFogIntensity > 0)) minFogIntensity = 0;			
				if (!(fade > 0)) fade = 0;
				if (!(fadeStormClouds > 0)) fadeStormClouds = 0;
				if (!(time > 0)) time = 0;
				sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));		
				sunShaftScript.sunShaftIntensity += 0.005f;		
				if (!(sunShaftScript.sunShaftIntensity < 2)) {
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 2;
					sun.enabled = true;
					RenderSettings.fogDensity += ((0.00012f * (Time.deltaTime)));
					if (!(RenderSettings.fogDensity < fogDensity)) RenderSettings.fogDensity = fogDensity;
				}
				if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 0;
			}
			// Forecast 6 matches forecast 5 step for step; only the cloudType 2 set differs,
			// showing lightClouds5 and highClouds1.
			if (weatherForecaster == 6) {
				fade -= ((Time.deltaTime * 0.09f));
				fade2 -= ((Time.deltaTime * 0.08f));
				butterfliesFade -= 0.04f;
				windyLeavesFade -= 0.04f;
				fadeStormClouds -= ((Time.deltaTime * 0.04f));
				windControl -= ((Time.deltaTime * 1f));
				time -= ((Time.deltaTime * 0.14f));
				sunShaftFade += Time.deltaTime * 0.14f;
				minRainIntensity -= 1;
				minFogIntensity -= 0.04f;
				minHeavyRainMistIntensity -= 0.080f;
				minSnowFogIntensity -= 0.024f;
				minSnowIntensity -= 0.9f;
				clearClouds -= ((Time.deltaTime * 1f));
				stormClouds -= ((Time.deltaTime * 0.011f));
				sunIntensity += 0.005f;
				sun.enabled = true;
				dynamicSnowFade -= ((Time.deltaTime * 0.0095f));
				overrideFog = false;
				var cloudColor = heavyClouds.renderer.material.color;
				cloudColor.a = fade;
				heavyClouds.renderer.material.color = cloudColor;
				var layer1Color = heavyCloudsLayer1.renderer.material.color;
				layer1Color.a = fade2;
				heavyCloudsLayer1.renderer.material.color = layer1Color;
				var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
				layerLightColor.a = fade2;
				heavyCloudsLayerLight.renderer.material.color = layerLightColor;
				lightFlareObject.light.intensity += 0.0022f;
				if(!(lightFlareObject.light.intensity < 1f))  lightFlareObject.light.intensity = 1f;
				if (RenderSettings.fogMode == FogMode.Linear) {				
					RenderSettings.fogStartDistance += 0.75f;
					RenderSettings.fogEndDistance += 0.75f;
					if (!(RenderSettings.fogStartDistance < fogStartDistance)) RenderSettings.fogStartDistance = fogStartDistance;
					if (!(RenderSettings.fogEndDistance < fogEndDistance)) RenderSettings.fogEndDistance = fogEndDistance;
				}
				if (!(fade2 > 0)) fade2 = 0;
				if (cloudType == 2) {
					lightClouds2.renderer.enabled = false;
					lightClouds3.renderer.enabled = false;
					lightClouds4.renderer.enabled = false;
					lightClouds5.renderer.enabled = true;
					highClouds1.renderer.enabled = true;
					highClouds2.renderer.enabled = false;
					mostlyCloudyClouds.renderer.enabled = false;
				}
				partlyCloudyFader += 0.0025f;
				if (cloudType == 1) {
					partlyCloudyClouds1.renderer.material.color = new Color(lightClouds1.renderer.material.color.r, lightClouds1.renderer.material.color.g, lightClouds1.renderer.material.color.b, partlyCloudyFader);					
					partlyCloudyClouds2.renderer.material.color = new Color(lightClouds1.renderer.material.color.r, lightClouds1.renderer.material.color.g, lightClouds1.renderer.material.color.b, partlyCloudyFader);
					if (!(partlyCloudyFader < 1)) partlyCloudyFader = 1;
				}
				butterflies.particleEmitter.minEmission = butterfliesFade;
				butterflies.particleEmitter.maxEmission = butterfliesFade;
				if (!(butterfliesFade > 0)) butterfliesFade = 0;
				if (!(windyLeavesFade > 0)) windyLeavesFade = 0;
				snow.emissionRate = minSnowIntensity;
				snowMistFog.emissionRate = minSnowFogIntensity;
				rain.emissionRate = minRainIntensity;
				rainMist.emissionRate = minHeavyRainMistIntensity;
				if(!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;

				mistFog.particleEmitter.minEmission = minFogIntensity;
				mistFog.particleEmitter.maxEmission = minFogIntensity;
				windyLeaves.emissionRate = windyLeavesFade;				
				fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
				fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));
				fogScript.startDistance += (5 * (Time.deltaTime));
				if (!(dynamicSnowFade > 0.25f)) dynamicSnowFade = 0.25f;
				if (!(fogScript.globalDensity > 0)) fogScript.globalDensity = 0;
				if (!(fogScript.startDistance < 300)) fogScript.startDistance = 300;
				if(!(minSnowIntensity > 0)) minSnowIntensity = 0;					
				if(!(minSnowFogIntensity > 0)) minSnowFogIntensity = 0;					
				rainSound.audio.volume -= ((Time.deltaTime * 0.07f));
				windSound.audio.volume -= ((Time.deltaTime * 0.04f));
				windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
				if (!(stormClouds > 0)) stormClouds = 0;
				if (!(minRainIntensity > 0)) {
					minRainIntensity = 0;
					windZone.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
					windZone.gameObject.SetActive(false);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
						windZone.gameObject.SetActive(false);
					}
				}
				if (!(minRainIntensity < 1)) {
					windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 12);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				if (!(minFogIntensity > 0)) minFogIntensity = 0;			
				if (!(fade > 0)) fade = 0;
				if (!(fadeStormClouds > 0)) fadeStormClouds = 0;
				if (!(time > 0)) time = 0;
				sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));		
				sunShaftScript.sunShaftIntensity += 0.005f;		
				if (!(sunShaftScript.sunShaftIntensity < 2)) {
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 2;
					sun.enabled = true;
					RenderSettings.fogDensity += ((0.00012f * (Time.deltaTime)));
					if (!(RenderSettings.fogDensity < fogDensity)) RenderSettings.fogDensity = fogDensity;
				}
				if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 0;
			}
			// Forecast 7 follows the clear pattern with these differences: windControl and
			// clearClouds rise, and the partly cloudy layers fade out. The shafts also jump to 2
			// once the heavy layers are gone. When the rain drains, the wind zone stays active and
			// is parked at 1 degree, as in forecast 1.
			if (weatherForecaster == 7) {
				fade -= ((Time.deltaTime * 0.09f));
				fade2 -= ((Time.deltaTime * 0.08f));
				butterfliesFade -= 0.04f;
				windyLeavesFade -= 0.04f;
				fadeStormClouds -= ((Time.deltaTime * 0.04f));
				windControl += (Time.deltaTime * 0.01f);
				time -= ((Time.deltaTime * 0.14f));
				sunShaftFade += Time.deltaTime * 0.14f;
				sunIntensity += 0.005f;
				minRainIntensity -= 1;
				minFogIntensity -= 0.04f;
				minHeavyRainMistIntensity -= 0.080f;
				minSnowFogIntensity -= 0.024f;
				minSnowIntensity -= 0.9f;
				sun.enabled = true;
				stormClouds -= ((Time.deltaTime * 0.011f));
				// clearClouds rises 1 per second here with no cap in this method.
				clearClouds += ((Time.deltaTime * 1f));
				overrideFog = false;
				dynamicSnowFade -= ((Time.deltaTime * 0.0095f));
				var cloudColor = heavyClouds.renderer.material.color;
				cloudColor.a = fade;
				heavyClouds.renderer.material.color = cloudColor;
				var layer1Color = heavyCloudsLayer1.renderer.material.color;
				layer1Color.a = fade2;
				heavyCloudsLayer1.renderer.material.color = layer1Color;
				var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
				layerLightColor.a = fade2;
				heavyCloudsLayerLight.renderer.material.color = layerLightColor;
				lightFlareObject.light.intensity += 0.0022f;
				if(!(lightFlareObject.light.intensity < 1f))  lightFlareObject.light.intensity = 1f;
				if (RenderSettings.fogMode == FogMode.Linear) {				
					RenderSettings.fogStartDistance += 0.75f;
					RenderSettings.fogEndDistance += 0.75f;
					if (!(RenderSettings.fogStartDistance < fogStartDistance)) RenderSettings.fogStartDistance = fogStartDistance;
					if (!(RenderSettings.fogEndDistance < fogEndDistance)) RenderSettings.fogEndDistance = fogEndDistance;
				}
				// Once the heavy layers are fully gone, the shafts jump straight to 2 instead of
				// climbing 0.005 per call. The fog restore below then starts on this same call.
				if (!(fade2 > 0)) {
					fade2 = 0;
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 2;
				}
				if (!(dynamicSnowFade > 0.25f)) dynamicSnowFade = 0.25f;
				// With cloudType 2 this forecast hides every light layer and the mostly cloudy
				// layer, leaving only highClouds1 shown.
				if (cloudType == 2) {
					lightClouds2.renderer.enabled = false;
					lightClouds3.renderer.enabled = false;
					lightClouds5.renderer.enabled = false;
					lightClouds4.renderer.enabled = false;
					highClouds1.renderer.enabled = true;
					highClouds2.renderer.enabled = false;
					mostlyCloudyClouds.renderer.enabled = false;
				}
				// Here the partly cloudy layers fade out twice as fast, 0.005 per call. With
				// cloudType 1 they stop at 0.
				partlyCloudyFader -= 0.0050f;
				if (cloudType == 1) {
					partlyCloudyClouds1.renderer.material.color = new Color(lightClouds1.renderer.material.color.r, lightClouds1.renderer.material.color.g, lightClouds1.renderer.material.color.b, partlyCloudyFader);					
					partlyCloudyClouds2.renderer.material.color = new Color(lightClouds1.renderer.material.color.r, lightClouds1.renderer.material.color.g, lightClouds1.renderer.material.color.b, partlyCloudyFader);
					if (!(partlyCloudyFader > 0)) partlyCloudyFader = 0;
				}
				butterflies.particleEmitter.minEmission = butterfliesFade;
				butterflies.particleEmitter.maxEmission = butterfliesFade;
				if (!(butterfliesFade > 0)) butterfliesFade = 0;
				if (!(windyLeavesFade > 0)) windyLeavesFade = 0;
				snow.emissionRate = minSnowIntensity;
				snowMistFog.emissionRate = minSnowFogIntensity;
				rain.emissionRate = minRainIntensity;
				rainMist.emissionRate = minHeavyRainMistIntensity;
				if(!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;

				mistFog.particleEmitter.minEmission = minFogIntensity;
				mistFog.particleEmitter.maxEmission = minFogIntensity;
				windyLeaves.emissionRate = windyLeavesFade;
				fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
				fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));			
				fogScript.startDistance += (5 * (Time.deltaTime));			
				if (!(fogScript.globalDensity > 0)) fogScript.globalDensity = 0;
				if (!(fogScript.startDistance < 300)) fogScript.startDistance = 300;
				if(!(minSnowIntensity > 0)) minSnowIntensity = 0;					
				if(!(minSnowFogIntensity > 0)) minSnowFogIntensity = 0;					
				rainSound.audio.volume -= ((Time.deltaTime * 0.07f));
				windSound.audio.volume -= ((Time.deltaTime * 0.04f));
				windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
				if(!(minRainIntensity > 0)) {
					minRainIntensity = 0;
					windZone.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
					if (!(windZone.transform.eulerAngles.y > 0)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 1;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				// With at least 1 rain left, the yaw turns back 5 degrees per second, slower than
				// the 12 of forecasts 4, 5 and 6, and is snapped to 0 at 1 degree or less.
				if (!(minRainIntensity < 1)) {
					windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 5);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				if (!(minFogIntensity > 0)) minFogIntensity = 0;
				if (!(fadeStormClouds > 0)) fadeStormClouds = 0;
				if (!(stormClouds > 0)) stormClouds = 0;
				if (!(fade > 0)) fade = 0;
				if (!(time > 0)) time = 0;
				sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));		
				sunShaftScript.sunShaftIntensity += 0.005f;				
				if (!(sunShaftScript.sunShaftIntensity < 2)) {
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 2;
					sun.enabled = true;
					RenderSettings.fogDensity += ((0.00012f * (Time.deltaTime)));
					if (!(RenderSettings.fogDensity < fogDensity)) RenderSettings.fogDensity = fogDensity;
				}
				// In clear forecasts the same dayLength window of 0 to 15 forces fade to 0, so the
				// heavy clouds vanish at once.
				if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 0;
			}
			// Forecast 8 is forecast 7 with one change: with cloudType 2 it shows highClouds2
			// instead of highClouds1.
			if (weatherForecaster == 8) {
				fade -= ((Time.deltaTime * 0.09f));
				fade2 -= ((Time.deltaTime * 0.08f));
				butterfliesFade -= 0.04f;
				windyLeavesFade -= 0.04f;
				fadeStormClouds -= ((Time.deltaTime * 0.04f));
				windControl += (Time.deltaTime * 0.01f);
				time -= ((Time.deltaTime * 0.14f));
				sunShaftFade += Time.deltaTime * 0.14f;
				sunIntensity += 0.005f;
				sun.enabled = true;
				minRainIntensity -= 1;
				minFogIntensity -= 0.04f;
				minHeavyRainMistIntensity -= 0.080f;
				minSnowFogIntensity -= 0.024f;
				minSnowIntensity -= 0.9f;
				stormClouds -= ((Time.deltaTime * 0.011f));
				clearClouds += ((Time.deltaTime * 1f));
				overrideFog = false;
				dynamicSnowFade -= ((Time.deltaTime * 0.0095f));
				var cloudColor = heavyClouds.renderer.material.color;
				cloudColor.a = fade;
				heavyClouds.renderer.material.color = cloudColor;
				var layer1Color = heavyCloudsLayer1.renderer.material.color;
				layer1Color.a = fade2;
				heavyCloudsLayer1.renderer.material.color = layer1Color;
				var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
				layerLightColor.a = fade2;
				heavyCloudsLayerLight.renderer.material.color = layerLightColor;
				lightFlareObject.light.intensity += 0.0022f;
				if(!(lightFlareObject.light.intensity < 1f))  lightFlareObject.light.intensity = 1f;
				if (RenderSettings.fogMode == FogMode.Linear) {				
					RenderSettings.fogStartDistance += 0.75f;
					RenderSettings.fogEndDistance += 0.75f;
					if (!(RenderSettings.fogStartDistance < fogStartDistance)) RenderSettings.fogStartDistance = fogStartDistance;
					if (!(RenderSettings.fogEndDistance < fogEndDistance)) RenderSettings.fogEndDistance = fogEndDistance;
				}
				if (!(fade2 > 0)) {
					fade2 = 0;
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 2;
				}
				if (!(dynamicSnowFade > 0.25f)) dynamicSnowFade = 0.25f;
				if (cloudType == 2) {
					lightClouds2.renderer.enabled = false;
					lightClouds3.renderer.enabled = false;
					lightClouds5.renderer.enabled = false;
					lightClouds4.renderer.enabled = false;
					highClouds1.renderer.enabled = false;
					highClouds2.renderer.enabled = true;
					mostlyCloudyClouds.renderer.enabled = false;
				}
				// Worked: from 1 the partly cloudy layers fade out in 200 calls, about 3.3 s at 60
				// calls a second.
				partlyCloudyFader -= 0.0050f;
				if (cloudType == 1) {
					partlyCloudyClouds1.renderer.material.color = new Color(lightClouds1.renderer.material.color.r, lightClouds1.renderer.material.color.g, lightClouds1.renderer.material.color.b, partlyCloudyFader);					
					partlyCloudyClouds2.renderer.material.color = new Color(lightClouds1.renderer.material.color.r, lightClouds1.renderer.material.color.g, lightClouds1.renderer.material.color.b, partlyCloudyFader);
					if (!(partlyCloudyFader > 0)) partlyCloudyFader = 0;
				}
				butterflies.particleEmitter.minEmission = butterfliesFade;
				butterflies.particleEmitter.maxEmission = butterfliesFade;
				if (!(butterfliesFade > 0)) butterfliesFade = 0;
				if (!(windyLeavesFade > 0)) windyLeavesFade = 0;
				snow.emissionRate = minSnowIntensity;
				snowMistFog.emissionRate = minSnowFogIntensity;
				rain.emissionRate = minRainIntensity;
				rainMist.emissionRate = minHeavyRainMistIntensity;
				if(!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;

				mistFog.particleEmitter.minEmission = minFogIntensity;
				mistFog.particleEmitter.maxEmission = minFogIntensity;
				windyLeaves.emissionRate = windyLeavesFade;
				fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
				fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));			
				fogScript.startDistance += (5 * (Time.deltaTime));			
				if (!(fogScript.globalDensity > 0)) fogScript.globalDensity = 0;
				if (!(fogScript.startDistance < 300)) fogScript.startDistance = 300;
				if(!(minSnowIntensity > 0)) minSnowIntensity = 0;					
				if(!(minSnowFogIntensity > 0)) minSnowFogIntensity = 0;					
				rainSound.audio.volume -= ((Time.deltaTime * 0.07f));
				windSound.audio.volume -= ((Time.deltaTime * 0.04f));
				windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
				if(!(minRainIntensity > 0)) {
					minRainIntensity = 0;
					windZone.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
					if (!(windZone.transform.eulerAngles.y > 0)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 1;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				if (!(minRainIntensity < 1)) {
					windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 5);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				if (!(minFogIntensity > 0)) minFogIntensity = 0;
				if (!(fadeStormClouds > 0)) fadeStormClouds = 0;
				if (!(stormClouds > 0)) stormClouds = 0;
				if (!(fade > 0)) fade = 0;
				if (!(time > 0)) time = 0;
				sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));		
				sunShaftScript.sunShaftIntensity += 0.005f;				
				if (!(sunShaftScript.sunShaftIntensity < 2)) {
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 2;
					sun.enabled = true;
					RenderSettings.fogDensity += ((0.00012f * (Time.deltaTime)));
					if (!(RenderSettings.fogDensity < fogDensity)) RenderSettings.fogDensity = fogDensity;
				}
				if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 0;
			}
			// With cloudType 2 this forecast shows the mostly cloudy layer.
			if (weatherForecaster == 11) {
				// Forecast 11 is a clear branch like forecast 4, but it leaves clearClouds and
				// partlyCloudyFader alone. Like forecast 7, it sends the shafts to 2 once the
				// heavy layers are gone.
				fade -= ((Time.deltaTime * 0.09f));
				fade2 -= ((Time.deltaTime * 0.08f));
				butterfliesFade -= 0.04f;
				windyLeavesFade -= 0.04f;
				fadeStormClouds -= ((Time.deltaTime * 0.04f));
				windControl -= ((Time.deltaTime * 1f));
				time -= ((Time.deltaTime * 0.14f));
				sunShaftFade += Time.deltaTime * 0.14f;
				minRainIntensity -= 1;
				minFogIntensity -= 0.04f;
				minHeavyRainMistIntensity -= 0.080f;
				minSnowFogIntensity -= 0.024f;
				minSnowIntensity -= 0.9f;
				stormClouds -= ((Time.deltaTime * 0.011f));
				sunIntensity += 0.005f;
				sun.enabled = true;
				dynamicSnowFade -= ((Time.deltaTime * 0.0095f));
				overrideFog = false;
				var cloudColor = heavyClouds.renderer.material.color;
				cloudColor.a = fade;
				heavyClouds.renderer.material.color = cloudColor;
				var layer1Color = heavyCloudsLayer1.renderer.material.color;
				layer1Color.a = fade2;
				heavyCloudsLayer1.renderer.material.color = layer1Color;
				var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
				layerLightColor.a = fade2;
				heavyCloudsLayerLight.renderer.material.color = layerLightColor;
				lightFlareObject.light.intensity += 0.0022f;
				if(!(lightFlareObject.light.intensity < 1f))  lightFlareObject.light.intensity = 1f;
				if (RenderSettings.fogMode == FogMode.Linear) {				
					RenderSettings.fogStartDistance += 0.75f;
					RenderSettings.fogEndDistance += 0.75f;
					if (!(RenderSettings.fogStartDistance < fogStartDistance)) RenderSettings.fogStartDistance = fogStartDistance;
					if (!(RenderSettings.fogEndDistance < fogEndDistance)) RenderSettings.fogEndDistance = fogEndDistance;
				}
				// Worked: fade2 falls 0.08 per second, so from 0.75 the shafts jump to 2 about 9.4
				// s after the forecast turns clear.
				if (!(fade2 > 0)) {
					fade2 = 0;
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 2;
				}
				if (cloudType == 2) {
					lightClouds2.renderer.enabled = true;
					lightClouds3.renderer.enabled = false;
					lightClouds4.renderer.enabled = false;
					lightClouds5.renderer.enabled = false;
					highClouds1.renderer.enabled = false;
					highClouds2.renderer.enabled = false;
					mostlyCloudyClouds.renderer.enabled = true;
				}
				butterflies.particleEmitter.minEmission = butterfliesFade;
				butterflies.particleEmitter.maxEmission = butterfliesFade;
				if (!(butterfliesFade > 0)) butterfliesFade = 0;
				if (!(windyLeavesFade > 0)) windyLeavesFade = 0;
				snow.emissionRate = minSnowIntensity;
				snowMistFog.emissionRate = minSnowFogIntensity;
				rain.emissionRate = minRainIntensity;
				rainMist.emissionRate = minHeavyRainMistIntensity;
				if(!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;

				mistFog.particleEmitter.minEmission = minFogIntensity;
				mistFog.particleEmitter.maxEmission = minFogIntensity;
				windyLeaves.emissionRate = windyLeavesFade;				
				fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
				fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));			
				fogScript.startDistance += (5 * (Time.deltaTime));
				if (!(dynamicSnowFade > 0.25f)) dynamicSnowFade = 0.25f;
				if (!(fogScript.globalDensity > 0)) fogScript.globalDensity = 0;
				if (!(fogScript.startDistance < 300)) fogScript.startDistance = 300;
				if(!(minSnowIntensity > 0)) minSnowIntensity = 0;					
				if(!(minSnowFogIntensity > 0)) minSnowFogIntensity = 0;					
				rainSound.audio.volume -= ((Time.deltaTime * 0.07f));
				windSound.audio.volume -= ((Time.deltaTime * 0.04f));
				windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
				if (!(stormClouds > 0)) stormClouds = 0;
				if (!(minRainIntensity > 0)) {
					minRainIntensity = 0;
					windZone.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
					windZone.gameObject.SetActive(false);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
						windZone.gameObject.SetActive(false);
					}
				}
				if (!(minRainIntensity < 1)) {
					windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 12);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				if (!(minFogIntensity > 0)) minFogIntensity = 0;
				if (!(fade > 0)) fade = 0;
				if (!(fadeStormClouds > 0)) fadeStormClouds = 0;
				if (!(time > 0)) time = 0;
				sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));		
				sunShaftScript.sunShaftIntensity += 0.005f;		
				if (!(sunShaftScript.sunShaftIntensity < 2)) {
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 2;
					sun.enabled = true;
					RenderSettings.fogDensity += ((0.00012f * (Time.deltaTime)));
					if (!(RenderSettings.fogDensity < fogDensity)) RenderSettings.fogDensity = fogDensity;
				}
				if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 0;
			}			
			// Forecast 9 thickens the heavy clouds and dims the sun shafts. It also moves linear
			// fog, GlobalFog and time back toward their clear values and brings no precipitation.
			if (weatherForecaster == 9) {
				// Here windControl rises 0.01 per second as in forecast 1, and the heavy layers
				// thicken at the same 0.04 per second, while rain, snow and mist drain away.
				windControl += (Time.deltaTime * 0.01f);
				fade += ((Time.deltaTime * 0.04f));
				fade2 += ((Time.deltaTime * 0.04f));
				butterfliesFade -= 0.04f;
				windyLeavesFade -= 0.04f;
				fadeStormClouds -= ((Time.deltaTime * 0.04f));
				time -= ((Time.deltaTime * 0.14f));
				sunIntensity -= 0.005f;
				sunShaftFade -= Time.deltaTime * 0.14f;
				minRainIntensity -= 1;
				minFogIntensity -= 0.04f;
				minHeavyRainMistIntensity -= 0.080f;
				minSnowFogIntensity -= 0.024f;
				minSnowIntensity -= 0.9f;
				stormClouds -= ((Time.deltaTime * 0.011f));
				overrideFog = false;
				dynamicSnowFade -= ((Time.deltaTime * 0.0095f));
				var cloudColor = heavyClouds.renderer.material.color;
				cloudColor.a = fade;
				heavyClouds.renderer.material.color = cloudColor;
				var layer1Color = heavyCloudsLayer1.renderer.material.color;
				layer1Color.a = fade2;
				heavyCloudsLayer1.renderer.material.color = layer1Color;
				var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
				layerLightColor.a = fade2;
				heavyCloudsLayerLight.renderer.material.color = layerLightColor;
				lightFlareObject.light.intensity -= 0.0022f;
				if(!(lightFlareObject.light.intensity > 0))  lightFlareObject.light.intensity = 0;
				// Linear fog climbs back toward the clear distances at 0.75 per call here, even
				// though the sky thickens.
				if (RenderSettings.fogMode == FogMode.Linear) {				
					RenderSettings.fogStartDistance += 0.75f;
					RenderSettings.fogEndDistance += 0.75f;
					if (!(RenderSettings.fogStartDistance < fogStartDistance)) RenderSettings.fogStartDistance = fogStartDistance;
					if (!(RenderSettings.fogEndDistance < fogEndDistance)) RenderSettings.fogEndDistance = fogEndDistance;
				}
				if (!(fade2 < 0.75f)) fade2 = 0.75f;
				if (!(dynamicSnowFade > 0.25f)) dynamicSnowFade = 0.25f;
				butterflies.particleEmitter.minEmission = butterfliesFade;
				butterflies.particleEmitter.maxEmission = butterfliesFade;
				if (!(butterfliesFade > 0)) butterfliesFade = 0;
				if (!(windyLeavesFade > 0)) windyLeavesFade = 0;
				snow.emissionRate = minSnowIntensity;
				snowMistFog.emissionRate = minSnowFogIntensity;
				rain.emissionRate = minRainIntensity;
				rainMist.emissionRate = minHeavyRainMistIntensity;
				if(!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;

				mistFog.particleEmitter.minEmission = minFogIntensity;
				mistFog.particleEmitter.maxEmission = minFogIntensity;
				windyLeaves.emissionRate = windyLeavesFade;
				fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
				fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));			
				fogScript.startDistance += (5 * (Time.deltaTime));
				// RenderSettings density thins 0.00012 per second and stops at 0.0005. Worked:
				// from 0.001 that takes about 4.2 s.
				RenderSettings.fogDensity -= ((0.00012f * (Time.deltaTime)));
				if (!(RenderSettings.fogDensity > 0.0005f)) RenderSettings.fogDensity = 0.0005f;
				if (!(fogScript.globalDensity > 0)) fogScript.globalDensity = 0;
				if (!(fogScript.startDistance < 300)) fogScript.startDistance = 300;
				if(!(minSnowIntensity > 0)) minSnowIntensity = 0;					
				if(!(minSnowFogIntensity > 0)) minSnowFogIntensity = 0;					
				rainSound.audio.volume -= ((Time.deltaTime * 0.07f));
				windSound.audio.volume -= ((Time.deltaTime * 0.04f));
				windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
				// Once the rain is gone, the wind zone stays active and its yaw is parked at 1, as
				// in forecast 1.
				if (!(minRainIntensity > 0)) {
					minRainIntensity = 0;
					windZone.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
					if (!(windZone.transform.eulerAngles.y > 0)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 1;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				if (!(minRainIntensity < 1)) {
					windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 5);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				// This is the only place forecast 9 touches the sun: it enables it once the mist
				// fog has drained and never turns it off.
				if (!(minFogIntensity > 0)) {
					minFogIntensity = 0;
					sun.enabled = true;
				}
				if (!(fadeStormClouds > 0)) fadeStormClouds = 0;
				if (!(stormClouds > 0)) stormClouds = 0;
				if (!(fade < 1)) fade = 1;
				if (!(time > 0)) time = 0;
				// The shafts fade 0.005 per call and are zeroed at 0.1, as in the storm branches.
				sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
				sunShaftScript.sunShaftIntensity -= 0.005f;
				if (!(sunShaftScript.sunShaftIntensity > 0.1f)) {
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 0;
				}
				if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 1;
			}
			// This runs only in months 5 to 7 inclusive. Outside them, forecast 10 leaves
			// everything as it is.
			if (weatherForecaster == 10 && monthCounter >= 5 && monthCounter <= 7) {
				// This is the months 5 to 7 variant of the clear pattern. Butterflies rise, the
				// partly cloudy layers are left alone and, with cloudType 2, only lightClouds5
				// shows.
				fade -= ((Time.deltaTime * 0.09f));
				fade2 -= ((Time.deltaTime * 0.08f));
				fadeStormClouds -= ((Time.deltaTime * 0.04f));
				windControl -= ((Time.deltaTime * 1f));
				time -= ((Time.deltaTime * 0.14f));
				sunShaftFade += Time.deltaTime * 0.14f;
				minRainIntensity -= 1;
				minFogIntensity -= 0.04f;
				minHeavyRainMistIntensity -= 0.080f;
				minSnowFogIntensity -= 0.024f;
				minSnowIntensity -= 0.9f;
				// Forecast 10 is the only branch that raises butterflies. They reach the cap of 3
				// after 75 calls.
				butterfliesFade += 0.04f;
				windyLeavesFade -= 0.04f;
				clearClouds -= ((Time.deltaTime * 1f));
				stormClouds -= ((Time.deltaTime * 0.011f));
				sunIntensity += 0.005f;
				sun.enabled = true;
				dynamicSnowFade -= ((Time.deltaTime * 0.0095f));
				overrideFog = false;
				var cloudColor = heavyClouds.renderer.material.color;
				cloudColor.a = fade;
				heavyClouds.renderer.material.color = cloudColor;
				var layer1Color = heavyCloudsLayer1.renderer.material.color;
				layer1Color.a = fade2;
				heavyCloudsLayer1.renderer.material.color = layer1Color;
				var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
				layerLightColor.a = fade2;
				heavyCloudsLayerLight.renderer.material.color = layerLightColor;
				(rainMist.emissionRate) = minHeavyRainMistIntensity;
				// The mist emitter was written just above, before the other emitters and before
				// this clamp, so once the mist is gone it is handed -0.08.
				if(!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;				
				lightFlareObject.light.intensity += 0.0022f;
				if(!(lightFlareObject.light.intensity < 1f))  lightFlareObject.light.intensity = 1f;
				if (RenderSettings.fogMode == FogMode.Linear) {				
					RenderSettings.fogStartDistance += 0.75f;
					RenderSettings.fogEndDistance += 0.75f;
					if (!(RenderSettings.fogStartDistance < fogStartDistance)) RenderSettings.fogStartDistance = fogStartDistance;
					if (!(RenderSettings.fogEndDistance < fogEndDistance)) RenderSettings.fogEndDistance = fogEndDistance;
				}
				if (!(fade2 > 0)) fade2 = 0;
				if (cloudType == 2) {
					lightClouds2.renderer.enabled = false;
					lightClouds3.renderer.enabled = false;
					lightClouds4.renderer.enabled = false;
					lightClouds5.renderer.enabled = true;
					highClouds1.renderer.enabled = false;
					highClouds2.renderer.enabled = false;
					mostlyCloudyClouds.renderer.enabled = false;
				}
				// The butterfly emitters get the value before its cap of 3 is applied on the next
				// line, so once capped they are handed about 3.04 on each call.
				butterflies.particleEmitter.minEmission = butterfliesFade;
				butterflies.particleEmitter.maxEmission = butterfliesFade;
				if (!(butterfliesFade < 3)) butterfliesFade = 3;
				if (!(windyLeavesFade > 0)) windyLeavesFade = 0;				
				// This branch drives rain and leaves through particleEmitter minEmission and
				// maxEmission instead of emissionRate.
				rain.particleEmitter.minEmission = minRainIntensity;
				rain.particleEmitter.maxEmission = minRainIntensity;
				mistFog.particleEmitter.minEmission = minFogIntensity;
				mistFog.particleEmitter.maxEmission = minFogIntensity;
				windyLeaves.particleEmitter.minEmission = windyLeavesFade;
				windyLeaves.particleEmitter.maxEmission = windyLeavesFade;
				fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
				fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));
				fogScript.startDistance += (5 * (Time.deltaTime));
				if (!(dynamicSnowFade > 0.25f)) dynamicSnowFade = 0.25f;
				if (!(fogScript.globalDensity > 0)) fogScript.globalDensity = 0;
				if (!(fogScript.startDistance < 300)) fogScript.startDistance = 300;
				// Snow and snow fog are lowered and floored here, but this branch writes neither
				// the snow nor the snowMistFog emitter, so those keep whatever rate another branch
				// last gave them.
				if(!(minSnowIntensity > 0)) minSnowIntensity = 0;					
				if(!(minSnowFogIntensity > 0)) minSnowFogIntensity = 0;					
				rainSound.audio.volume -= ((Time.deltaTime * 0.07f));
				windSound.audio.volume -= ((Time.deltaTime * 0.04f));
				windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
				if (!(stormClouds > 0)) stormClouds = 0;
				if (!(minRainIntensity > 0)) {
					minRainIntensity = 0;
					windZone.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
					windZone.gameObject.SetActive(false);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
							windZone.gameObject.SetActive(false);
					}
				}
				if (!(minRainIntensity < 1)) {
					windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 12);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				if (!(minFogIntensity > 0)) minFogIntensity = 0;			
				if (!(fade > 0)) fade = 0;
				if (!(fadeStormClouds > 0)) fadeStormClouds = 0;
				if (!(time > 0)) time = 0;
				sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));		
				sunShaftScript.sunShaftIntensity += 0.005f;				
				if (!(sunShaftScript.sunShaftIntensity < 2)) {
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 2;
					sun.enabled = true;
					RenderSettings.fogDensity += ((0.00012f * (Time.deltaTime)));
					if (!(RenderSettings.fogDensity < fogDensity)) RenderSettings.fogDensity = fogDensity;
				}
				if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 0;
			}
			// Only temperature is tested here, not temperatureType. overrideFog is not set, so the
			// GlobalFog handling below follows whatever the previous forecast left.
			if (weatherForecaster == 12 && temperature >= 33) {
				// Rain builds 0.2 per call, as slowly as light rain, but is capped at the storm
				// limit. Worked: a cap of 1000 takes 5000 calls, about 83 s at 60 calls a second.
				fade += ((Time.deltaTime * 0.04f));
				fade2 += ((Time.deltaTime * 0.04f));
				butterfliesFade -= 0.04f;
				windyLeavesFade -= 0.04f;
				fadeHorizonController += ((Time.deltaTime * 0.04f));
				fadeStormClouds += ((Time.deltaTime * 0.04f));
				time += ((Time.deltaTime * 0.0014f));
				windControlUp += 1;
				sunShaftFade -= Time.deltaTime * 0.14f;
				minRainIntensity += 0.2f;
				// Mist clouds rise 0.008 per call toward maxStormMistCloudsIntensity, as in the
				// storm branch of forecast 3.
				minFogIntensity += 0.008f;
				minSnowFogIntensity -= 0.024f;
				minSnowIntensity -= 0.9f;
				stormClouds += ((Time.deltaTime * 0.011f));
				sunIntensity -= 0.005f;
				dynamicSnowFade -= ((Time.deltaTime * 0.0095f));
				minHeavyRainMistIntensity += 0.008f;
				// This shares the storm-rain roll range with forecast 3. A different
				// weatherForecaster value still counts as a change, so the intensity is rolled
				// again.
				if (!(lastWeatherType == weatherForecaster)) if (randomizedPrecipitation == true) {
					randomizedRainIntensity = (int)UnityEngine.Random.Range(400, maxStormRainIntensity);
					currentGeneratedIntensity = randomizedRainIntensity;
					lastWeatherType = weatherForecaster;
				}
				if (RenderSettings.fogMode == FogMode.Linear) {				
					RenderSettings.fogStartDistance -= 0.75f;
					RenderSettings.fogEndDistance -= 0.75f;
					if (!(RenderSettings.fogStartDistance > stormyFogDistanceStart)) RenderSettings.fogStartDistance = stormyFogDistanceStart;
					if (!(RenderSettings.fogEndDistance > stormyFogDistance)) RenderSettings.fogEndDistance = stormyFogDistance;
				}
				// The wind zone starts turning 3 degrees per second once rain reaches 1. At 0.2
				// per call this takes about 5 calls from 0, and the turn is capped at 180.
				if (!(minRainIntensity < 1)) {
					windZone.transform.Rotate(Vector3.up * Time.deltaTime * 3);
					windZone.gameObject.SetActive(true);
				}				
				if (!(windZone.transform.eulerAngles.y < 180)) {
					var windEuler = windZone.transform.eulerAngles;
					windEuler.y = 180;
					windZone.transform.eulerAngles = windEuler;
				}
				var cloudColor = heavyClouds.renderer.material.color;
				cloudColor.a = fade;
				heavyClouds.renderer.material.color = cloudColor;
				var layer1Color = heavyCloudsLayer1.renderer.material.color;
				layer1Color.a = fade2;
				heavyCloudsLayer1.renderer.material.color = layer1Color;
				var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
				layerLightColor.a = fade2;
				heavyCloudsLayerLight.renderer.material.color = layerLightColor;
				if (!(fade2 < 0.75f)) fade2 = 0.75f;
				butterflies.particleEmitter.minEmission = butterfliesFade;
				butterflies.particleEmitter.maxEmission = butterfliesFade;
				if (!(butterfliesFade > 0)) butterfliesFade = 0;
				if (!(windyLeavesFade > 0)) windyLeavesFade = 0;
				if (!(dynamicSnowFade > 0.25f)) dynamicSnowFade = 0.25f;
				snow.emissionRate = minSnowIntensity;
				snowMistFog.emissionRate = minSnowFogIntensity;
				rain.emissionRate = minRainIntensity;
				rainMist.emissionRate = minHeavyRainMistIntensity;
				mistFog.particleEmitter.minEmission = minFogIntensity;
				mistFog.particleEmitter.maxEmission = minFogIntensity;
				windyLeaves.emissionRate = windyLeavesFade;
				// The mist cap applies after the emitter is set, so the emitter gets the uncapped
				// value for that call.
				if (!(minHeavyRainMistIntensity < maxHeavyRainMistIntensity)) minHeavyRainMistIntensity = maxHeavyRainMistIntensity;
				RenderSettings.fogDensity -= ((0.00012f * (Time.deltaTime)));
				if (!(RenderSettings.fogDensity > 0.0006f)) {
					RenderSettings.fogDensity = 0.0006f;
					fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
					fogScript.globalDensity += ((0.0008f * (Time.deltaTime)));
					fogScript.startDistance -= (5 * (Time.deltaTime));					
					if (!(fogScript.startDistance > 30)) {
						fogScript.startDistance = 30;
						fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));
					}
					if(!overrideFog) fogScript.globalDensity += ((0.0005f * (Time.deltaTime)));
					if(!overrideFog) if (!(fogScript.globalDensity < 0.0038f)) fogScript.globalDensity = 0.0038f;
				}
				if (overrideFog == true) {
					fogScript.globalDensity -= ((0.0010f * (Time.deltaTime)));
					if (!(fogScript.globalDensity > 0.0038f)) fogScript.globalDensity = 0.0038f;
				}
				if(!(minSnowIntensity > 0)) minSnowIntensity = 0;					
				if(!(minSnowFogIntensity > 0)) minSnowFogIntensity = 0;					
				// Rain and wind sounds rise 0.01 per second with no cap in this branch, while the
				// snowy wind fades.
				rainSound.audio.volume += ((Time.deltaTime * 0.01f));
				windSound.audio.volume += ((Time.deltaTime * 0.01f));
				windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
				if (!(randomizedPrecipitation)) 				
				if (!(minRainIntensity < maxStormRainIntensity)) minRainIntensity = maxStormRainIntensity;
				if (randomizedPrecipitation) 
				if (!(minRainIntensity < currentGeneratedIntensity)) minRainIntensity = currentGeneratedIntensity;
				if (!(minFogIntensity < maxStormMistCloudsIntensity)) minFogIntensity = maxStormMistCloudsIntensity;
				if (!(stormClouds < 0.55f)) stormClouds = 0.55f;
				if (!(fade2 < 0.75f)) fade2 = 0.75f;
				if (!(fade < 1)) fade = 1;
				if (!(fadeStormClouds < 1)) fadeStormClouds = 1;
				// Forecast 12 dims the shafts like the storm branches but leaves the lens flare
				// and the sun untouched.
				sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
				sunShaftScript.sunShaftIntensity -= 0.005f;
				if (!(sunShaftScript.sunShaftIntensity > 0.1f)) {
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 0;
				}
				if (!(time < 1)) time = 1;
				if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 1;
			}
			// This runs only in months 8 to 10 inclusive.
			if (weatherForecaster == 13 && monthCounter >= 8 && monthCounter <= 10) {
				// Forecast 13 follows the clear pattern of forecast 11, including the shafts
				// jumping to 2 once fade2 is 0, but here windy leaves rise instead of fall.
				fade -= ((Time.deltaTime * 0.09f));
				fade2 -= ((Time.deltaTime * 0.08f));
				butterfliesFade -= 0.04f;
				// Forecast 13 is the only branch that raises windy leaves. They reach the cap of 6
				// after 150 calls.
				windyLeavesFade += 0.04f;
				fadeStormClouds -= ((Time.deltaTime * 0.04f));
				windControl -= ((Time.deltaTime * 1f));
				time -= ((Time.deltaTime * 0.14f));
				sunShaftFade += Time.deltaTime * 0.14f;
				minRainIntensity -= 1;
				minFogIntensity -= 0.04f;
				minHeavyRainMistIntensity -= 0.080f;
				minSnowFogIntensity -= 0.024f;
				minSnowIntensity -= 0.9f;
				stormClouds -= ((Time.deltaTime * 0.011f));
				sunIntensity += 0.005f;
				sun.enabled = true;
				dynamicSnowFade -= ((Time.deltaTime * 0.0095f));
				overrideFog = false;
				var cloudColor = heavyClouds.renderer.material.color;
				cloudColor.a = fade;
				heavyClouds.renderer.material.color = cloudColor;
				var layer1Color = heavyCloudsLayer1.renderer.material.color;
				layer1Color.a = fade2;
				heavyCloudsLayer1.renderer.material.color = layer1Color;
				var layerLightColor = heavyCloudsLayerLight.renderer.material.color;
				layerLightColor.a = fade2;
				heavyCloudsLayerLight.renderer.material.color = layerLightColor;
				lightFlareObject.light.intensity += 0.0022f;
				if(!(lightFlareObject.light.intensity < 1f))  lightFlareObject.light.intensity = 1f;
				if (RenderSettings.fogMode == FogMode.Linear) {				
					RenderSettings.fogStartDistance += 0.75f;
					RenderSettings.fogEndDistance += 0.75f;
					if (!(RenderSettings.fogStartDistance < fogStartDistance)) RenderSettings.fogStartDistance = fogStartDistance;
					if (!(RenderSettings.fogEndDistance < fogEndDistance)) RenderSettings.fogEndDistance = fogEndDistance;
				}
				if (!(fade2 > 0)) {
					fade2 = 0;
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 2;
				}
				// With cloudType 2 the layer set matches forecast 4: lightClouds2 and highClouds1.
				if (cloudType == 2) {
					lightClouds2.renderer.enabled = true;
					lightClouds3.renderer.enabled = false;
					lightClouds4.renderer.enabled = false;
					lightClouds5.renderer.enabled = false;
					highClouds1.renderer.enabled = true;
					highClouds2.renderer.enabled = false;
					mostlyCloudyClouds.renderer.enabled = false;
				}
				butterflies.particleEmitter.minEmission = butterfliesFade;
				butterflies.particleEmitter.maxEmission = butterfliesFade;
				// Windy leaves are capped before the emitter write below, so the emitter never
				// receives more than 6.
				if (!(windyLeavesFade < 6)) windyLeavesFade = 6;
				snow.emissionRate = minSnowIntensity;
				snowMistFog.emissionRate = minSnowFogIntensity;
				rain.emissionRate = minRainIntensity;
				rainMist.emissionRate = minHeavyRainMistIntensity;
				if(!(minHeavyRainMistIntensity > 0)) minHeavyRainMistIntensity = 0;

				mistFog.particleEmitter.minEmission = minFogIntensity;
				mistFog.particleEmitter.maxEmission = minFogIntensity;
				windyLeaves.emissionRate = windyLeavesFade;
				if (!(butterfliesFade > 0)) butterfliesFade = 0;
				fogScript = (GlobalFog)cameraThing.camera.GetComponent(typeof(GlobalFog));
				fogScript.globalDensity -= ((0.0005f * (Time.deltaTime)));			
				fogScript.startDistance += (5 * (Time.deltaTime));
				if (!(dynamicSnowFade > 0.25f)) dynamicSnowFade = 0.25f;
				if (!(fogScript.globalDensity > 0)) fogScript.globalDensity = 0;
				if (!(fogScript.startDistance < 300)) fogScript.startDistance = 300;
				if(!(minSnowIntensity > 0)) minSnowIntensity = 0;					
				if(!(minSnowFogIntensity > 0)) minSnowFogIntensity = 0;					
				rainSound.audio.volume -= ((Time.deltaTime * 0.07f));
				windSound.audio.volume -= ((Time.deltaTime * 0.04f));
				windSnowSound.audio.volume -= ((Time.deltaTime * 0.04f));
				if (!(stormClouds > 0)) stormClouds = 0;
				if (!(minRainIntensity > 0)) {
					minRainIntensity = 0;
					windZone.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
					windZone.gameObject.SetActive(false);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
							windZone.gameObject.SetActive(false);
					}
				}
				if (!(minRainIntensity < 1)) {
					windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 12);
					if (!(windZone.transform.eulerAngles.y > 1)) {
						var windEuler = windZone.transform.eulerAngles;
						windEuler.y = 0;
						windZone.transform.eulerAngles = windEuler;
					}
				}
				if (!(minFogIntensity > 0)) minFogIntensity = 0;			
				if (!(fade > 0)) fade = 0;
				if (!(fadeStormClouds > 0)) fadeStormClouds = 0;
				if (!(time > 0)) time = 0;
				sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));		
				sunShaftScript.sunShaftIntensity += 0.005f;				
				if (!(sunShaftScript.sunShaftIntensity < 2)) {
					sunShaftScript = (SunShafts)cameraThing.camera.GetComponent(typeof(SunShafts));
					sunShaftScript.sunShaftIntensity = 2;
					sun.enabled = true;
					RenderSettings.fogDensity += ((0.00012f * (Time.deltaTime)));
					if (!(RenderSettings.fogDensity < fogDensity)) RenderSettings.fogDensity = fogDensity;
				}
				if (!(dayLength < 0)) if (!(dayLength > 15)) fade = 0;
			}
		}
}
