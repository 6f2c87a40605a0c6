/*
 * Picks the steering component that matches the stored control type and forwards Escape presses
 * and shoot requests to the game. Awake publishes the static instance, Start runs SetControls
 * once, and Update polls the keyboard every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameInputController : MonoBehaviour
{
    public BaseCarControlScript carControls;
    public static GameInputController instance;


    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        SetControls();
    }

    void Update()
    {
        // GetKeyUp fires once, on release, so holding Escape opens the pause panel only once.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GameWindow.instance.OnPause();
        }
    }

    /// <summary>
    /// Set controls and defined control type.
    /// </summary>
    void SetControls()
    {
        // All three components are looked up on the same object tagged "ArrowControl"; an
        // unrecognised stored value falls back to the auto-accelerate steering.
        switch (StorageController.instance.CarControlType)
        {
            case (int)StorageController.CarControlTypeEnum.ArrowKeys:
                carControls = GameObject.FindGameObjectWithTag("ArrowControl").GetComponent<ArrowsControl>();
                break;
            case (int)StorageController.CarControlTypeEnum.Gyroscope:
                carControls = GameObject.FindGameObjectWithTag("ArrowControl").GetComponent<GyroscopeSteeringControl>();
                break;
            case (int)StorageController.CarControlTypeEnum.AutoAccel:
                carControls = GameObject.FindGameObjectWithTag("ArrowControl").GetComponent<AutoAccelArrowsSteering>();
                break;
            default:
                carControls = GameObject.FindGameObjectWithTag("ArrowControl").GetComponent<AutoAccelArrowsSteering>();
                break;
        }
    }

    public void Shoot()
    {
        // Skips the shot when there is no game controller or the player's car has no gun
        // controller.
        if (GameController.instance != null && GameController.instance.selfCarController.gunController != null)
        {
            GameController.instance.selfCarController.gunController.Shoot();
        }
    }
}
