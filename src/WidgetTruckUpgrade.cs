/*
 * Shows one upgrade level. SetLevelPurchased marks levels at or below the purchased level as owned
 * and hides their price, shows the buy button only for the next level, and enables it when the
 * balance covers the price. Example: level 3 with levelPurchased 2 shows the button, while
 * levelPurchased 3 shows the mark instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class WidgetTruckUpgrade : UnityEngine.MonoBehaviour
{
	public int level;
	public int price;
	public UnityEngine.UI.Text priceLabel;
	public UnityEngine.UI.Button purchaseButton;
	public UnityEngine.GameObject purchaseButtonObj;
	public UnityEngine.GameObject purchasedMark;
	public UnityEngine.Events.UnityEvent onPurchase;
	private c_truck_data truckData;

	public virtual void SetLevelPurchased(int levelPurchased)
	{
		this.purchasedMark.SetActive((this.level <= levelPurchased));
		this.priceLabel.gameObject.SetActive(!(this.purchasedMark.activeSelf));
		this.purchaseButtonObj.SetActive((levelPurchased + 1) == this.level);
		this.purchaseButton.interactable = Career.finances.balance >= this.price;
		this.Refresh();
	}

	public virtual void OnEnable()
	{
		this.Refresh();
	}

	private void Refresh()
	{
		// The colour follows the interactable state from the last SetLevelPurchased, which
		// OnEnable does not recompute.
		this.priceLabel.color = (!this.purchaseButton.interactable ? UnityEngine.Color.red : UnityEngine.Color.white);
		this.priceLabel.text = LanguageScript.Currency(this.price);
	}

	public virtual void Awake()
	{
		this.purchaseButton.onClick.AddListener(new UnityEngine.Events.UnityAction(OnPurchase));
	}

	private void OnPurchase()
	{
		Career.finances.Adjust(-this.price, Career.Finance.Category.TruckUpgrade);
		this.Refresh();
		this.onPurchase.Invoke();
	}

	public virtual void Main()
	{
	}
}
