using UnityEngine;
using UnityEngine.UI;

public class Speedometer : MonoBehaviour
{
    public RawImage speedometerArrow; 
    public Text timeLabel;
    public Text speedLabel;

    private float timeCounter;
    private float maxAngle = 235f;

    void Update()
    {
        if(GameController.instance.selfCarController == null)
        {
            return;
        }

        timeCounter += Time.deltaTime;
        // Refreshes about every 0.15 s rather than every frame.
        if (timeCounter < 0.15f)
        {
            return;
        }

        timeCounter = 0;

        float speed = Mathf.Sqrt(GameController.instance.selfCarController.GetSqrSpeed());

        // Scales the speed by CarSpeedCoeff and truncates.
        speedLabel.text = ((int) (speed * StorageController.CarSpeedCoeff)).ToString();

        // The needle follows the speed's ratio to max speed. At half of max speed it gives
        // -117.5°. Full speed gives -235°.
        speedometerArrow.rectTransform.rotation = Quaternion.Euler(0, 0, -speed / GameController.instance.selfCarController.maxSpeed * maxAngle);

        System.TimeSpan t = System.TimeSpan.FromSeconds(GameController.instance.selfCarController.raceInfo.currentLapTime);
        // For example, 83.456 s shows as 01' 23" 45.
        timeLabel.text = string.Empty + t.Minutes.ToString("00") + "' " + t.Seconds.ToString("00") + "\" " + (t.Milliseconds / 10).ToString("00");
    }
}
