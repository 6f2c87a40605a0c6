using UnityEngine;

/// <summary>
/// One wheel of a car: its collider, its visible body, and the state CarController keeps for it.
/// </summary>
[System.Serializable]
public class Wheel
{
    public WheelCollider collider;
    public Transform WheelBody;

    [HideInInspector]
    public Vector3 wheelStartPos;
    [HideInInspector]
    public ParticleSystem DriftFume;
    [HideInInspector]
    public float initRotationY;
    [HideInInspector]
    public bool isGrounded;
    [HideInInspector]
    public float rotation;
    [HideInInspector]
    public bool isDrifting;

    public void StartBurnOut()
    {
        isDrifting = true;
        DriftFume.Play();
    }

    // isDrifting is left as it is; CarController clears it itself when the wheel leaves the
    // ground.
    public void EndBurnOut()
    {
        DriftFume.Stop();
    }
}
