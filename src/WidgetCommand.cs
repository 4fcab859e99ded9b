/*
 * Shows one command's name and its primary and secondary bindings from cInput. Clicking either
 * binding slot asks cInput to rebind that slot, limited to the enabled kinds of input.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class WidgetCommand : MonoBehaviour {
  [SerializeField]
  private string command;
  [SerializeField]
  private Text commandLabel;
  [SerializeField]
  private Text primaryLabel;
  [SerializeField]
  private Text secondaryLabel;
  [SerializeField]
  private bool allowMouseAxis;
  [SerializeField]
  private bool allowMouseButtons = true;
  [SerializeField]
  private bool allowJoyAxis;
  [SerializeField]
  private bool allowJoyButtons = true;
  [SerializeField]
  private bool allowKeyboard = true;

  public virtual string GetCommand() {
    return command;
  }

  public virtual void OnClickPrimary() {
    StartCoroutine(Rebind(true));
  }

  public virtual void OnClickSecondary() {
    StartCoroutine(Rebind(false));
  }

  public virtual void Awake() {
    // The translation key uses the lowercased command, so "Horn" looks up "lang_command_horn".
    commandLabel.text = LanguageScript.Text("lang_command_" + command.ToLowerInvariant());
  }

  public virtual void Update() {
    // Labels are redrawn every frame only while cInput reports scanning.
    if (cInput.scanning) Refresh();
  }

  public virtual void Refresh() {
    primaryLabel.text = cInput.GetText(command, 1);
    secondaryLabel.text = cInput.GetText(command, 2);
  }

  private IEnumerator Rebind(bool primary) {
    // Yielding once runs ChangeKey a frame after the click has been handled.
    yield return null;
    // Slot 1 is primary and slot 2 secondary, the same numbers Refresh reads.
    cInput.ChangeKey(command, primary ? 1 : 2, allowMouseAxis, allowMouseButtons, allowJoyAxis, allowJoyButtons, allowKeyboard);
  }
}
