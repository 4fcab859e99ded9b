using System;
using Soomla.Store;

/// <summary>
/// Starts the store with the funds packs DialogIAP offers and passes purchases on to it. The
/// scene's DialogIAP offers use these pack ids.
/// </summary>
public static class StoreManager
{
	public static readonly string[] itemIds = { "funds_small", "funds_medium", "funds_large" };

	/// <summary>True once the store reports it is initialized.</summary>
	public static bool StoreInitialized { get; private set; }

	/// <summary>True once the store reports billing is available.</summary>
	public static bool StoreAvailable { get; private set; }

	public static void Initialize()
	{
		StoreEvents.OnSoomlaStoreInitialized += () => StoreInitialized = true;
		StoreEvents.OnBillingSupported += () => StoreAvailable = true;
		SoomlaStore.Initialize(new StoreAssets());
	}

	/// <summary>
	/// Asks the store to buy the item; the answer comes through the store's purchase events.
	/// </summary>
	public static void MakePurchase(string itemId)
	{
		StoreInventory.BuyItem(itemId);
	}

	private class StoreAssets : IStoreAssets
	{
		public VirtualCurrencyPack[] GetCurrencyPacks()
		{
			return Array.ConvertAll(itemIds, id => new VirtualCurrencyPack(id));
		}
	}
}
