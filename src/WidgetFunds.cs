/*
 * Shows the career balance in green, reformatting it only when the balance differs from the last
 * amount shown.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WidgetFunds : MonoBehaviour {
  private Text text;
  private int textAmount;

  public virtual void Start () {
    text = GetComponent<Text>();
    text.color = Color.green;
    textAmount = Career.finances.balance - 1; // trigger the first update immediately
  }

  public virtual void Update () {
    if (Career.finances.balance != textAmount) {
      textAmount = Career.finances.balance;
      text.text = LanguageScript.Currency(textAmount);
    }
  }
}
