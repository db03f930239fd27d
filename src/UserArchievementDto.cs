/// <summary>
/// One achievement record. archievementstatus: 0 not reached, 1 reached, 2 claimed.
/// </summary>
[System.Serializable]
public class UserArchievementDto
{
    public int archievementid;
    public int archievementstatus;
    public int current_progress;
}
