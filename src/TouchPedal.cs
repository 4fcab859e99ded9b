using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

[System.Serializable]
public class TouchPedal : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerUpHandler, IPointerExitHandler {
  public Transform graphic;

  // list of pointerIds of pointers that originally pressed this button
  private List<int> pointersDown = new List<int>();
  // the subset of the above list of pointers that are within our bounds
  private List<int> pointersDownInBounds = new List<int>();

  [System.NonSerialized]
  private static Quaternion rotationPressed = Quaternion.Euler(45, 0, 0);
  [System.NonSerialized]
  private static Quaternion rotationReleased = Quaternion.identity;

  /// <summary>
  /// Only pointers that went down on this pedal count. Sliding off releases it, and sliding back
  /// presses it again.
  /// </summary>
  public virtual bool IsPressed() {
    return 0 < pointersDownInBounds.Count;
  }

  public virtual void OnPointerDown(PointerEventData pointerData) {
    pointersDown.Add(pointerData.pointerId);
    pointersDownInBounds.Add(pointerData.pointerId);
  }

  public virtual void OnPointerUp(PointerEventData pointerData) {
    // PointerUp events will be multiply reported by the EventSystem, depending on how
    // many raycast handlers were hit by it.
    pointersDownInBounds.RemoveAll(delegate(int id) { return id == pointerData.pointerId; });
    pointersDown.RemoveAll(delegate(int id) { return id == pointerData.pointerId; });
  }

  public virtual void OnPointerEnter(PointerEventData pointerData) {
    // PointerEnter events will be multiply reported by the EventSystem, depending on how
    // many raycast handlers were hit by it.
    if (pointersDown.Contains(pointerData.pointerId)) {
      // A pointer that went down elsewhere is never added here.
      pointersDownInBounds.Add(pointerData.pointerId);
    }
  }

  public virtual void OnPointerExit(PointerEventData pointerData) {
    // PointerExit events will be multiply reported by the EventSystem, depending on how
    // many raycast handlers were hit by it.
    pointersDownInBounds.RemoveAll(delegate(int id) { return id == pointerData.pointerId; });
  }

  public virtual void Update() {
    var rotationTarget = IsPressed() ? rotationPressed : rotationReleased;
    // The graphic moves halfway to the target each frame, reaching 87.5% after three frames, so
    // the rate depends on frame rate.
    graphic.localRotation = Quaternion.Slerp(graphic.localRotation, rotationTarget, 0.5f);
  }
}
