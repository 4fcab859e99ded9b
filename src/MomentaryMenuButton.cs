using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class MomentaryMenuButton : MonoBehaviour, 
    IPointerClickHandler,
    IDropHandler, //dropping over this button
    IPointerEnterHandler
{
    protected Button button;

    /// <summary>
    /// Dropping the drag dummy onto this button clicks it, so press, drag and release picks an
    /// entry.
    /// </summary>
    public virtual void OnDrop(PointerEventData pointerData)
    {
        button.onClick.Invoke();
    }

    public virtual void OnPointerClick(PointerEventData pointerData)
    {
        // The Button on this object runs onClick for the click itself.
    }

    public virtual void OnPointerEnter(PointerEventData pointerData)
    {
        Debug.Log("Entered " + name);
    }

    /// <summary>
    /// The handlers use this Button, so the object must carry one.
    /// </summary>
    public virtual void Awake()
    {
        button = GetComponent<Button>();
    }
}
