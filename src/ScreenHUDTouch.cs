/*
 * Hides the touch HUD canvas while the GUI script reports itself visible. The object deactivates
 * itself on wake, so Update runs only after something activates it again.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ScreenHUDTouch : MonoBehaviour
{
    public TouchSteeringWheel steeringWheel;
    public TouchPedal accelerator;
    public TouchPedal brake;
    [SerializeField] private MiniMapScript map;
    [SerializeField] private RectTransform mapFrame;
    private GUIScript gui;
    private Canvas canvas;

    public virtual void Awake()
    {
        gameObject.SetActive(false);
        canvas = (Canvas) GetComponent(typeof(Canvas));
    }

    public virtual void Update()
    {
        // The GUI script is searched for every frame until one is found.
        if (null == gui)
            gui = (GUIScript) FindObjectOfType(typeof(GUIScript));
        if (null != gui)
            canvas.enabled = !gui.IsVisible();
    }
}
