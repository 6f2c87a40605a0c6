/*
 * Turns horizontal drags on a panel into next or previous steps for whichever of four screens the
 * screen object carries. Each frame it rebuilds the panel rectangle, then follows the mouse or a
 * single touch to get a start position and a current position. Swipe fires once the drag is long
 * enough.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SimpleJSON;

public class SwipeCars : MonoBehaviour {
	public Canvas canvas;
	public GameObject screen;
	public RectTransform SwipePanel;

	private Rect SwipePanelRect;

	private Vector3 startPos;
	private Vector3 endPos;
	private bool mousePressed = false;

	private int fingerId = -1;

	void Start()
	{
		SwipePanelRect = new Rect(SwipePanel.anchoredPosition.x*canvas.scaleFactor,SwipePanel.anchoredPosition.y*canvas.scaleFactor,SwipePanel.sizeDelta.x*canvas.scaleFactor,SwipePanel.sizeDelta.y*canvas.scaleFactor);
	}

	void Update () {
		// The panel's anchored position and size are multiplied by the canvas scale factor again
		// every frame, so changes to the panel or the scale are picked up.
		SwipePanelRect = new Rect(SwipePanel.anchoredPosition.x*canvas.scaleFactor,SwipePanel.anchoredPosition.y*canvas.scaleFactor,SwipePanel.sizeDelta.x*canvas.scaleFactor,SwipePanel.sizeDelta.y*canvas.scaleFactor);
		
		if((Application.platform == RuntimePlatform.Android)||(Application.platform == RuntimePlatform.IPhonePlayer))
			UpdateTouch();
		else 
			UpdateMouse();
	}

	void UpdateMouse ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			startPos = Input.mousePosition;
			mousePressed = true;
		}
		if(mousePressed == true && Input.GetMouseButton(0)==false)
			mousePressed = false;
		
		if(mousePressed == true)
		{
			endPos = Input.mousePosition;
			Swipe();
		}
	}

	void Swipe ()
	{
		// Counts only drags that start inside the panel and have moved more than 30 pixels
		// horizontally. The true argument also accepts a rectangle with negative width or height.
		if((Mathf.Abs((endPos-startPos).x)>30)&&(SwipePanelRect.Contains(startPos,true)))
		{
			// A leftward drag passes true to step forward, and a rightward drag steps back.
			bool dir = ((endPos-startPos).x<0);
			if (screen.GetComponent<CarSetupScreen>() != null)
				CarSetupScreen.instance.MoveToNextCar(dir);
			if (screen.GetComponent<TrackSetupScreen>() != null)
				TrackSetupScreen.instance.ShowNextTrack(dir);
			if (screen.GetComponent<CareerScreen>() != null)
				CareerScreen.instance.ShowNextCareerUnit(dir);
			if (screen.GetComponent<CareerStageScreen>() != null)
				CareerStageScreen.instance.ShowToNextStage(dir);
			// Clearing the pressed flag makes each drag trigger at most one step until the button
			// or finger is released and pressed again.
			mousePressed = false;
		}
	}

	void UpdateTouch()
	{
		foreach (Touch touch in Input.touches) 
		{
			// Only one finger is followed: a new touch is taken only while fingerId is -1, and
			// each frame handles at most one touch before breaking.
			if (touch.phase == TouchPhase.Began && fingerId < 0) 
			{
				fingerId = touch.fingerId;
				startPos = touch.position;
				endPos = startPos;
				mousePressed = true;
				break;
			}

			if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && fingerId == touch.fingerId) 
			{
				fingerId = -1;
				endPos = touch.position;
				mousePressed = false;
				break;
			}

			if (fingerId == touch.fingerId && mousePressed && touch.phase == TouchPhase.Moved)
			{
				endPos = touch.position;
				Swipe ();
				break;
			}
		}
	}

	IEnumerator SwipeImage(RectTransform image, Vector2 startPos, Vector2 endPos, float duration) 
	{
		float t = 0.0f;
		while(t < duration)
		{
			image.anchoredPosition = Vector2.Lerp(startPos,endPos,t/duration);
			yield return null;
			t += Time.deltaTime;
		}
		image.anchoredPosition = endPos;
	}
}
