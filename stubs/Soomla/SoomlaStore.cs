// Stand-in for Soomla's Soomla.Store (billing is not available here): the store initializes at
// once, billing is supported, and every purchase answers cancelled unless a test sets
// SoomlaStore.AnswerPaidForTests.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		VirtualCurrencyPack[] GetCurrencyPacks();
	}

	public abstract class PurchasableVirtualItem
	{
		public string ItemId { get; private set; }

		protected PurchasableVirtualItem(string itemId)
		{
			ItemId = itemId;
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public VirtualCurrencyPack(string itemId) : base(itemId)
		{
		}
	}

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized;
		public static Action OnBillingSupported;
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static Action<string> OnUnexpectedStoreError;
	}

	public static class SoomlaStore
	{
		// Only a test sets this; purchases then answer paid.
		public static bool AnswerPaidForTests;

		internal static IStoreAssets assets;

		// A test's new world starts with no listener of the worlds before it, as a new run would.
		public static void ResetForTests()
		{
			StoreEvents.OnSoomlaStoreInitialized = null;
			StoreEvents.OnBillingSupported = null;
			StoreEvents.OnMarketPurchase = null;
			StoreEvents.OnMarketPurchaseCancelled = null;
			StoreEvents.OnUnexpectedStoreError = null;
		}

		public static void Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
			Debug.Log("Store initialized");
			StoreEvents.OnSoomlaStoreInitialized?.Invoke();
			StoreEvents.OnBillingSupported?.Invoke();
		}
	}

	public static class StoreInventory
	{
		// An item the store was not initialized with raises OnUnexpectedStoreError.
		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item = null;
			if (SoomlaStore.assets != null)
				item = Array.Find(SoomlaStore.assets.GetCurrencyPacks(), p => p.ItemId == itemId);
			if (item == null)
			{
				Debug.Log("Store: unknown item [" + itemId + "]");
				StoreEvents.OnUnexpectedStoreError?.Invoke("Unknown item " + itemId);
			}
			else if (SoomlaStore.AnswerPaidForTests)
			{
				Debug.Log("Store: purchase paid [" + itemId + "]");
				StoreEvents.OnMarketPurchase?.Invoke(item, "", new Dictionary<string, string>());
			}
			else
			{
				Debug.Log("Store: purchase cancelled [" + itemId + "]");
				StoreEvents.OnMarketPurchaseCancelled?.Invoke(item);
			}
		}
	}
}
