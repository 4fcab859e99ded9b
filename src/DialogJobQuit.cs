/*
 * Confirms cancelling the current job and shows the 1000 penalty in local currency. Confirming
 * opens the finish dialog in Cancelled mode and closes this one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class DialogJobQuit : Dialog
{
	public Text label;
	public DialogJobFinish jobFinish;

	#region From UI Controller (eg, menus)
	public virtual void OnQuitJob()
	{
		jobFinish.Show(DialogJobFinish.FinishType.Cancelled);
		base.Close();
	}
	#endregion

	#region From IGUIDialog
	public override void OnEnable()
	{
		base.OnEnable();
		string text = LanguageScript.Text("lang_delivery_cancel_confirm");
		label.text = string.Format(text, LanguageScript.Currency(1000));
	}
	#endregion
}
