/*
 * Links a slider and an optional invert toggle to one cInput axis, with slider values at ten times
 * the stored sensitivity. Each change refreshes the parent MenuSettingsKeys so the shown values
 * reload.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WidgetCommandAxis : MonoBehaviour {
  [SerializeField]
  private string axisName;
  [SerializeField]
  private Slider sensitivitySlider;
  [SerializeField]
  private Text sensitivityLabel;
  [SerializeField]
  private Toggle invertToggle;
  private MenuSettingsKeys menu;

  public virtual void OnSensitivityChanged(float sensitivity) {
    // A slider value of 15 stores 1.5, and Refresh multiplies it back.
    cInput.SetAxisSensitivity(axisName, sensitivity / 10);
    RefreshMenu();
  }

  public virtual void OnInvertChanged(bool isInverted) {
    cInput.AxisInverted(axisName, isInverted);
    RefreshMenu();
  }

  public virtual void Refresh() {
    var currentVal = cInput.GetAxisSensitivity(axisName);
    sensitivitySlider.value = currentVal * 10;
    sensitivityLabel.text = currentVal.ToString("F2");
    // invertToggle is optional; without it, only sensitivity is shown.
    if (null != invertToggle) invertToggle.isOn = cInput.AxisInverted(axisName);
  }

  private void RefreshMenu() {
    // The parent menu is looked up on first use and cached.
    if (null == menu) menu = GetComponentInParent<MenuSettingsKeys>();
    menu.Refresh();
  }
}
