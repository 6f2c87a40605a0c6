// A plain stand-in of the market behind the Soomla store plug-in, written for this project: the
// billing service is not rebuilt. It answers unpaid: a purchase with real money starts, then is
// cancelled, and no balance changes. Only a test's own call sets Pays.
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class Market
	{
		/// <summary>
		/// When set, the market pays: the item is given, then OnMarketPurchase is raised.
		/// </summary>
		public static bool Pays;

		internal static void Purchase(PurchasableVirtualItem item)
		{
			StoreEvents.OnMarketPurchaseStarted(item);
			if (!Pays)
			{
				StoreEvents.OnMarketPurchaseCancelled(item);
				return;
			}
			VirtualCurrencyPack pack = item as VirtualCurrencyPack;
			if (pack != null)
				StoreInventory.GiveItem(pack.CurrencyItemId, pack.CurrencyAmount);
			else
				StoreInventory.GiveItem(item.ItemId, 1);
			StoreEvents.OnMarketPurchase(item, "", new Dictionary<string, string>());
		}
	}
}
