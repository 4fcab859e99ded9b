/*
 * On the first frame, finds the cockpit once and makes this button's click call its Toggle.
 */
using UnityEngine;

[System.Serializable]
public class ViewToggleButton : MomentaryMenuButton {
  private CockpitScript cockpitScript;

  public void Update() {
    if (null == cockpitScript) {
      cockpitScript = (CockpitScript) FindObjectOfType(typeof(CockpitScript));
      button.onClick.AddListener(cockpitScript.Toggle);
    }
  }
}
