/*
 * Sets its Text to the localized button prompt on the first update, then disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TitlePrompt : MonoBehaviour
{
    public virtual void Update()
    {
        var t = GetComponent<Text>();
        t.text = LanguageScript.Text("lang_press_button");
        enabled = false;
    }
}
