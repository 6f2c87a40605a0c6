/*
 * Label widget that other scripts reach through the static instance to show the current lap, lap
 * count, position and car count as plain integer text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PositionInRaceWidget : MonoBehaviour
{
    public static PositionInRaceWidget instance;

    public Text CurrentLap;
    public Text LapsCount;
    public Text CurrentPosition;
    public Text CarsCount;

    void Awake()
    {
        instance = this;
    }

    public void SetCurrentLap(int i)
    {
        // Values below 1, such as 0 or -1, are shown as 1.
        if (i < 1)
        {
            i = 1;
        }
        CurrentLap.text = i.ToString();
    }

    public void SetLapsCount(int i)
    {
        LapsCount.text = i.ToString();
    }

    public void SetCurrentPosition(int i)
    {
        CurrentPosition.text = i.ToString();
    }

    public void SetCarsCount(int i)
    {
        CarsCount.text = i.ToString();
    }

}
