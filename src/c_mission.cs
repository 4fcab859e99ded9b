/*
 * Serializable record of one run's totals. GetTotal subtracts the damage, tow and fuel amounts
 * from gesamt_gueter. ApplyToCareer posts each amount to Career.finances under its own category
 * and adds deliveryCount.
 */
using UnityEngine;

[System.Serializable]
public class c_mission
{
	public float entf;
	public float kosten_pro_km;
	public string map;
	public int[] trailer;
	public int truck;
	public int gesamt_gueter;
	public int gesamt_schaden;
	public int gesamt_abschleppen;
	public float gesamt_gefahren;
	public int gesamt_sprit;
	public int deliveryCount;
	public int timeMs;
	public int score;
	public string[] deliveryLocations;

	public c_mission()
	{
		this.deliveryLocations = new string[10];
	}

	public virtual int GetTotal()
	{
		return this.gesamt_gueter - this.gesamt_schaden - this.gesamt_abschleppen - this.gesamt_sprit;
	}

	public virtual void ApplyToCareer()
	{
		Career.finances.Adjust(this.gesamt_gueter, Career.Finance.Category.Delivery);
		Career.finances.Adjust(-this.gesamt_schaden, Career.Finance.Category.Damage);
		Career.finances.Adjust(-this.gesamt_abschleppen, Career.Finance.Category.Tow);
		Career.finances.Adjust(-this.gesamt_sprit, Career.Finance.Category.Fuel);
		Career.deliveryCount += this.deliveryCount;
	}

	public virtual int GetDeliveryLocationsCount()
	{
		// Locations fill from the front, so the first null marks the count. Example: "a", "b",
		// null gives 2, and a full array gives 10.
		int count = System.Array.IndexOf<string>(this.deliveryLocations, null);
		if (count < 0 && this.deliveryLocations != null) count = this.deliveryLocations.Length;
		return count;
	}

	public virtual float GetAverageSpeed()
	{
		// Example: 3000 over 60000 ms gives 3000 / 60 / 10 = 5, and a timeMs of 0 gives infinity
		// or NaN.
		return this.gesamt_gefahren / (this.timeMs / 1000f) / 10;
	}
}
