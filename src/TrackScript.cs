/*
 * Track-wide data reached through the static instance. Start builds a jagged array of car start
 * points from the child groups of StartPoint and applies one randomly chosen skybox preset
 * together with its light settings.
 */
using UnityEngine;

/// <summary>
///     Common info script about the track. 
/// </summary>
public class TrackScript : MonoBehaviour
{
    public static TrackScript instance;

    public Transform StartPoint;
    public Material skyBox;
    public float estimatedLapTime = 60f;
    public float currentLapTime;

    [HideInInspector]
    public Transform[][] carStartPoints;

    public Light MainLight;
    public SkyBoxInfo[] SkyBoxes;

    [System.Serializable]
    public class SkyBoxInfo
    {
        public Material skyBox;
        public float lightIntensity;
        public Color lightColor;
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Set start points
        int groupCount = StartPoint.childCount;
        // Each child of StartPoint is a group, and that child's own children are the points; for
        // example, groups with 4 and 6 children give rows of length 4 and 6.
        carStartPoints = new Transform[groupCount][];

        for (int i = 0; i < groupCount; i++)
        {
            carStartPoints[i] = new Transform[StartPoint.GetChild(i).childCount];
            for (int j = 0; j < StartPoint.GetChild(i).childCount; j++)
            {
                carStartPoints[i][j] = StartPoint.GetChild(i).GetChild(j);
            }
        }

        // With no presets, the scene keeps its existing skybox and light settings.
        if (SkyBoxes.Length != 0)
        {
            // The integer Random.Range excludes its maximum, so id runs from 0 to Length - 1.
            int id = Random.Range(0, SkyBoxes.Length);
            RenderSettings.skybox = SkyBoxes[id].skyBox;
            MainLight.intensity = SkyBoxes[id].lightIntensity;
            MainLight.color = SkyBoxes[id].lightColor;
        }
    }
}
