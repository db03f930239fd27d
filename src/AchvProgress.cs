/// <summary>
/// Progress of an achievement or mission: reached once crrt is at least max.
/// </summary>
[System.Serializable]
public class AchvProgress
{
    public int crrt;
    public int max;
}
