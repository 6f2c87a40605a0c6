using UnityEngine;

/// <summary>
/// The player's settings and car upgrades, read from PlayerPrefs.
/// </summary>
public class StorageController : MonoBehaviour {
	public static StorageController instance;

	/// <summary>
	/// In the order of GameWindow.CarControlTypePanels.
	/// </summary>
	public enum CarControlTypeEnum { ArrowKeys, Gyroscope, AutoAccel }

	/// <summary>
	/// Metres per second to kilometres per hour, for the speedometer.
	/// </summary>
	public const float CarSpeedCoeff = 3.6f;

	public bool isDevelopmentBuild;

	void Awake(){
		// Only the first instance survives scene loads; later copies destroy themselves.
		if (StorageController.instance == null) {
			StorageController.instance = this;
			DontDestroyOnLoad (this.gameObject);
		} else {
			Destroy(this.gameObject);
		}
	}

	public int CarControlType {
		get { return PlayerPrefs.GetInt("CarControlType", (int)CarControlTypeEnum.ArrowKeys); }
	}

	public string PlayerName {
		get { return PlayerPrefs.GetString("PlayerName", "Player"); }
	}

	public int IsVibroAllowed {
		get { return PlayerPrefs.GetInt("IsVibroAllowed", 1); }
	}

	public int GetCarUpgradedIndex(string carID)
	{
		return PlayerPrefs.GetInt("CarUpgradedIndex_" + carID, 0);
	}

	/// <summary>
	/// Raises value by 10 % per upgrade level, up for a sign of 1 and down for -1.
	/// </summary>
	public float ApllyUpgradeToValue(float value, int upgradeIndex, int sign)
	{
		return value * (1 + 0.1f * upgradeIndex * sign);
	}
}
