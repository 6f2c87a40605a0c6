using UnityEngine;
using UnityEngine.UI;

public class Radar : MonoBehaviour
{
    public RectTransform fullMap;           // Represents the full map
    public RawImage carPointPrefab;         // Representation of a car on the map

    public Texture2D enemyCarPointTexture;      // Enemy car point texture  
    public Texture2D selfCarPointTexture;       // Self car point texture
    public Texture2D destroyedCarPointTexture;  // Destroyed car point texture
    

    private RawImage[] radarCarPoints;          // Array of points that will be placed on the minimap
    
    public byte CameraViewType;

    private float timeCounter;
    /// <summary>
    /// Set from Screen.width in Start, as Unity does not allow reading it when the component is
    /// created. Each point is 4% of the screen width, e.g. 43.2 px on a 1080 px wide screen.
    /// </summary>
    private Vector2 radarCarPointSize;

    void Start()
    {
        radarCarPointSize = new Vector2(Screen.width * 0.04f, Screen.width * 0.04f);
        if (Device.isWeakDevice)
        {
            gameObject.SetActive(false);   
        }
        GetComponent<CanvasRenderer>().isMask = true;
        GetComponent<CanvasRenderer>().SetAlpha(0.3f);
    }

    void Update()
    {
        DrawMiniMap();
    }

    void DrawMiniMap()
    {
        if (GameController.instance == null || GameController.instance.otherCars.Count == 0)
        {
            return;
        }

        // Points are created once, on the first frame that has cars, and the array is sized to the
        // list at that moment. The list must not grow afterwards.
        if (radarCarPoints == null)
        {
            radarCarPoints = new RawImage[GameController.instance.otherCars.Count];
            for (int i = 0; i < GameController.instance.otherCars.Count; i++)
            {
                radarCarPoints[i] = Instantiate(carPointPrefab, Vector3.zero, Quaternion.identity) as RawImage;
                radarCarPoints[i].rectTransform.SetParent(fullMap);
                // The player's own car is in otherCars and is told apart only by isMySelf.
                if (GameController.instance.otherCars[i].isMySelf)
                {
                    radarCarPoints[i].texture = selfCarPointTexture;
                }
                else
                {
                    radarCarPoints[i].texture = enemyCarPointTexture;
                }

                radarCarPoints[i].rectTransform.sizeDelta = radarCarPointSize;

                radarCarPoints[i].rectTransform.anchoredPosition = Vector2.zero;
            }
        }

        for (int i = 0; i < GameController.instance.otherCars.Count; i++)
        {
            float scalingRatio = 1f;
            Transform carTransform = GameController.instance.otherCars[i].transform;
            // With scalingRatio 1, one world unit on x/z equals one map unit.
            radarCarPoints[i].rectTransform.anchoredPosition = new Vector2(carTransform.position.x, carTransform.position.z) * scalingRatio;

            Vector3 carEulerAngles = carTransform.localRotation.eulerAngles;

            carEulerAngles.x = 0;
            // Unity world yaw turns clockwise seen from above, while UI z turns counter-clockwise.
            // So a heading of 90° becomes a z rotation of 270°.
            carEulerAngles.z = 360 - carEulerAngles.y;
            carEulerAngles.y = 0;
            radarCarPoints[i].rectTransform.localRotation = Quaternion.Euler(carEulerAngles);
            if (!GameController.instance.otherCars[i].IsAlive())
            {
                // A point only ever switches to the destroyed texture. Nothing here switches it
                // back.
                radarCarPoints[i].texture = destroyedCarPointTexture;
            }

            // Shifts the map so that the player's car sits at the radar centre. Every pass sets
            // the same value.
            fullMap.anchoredPosition = new Vector2(-GameController.instance.selfCarController.transform.position.x * scalingRatio, -GameController.instance.selfCarController.transform.position.z * scalingRatio);
        }

        
        // Rotating the radar by the player's yaw cancels that car's own 360 - y rotation, so the
        // player's point always faces up.
        GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, GameController.instance.selfCarController.transform.localEulerAngles.y);
    }
}
