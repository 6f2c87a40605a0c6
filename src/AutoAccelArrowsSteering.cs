/// <summary>
/// Always accelerates; steering as the arrow buttons set it.
/// </summary>
public class AutoAccelArrowsSteering : BaseCarControlScript
{
    public override float[] GetValues()
    {
        return new float[] { 1f, horizontal };
    }
}
