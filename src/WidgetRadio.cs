/*
 * Play/stop panel for a Radio created in Awake. The buttons drive the radio, its music-changed
 * callback updates the title, and Refresh keeps the play and stop labels opposite to isPlaying.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WidgetRadio : MonoBehaviour
{
    [SerializeField] GameObject playLabel;
    [SerializeField] GameObject stopLabel;
    [SerializeField] Text musicLabel;

    Radio radio;

    public void Awake()
    {
        radio = Radio.Create();
        radio.onMusicChanged = OnMusicChanged;
        Refresh();
    }

    public void OnMusicChanged(string title)
    {
        musicLabel.text = title;
        Refresh();
    }

    public void Toggle() => gameObject.SetActive(!gameObject.activeSelf);
    /// <summary>
    /// Unity runs Awake before OnEnable, so radio already exists here.
    /// </summary>
    public void OnEnable() => Refresh();
    public void OnClose() => gameObject.SetActive(false);

    public void OnPlayToggle()
    {
        // Starting plays the next track; in both cases the setting is saved.
        if (radio.isPlaying) radio.Stop(); else OnPlayNext();
        radio.SaveSettings();
        Refresh();
    }

    public void OnPlayNext() => radio.PlayNext(0f);

    void Refresh()
    {
        musicLabel.text = radio.GetMusicTitle();
        playLabel.gameObject.SetActive(!radio.isPlaying);
        stopLabel.gameObject.SetActive(radio.isPlaying);
    }
}
