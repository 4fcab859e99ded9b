/*
 * Turns pointer input into camera motion: a single dragging pointer rotates the cockpit view and
 * sets an orbit velocity, and two or more pointers pinch to zoom. The event handlers maintain
 * pointersDown, orbitVelocity and zoomDistPrev. Update reads them each frame to apply a decaying
 * orbit and to zoom by the change in finger spacing. Positions are scaled to the screen size so
 * gestures behave alike across resolutions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class TouchCamera : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {
  public CamMouseOrbit cameraScript;
  private CockpitScript cockpit;
  public bool orbitIsLocked;
  public float orbitDecay = 0.85f;
  public float zoomSensitivity = 7.0f;

  /// <summary>
  /// Pressed pointer ids in the order they went down. Only index 0 can orbit, and indexes 0 and 1
  /// define the pinch.
  /// </summary>
  private List<int> pointersDown = new List<int>(11);
  private Vector2 orbitVelocity = Vector2.zero;
  private float zoomDistPrev;

  public virtual void Update () {
    if (cockpit == null) cockpit = FindObjectOfType<CockpitScript>();
    if (1 == pointersDown.Count) cockpit.RotateCamera(0.0f, 0.0f);

    // The velocity is in screen-normalized units per second, and this scales it into the orbit
    // step for this frame. For example, velocity (1, 0) over a 0.02 s frame orbits 3.6 on x.
    Vector2 orbit = orbitVelocity * Time.deltaTime;
    orbit.x *= 180.0f;
    orbit.y *= 90.0f;

    if (orbitIsLocked) {
      orbitVelocity = Vector2.zero;
    } else {
      cameraScript.Orbit(orbit.x, orbit.y);
      // Shrinking the velocity each frame lets a flick coast to a stop. After 10 frames about 20%
      // of it remains.
      orbitVelocity *= orbitDecay;
    }

    if (pointersDown.Count > 1) {
      var zoomDist = CalcZoomDist();
      // Spreading the fingers raises zoomDist and lowers distance. A spacing change of 0.1 moves
      // the camera by 0.7.
      cameraScript.distance -= (zoomDist - zoomDistPrev) * zoomSensitivity;
      zoomDistPrev = zoomDist;
    }
  }

  public virtual void OnDrag (PointerEventData pointerData) {
    // The velocity below divides by deltaTime, so a frame with zero elapsed time is skipped.
    if (Time.deltaTime == 0) return;

    // Only the sole pressed pointer orbits, so drags during a pinch are ignored.
    if (1 == pointersDown.Count && 0 == pointersDown.IndexOf(pointerData.pointerId)) {
      Vector2 delta = NormalizeToScreen(pointerData.delta);

      // avoid massive spikes from touch motion after alt-tab, rejoining mouse window, etc
      orbitVelocity = delta / Time.deltaTime;
      orbitVelocity.x = Mathf.Clamp(orbitVelocity.x, -3.0f, 3.0f);
      orbitVelocity.y = Mathf.Clamp(orbitVelocity.y, -3.0f, 3.0f);

      cockpit.RotateCamera(delta.y * 45.0f, delta.x * 90.0f);
    }
  }

  public virtual void OnPointerDown (PointerEventData pointerData) {
    pointersDown.Add(pointerData.pointerId);
    // A new press cancels any coasting orbit.
    orbitVelocity = Vector2.zero;
    // A fresh baseline on reaching two pointers keeps the first zoom frame from jumping by the
    // whole finger spacing.
    if (2 == pointersDown.Count) zoomDistPrev = CalcZoomDist();
  }

  public virtual void OnPointerUp (PointerEventData pointerData) {
    pointersDown.Remove(pointerData.pointerId);
    // After a lift leaves exactly two pointers, the pair may differ from before, so the baseline
    // is retaken.
    if (2 == pointersDown.Count) zoomDistPrev = CalcZoomDist();
  }

  private float CalcZoomDist() {
    float dist;
    if (1 < pointersDown.Count) {
      var p1 = NormalizeToScreen(GetPointerPosition(pointersDown[0]));
      var p2 = NormalizeToScreen(GetPointerPosition(pointersDown[1]));
      dist = Vector2.Distance(p1, p2);
    } else {
      dist = 0;
    }
    return dist;
  }

  private static Vector2 GetPointerPosition(int pointerId) {
    Vector2 rval = Vector2.zero;
    // Id -1 is the left mouse button in the event system, so the mouse position stands in for a
    // touch.
    if (-1 == pointerId) {
      rval = Input.mousePosition;
    } else {
      // The pointer id is the finger id, which stops matching the touch index once an earlier
      // finger lifts.
      for (int i = 0; i < Input.touchCount; i++) {
        if (Input.GetTouch(i).fingerId == pointerId) rval = Input.GetTouch(i).position;
      }
    }
    return rval;
  }

  /// <summary>
  /// Convert a position to a value relative to the size of the screen.
  /// </summary>
  private static Vector2 NormalizeToScreen(Vector2 value) {
    value.x = value.x / Screen.width;
    value.y = value.y / Screen.height;

    // Both axes are now 0..1, and the longer side is stretched so a unit is the same length on
    // both. At 1920x1080 the aspect is 1.78, so x spans 0..1.78; at 1080x1920 y spans 0..1.78.
    var aspect = ((float) Screen.width) / Screen.height;
    const float aspectUnit = 1.0f;
    if (aspectUnit < aspect) {
      value.x *= aspect;
    } else {
      value.y /= aspect;
    }

    return value;
  }
}
