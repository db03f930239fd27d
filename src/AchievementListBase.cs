/// <summary>
/// One achievement: ids, title (achievements of one series share it), progress, and whether it is
/// reached (b_Get), claimed (b_Got) and shown.
/// </summary>
[System.Serializable]
public class AchievementListBase
{
	public int achievementid;
	public int uniqueID;
	public string title;
	public AchvProgress progress;
	public bool b_Get;
	public bool b_Got;
	public bool b_show;
}
