using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks the track of a quick race, then hands over to the car setup screen.
/// </summary>
public class TrackSetupScreen : BaseScreen {
	public static TrackSetupScreen instance;

	public Text Title;
	public Text Description;
	public RawImage TrackImage;

	private int currentTrackIndex;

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
		UpdateUI();
	}

	public void ShowNextTrack(bool sign)
	{
		// Index is clamped to the track list, so stepping past either end stays on the edge track.
		currentTrackIndex +=(sign ? 1 : (-1));
		if (currentTrackIndex>CarsDataModel.instance.TracksList.Length-1)
			currentTrackIndex = CarsDataModel.instance.TracksList.Length-1;
		if (currentTrackIndex<0)
			currentTrackIndex = 0;
		UpdateUI();
	}

	void UpdateUI()
	{
		TrackInfo track = CarsDataModel.instance.TracksList[currentTrackIndex];
		Title.text = track.Title;
		Description.text = track.Description;
		TrackImage.texture = track.texture;
	}

	/// <summary>
	/// Starts a quick race on the shown track, with every car allowed and every car an opponent.
	/// </summary>
	public override void MoveToNextScreen()
	{
		List<string> allCarIDs = CarsDataModel.instance.GetAllCarsIDsArray();
		GameConfigData gameConfigData = new GameConfigData();
		gameConfigData.isCareerMode = false;
		gameConfigData.trackID = (TrackID)currentTrackIndex;
		gameConfigData.otherCarsIDs = allCarIDs.ToArray();
		CarsDataModel.instance.GameConfigData = gameConfigData;
		CarSetupScreen.instance.SetAllowedCars(allCarIDs);
		ScreenManager.instance.ShowScreen(ScreenManager.instance.carSetupScreen);
	}
}
