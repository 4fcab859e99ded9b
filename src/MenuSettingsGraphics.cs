/*
 * Builds a graphics settings page. On init it keeps the screen resolutions at least as wide as 4:3
 * and fills the resolution spinner with captions for them. Each refresh copies the quality level,
 * fullscreen state, screen size and the setup script's view and tree distances into the widgets.
 * Changing the resolution reveals Apply, which writes quality, ambient occlusion and resolution,
 * then refreshes a frame later. The inherited refresh guard keeps widget callbacks fired by a
 * refresh from counting as user edits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MenuSettingsGraphics : MenuSettingsPage
{
    [SerializeField] private WidgetSpinner qualitySpinner;
    [SerializeField] private WidgetSpinner resolutionSpinner;
    [SerializeField] private WidgetSpinner fullscreenSpinner;
    
    [SerializeField] private Button buttonApply;
    [SerializeField] private Button buttonClose;
    [SerializeField] private Slider horizonSlider;
    [SerializeField] private Slider treesSlider;

    private List<Resolution> resolutions = new List<Resolution>();
    /// <summary>
    /// Position of the current screen size in resolutions as found by the last refresh, or -1 when
    /// none matches.
    /// </summary>
    private int resolutionCurrentIndex = -1;

    public void OnResolutionChanged()
    {
        // Spinner changes made by OnRefresh itself must not reveal Apply, so only user edits show
        // it.
        if (IsRefreshInProgress() == false)
            buttonApply.gameObject.SetActive(true);
    }

    public void OnApply()
    {
        // A hidden Apply button means nothing is pending, which also stops a second application.
        if (IsRefreshInProgress() || !buttonApply.gameObject.activeSelf)
            return;
        // Focus moves to Close before Apply is hidden, so the selection is not left on an inactive
        // object.
        if (SelectionManager.instance.IsSelected(buttonApply.gameObject))
            SelectionManager.instance.Select(buttonClose);
        buttonApply.gameObject.SetActive(false);
        QualitySettings.SetQualityLevel(qualitySpinner.GetSelectedIndex());
        SetSSAOForQualityLevel(qualitySpinner.GetSelectedIndex());
        // Index 0 means windowed and any higher index fullscreen, matching the 1/0 that OnRefresh
        // selects.
        var fullscreen = fullscreenSpinner.GetSelectedIndex() > 0;
        var resolution = resolutions[resolutionSpinner.GetSelectedIndex()];
        Screen.SetResolution(resolution.width, resolution.height, fullscreen, resolution.refreshRate);
        // The screen does not take the new size at once, so the refresh is deferred a frame to
        // read the applied state.
        StartCoroutine(DelayedRefresh());
    }
public static  void SetSSAOForQualityLevel(int quality)
    {
        GameObject cam = GameObject.Find("Main Camera");
        if(cam == null)
            return; // camera not available

        SSAOPro s = (SSAOPro) cam.GetComponent(typeof(SSAOPro));
        if(s == null)
            return; // script not available

        // Ambient occlusion is on only for quality levels 4 and 5; any other level turns it off.
        if(quality == 5 || quality == 4)
            s.enabled = true;
        else
            s.enabled = false;
        }
    public void OnHorizonDistanceChanged(float distance)
    {
        setupScript.show_farclip = (int)distance;
        setupScript.Setze_Weitsicht();
    }

    public void OnTreesDistanceChanged(float distance)
    {
        setupScript.show_trees_distance = (int)distance;
        setupScript.Setze_Terrain();
    }

    private IEnumerator DelayedRefresh()
    {
        yield return null;
        Refresh();
    }

    protected override void OnMenuInit()
    {
        var canChangeGraphics = true;
        foreach (var resolution in Screen.resolutions)
        {
            // whitelist only supported resolution ratios
            var aspectRatio = resolution.width / (float)resolution.height;
            // Example: 1280x1024 gives 1.25, below 4/3 (about 1.333), and is skipped; 1920x1080
            // gives about 1.78 and is kept.
            if (aspectRatio < 4.0f/3.0f) // 4:3 and wider
                continue;

            resolutions.Add(resolution);
        }

        // Guarantees at least one entry, so the index lookup in OnApply and the fallback to 0 in
        // OnRefresh stay in range.
        if (resolutions.Count == 0)
        {
            // add current resolution if the above loop found nothing
            var r = new Resolution();
            r.width = Screen.width;
            r.height = Screen.height;
            r.refreshRate = Screen.currentResolution.refreshRate;
            resolutions.Add(r);
        }

        resolutionSpinner.items = new string[resolutions.Count];
        for (var i = 0; i < resolutionSpinner.items.Length; ++i)
        {
            var resolution = resolutions[i];
            // Example caption: 1920 by 1080 at 60 Hz reads 1920x1080x60Hz.
            var caption = string.Format("{0}x{1}x{2}Hz", resolution.width, resolution.height, resolution.refreshRate);
            resolutionSpinner.items[i] = caption;
        }

        qualitySpinner.gameObject.SetActive(canChangeGraphics);
        resolutionSpinner.gameObject.SetActive(canChangeGraphics);
        fullscreenSpinner.gameObject.SetActive(canChangeGraphics);
    }

    public override void OnMenuVisible()
    {
        base.OnMenuVisible();
        // Runs after the base call has refreshed, so a newly shown page starts with Apply hidden.
        buttonApply.gameObject.SetActive(false);
    }
    protected override void OnRefresh()
    {
        horizonSlider.value = setupScript.show_farclip;
        treesSlider.value = setupScript.show_trees_distance;
        qualitySpinner.Select(QualitySettings.GetQualityLevel());
        fullscreenSpinner.Select(Screen.fullScreen ? 1 : 0);
        // Only width and height are compared, so with several refresh rates the first listed entry
        // wins; no match falls back to entry 0.
        resolutionCurrentIndex = resolutions.FindIndex(r => Screen.width == r.width && Screen.height == r.height);
        resolutionSpinner.Select(Mathf.Max(resolutionCurrentIndex, 0));
    }
}
