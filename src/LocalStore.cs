/*
 * Caches the player's dollar balance and no-ads flag from the Soomla store inventory and exposes
 * them through a static instance that Awake sets. The first Start in a process initializes the
 * store with GameStoreAssets and registers the event handler. That handler's balance callbacks
 * then call UpdateAfterIAP, which refreshes the cache and any open menu screens.
 */
using UnityEngine;
using Soomla.Store;
public class LocalStore : MonoBehaviour {
	private static bool initialized;
	public static LocalStore instance=null;

	public int currencyBalance;
	public bool isAdsDisabled; 
	void Awake(){
		instance=this;
	}
	void Start () {
		if(!initialized){
			SoomlaStore.Initialize (new GameStoreAssets());
			new SoomlaStoreEventHandler();

			UpdateBalances();

			initialized=true;
			// GetInt returns 0 for a missing key, so the first run grants 60000 dollars and stores
			// 9, which keeps later runs from granting again.
			if(PlayerPrefs.GetInt("test")<3){
				StoreInventory.GiveItem(GameStoreAssets.DOLLAR_CURRENCY_ITEM_ID,60000);
				PlayerPrefs.SetInt("test",9);
			}
			if(StorageController.instance.isDevelopmentBuild)
				StoreInventory.GiveItem(GameStoreAssets.DOLLAR_CURRENCY_ITEM_ID,930000);
		}

		UpdateBalances();
	}
	public void UpdateBalances(){
		currencyBalance=StoreInventory.GetItemBalance(GameStoreAssets.DOLLAR_CURRENCY_ITEM_ID);
		isAdsDisabled=StoreInventory.GetItemBalance (GameStoreAssets.NO_ADS_LTVG.ItemId)>0;
	}
	public void UpdateAfterIAP(){
		currencyBalance=StoreInventory.GetItemBalance(GameStoreAssets.DOLLAR_CURRENCY_ITEM_ID);
		if(Application.loadedLevelName.Equals("MainMenu")){
			if(CarSetupScreen.instance && CarSetupScreen.instance.gameObject.activeSelf){
				CarSetupScreen.instance.UpdateStoreRelatedUI();
			}
			if(StoreScreen.instance && StoreScreen.instance.gameObject.activeSelf){
				StoreScreen.instance.UpdateAfterIAP();
			}
		}
		isAdsDisabled=StoreInventory.GetItemBalance (GameStoreAssets.NO_ADS_LTVG.ItemId)>0;
		UpdateBalances();
	}

	/// <summary>
	/// Reads the live inventory rather than the cached currencyBalance, and throws
	/// KeyNotFoundException for an ID missing from GoodPrices. For example, 40000 dollars against
	/// Cadillac2 at 40000 returns true.
	/// </summary>
	public bool CanBuyThisGood(string ID){
		return StoreInventory.GetItemBalance(
			GameStoreAssets.DOLLAR_CURRENCY.ItemId) >= GameStoreAssets.GoodPrices[ID];
	}
	public void GiveMoney(int amount){
		StoreInventory.GiveItem(GameStoreAssets.DOLLAR_CURRENCY_ITEM_ID,amount);
	}


}
