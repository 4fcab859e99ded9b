/*
 * Each late update shows shiftReverse when the truck's shift direction is zero or more and
 * shiftForward otherwise, and makes the button usable only while shifting is allowed.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ShifterButton : MomentaryMenuButton
{
    public Image shiftImage;
    public Sprite shiftForward;
    public Sprite shiftReverse;
    public TruckScript truckScript;

    public virtual void LateUpdate()
    {
        shiftImage.sprite = (truckScript.GetShiftDirection() >= 0) ? shiftReverse : shiftForward;
        button.interactable = truckScript.CanShiftDirection();
    }
}
