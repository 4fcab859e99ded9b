/*
 * Holds a label and a value Text for other widgets.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WidgetValue : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text label;
	public UnityEngine.UI.Text value;

	public virtual void Main()
	{
	}
}
