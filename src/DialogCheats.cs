/*
 * Debug dialog actions: buy several trucks, add funds booked as IAP income, or delete all saved
 * player prefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;

[Serializable]
public class DialogCheats : Dialog
{
	public WirtschaftScript economy;

	public virtual void BuyAllTrucks()
	{
		economy.Kauf_Truck(2);
		economy.Kauf_Truck(3);
		economy.Kauf_Truck(4);
		economy.Kauf_Truck(5);
		base.Close();
	}

	public virtual void AddFunds(int amount)
	{
		// Unlike the other two actions, this one leaves the dialog open.
		Career.finances.Adjust(amount, Career.Finance.Category.IAP);
	}

	public virtual void ResetPlayer()
	{
		PlayerPrefs.DeleteAll();
		base.Close();
	}
}
