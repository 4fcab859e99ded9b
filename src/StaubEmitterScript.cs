/*
 * Every half second, turns a dust particle emitter on or off from the rear-left wheel's rpm and
 * the scene lighting, and scales particle lifetime and emission rate with that speed. For example,
 * rpm 450 gives speed 30 and faktor 1, so energy runs from 3 to 6 and emission is 20.
 */
using UnityEngine;

public class StaubEmitterScript : MonoBehaviour {
  public TruckScript steuer_script;
  public ParticleEmitter emitter;
  public float faktor;
  private float staub_timer;
  public GameObject unistorm_sun;

  public void Start() {
    unistorm_sun = GameObject.Find("Sun_Moon");
  }

  public void Update() {
    // Does nothing until the wheel collider exists.
    if (steuer_script.cc_script.WheelRL.m_wheel == null) return;
    if (Time.time > staub_timer) {
      var speed = Mathf.Abs(steuer_script.cc_script.WheelRL.m_wheel.rpm/15);
      // speed of 1 or more means an absolute rpm of at least 15.
      if (speed >= 1)emitter.emit = true;
      else emitter.emit = false;
      // Dark ambient light or a dim or disabled sun light turns the dust off whatever the speed.
      if (RenderSettings.ambientLight.r <= 0.2f) emitter.emit = false;
      if (unistorm_sun != null)
        if (((Light)unistorm_sun.GetComponent(typeof(Light))).color.r <= 0.3f ||
          ((Light)unistorm_sun.GetComponent(typeof(Light))).enabled == false) emitter.emit = false;
      faktor = speed * 50f / 100f / 15f;
      emitter.minSize = 1;
      emitter.maxSize = 4;
      emitter.minEnergy = 1 + 2 * faktor;
      emitter.maxEnergy = 1 + 5 * faktor;
      emitter.minEmission = 10 + 10 * faktor;
      emitter.maxEmission = 10 + 10 * faktor;
      staub_timer = Time.time + 0.5f;
    }
  }
	
}
