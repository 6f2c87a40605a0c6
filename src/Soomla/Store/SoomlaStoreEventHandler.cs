/*
 * Routes Soomla store events into the game. The constructor hooks each handler to the static
 * StoreEvents, most handlers only log, and store initialization or balance changes refresh
 * LocalStore's cached balances and screens. The handlers rely on LocalStore.instance already being
 * set, which is true because LocalStore constructs this object from Start, after its own Awake.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;
using System.Collections.Generic;
namespace Soomla.Store
{
	public class SoomlaStoreEventHandler {
		private const string TAG = "Soomla";

		/// <summary>
		/// Subscribes to static events, so the delegates keep this object alive, and each extra
		/// instance would add a second set of handlers. LocalStore guards construction with its
		/// static initialized flag.
		/// </summary>
		public SoomlaStoreEventHandler(){

			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
			StoreEvents.OnMarketPurchase += onMarketPurchase;
			StoreEvents.OnMarketRefund += onMarketRefund;
			StoreEvents.OnItemPurchased += onItemPurchased;
			StoreEvents.OnGoodEquipped += onGoodEquipped;
			StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
			StoreEvents.OnGoodUpgrade += onGoodUpgrade;
			StoreEvents.OnBillingSupported += onBillingSupported;
			StoreEvents.OnBillingNotSupported += onBillingNotSupported;
			StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
			StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
			StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
			StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
			StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
			StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
			StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
			StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
			StoreEvents.OnIabServiceStarted += onIabServiceStarted;
			StoreEvents.OnIabServiceStopped += onIabServiceStopped;
		
		}
		/// <summary>
		/// Reloads the cached dollar balance and no-ads flag once the store reports it is ready.
		/// </summary>
		public void onSoomlaStoreInitialized(){
			SoomlaUtils.LogDebug(TAG, "onSoomlaStoreInitialized");
			LocalStore.instance.UpdateBalances();
		}
		/// <summary>
		/// Gives one no-ads good on any market purchase, whichever item pvi is, for example a
		/// dollar pack. Once that balance is above zero, LocalStore reports isAdsDisabled.
		/// </summary>
		public void onMarketPurchase(PurchasableVirtualItem pvi,  string payload, Dictionary<string, string> extra){
			SoomlaUtils.LogDebug(TAG, "on_Market_P_u_r_c_h_a_s_e");
			StoreInventory.GiveItem(GameStoreAssets.NO_ADS_LTVG.ItemId,1);
		}
		public void onMarketRefund(PurchasableVirtualItem pvi){

		}
		public void onItemPurchased(PurchasableVirtualItem pvi, string payload){
			SoomlaUtils.LogDebug(TAG, "onItemPurchased");
		}
		public void onGoodEquipped(EquippableVG good){
			SoomlaUtils.LogDebug(TAG, "onGoodEquipped");
		}
		public void onGoodUnequipped(EquippableVG good){
		}
		public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade){

		}
		public void onBillingSupported(){
			SoomlaUtils.LogDebug(TAG, "onBillingSupported");
		}
		public void onBillingNotSupported(){
			SoomlaUtils.LogDebug(TAG, "onBillingNotSupported");
		}
		public void onMarketPurchaseStarted(PurchasableVirtualItem pvi){
			SoomlaUtils.LogDebug(TAG, "onMarketPurchaseStarted");
		}
		public void onItemPurchaseStarted(PurchasableVirtualItem pvi){
			SoomlaUtils.LogDebug(TAG, "onItemPurchaseStarted");
		}
		public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi){
			SoomlaUtils.LogDebug(TAG, "onMarketPurchaseCancelled");
		}
		public void onUnexpectedErrorInStore(string message){
			SoomlaUtils.LogDebug(TAG, "onUnexpectedErrorInStore");
		}
		/// <summary>
		/// Each currency change, such as from a pack or a car purchase, calls UpdateAfterIAP to
		/// refresh the cached balance and any active MainMenu store screens.
		/// </summary>
		public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded){
			SoomlaUtils.LogDebug(TAG, "onCurrencyBalanceChanged");
			LocalStore.instance.UpdateAfterIAP();
		}
		/// <summary>
		/// Changes to a good's balance, such as a bought car, take the same refresh path.
		/// </summary>
		public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded){
			SoomlaUtils.LogDebug(TAG, "onGoodBalanceChanged");
			LocalStore.instance.UpdateAfterIAP();
		}
		public void onRestoreTransactionsStarted(){

		}
		public void onRestoreTransactionsFinished(bool success){

		}
		public void onIabServiceStarted(){

		}
		public void onIabServiceStopped(){

		}
	}
}
