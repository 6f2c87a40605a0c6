/*
 * Lets the player step through career stages, gliding the camera across one placed object per
 * stage and showing each stage's title and description. The previous and next buttons are hidden
 * at either end of the list. Confirming stores the chosen index in CareerScreen.StageIndex and
 * opens that screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CareerStageScreen : BaseScreen {
	public static CareerStageScreen instance;

	public Transform[] StagesInctanses;
	public Transform CameraStartPos;
	public Camera camera;

	public Text Description;
	public Text StageName;

	private int currentStageIndex;
	private StageUnit currentStage;

	public GameObject NextStageButton;
	public GameObject PrevStageButton;

	private Vector3 camDelta = Vector3.zero;

	public override void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// currentStageIndex is still zero here, so the first stage is current until the player
		// moves.
		currentStage = CareerDataModel.instance.Stages[currentStageIndex];
		Hide ();
	}

	protected override void OnShow ()
	{
		// The camera target for each stage is that stage's object position plus this offset of the
		// start pose from the first stage.
		camDelta = CameraStartPos.position-StagesInctanses[0].position;
		camera.transform.position = CameraStartPos.position;
		camera.transform.rotation = CameraStartPos.rotation;
		UpdateUI ();
		UpdateCameraPos();
	}

	public void ShowToNextStage(bool sign)
	{
		currentStageIndex +=(sign ? 1 : (-1));
		// Clamps the index to the object array, so stepping forward from the last of three stages
		// (index 2) stays at index 2.
		if (currentStageIndex<=0)
			currentStageIndex = 0;
		if (currentStageIndex>=StagesInctanses.Length-1)
			currentStageIndex = StagesInctanses.Length-1;
		UpdateCameraPos();
		currentStage = CareerDataModel.instance.Stages[currentStageIndex];
		UpdateUI ();
	}

	void UpdateUI()
	{
		Description.text = currentStage.description;
		StageName.text = currentStage.title;

		if (currentStageIndex == 0) {
			PrevStageButton.SetActive(false);
			NextStageButton.SetActive(true);
		}
		else if (currentStageIndex == StagesInctanses.Length-1) {
			PrevStageButton.SetActive(true);
			NextStageButton.SetActive(false);
		}
		else
		{
			PrevStageButton.SetActive(true);
			NextStageButton.SetActive(true);
		}
	}

	void UpdateCameraPos()
	{
		StartCoroutine(UpdateCameraPosCRT());
	}
	IEnumerator UpdateCameraPosCRT()
	{
		StopCoroutine ("UpdateCameraPosCRT");
		Vector3 startPos = camera.transform.position;
		Vector3 endPos = StagesInctanses [currentStageIndex].position + camDelta;
		float duration = 0.24f;
		float t = 0.0f;
		while(t < duration)
		{
			camera.transform.position = Vector3.Lerp(startPos, endPos, (t/duration));
			yield return null;
			t += Time.deltaTime;
		}
		camera.transform.position = endPos;
	}

	public override void MoveToNextScreen()
	{
		// Set before the screen is shown, because the career screen builds its races from this
		// index when it is shown.
		CareerScreen.StageIndex = currentStageIndex;
		ScreenManager.instance.ShowScreen (ScreenManager.instance.careerScreen);
	}
	public override void MoveToPreviousScreen()
	{
		ScreenManager.instance.ShowScreen(ScreenManager.instance.mainMenuScreen);
	}
}
