// A plain stand-in of the Soomla store plug-in, written for this project: only what the game's
// scripts call. This file: the catalogue (SoomlaStore) and the balances (StoreInventory), both
// kept in memory only; nothing is saved between runs. Real-money purchases go to Market.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		internal static Dictionary<string, VirtualItem> Catalogue = new Dictionary<string, VirtualItem>();
		internal static Dictionary<string, int> Balances = new Dictionary<string, int>();

		/// <summary>
		/// Keeps the currencies, goods and currency packs of storeAssets as the catalogue, every
		/// balance at zero, then raises StoreEvents.OnSoomlaStoreInitialized. Calling it again
		/// replaces the catalogue and starts the balances over.
		/// </summary>
		public static void Initialize(IStoreAssets storeAssets)
		{
			Catalogue = new Dictionary<string, VirtualItem>();
			Balances = new Dictionary<string, int>();
			foreach (VirtualCurrency c in storeAssets.GetCurrencies())
				Add(c);
			foreach (VirtualGood g in storeAssets.GetGoods())
				Add(g);
			foreach (VirtualCurrencyPack p in storeAssets.GetCurrencyPacks())
				Add(p);
			StoreEvents.OnSoomlaStoreInitialized();
		}

		static void Add(VirtualItem item)
		{
			Catalogue.Add(item.ItemId, item);
			Balances.Add(item.ItemId, 0);
		}

		/// <summary>
		/// The catalogue's item with this ID; throws KeyNotFoundException for any other ID.
		/// </summary>
		internal static VirtualItem GetItem(string itemId)
		{
			VirtualItem item;
			if (itemId == null || !Catalogue.TryGetValue(itemId, out item))
				throw new KeyNotFoundException("Soomla stand-in: no item with ID '" + itemId + "' in the store catalogue");
			return item;
		}
	}

	public static class StoreInventory
	{
		/// <summary>
		/// Adds amount to the item's balance (a lifetime good stays between 0 and 1). Throws
		/// KeyNotFoundException for an ID not in the catalogue.
		/// </summary>
		public static void GiveItem(string itemId, int amount)
		{
			ChangeBalance(SoomlaStore.GetItem(itemId), amount);
		}

		/// <summary>
		/// Throws KeyNotFoundException for an ID not in the catalogue.
		/// </summary>
		public static int GetItemBalance(string itemId)
		{
			SoomlaStore.GetItem(itemId);
			return SoomlaStore.Balances[itemId];
		}

		/// <summary>
		/// Buys one unit of an item priced with PurchaseWithVirtualItem: debits its price from the
		/// currency, then gives the item. An item paid with real money goes to the Market. Throws
		/// KeyNotFoundException for an unknown ID, and InvalidOperationException, changing
		/// nothing, when the item is a lifetime good already owned, or the currency balance is
		/// short of the price.
		/// </summary>
		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item = SoomlaStore.GetItem(itemId) as PurchasableVirtualItem;
			if (item == null)
				throw new InvalidOperationException("Soomla stand-in: item '" + itemId + "' cannot be bought");
			PurchaseWithVirtualItem price = item.PurchaseType as PurchaseWithVirtualItem;
			if (price == null)
			{
				Market.Purchase(item);
				return;
			}
			if (item is LifetimeVG && SoomlaStore.Balances[itemId] >= 1)
				throw new InvalidOperationException("Soomla stand-in: lifetime good '" + itemId + "' is already owned");
			VirtualItem currency = SoomlaStore.GetItem(price.TargetItemId);
			if (SoomlaStore.Balances[currency.ItemId] < price.Amount)
				throw new InvalidOperationException("Soomla stand-in: balance of '" + currency.ItemId + "' is "
					+ SoomlaStore.Balances[currency.ItemId] + ", short of the price " + price.Amount + " of '" + itemId + "'");
			ChangeBalance(currency, -price.Amount);
			GiveItem(itemId, 1);
		}

		static void ChangeBalance(VirtualItem item, int amount)
		{
			int old = SoomlaStore.Balances[item.ItemId];
			int balance = old + amount;
			if (item is LifetimeVG)
				balance = Math.Max(0, Math.Min(1, balance));
			if (balance == old)
				return;
			SoomlaStore.Balances[item.ItemId] = balance;
			if (item is VirtualCurrency)
				StoreEvents.OnCurrencyBalanceChanged((VirtualCurrency)item, balance, balance - old);
			else if (item is VirtualGood)
				StoreEvents.OnGoodBalanceChanged((VirtualGood)item, balance, balance - old);
		}
	}
}
