/*
 * Lets the player browse the races of one career stage and pick one to start. Each time the screen
 * is shown, it rebuilds a row of 3D race items and a matching row of scroll-view buttons for the
 * stage in the static StageIndex, then selects the first uncompleted race. Swipes and button
 * clicks change currentCareerUnitIndex, then refresh the next-button sprite, glide the camera and
 * move the highlight. Moving on fills the shared game config from the chosen race and opens car
 * setup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class CareerScreen : BaseScreen {
	public static CareerScreen instance;

	public Button NextStepButton;

	private int currentCareerUnitIndex;
	private CareerUnit currentCareerUnit;

	public GameObject CareerUnitPrefab;
	public Transform CareerUnitsContainer;
	private List<Transform> CareerUnitGameObjects = new List<Transform>();

	public Transform CameraStartPos;
	/// <summary>
	/// Offset from the first race item to the camera's start pose, so the camera keeps the same
	/// framing over every race.
	/// </summary>
	private Vector3 camDelta = Vector3.zero;
	[HideInInspector]
	public static int StageIndex;
	public Camera mainCamera;

	public GameObject CompletePreviousRacesBeforePanel;

	public GameObject CareerButtonPrefab;
	public RectTransform ButtonsScrollViewContent;
	public ScrollRect ButtonsScrollRect;
	private List<CareerButton> CareerButtons = new List<CareerButton>();

	public Sprite NextButtonAllowedSprite;
	public Sprite NextButtonDisallowedSprite;

	public override void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		CreateCareerUnits();
		Hide ();
	}

	protected override void OnShow ()
	{
		CreateCareerUnits();
		camDelta = CameraStartPos.position-CareerUnitGameObjects[0].position;
		mainCamera.transform.position = CameraStartPos.position;
		mainCamera.transform.rotation = CameraStartPos.rotation;
		UpdateCameraPos();
		UpdateUI();
	}

	void CreateCareerUnits()
	{
		// Items from an earlier show are destroyed first, so showing the screen again rebuilds the
		// row instead of adding a second copy.
		foreach(Transform t in CareerUnitGameObjects)
		{
			Destroy(t.gameObject);
		}
		CareerUnitGameObjects.Clear();
		for (int i = 0; i < CareerDataModel.instance.Stages[StageIndex].CareerUnitList.Length; i++) {
			GameObject go = Instantiate (CareerUnitPrefab, Vector3.zero, CareerUnitPrefab.transform.rotation) as GameObject;
			go.transform.SetParent(CareerUnitsContainer);
			// Items are spaced 5 units apart along the prefab's negative right axis, so the third
			// item (i = 2) sits at -10 times that axis.
			go.transform.localPosition = Vector3.zero - CareerUnitPrefab.transform.right*5*i;
			CareerUnitGameObjects.Add (go.transform);
			go.GetComponent<CareerRaceItem>().SetValues(CareerDataModel.instance.Stages[StageIndex].CareerUnitList[i]);
		}

		// This index looks up an entry in CareerUnitList, so it must fall inside the stage's list.
		currentCareerUnitIndex = CareerDataModel.instance.GetFirstUncompletedRace (StageIndex);
		currentCareerUnit = CareerDataModel.instance.Stages[StageIndex].CareerUnitList[currentCareerUnitIndex];
		CreateCareerButtons ();
		SelectButton (currentCareerUnitIndex);
	}

	void CreateCareerButtons()
	{
		foreach(CareerButton b in CareerButtons)
		{
			Destroy (b.gameObject);
		}
		CareerButtons.Clear();
		float buttonWidth = CareerButtonPrefab.GetComponent<RectTransform> ().sizeDelta.x;
		// The content is as wide as all the buttons side by side, so eight buttons of width 100
		// give a width of 800.
		ButtonsScrollViewContent.sizeDelta = new Vector2(buttonWidth*CareerDataModel.instance.Stages[StageIndex].CareerUnitList.Length, ButtonsScrollViewContent.sizeDelta.y);

		for (int i = 0; i < CareerDataModel.instance.Stages[StageIndex].CareerUnitList.Length; i++)
		{
			GameObject go = GameObject.Instantiate<GameObject> (CareerButtonPrefab);
			Button button = go.GetComponent<Button> ();
			// A helper method is used so that each listener captures its own copy of i. A lambda
			// that captured the for-loop variable directly would share one variable across all
			// iterations.
			AddEventListener (button, i);
			go.transform.SetParent (ButtonsScrollViewContent);
			go.transform.localScale = new Vector3 (1, 1, 1);
			go.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (buttonWidth * i, 0);
			CareerButton careerButton = go.GetComponent<CareerButton> ();
			careerButton.careerUnit = CareerDataModel.instance.Stages [StageIndex].CareerUnitList [i];
			careerButton.number = i+1;
			CareerButtons.Add (careerButton);
		}
	}

	void AddEventListener(Button b, int param)
	{
		b.onClick.AddListener (
			()=>
			{
				OnCareerButtonClick(param);
			}
		);
	}

	void OnCareerButtonClick(int index)
	{
		currentCareerUnitIndex = index;
		currentCareerUnit = CareerDataModel.instance.Stages[StageIndex].CareerUnitList[currentCareerUnitIndex];
		UpdateUI ();
		UpdateCameraPos();
		SelectButton (index);
	}

	void SelectButton(int i)
	{
		// All highlights are cleared first, so only the chosen button shows as selected. The first
		// uncompleted race then gets the opened colour.
		foreach (CareerButton b in CareerButtons) {
			b.Deselect();
		}

		CareerButtons [i].Select ();
		CareerButtons [CareerDataModel.instance.GetFirstUncompletedRace (StageIndex)].MarkAsOpenedNotCompleted ();
	}

	public void ShowNextCareerUnit(bool sign)
	{
		currentCareerUnitIndex +=(sign ? 1 : (-1));
		// Clamps the index to the first and last race, so stepping forward from the last of five
		// races (index 4) stays at index 4.
		if (currentCareerUnitIndex>CareerUnitGameObjects.Count-1)
			currentCareerUnitIndex = CareerUnitGameObjects.Count-1;
		if (currentCareerUnitIndex<0)
			currentCareerUnitIndex = 0;

		currentCareerUnit = CareerDataModel.instance.Stages[StageIndex].CareerUnitList[currentCareerUnitIndex];
		UpdateUI ();
		UpdateCameraPos();
		SelectButton (currentCareerUnitIndex);
	}

	void UpdateUI()
	{
		// Races up to and including the first uncompleted one are playable. If that race is at
		// index 2, indices 0 to 2 get the allowed sprite and later ones get the disallowed sprite.
		bool hideAlert = currentCareerUnitIndex <= CareerDataModel.instance.GetFirstUncompletedRace (StageIndex);

		if (hideAlert) {
			NextStepButton.GetComponent<Image> ().sprite = NextButtonAllowedSprite;
		} else {
			NextStepButton.GetComponent<Image> ().sprite = NextButtonDisallowedSprite;
		}
	}

	public void OnCompletePreviousRacesBeforePanelOK()
	{
		CompletePreviousRacesBeforePanel.SetActive (false);
	}

	void UpdateCameraPos()
	{
		StartCoroutine(UpdateCameraPosCRT());
	}
	IEnumerator UpdateCameraPosCRT()
	{
		StopCoroutine ("UpdateCameraPosCRT");
		// Each glide starts from wherever the camera is now and takes 0.24 seconds, so after 0.12
		// seconds the camera is halfway to the target.
		Vector3 startPos = mainCamera.transform.position;
		Vector3 endPos = CareerUnitGameObjects [currentCareerUnitIndex].position + camDelta;
		float duration = 0.24f;
		float t = 0.0f;
		while(t < duration)
		{
			mainCamera.transform.position = Vector3.Lerp(startPos, endPos, (t/duration));
			yield return null;
			t += Time.deltaTime;
		}
		// Snaps to the exact target, because the loop stops once the elapsed time reaches the
		// duration and the last lerp falls short of the end.
		mainCamera.transform.position = endPos;
	}

	public override void MoveToNextScreen()
	{
		// Uses the same playability rule as UpdateUI: choosing a later race only opens the panel
		// and leaves the game config unchanged.
		if(currentCareerUnitIndex > CareerDataModel.instance.GetFirstUncompletedRace(StageIndex))
		{
			CompletePreviousRacesBeforePanel.SetActive(true);
			return;
		}

		string[] allowedCarIDs = Array.ConvertAll<CarID, string>(currentCareerUnit.ListOfAllowedCars, delegate(CarID value) { return value.ToString();});
		CarSetupScreen.instance.SetAllowedCars (new List<string>(allowedCarIDs));

		string[] otherCarIDs = Array.ConvertAll<CarID, string>(currentCareerUnit.ListOfOtherCars, delegate(CarID value) { return value.ToString();});
		CarsDataModel.instance.GameConfigData.otherCarsIDs = otherCarIDs;
		CarsDataModel.instance.GameConfigData.isCareerMode = true;
		CarsDataModel.instance.GameConfigData.careerID = currentCareerUnit.ID;
		CarsDataModel.instance.GameConfigData.CircuitsCountInRace = currentCareerUnit.circlesCount;
		CarsDataModel.instance.GameConfigData.trackID = currentCareerUnit.trackID;
		CarsDataModel.instance.GameConfigData.firstPlaceReward = currentCareerUnit.FirstPlaceReward;
		CarsDataModel.instance.GameConfigData.PositionInStartLine = currentCareerUnit.positionInStartLine;
		ScreenManager.instance.ShowScreen(ScreenManager.instance.carSetupScreen);
	}
	public override void MoveToPreviousScreen()
	{
		ScreenManager.instance.ShowScreen (ScreenManager.instance.careerStageScreen);
	}
}
