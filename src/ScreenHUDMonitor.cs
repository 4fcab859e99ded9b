/*
 * Hands its map frame to the minimap on wake, and plays the Intro animation once no object named
 * screen_title exists, then disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ScreenHUDMonitor : MonoBehaviour
{
    [SerializeField] private MiniMapScript map;
    [SerializeField] private RectTransform mapFrame;

    public virtual void Awake()
    {
        map.windowSmall = mapFrame;
    }

    public virtual void Update()
    {
        if (null == GameObject.Find("screen_title"))
        {
            var anim = GetComponent<Animator>();
            anim.Play("Intro");
            this.enabled = false;
        }
    }
}
