/*
 * Localizes a Text component once at Start. Its text is converted by its content type, then each
 * argument, converted by its own type, is put in turn into the {0} slot, and the component removes
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct FormatArg
{
    public string text;
    public ContentType type;
}

[System.Serializable]
public class TextLocalized : MonoBehaviour
{
    public ContentType type = ContentType.Text;
    public FormatArg[] args;

    public virtual void Start()
    {
        Text t = (Text)GetComponent(typeof(Text));
        string formattedText = FormatContent(t.text, type);
        foreach (var arg in args)
            formattedText = string.Format(formattedText, FormatContent(arg.text, arg.type));
        t.text = formattedText;
        Destroy(this);
    }

    public virtual string FormatContent(string content, ContentType type)
    {
        switch (type)
        {
            case ContentType.Currency:
                // The content is parsed as a number before formatting; time spans drop any
                // fractional part.
                return LanguageScript.Currency(UnityScript.Lang.UnityBuiltins.parseFloat(content));
            case ContentType.TimeSpanS:
                return LanguageScript.TimeSpanS((int)UnityScript.Lang.UnityBuiltins.parseFloat(content));
            case ContentType.Text:
                return LanguageScript.Text(content);
            default:
                return content;
        }
    }
}
