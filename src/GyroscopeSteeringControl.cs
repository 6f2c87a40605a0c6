using UnityEngine;

/// <summary>
/// Throttle as the buttons set it; steering by tilting the device sideways.
/// </summary>
public class GyroscopeSteeringControl : BaseCarControlScript
{
    public override float[] GetValues()
    {
        return new float[] { vertical, Mathf.Clamp(Input.acceleration.x, -1f, 1f) };
    }
}
