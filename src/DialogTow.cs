/*
 * Offers to tow the truck for a displayed 1000 fee. Accepting charges the tow cost, starts the
 * truck reset coroutine and closes the dialog one frame later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[Serializable]
public class DialogTow : Dialog
{
	public Text label;
	public GameScript game;
	public TruckScript truckScript;

	#region From UI Controller (eg, menus)
	public virtual void OnPurchaseTow()
	{
		IEnumerator it = Tow();
		StartCoroutine_Auto(it);
	}
	#endregion
	
	#region From IGUIDialog
	public override void OnEnable()
	{
		base.OnEnable();
		string text = LanguageScript.Text("lang_tow_truck");
		label.text = string.Format(text, LanguageScript.Currency(1000));
	}
	#endregion

	IEnumerator Tow()
	{
		// The 1000 shown in the label is formatted separately from whatever amount this call
		// charges.
		game.Kosten_Abschleppen();
		IEnumerator it = truckScript.Reset_Truck_Save();
		StartCoroutine_Auto(it);
		yield return null;

		base.Close();
	}
}
