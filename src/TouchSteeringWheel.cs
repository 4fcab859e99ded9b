/*
 * Steers from a horizontal drag. The first pointer pressed on the wheel is tracked, and its
 * sideways offset from where it landed becomes a turn amount in -1..1. Update rotates the wheel
 * graphic to match, easing back once released. A quick tap on the horn object sounds the truck's
 * horn.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class TouchSteeringWheel : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler  {
  public GameObject touchHorn;
  public TruckScript truckScript;

  private Transform xform;

  private float turnAmount;
  /// <summary>
  /// -99 marks that no pointer is tracked, since it is not a touch id or one of the small negative
  /// mouse ids.
  /// </summary>
  private int pointerIdNone = -99;
  private int pointerIdDown = -99;
  private float pointerOriginX;

  public virtual float amount {
    get { return turnAmount; }
  }

  public virtual void OnPointerDown (PointerEventData pointerData) {
    if (pointerIdNone == pointerIdDown) {
      pointerIdDown = pointerData.pointerId;

      pointerOriginX = pointerData.position.x;
      // With the drag threshold off, OnDrag fires from the first pixel of motion.
      pointerData.useDragThreshold = false;
    }
  }

  public virtual void OnPointerUp (PointerEventData pointerData) {
    if (pointerData.pointerId == pointerIdDown) {
      pointerIdDown = pointerIdNone;
    }

    // Only a release within 0.333 s of the press counts as a tap, and the press must have started
    // on the horn.
    if (Time.realtimeSinceStartup - pointerData.clickTime < 0.333f) {
      if (touchHorn == pointerData.rawPointerPress) {
        truckScript.Truck_Horn();
      }
    }
  }

  public virtual void OnDrag (PointerEventData pointerData) {
    if (pointerData.pointerId == pointerIdDown) {
      var diff = pointerData.position.x - pointerOriginX;
      // A drag of a fifth of the screen width gives full lock. On a 1000 px screen, 100 px gives
      // 0.5 and 300 px clamps to 1.
      turnAmount = (diff / (Screen.width * 0.2f));
      turnAmount = Mathf.Clamp(amount, -1.0f, 1.0f);
    }
  }

  public virtual void Awake() {
    xform = (Transform) GetComponent(typeof(Transform));
  }

  public virtual void Update() {
    // With no pointer held, the turn loses 15% a frame and the wheel drifts to center.
    if (pointerIdNone == pointerIdDown) turnAmount *= 0.85f;

    float realTurn = turnAmount;
    if (SetupScript.use_steering_tilt) {
      // With tilt steering on, device tilt adds to the touch amount before clamping.
      realTurn = Mathf.Clamp(realTurn + Input.acceleration.x, -1.0f, 1.0f);
    }

    // An amount of 1 rotates the graphic -90 degrees about z.
    xform.localRotation = Quaternion.Euler(0, 0, realTurn * -90);
  }
}
