/// <summary>
/// Saved state of one achievement. b_Get means reached, b_Got means the reward was claimed.
/// </summary>
[System.Serializable]
public class AchievementStatus
{
    public int uniqueID;
    public bool b_Get;
    public bool b_Got;
    public AchvProgress progress;
}
