// Stand-in for the Soomla store plug-in, a billing service: written from its callers. The market
// here answers unpaid, so a purchase is never reported; only a test's own call raises
// StoreEvents.OnMarketPurchase.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType
	{
		public readonly string ProductId;

		/// <summary>
		/// The price is dropped here, unlike the real class, which keeps it in its market item.
		/// </summary>
		public PurchaseWithMarket(string productId, double price)
		{
			ProductId = productId;
		}
	}

	public class PurchasableVirtualItem
	{
		public readonly string Name, Description, ItemId;
		public readonly PurchaseType PurchaseType;

		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	/// <summary>A good bought once for good.</summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCurrency { }

	public class VirtualCurrencyPack { }

	public class VirtualCategory { }

	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string message) : base(message) { }
	}

	public static class StoreEvents
	{
		public static event Action OnSoomlaStoreInitialized;
		public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;

		internal static void StoreInitialized()
		{
			if (OnSoomlaStoreInitialized != null)
				OnSoomlaStoreInitialized();
		}
	}

	public static class SoomlaStore
	{
		internal static IStoreAssets assets;

		public static void Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
			StoreEvents.StoreInitialized();
		}
	}

	public static class StoreInventory
	{
		/// <summary>Asks the market for the good; it answers unpaid, so no purchase event follows.</summary>
		public static void BuyItem(string itemId)
		{
			VirtualGood good = SoomlaStore.assets == null ? null : SoomlaStore.assets.GetGoods().FirstOrDefault(g => g.ItemId == itemId);
			if (good == null)
				throw new VirtualItemNotFoundException("No virtual item with id " + itemId);
			PurchaseWithMarket market = good.PurchaseType as PurchaseWithMarket;
			Debug.Log("Store: " + itemId + (market != null ? " (" + market.ProductId + ")" : "") + " was not paid; nothing bought");
		}
	}

	public static class SoomlaUtils
	{
		public static void LogError(string tag, string message)
		{
			Debug.Log("ERROR " + tag + " " + message);
		}
	}
}
