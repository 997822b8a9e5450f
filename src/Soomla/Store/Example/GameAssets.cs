using UnityEngine;
using Soomla.Store;

namespace Soomla.Store.Example
{
	/// <summary>
	/// This class defines our game's economy, which includes virtual goods, virtual currency, 
	/// virtual currency packs and virtual categories. 
	/// </summary>
	public class GameAssets : IStoreAssets 
	{   
		/// <summary>
		/// Market product id for the purchase, separate from the item id "remove_ads" that purchase
		/// events are matched on.
		/// </summary>
		public const string NO_ADS_PRODUCT_ID = "com.garretra.removeads"; 
		/// <summary>
		/// see parent.
		/// </summary>
		public int GetVersion() 
		{
			// Soomla compares this number to detect changed assets, so raise it whenever the goods
			// below change.
			return 1;
		}

		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualCurrency[] GetCurrencies() 
		{
			return new VirtualCurrency[]{};
		}

		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualGood[] GetGoods() 
		{
			return new VirtualGood[] {NO_ADS_LTVG};
		}

		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualCurrencyPack[] GetCurrencyPacks()
		{
			return new VirtualCurrencyPack[] {};
		}
		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualCategory[] GetCategories() 
		{
			return new VirtualCategory[]{};
		}
		
		/** Static Final Members **/		
		
		public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
		     "Remove Ads",                                                   // name
		     "No More Ads Now!",                     // description
		     "remove_ads",                                                    // item id
		     new PurchaseWithMarket(NO_ADS_PRODUCT_ID, 1.00)
		     );
		
	}
}
