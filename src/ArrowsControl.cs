/// <summary>
/// Throttle and steering both as the arrow buttons set them.
/// </summary>
public class ArrowsControl : BaseCarControlScript
{
    public override float[] GetValues()
    {
        return new float[] { vertical, horizontal };
    }
}
