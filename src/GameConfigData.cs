/// <summary>
/// The race the menu hands to the race scene, through CarsDataModel.instance.GameConfigData. A
/// new one is a quick race of 3 laps.
/// </summary>
public class GameConfigData {
	public bool isCareerMode;
	public string[] otherCarsIDs = new string[0];
	public string careerID;
	public int CircuitsCountInRace = 3;
	public TrackID trackID;
	public int firstPlaceReward;
	public int PositionInStartLine;
	/// <summary>
	/// The player's car, set by CarSetupScreen.
	/// </summary>
	public string selectedCarID;
}
