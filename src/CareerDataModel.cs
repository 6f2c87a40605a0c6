using UnityEngine;

/// <summary>
/// The career: its stages, each a list of races. A completed race is marked in PlayerPrefs under
/// its ID, so the mark outlives the game.
/// </summary>
public class CareerDataModel : MonoBehaviour {
	public static CareerDataModel instance;

	public StageUnit[] Stages;

	private const string RaceCompletedKeyPrefix = "CareerRaceCompleted_";

	void Awake(){
		// Only the first instance survives scene loads; later copies destroy themselves.
		if (CareerDataModel.instance == null) {
			CareerDataModel.instance = this;
			ReadCompletedRaces();
			DontDestroyOnLoad (this.gameObject);
		} else {
			Destroy(this.gameObject);
		}
	}

	void ReadCompletedRaces()
	{
		foreach (StageUnit stage in Stages) {
			foreach (CareerUnit race in stage.CareerUnitList) {
				race.isCompleted = PlayerPrefs.GetInt(RaceCompletedKeyPrefix + race.ID, 0) == 1;
			}
		}
	}

	/// <summary>
	/// The index of the stage's first race that is not completed, or of its last race when all
	/// are.
	/// </summary>
	public int GetFirstUncompletedRace(int stageIndex)
	{
		CareerUnit[] races = Stages[stageIndex].CareerUnitList;
		for (int i = 0; i < races.Length; i++) {
			if (!races[i].isCompleted)
				return i;
		}
		return races.Length-1;
	}

	/// <summary>
	/// Marks the race with this ID completed, here and in PlayerPrefs.
	/// </summary>
	public void SetRaceCompleted(string careerID)
	{
		PlayerPrefs.SetInt(RaceCompletedKeyPrefix + careerID, 1);
		foreach (StageUnit stage in Stages) {
			foreach (CareerUnit race in stage.CareerUnitList) {
				if (race.ID == careerID)
					race.isCompleted = true;
			}
		}
	}
}

[System.Serializable]
public class StageUnit {
	public string title;
	public string description;
	public CareerUnit[] CareerUnitList;
}

[System.Serializable]
public class CareerUnit {
	public string ID;
	public TrackID trackID;
	public int circlesCount;
	public int FirstPlaceReward;
	public int positionInStartLine;
	public CarID[] ListOfAllowedCars;
	public CarID[] ListOfOtherCars;
	[HideInInspector]
	public bool isCompleted;
}
