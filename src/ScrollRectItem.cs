/*
 * Keeps a selected UI item in view. When the item becomes the EventSystem's selected object,
 * Update works out the item's rect in the space of the ScrollRect content. ScrollPercent then
 * turns that rect into a normalized scroll position on each enabled axis.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollRectItem : MonoBehaviour {
  #region Methods
  /// <summary>
  /// Computes the visible window from the current percent, moves it just far enough to contain the
  /// item, and converts the result back to a percent clamped to 0..1. Example: with a view of 100
  /// and content of 300 starting at 0, percent 0 gives the window 0..100; an item spanning 150..180
  /// moves scrollMin to 80, so the result is 80/200 = 0.4.
  /// </summary>
  static float ScrollPercent(float scrollRectSize, float contentRectSize, float contentRectMin, float itemRectMin, float itemRectMax, float scrollPercentCurrent) {
    float scrollAreaSize = contentRectSize - scrollRectSize;
    float scrollMin = contentRectMin + scrollAreaSize * scrollPercentCurrent;
    float scrollMax = scrollMin + scrollRectSize;

    if (itemRectMax > scrollMax) {
      // Position up
      scrollMin = itemRectMax - scrollRectSize;
    } else if (itemRectMin < scrollMin) {
      // Position down
      scrollMin = itemRectMin;
    }

    float newScrollPercent = (scrollMin - contentRectMin) / scrollAreaSize;
    return Mathf.Clamp01(newScrollPercent);
  }
  #endregion

  #region Variables
  ScrollRect scrollRect;
  RectTransform scrollRectXform;
  RectTransform contentXform;
  RectTransform itemXform;

  bool itemSelected;
  #endregion

  #region Runtime

  void Start() {
    itemXform = GetComponent<RectTransform>();

    scrollRect = GetComponentInParent<ScrollRect>();
    scrollRectXform = scrollRect.GetComponent<RectTransform>();

    contentXform = scrollRect.content;
  }

  void Update() {
    // Check if we're the selected element
    EventSystem eventSystem = EventSystem.current;
    if (eventSystem == null) {
      itemSelected = false;
      return;
    }

    bool wasSelected = itemSelected;
    itemSelected = (gameObject == eventSystem.currentSelectedGameObject);

    // Only update scroll position if we have become selected
    if (wasSelected || !itemSelected) {
      return;
    }

    // Find our position relative to the top of the scrolling area
    Rect itemRect = itemXform.rect;
    // Adds each ancestor's localPosition, stopping at the content transform, so itemRect ends up
    // in the content's local space.
    for (RectTransform xform = itemXform; xform != contentXform; xform = (RectTransform)xform.parent) {
      itemRect.center += (Vector2)xform.localPosition;
    }

    // Compute scroll percent
    if (scrollRect.vertical) {
      scrollRect.verticalNormalizedPosition = ScrollPercent(scrollRectXform.rect.height, contentXform.rect.height, contentXform.rect.yMin, itemRect.yMin, itemRect.yMax, scrollRect.verticalNormalizedPosition);
    }

    // Compute scroll percent
    if (scrollRect.horizontal) {
      scrollRect.horizontalNormalizedPosition = ScrollPercent(scrollRectXform.rect.width, contentXform.rect.width, contentXform.rect.xMin, itemRect.xMin, itemRect.xMax, scrollRect.horizontalNormalizedPosition);
    }
  }

  #endregion
}
