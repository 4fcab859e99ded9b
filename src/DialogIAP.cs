/*
 * In-app purchase dialog in which each offer maps a store item id to an amount of money. A
 * purchase disables the dialog's canvas group until a store event reports completion, cancellation
 * or an error. On completion, the matching offer's amount is credited to career finances as IAP
 * income. Offer buttons are enabled only while the store reports that it is available.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Soomla.Store;

[Serializable]
public class DialogIAP : Dialog
{
	[Serializable]
	public struct OfferInfo
	{
		public int amount;
		public string offerId;
	}

	public OfferInfo[] offers;
	public Button[] offerButtons;
	public MenuMain menuMain;
	private CanvasGroup canvasGroup;

	public virtual void Start()
	{
		StoreEvents.OnMarketPurchase += OnMarketPurchaseComplete;
		StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCanceled;
		StoreEvents.OnUnexpectedStoreError += OnMarketPurchaseError;
	}

	public override void OnEnable()
	{
		base.OnEnable();
		if(!canvasGroup)
			canvasGroup = (CanvasGroup)GetComponent(typeof(CanvasGroup));
		canvasGroup.interactable = true;

		foreach(Button button in offerButtons)
			button.interactable = StoreManager.StoreAvailable;
	}

	public override void OnDisable()
	{
		base.OnDisable();
		foreach(Button button in offerButtons)
			button.interactable = false;
	}

	public virtual void Purchase(int index)
	{
		// An out-of-range index is ignored, so the dialog stays interactable.
		if(index >= 0 && index < offers.Length)
		{
			canvasGroup.interactable = false;
			StoreManager.MakePurchase(offers[index].offerId);
		}
	}

	public virtual void OnDialogIAPClose()
	{
		menuMain.OnMenuVisible();
		base.Close();
	}

	public virtual void OnMarketPurchaseComplete(PurchasableVirtualItem item, string payload, Dictionary<string, string> extras)
	{
		canvasGroup.interactable = true;
		// Only the first offer with a matching id is credited. An unknown item id credits nothing
		// but still re-enables the dialog.
		foreach(OfferInfo offer in offers)
			if(item.ItemId == offer.offerId)
			{
				Career.finances.Adjust(offer.amount, Career.Finance.Category.IAP);
				break;
			}
	}
	public virtual void OnMarketPurchaseCanceled(PurchasableVirtualItem item)
	{
		canvasGroup.interactable = true;
	}
	public virtual void OnMarketPurchaseError(string message)
	{
		canvasGroup.interactable = true;
	}
}
