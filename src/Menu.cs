using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public class Menu : MonoBehaviour
{
    // Interfaces ==============================================================
    /// <summary>
    /// The UI control to pull visibility state from.
    /// </summary>
    public Toggle toggle;

    /// <summary>
    /// This menu's default sub menu.
    /// </summary>
    public Menu subMenuDefault;

    /// <summary>
    /// Notifies when the menu's visibility state is changed to true.
    /// </summary>
    public UnityEvent onMenuVisible;


    // Settings ================================================================

    /// <summary>
    /// The UI control to focus when this menu is opened.
    /// </summary>
    [SerializeField]
    private Selectable selectedDefault;


    // Internal ================================================================

    /// <summary>
    /// Any of a hierarchy of menus is open.
    /// </summary>
    public static bool IsAnyVisible ()
    {
        if (null == menuRootInstance) {
            return false;
        }

        return menuRootInstance.gameObject.activeSelf;
    }

    /// <summary>
    /// Any of menu or frame the menu was closed in has input capture.
    /// </summary>
    static long frameClosed = -1;
    /// <summary>
    /// This is also true on the frame a menu closed, so gameplay does not handle the closing input
    /// again.
    /// </summary>
    public static bool IsInputCaptured ()
    {
        return IsAnyVisible() || Time.frameCount == frameClosed;
    }

    public void SetVisible (bool isVisible)
    {
        // Set before the refresh so that showing a menu also opens every ancestor menu.
        this.isVisible = isVisible;

        RefreshHierarchy();

        gameObject.SetActive(isVisible);

        if (null != toggle) {
            toggle.isOn = isVisible;
        }

        frameClosed = Time.frameCount;
    }

    public void CloseAll ()
    {
        var target = this;

        while (null != target.menuParent) {
            target = target.menuParent;
        }

        // Only the root is deactivated. Descendants stop with it but keep their own active state
        // for the next opening.
        target.gameObject.SetActive(false);

        frameClosed = Time.frameCount;
    }

    protected virtual void OnMenuInit () {}

    public virtual void OnMenuVisible() {}

    protected virtual void OnMenuHidden() {}


    // Unity ===================================================================
    static Menu menuRootInstance;
    Menu menuParent;
    
    bool isVisible;
    bool isInitialized;

    void Awake ()
    {
        RefreshHierarchy();

        // Menus start hidden unless SetVisible(true) already ran.
        gameObject.SetActive(isVisible);
    }

    void OnEnable ()
    {
        // Root registration and the default submenu happen only on the first enable. Default focus
        // and the visible notifications repeat every time.
        if (!isInitialized) {
            if (null == menuParent) {
                // Only a menu without an ancestor Menu becomes the root, and the last one enabled
                // wins.
                menuRootInstance = this;
            }

            OnMenuInit();

            if (null != subMenuDefault) {
                subMenuDefault.SetVisible(true);
            }

            isInitialized = true;
        }

        if (isInitialized) {
            if (null != selectedDefault) {
                SelectionManager.instance.Select(selectedDefault);
            }

            OnMenuVisible();
            onMenuVisible.Invoke();
        }
    }

    void OnDisable ()
    {
        OnMenuHidden();

        //Resume game.
        Time.timeScale = 1f;
    }

    void Start ()
    { }

    void Update ()
    {
        //Pause game WHILE this menu is displayed.
        Time.timeScale = 0f;
    }

    void RefreshHierarchy ()
    {
        // The search walks up past non-menu transforms to the nearest Menu and keeps it once
        // found.
        if (null == menuParent) {
            RectTransform tf = GetComponent<RectTransform>();
            Transform tfAncestor = tf.parent;

            while (null != tfAncestor) {
                menuParent = tfAncestor.GetComponent<Menu>();

                if (null != menuParent) {
                    break;
                }

                tfAncestor = tfAncestor.parent;
            }
        }

        if (null != menuParent && isVisible) {
            menuParent.SetVisible(true);
        }
    }
}
