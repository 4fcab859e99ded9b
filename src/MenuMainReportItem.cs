/*
 * A single report row: formats an integer as currency, a time span or a plain number, and colours
 * it green, red or white by its sign.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MenuMainReportItem : MonoBehaviour
{
	public Text numberText;
	public NumberFormat numberFormat;
	public bool numberColorized = true;

	public virtual void SetNumber(int number)
	{
		switch(numberFormat)
		{
		case NumberFormat.Currency:
			numberText.text = LanguageScript.Currency(number);
			break;
		case NumberFormat.Time:
			numberText.text = LanguageScript.TimeSpanS(number);
			break;
		default:
			numberText.text = number.ToString();
			break;
		}

		// With colouring off, the text is reset to white, so a reused row never keeps an earlier
		// sign's colour.
		if(numberColorized)
		{
			if(number > 0)
				numberText.color = Color.green;
			else if(number < 0)
				numberText.color = Color.red;
			else
				numberText.color = Color.white;
		}
		else
			numberText.color = Color.white;
	}
}
