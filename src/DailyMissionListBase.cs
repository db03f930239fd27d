using System;

/// <summary>
/// One daily mission: its ids, progress (crrt of max), and whether it is reached (b_Get) and its
/// reward claimed (b_Got). The rows come from the daily mission table.
/// </summary>
[Serializable]
public class DailyMissionListBase
{
	public int missionid;
	public int uniqueID;
	public string title;
	public AchvProgress progress;
	public bool b_Get;
	public bool b_Got;
}
