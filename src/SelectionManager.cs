/*
 * A single persistent component tracks which UI object the current EventSystem has selected and
 * restores it when the selection is lost. The instance property creates the component on first
 * use. Push saves the tracked object and Pop selects it again. Update refreshes the tracked object
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectionManager : MonoBehaviour
{
    // Interface ===============================================================

    public static SelectionManager instance {
        get {
            if (null == _instance) {
                // AddComponent runs Awake at once, which stores the new component in _instance
                // before the getter returns it.
                GameObject obj = new GameObject("Selection Manager");
                DontDestroyOnLoad(obj);
                obj.AddComponent<SelectionManager>();
            }

            return _instance;
        }
    }
    static SelectionManager _instance = null;
    
    public void Push ()
    {
        pushed = selected;
    }

    public void Pop ()
    {
        Select(pushed);
        // Calling Pop without a prior Push selects null.
        pushed = null;
    }

    public void Select (Selectable selectable)
    {
        GameObject obj = null;

        // A null or inactive selectable passes null on, which clears the EventSystem selection.
        if (null != selectable && selectable.gameObject.activeInHierarchy) {
            obj = selectable.gameObject;
        }

        Select(obj);
    }

    void Select(GameObject obj)
    {
        EventSystem es = EventSystem.current;

        if (null != es) {
            es.SetSelectedGameObject(obj);
        }
    }

    public bool IsSelected (GameObject obj)
    {
        EventSystem es = EventSystem.current;

        if (null == es) {
            return false;
        }

        GameObject selected = es.currentSelectedGameObject;

        return obj == selected;
    }


    // Internal ================================================================
    GameObject selected;
    GameObject pushed;

    void Awake ()
    {
        if (null == _instance) {
            _instance = this;
        } else {
            // A later component removes itself, so only the first stays registered.
            Destroy(this);
        }
    }

    void Update ()
    {
        EventSystem es = EventSystem.current;

        if (null == es) {
            return;
        }

        // When nothing is selected, the last tracked object is selected again, or the
        // EventSystem's first selected object if none was tracked yet.
        if (null == es.currentSelectedGameObject) {
            //Assume needs to be restored.
            if (null == selected) {
                selected = es.firstSelectedGameObject;
            }
            es.SetSelectedGameObject(selected);
        } else {
            selected = es.currentSelectedGameObject;
        }
    }
}
