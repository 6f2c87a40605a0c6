using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

/// <summary>
/// Picks the player's car among the cars the race allows, sells the cars the player does not own,
/// and starts the race with an owned one.
/// </summary>
public class CarSetupScreen : BaseScreen {
	public static CarSetupScreen instance;

	public Text CarName;
	public Text Balance;
	public Text Price;
	public GameObject BuyButton;
	public CarPropertieWidget ArmorProperty;
	public CarPropertieWidget SpeedProperty;
	public CarPropertieWidget AccelerationProperty;
	public CarPropertieWidget DestructionPowerProperty;

	private List<string> allowedCars = new List<string>();
	private int currentCarIndex;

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
		ShowCurrentCar();
	}

	/// <summary>
	/// Sets the cars to step through, starting at the first.
	/// </summary>
	public void SetAllowedCars(List<string> carIDs)
	{
		allowedCars = carIDs;
		currentCarIndex = 0;
	}

	public void MoveToNextCar(bool sign)
	{
		// Index is clamped to the allowed cars, so stepping past either end stays on the edge car.
		currentCarIndex +=(sign ? 1 : (-1));
		if (currentCarIndex>allowedCars.Count-1)
			currentCarIndex = allowedCars.Count-1;
		if (currentCarIndex<0)
			currentCarIndex = 0;
		ShowCurrentCar();
	}

	void ShowCurrentCar()
	{
		CarName.text = CarsDataModel.instance.CarModelsInfoDic[allowedCars[currentCarIndex]].carName;
		ShowProperty(ArmorProperty, info => info.armor);
		ShowProperty(SpeedProperty, info => info.maxSpeed * StorageController.CarSpeedCoeff);
		ShowProperty(AccelerationProperty, info => info.acceleration);
		ShowProperty(DestructionPowerProperty, info => info.destructionPower);
		UpdateStoreRelatedUI();
	}

	/// <summary>
	/// Shows the shown car's value, and a line as long as the background in proportion to the
	/// largest value among all cars.
	/// </summary>
	void ShowProperty(CarPropertieWidget widget, System.Func<CarInfo, float> property)
	{
		float value = property(CarsDataModel.instance.CarModelsInfoDic[allowedCars[currentCarIndex]]);
		float largest = CarsDataModel.instance.CarModelsInfoDic.Values.Max(property);
		widget.Value.text = value.ToString("0.#");
		widget.CurrentProgressLine.sizeDelta = new Vector2(widget.BackgroungLine.sizeDelta.x * value / largest, widget.CurrentProgressLine.sizeDelta.y);
	}

	/// <summary>
	/// A car whose store balance is above zero is owned. For one that is not, shows its price and
	/// a buy button that is active only when the player can afford it.
	/// </summary>
	public void UpdateStoreRelatedUI()
	{
		Balance.text = LocalStore.instance.currencyBalance+"$";
		// The store's first grant can reach this screen before its Start hides it, with no cars set.
		if (allowedCars.Count == 0)
			return;
		string carID = allowedCars[currentCarIndex];
		bool isOwned = StoreInventory.GetItemBalance(carID) > 0;
		Price.gameObject.SetActive(!isOwned);
		if (isOwned) {
			BuyButton.SetActive(false);
		} else {
			Price.text = GameStoreAssets.GoodPrices[carID]+"$";
			BuyButton.SetActive(LocalStore.instance.CanBuyThisGood(carID));
		}
	}

	/// <summary>
	/// Buys the shown car when the player does not own it and can afford it; the store's balance
	/// events then refresh this screen.
	/// </summary>
	public void OnBuyButtonClick()
	{
		string carID = allowedCars[currentCarIndex];
		if (StoreInventory.GetItemBalance(carID) > 0 || !LocalStore.instance.CanBuyThisGood(carID))
			return;
		StoreInventory.BuyItem(carID);
	}

	/// <summary>
	/// Starts the race with the shown car, when the player owns it.
	/// </summary>
	public override void MoveToNextScreen()
	{
		string carID = allowedCars[currentCarIndex];
		if (StoreInventory.GetItemBalance(carID) <= 0)
			return;
		CarsDataModel.instance.GameConfigData.selectedCarID = carID;
		Application.LoadLevel("GameScene");
	}

	/// <summary>
	/// Back to the career screen for a career race, else to the track setup screen.
	/// </summary>
	public override void MoveToPreviousScreen()
	{
		if (CarsDataModel.instance.GameConfigData.isCareerMode)
			ScreenManager.instance.ShowScreen(ScreenManager.instance.careerScreen);
		else
			ScreenManager.instance.ShowScreen(TrackSetupScreen.instance);
	}
}
