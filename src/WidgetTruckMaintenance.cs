/*
 * Shows a maintenance offer with its price, interval and current distance delta. The purchase
 * button appears once the delta reaches the interval and is clickable only while the career
 * balance covers the price. Refresh runs on enable, after each SetDistanceDelta call and after a
 * purchase, which charges the price under the maintenance category and then fires onPurchase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class WidgetTruckMaintenance : UnityEngine.MonoBehaviour
{
	public int price;
	public int interval;
	public WidgetValue priceUI;
	public WidgetValue intervalUI;
	public WidgetValue deltaUI;
	public UnityEngine.UI.Button purchaseButton;
	public UnityEngine.GameObject purchaseButtonObj;
	public UnityEngine.Events.UnityEvent onPurchase;
	private int delta = 0;

	public virtual void SetDistanceDelta(int delta)
	{
		this.delta = delta;
		this.Refresh();
	}

	public virtual void OnEnable()
	{
		this.Refresh();
	}

	private void Refresh()
	{
		// With an interval of zero or less, the interval and delta texts and the button's
		// visibility stay as they were, and only price and affordability update.
		if (this.interval > 0) 
		{
			this.intervalUI.value.text = this.interval.ToString();
			this.deltaUI.value.text = this.delta.ToString();
			// Example: interval 1000 and delta 999 gives white text with the button hidden, while
			// delta 1000 gives red text with the button shown.
			if (this.delta < this.interval)
			{
				this.deltaUI.value.color = UnityEngine.Color.white;
				this.purchaseButtonObj.SetActive(false);
			}
			else
			{
				this.deltaUI.value.color = UnityEngine.Color.red;
				this.purchaseButtonObj.SetActive(true);
			}
		}
		this.purchaseButton.interactable = Career.finances.balance >= this.price;
		this.priceUI.value.color = (!this.purchaseButton.interactable ? UnityEngine.Color.red : UnityEngine.Color.white);
		this.priceUI.value.text = LanguageScript.Currency(this.price);
	}

	public virtual void Awake()
	{
		this.purchaseButton.onClick.AddListener(new UnityEngine.Events.UnityAction(OnPurchase));
	}

	private void OnPurchase()
	{
		Career.finances.Adjust(-this.price, Career.Finance.Category.TruckMaintenance);
		this.onPurchase.Invoke();
		this.Refresh();
	}

	public virtual void Main()
	{
	}
}
