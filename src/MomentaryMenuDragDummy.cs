using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class MomentaryMenuDragDummy : MonoBehaviour, 
    IBeginDragHandler, 
    IEndDragHandler,
    IDragHandler
{
    private RectTransform xform;
    private Transform parentXform;
    private MomentaryMenu menu;
    private CanvasGroup canvasGroup;

    public virtual void Awake()
    {
        xform = (RectTransform) GetComponent(typeof(RectTransform));
        parentXform = xform.parent;
        menu = (MomentaryMenu) parentXform.GetComponent(typeof(MomentaryMenu));
        canvasGroup = (CanvasGroup) GetComponent(typeof(CanvasGroup));
    }

    public virtual void OnBeginDrag(PointerEventData pointerData)
    {
        // Moved up to its canvas while dragging so it can follow the pointer and is still drawn.
        // With raycasts off, the object under the pointer receives the drop instead of the dummy.
        xform.SetParent(xform.GetComponentInParent<Canvas>().transform);
        canvasGroup.blocksRaycasts = false;
    }

    public virtual void OnDrag(PointerEventData pointerData)
    {
        xform.anchoredPosition = pointerData.position;
    }

    public virtual void OnEndDrag(PointerEventData pointerData)
    {
        // Closes the menu first, then reattaches without keeping world position, and resets
        // position and scale to the parent's origin.
        menu.OnDrop();
        canvasGroup.blocksRaycasts = true;
        xform.SetParent(parentXform, false);
        xform.anchoredPosition = Vector2.zero;
        xform.localScale = Vector3.one;
    }
}
