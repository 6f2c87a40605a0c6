using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's dollar balance.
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
}
