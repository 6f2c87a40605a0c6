// A plain stand-in of the Soomla store plug-in, written for this project: only what the game's
// scripts call. This file: the store's events, as public static delegate fields, so that code
// can add handlers with += and a test can raise any of them. Each starts as an empty delegate,
// so raising one with no handler is safe. This stand-in raises OnSoomlaStoreInitialized,
// OnCurrencyBalanceChanged, OnGoodBalanceChanged and, in Market, the three OnMarketPurchase
// events; the others are raised only by a caller.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized = delegate {};
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate {};
		public static Action<PurchasableVirtualItem> OnMarketRefund = delegate {};
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate {};
		public static Action<EquippableVG> OnGoodEquipped = delegate {};
		public static Action<EquippableVG> OnGoodUnEquipped = delegate {};
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade = delegate {};
		public static Action OnBillingSupported = delegate {};
		public static Action OnBillingNotSupported = delegate {};
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate {};
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate {};
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate {};
		public static Action<string> OnUnexpectedErrorInStore = delegate {};
		/// <summary>(currency, new balance, amount added; negative when debited)</summary>
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate {};
		/// <summary>(good, new balance, amount added)</summary>
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate {};
		public static Action OnRestoreTransactionsStarted = delegate {};
		public static Action<bool> OnRestoreTransactionsFinished = delegate {};
		public static Action OnIabServiceStarted = delegate {};
		public static Action OnIabServiceStopped = delegate {};
	}
}
