using UnityEngine;

/// <summary>
/// A control scheme for phones. The on-screen buttons call SetVertical and SetHorizontal with 1 or
/// -1 when pressed and 0 when released.
/// </summary>
public abstract class BaseCarControlScript : MonoBehaviour
{
    protected float vertical;
    protected float horizontal;

    /// <summary>
    /// Returns {throttle, steering}, each in -1..1.
    /// </summary>
    public abstract float[] GetValues();

    public void SetVertical(float value)
    {
        vertical = value;
    }

    public void SetHorizontal(float value)
    {
        horizontal = value;
    }
}
