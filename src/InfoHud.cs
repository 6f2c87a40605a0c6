/*
 * Shows a floating nameplate over other cars with name, avatar, race position and an armor bar.
 * Start turns it off when there is no parent CarController or no GameController, and for the
 * player's own car or a debug car. Every 0.05 s, Update colors and scales the armor bar, turns the
 * plate toward the camera, and shows the child canvas only within a set distance band.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class InfoHUD : MonoBehaviour
{
	public Image avatar;
	public Text name;
	public Image HPLine;
	public Text currentLap;
	public Text LapsCount;

	private float initWidth;
	private CarController carController;
	private Transform childCanvas;
	private float updTime;

	IEnumerator Start()
	{
		carController = GetComponentInParent<CarController>();
		if(!carController || GameController.instance == null) {
			gameObject.SetActive(false);
			yield break;
		}

		initWidth = HPLine.rectTransform.sizeDelta.x;

		name.text = carController.playerName;
		// LapsCount shows the number of entries in GameController's otherCars list.
		LapsCount.text = GameController.instance.otherCars.Count.ToString();
		avatar.sprite = carController.Avatar;

		if(carController.isMySelf) {
			gameObject.SetActive(false);
		}

		childCanvas = transform.GetChild(0);
		if (carController.isDebugCar) {
			gameObject.SetActive(false);
		}
	}

	void Update()
	{
		updTime += Time.deltaTime;
		if (updTime > 0.05f) {
			if (GameController.instance == null) {
				return;
			}
			updTime = 0;
			// With initialArmor 100 and armor 25, red is 0.75, green is 0.25, and the bar shrinks
			// to a quarter of its starting width.
			var dmgPercentage = (carController.initialArmor - carController.armor) / carController.initialArmor;
			var color = new Color(0,0,0,1);
			color.r = dmgPercentage;
			color.g = carController.armor / carController.initialArmor;
			color.b = 0;
			HPLine.color = color;
			HPLine.rectTransform.sizeDelta = new Vector2(initWidth * carController.armor / carController.initialArmor, HPLine.rectTransform.sizeDelta.y);

			currentLap.text = carController.raceInfo.currentPositionInRace.ToString();

			transform.LookAt(Camera.main.transform.position);

			var sqrDistanceToCamera = (GameController.instance.mainCamera.transform.position - carController.transform.position).sqrMagnitude;

			// Squared distances are compared, so the canvas shows only between 3 and 30 units from
			// the camera.
			if(sqrDistanceToCamera > 30 * 30 || sqrDistanceToCamera < 3 * 3) {
				childCanvas.gameObject.SetActive(false);
			}
			else if(!childCanvas.gameObject.activeSelf){

				childCanvas.gameObject.SetActive(true);
				// The 40-degree tilt check runs only when the canvas is hidden. Once it is
				// visible, tilting does not hide it again until it leaves the distance band.
				childCanvas.gameObject.SetActive(Vector3.Angle(Vector3.up, carController.transform.up) < 40);
			}
		}
	}
}
