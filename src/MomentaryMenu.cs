/*
 * Runs a press-and-release menu: a pointer press fires onOpen, while a click, a drop reported
 * through OnDrop and Start each fire onClose, so the menu begins closed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

[System.Serializable]
public class MomentaryMenu : MonoBehaviour,
    IPointerDownHandler,
    IPointerClickHandler
{
    public UnityEvent onOpen;
    public UnityEvent onClose;

    public virtual void Start()
    {
        onClose.Invoke();
    }

    public virtual void OnPointerDown(PointerEventData pointerData)
    {
        onOpen.Invoke();
    }

    public virtual void OnDrop()
    {
        onClose.Invoke();
    }

    public virtual void OnPointerClick(PointerEventData pointerData)
    {
        onClose.Invoke();
    }
}
