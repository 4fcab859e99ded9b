/*
 * Fills a truck info panel from economy tables for the truck chosen by SetTruck. Each setter
 * refreshes only when its value changes, and Refresh does nothing until a truck number of 1 or
 * more is set.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WidgetTruckInfo : MonoBehaviour
{
    public WidgetValue priceUI;
    public WidgetValue powerUI;
    public WidgetValue trailersUI;
    public WidgetValue distanceUI;

    public WirtschaftScript economy;
    public TruckScript      truck;

    [SerializeField] int  truckNumber = -1;
    [SerializeField] bool priceVisible = true;
    [SerializeField] bool distanceVisible = true;

    public void ShowPrice(bool visible)
    {
        if (visible != priceVisible)
        {
            priceVisible = visible;
            Refresh();
        }
    }

    public void ShowDistance(bool visible)
    {
        if (visible != distanceVisible)
        {
            distanceVisible = visible;
            Refresh();
        }
    }

    public void SetTruck(int truckNum)
    {
        if (truckNum != truckNumber)
        {
            truckNumber = truckNum;
            Refresh();
        }
    }

	public void OnEnable() => Refresh();

    void Refresh()
    {
        if (truckNumber < 1) return;        // sorry, no value assigned

        // Economy tables are indexed by truck number minus one, so truck 1 reads element 0.
        powerUI.value.text = economy.truck_kw[truckNumber - 1].ToString();
        trailersUI.value.text = economy.truck_trailer_count[truckNumber - 1].ToString();

        priceUI.gameObject.SetActive(priceVisible);
        if (priceVisible)
        {
            // The price is written only while visible; otherwise its row is hidden.
            var price = economy.truck_preis[truckNumber - 1];
            priceUI.value.text = LanguageScript.Currency(price);
        }

		if(distanceVisible)
		{
			// truck_data is indexed by the truck number itself; meters divided by 1000 give
			// kilometers.
			var km = truck.truck_data[truckNumber].fahr_meter / 1000;
			distanceUI.value.text = km.ToString();
		}
    }
}
