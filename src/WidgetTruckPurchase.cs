/*
 * Shows one truck slot's price, power and trailer count from economy arrays indexed by
 * truckNumber, and buys it through economy.Kauf_Truck. The economy arrays use truckNumber
 * directly, but truck_data and Kauf_Truck use truckNumber + 1. Refresh colours the price red when
 * unaffordable, green when affordable and white once owned. Widgets link through next, so after a
 * purchase keyboard or controller focus can move to another buyable truck.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable]
public class WidgetTruckPurchase : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text priceLabel;
	public UnityEngine.UI.Text powerLabel;
	public UnityEngine.UI.Text capacityLabel;
	public UnityEngine.GameObject purchaseButtonObj;
	public UnityEngine.UI.Button purchaseButton;
	public WirtschaftScript economy;
	public TruckScript truck;
	[UnityEngine.SerializeField]
	private int truckNumber = 0;
	[UnityEngine.SerializeField]
	private WidgetTruckPurchase next;
	[UnityEngine.SerializeField]
	private UnityEngine.UI.Button closeButton;

	public virtual void OnPurchase()
	{
		// Refresh runs even when nothing was bought, so the colours and the button follow the
		// current balance.
		if (this.IsAffordable()) this.economy.Kauf_Truck(this.truckNumber + 1);
		this.Refresh();
	}

	public virtual void OnEnable()
	{
		this.Refresh();
	}

	private void Refresh()
	{
		// Example: truckNumber 0 reads truck_preis[0] here, while IsPurchased checks
		// truck_data[1].
		int price = this.economy.truck_preis[this.truckNumber];
		this.priceLabel.text = LanguageScript.Currency(price);
		this.priceLabel.color = (!this.IsAffordable() ? UnityEngine.Color.red : UnityEngine.Color.green);
		this.priceLabel.color = (!this.IsPurchased() ? this.priceLabel.color : UnityEngine.Color.white);
		this.powerLabel.text = this.economy.truck_kw[this.truckNumber].ToString();
		this.capacityLabel.text = this.economy.truck_trailer_count[this.truckNumber].ToString();
		// Focus moves only when this truck is now owned and its button holds the current
		// selection, because that button is hidden below.
		if (this.IsPurchased() && this.purchaseButton.gameObject == UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject) 
		{
			WidgetTruckPurchase other = this.next;
			for (;(null != other); other = other.next) if (other.purchaseButton.gameObject.activeInHierarchy && other.IsAffordable())
			{
				SelectionManager.instance.Select(other.purchaseButton);
				break;
			}
			// The loop leaves other null when no later widget is active and affordable, so focus
			// falls back to the close button.
			if (null == other) SelectionManager.instance.Select(this.closeButton);
		}
		this.purchaseButtonObj.SetActive(!this.IsPurchased());
		this.purchaseButton.interactable = this.IsAffordable();
	}

	private bool IsAffordable()
	{
		return this.economy.truck_preis[this.truckNumber] <= Career.finances.balance;
	}

	private bool IsPurchased()
	{
		return 0 != this.truck.truck_data[this.truckNumber + 1].gekauft;
	}

	public virtual void Main()
	{
	}
}
