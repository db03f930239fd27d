/// <summary>
/// One daily mission record (Read/WriteMissionInfoRsp); DailyMissionSingleton reads it.
/// missionstatus: 0 not reached, 1 reached, 2 claimed.
/// </summary>
[System.Serializable]
public class UserDailyMissionDto
{
    public int missionid;
    public int missionstatus;
    public int current_progress;
}
