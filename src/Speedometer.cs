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

        float sqrSpeed = GameController.instance.selfCarController.GetSqrSpeed();

        // Divides squared speed by the unsquared maxSpeed, then scales it by CarSpeedCoeff and
        // truncates.
        speedLabel.text = ((int) (sqrSpeed / GameController.instance.selfCarController.maxSpeed * StorageController.CarSpeedCoeff)).ToString();

        // The needle follows the squared ratio. At half of max speed the ratio is 0.25, giving
        // -58.75°. Full speed gives -235°.
        speedometerArrow.rectTransform.rotation = Quaternion.Euler(0, 0, -sqrSpeed / GameController.instance.selfCarController.sqrMaxSpeed * maxAngle);

        System.TimeSpan t = System.TimeSpan.FromSeconds(GameController.instance.selfCarController.raceInfo.currentLapTime);
        // For example, 83.456 s shows as 01' 23" 45.
        timeLabel.text = string.Empty + t.Minutes.ToString("00") + "' " + t.Seconds.ToString("00") + "\" " + (t.Milliseconds / 10).ToString("00");
    }
}
