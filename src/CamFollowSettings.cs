/// <summary>
/// The type of CarController.BaseCamFollowSettings. Nothing reads a member of it, so it has none.
/// </summary>
[System.Serializable]
public class CamFollowSettings
{
}
