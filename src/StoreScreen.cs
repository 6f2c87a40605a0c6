using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

/// <summary>
/// Shows the player's dollar balance and sells the dollar packs and the no-ads good.
/// </summary>
public class StoreScreen : BaseScreen {
	public static StoreScreen instance;

	public Text Balance;

	public override void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		Hide ();
	}

	protected override void OnShow ()
	{
		UpdateAfterIAP();
	}

	public void UpdateAfterIAP()
	{
		Balance.text = LocalStore.instance.currencyBalance+"$";
	}

	/// <summary>
	/// A scene's button passes the item ID of its pack or good.
	/// </summary>
	public void OnBuyButtonClick(string itemId)
	{
		StoreInventory.BuyItem(itemId);
	}
}
