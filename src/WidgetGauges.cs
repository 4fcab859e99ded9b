/*
 * Each LateUpdate turns the truck's fuel, rear-left wheel rpm, headlight state and shift direction
 * into needle rotations, colors and a gear marker.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WidgetGauges : MonoBehaviour
{

    [SerializeField] TruckScript truckScript;

    [SerializeField] RectTransform fuelNeedleXform;    
    [SerializeField] Image fuelNeedleImage;
    [SerializeField] float fuelNeedleAngleExtent = 120f;

    [SerializeField] RectTransform speedNeedleXform;
    [SerializeField] float speedNeedleAngleExtent = 120f;

    [SerializeField] GameObject gearForward;
    [SerializeField] GameObject gearReverse;

    [SerializeField] Image headlightsImage;

    public void LateUpdate()
    {
        // Waits until the wheel that supplies the speed exists.
        if (null == truckScript.cc_script || null == truckScript.cc_script.WheelRL.m_wheel) return;

        var fuel = truckScript.truck_data[truckScript.akt_truck].tank / 100f;
        // Below 12.5 percent fuel the needle turns red.
        fuelNeedleImage.color = fuel >= 0.125f ? Color.white : Color.red;
        fuelNeedleAngleExtent = Mathf.Abs(fuelNeedleAngleExtent);        // just to be sure
        var angle = Mathf.Lerp(-fuelNeedleAngleExtent, fuelNeedleAngleExtent, fuel);
        // A tank of 50 gives fuel 0.5 and angle 0, which is the center of the dial; negating the
        // angle turns rising values clockwise.
        fuelNeedleXform.localRotation = Quaternion.Euler(0, 0, -angle);

        var speed = truckScript.cc_script.WheelRL.m_wheel.rpm / 12.5f;
        speedNeedleAngleExtent = Mathf.Abs(speedNeedleAngleExtent);      // just to be sure
        // Rpm divided by 12.5 is the speed, and 120 is full scale, so 750 rpm reads 60 and sits at
        // the center; Lerp clamps higher speeds.
        var speedAngle = Mathf.Lerp(-speedNeedleAngleExtent, speedNeedleAngleExtent, speed / 120f);
        speedNeedleXform.localRotation = Quaternion.Euler(0, 0, -speedAngle);

        headlightsImage.color = new Color(1, 1, 1, truckScript.AreHeadlightsOn() ? 1f : 0.25f);

        gearForward.SetActive(truckScript.GetShiftDirection() > 0);
        // A shift direction of zero or below shows reverse.
        gearReverse.SetActive(!gearForward.activeSelf);
    }
}
