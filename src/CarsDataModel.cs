/*
 * Holds the car prefabs, bots and tracks as one instance that survives scene loads. Awake keeps
 * the first instance and destroys any later copy, and only the kept one builds the car info
 * dictionary from each prefab's CarController, keyed by carID. Bots are handed out and freed
 * through their isBusy flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarsDataModel : MonoBehaviour {
	public static CarsDataModel instance;
	public GameConfigData GameConfigData;
	public GameObject[] carPrefabs;
	public BotInfo[] BotsInfo;
	public TrackInfo[] TracksList;
	public Dictionary<string, CarInfo> CarModelsInfoDic = new Dictionary<string, CarInfo>();

	void Awake(){
		if (CarsDataModel.instance == null) {
			CarsDataModel.instance = this;
			initializeData();
			DontDestroyOnLoad (this.gameObject);
		} else {
			Destroy(this.gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		// Start gives the instance a fresh GameConfigData with career mode off, replacing any
		// value set in the inspector.
		this.GameConfigData = new GameConfigData();
		this.GameConfigData.isCareerMode = false;
	}
	

	private void initializeData(){
		foreach (var carPrefab in carPrefabs) {
		   CarController controller = carPrefab.GetComponent<CarController>();
			var newInfo = new CarInfo();
			newInfo.carPrefab = carPrefab;
			newInfo.armor = controller.armor;
			newInfo.destructionPower = controller.destructionPower;
			newInfo.maxSpeed = controller.maxSpeed;
			newInfo.acceleration = controller.acceleraton;
			newInfo.carName = controller.carName;
			newInfo.driveType = controller.driveType;
			newInfo.ID = controller.carID;
			newInfo.maxMotorTorque = controller.maxMotorTorque;
			newInfo.upgradePrice = controller.upgradePrice;
			// Dictionary.Add throws if two prefabs share a carID.
			CarModelsInfoDic.Add (controller.carID, newInfo);
		}
	}

	public List<string> GetAllCarsIDsArray()
	{
		// The keys are copied into a new list, so changing the returned list does not touch the
		// dictionary.
		var allIDs = new string[CarModelsInfoDic.Keys.Count];
		CarModelsInfoDic.Keys.CopyTo (allIDs,0);
		return new List<string> (allIDs);
	}

	public void ResetBotNames() {
		foreach (var botInfo in BotsInfo) {
			botInfo.isBusy = false;
		}
	}

	/// <summary>
	/// A random bot is tried first, then the first free one in array order. If every bot is busy,
	/// BotsInfo[0] is returned without being marked. An empty array makes the indexing throw.
	/// </summary>
	public BotInfo GetFreeBotInfo(){
		var randomIndex = UnityEngine.Random.Range(0, BotsInfo.Length);
		var randomBotInfo = BotsInfo[randomIndex];
		if (!randomBotInfo.isBusy) {
			randomBotInfo.isBusy = true;
			return randomBotInfo;
		} else {
			foreach (var botInfo in BotsInfo) {
				if (!botInfo.isBusy) {
					botInfo.isBusy = true;
					return botInfo;
				}
			}
		}
		return BotsInfo[0];
	}
}
