/*
 * Cycles through Resources textures listed in a text asset, one name per line, and shows the
 * chosen texture on a RawImage while raising onValueChanged with its name. Every entry point first
 * loads the list lazily, and textures are loaded from the list file's directory.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Events = UnityEngine.Events; using IO = System.IO;

[System.Serializable]
public class UnityEventString : Events.UnityEvent<string> { }

[System.Serializable]
public class WidgetImageResourceSelector : MonoBehaviour
{

    public UnityEventString onValueChanged;

    [SerializeField] RawImage image;
    [SerializeField] string imageListFilePath;
    string imageDir;

    string[] imageNames;
    int    imageCurrentIndex = -1;
    string imageCurrentName = string.Empty;

    public void NextImage(int direction)
    {
        this.LoadImageNames();
        // From index -1, a forward step gives 0; a backward step that goes negative wraps to the
        // last name.
        var idx = (imageCurrentIndex + direction) % imageNames.Length;
        idx = idx >= 0 ? idx : imageNames.Length - 1;
        SetImage(idx);
    }

    public void SetImage(string imageName)
    {
        this.LoadImageNames();

        if (imageCurrentName != imageName)
        {
            // An unknown name falls back to the first image.
            var idx = Mathf.Max(0, Array.IndexOf(imageNames, imageName));
            SetImage(idx);
        }
    }

    void SetImage(int imageIndex)
    {
        this.LoadImageNames();
        // Reselecting the current index does nothing and fires no event.
        if (imageIndex == imageCurrentIndex) return;

        imageCurrentIndex = imageIndex;
        imageCurrentName = imageNames[imageCurrentIndex];
        
        // The previous texture is unloaded before the next one is loaded to replace it.
        if (null != image.texture) Resources.UnloadAsset(image.texture);
        image.texture = (Texture)Resources.Load(imageDir + "/" + imageCurrentName);

        onValueChanged.Invoke(imageCurrentName);
    }

    public void LoadImageNames()
    {
		// The list is read once and then kept.
		if (null != imageNames) return;

        imageDir = IO.Path.GetDirectoryName(imageListFilePath);
        var textAsset = Resources.Load(imageListFilePath) as TextAsset;
        // Lines are trimmed so Windows line endings do not leave a carriage return in the resource
        // name, and the text is trimmed so a final line break adds no empty name.
        imageNames = textAsset.text.Trim().Split('\n');
        for (int i = 0; i < imageNames.Length; i++) imageNames[i] = imageNames[i].Trim();
    }
}
