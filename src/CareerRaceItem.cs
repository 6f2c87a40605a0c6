/*
 * Fills a race item's texts from a career unit: the reward followed by a dollar sign, the lap
 * count, and the number of opponent cars.
 */
using UnityEngine;
using UnityEngine.UI;

public class CareerRaceItem : MonoBehaviour {
	public Image TrackIcon;
	public Text Reward;
	public Text RaceTitle;
	public Text CountOfLaps;
	public Text Complexity;
	public Text CountOfOtherPlayers;
	public Image RaceStateImage;
	public Text RaceFinishedPosition;

	public void SetValues(CareerUnit careerUnit)
	{
		Reward.text = careerUnit.FirstPlaceReward+"$";
		CountOfLaps.text = careerUnit.circlesCount.ToString();
		Complexity.text = careerUnit.circlesCount.ToString();
		CountOfOtherPlayers.text = careerUnit.ListOfOtherCars.Length.ToString();
	}
}
