/*
 * Shows one career race as a numbered button whose background colour reflects progress and whose
 * selection overlay is switched on and off by the career screen.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CareerButton : MonoBehaviour {

	public CareerUnit careerUnit;
	[HideInInspector]
	public int number;
	public Image Back;
	public Image SelectionImage;
	public Text Index;

	public Color openedNotCompletedColor;
	public Color completedColor;
	public Color notCompletedColor;

	/// <summary>
	/// Waits one frame, then applies the completed colour if the race is done and shows the
	/// one-based number that CareerScreen assigns right after instantiating the button.
	/// </summary>
	IEnumerator Start()
	{
		yield return null;
		if(careerUnit.isCompleted)
			Back.color = completedColor;
		Index.text = number.ToString ();
	}
	public void Select()
	{
		SelectionImage.gameObject.SetActive (true);
	}
	public void Deselect()
	{
		SelectionImage.gameObject.SetActive (false);
	}
	public void MarkAsOpenedNotCompleted()
	{
		Back.color = openedNotCompletedColor;
	}
}
