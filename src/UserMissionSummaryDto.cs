/// <summary>
/// The daily missions' summary record (WriteMissionSummaryRsp); DailyMissionSingleton reads it.
/// </summary>
[System.Serializable]
public class UserMissionSummaryDto
{
    public int latestDayNum;
    public int latestWeekNum;
    public int dailyActive;
    public int weeklyActive;
    public int got_da_1;
    public int got_da_2;
    public int got_da_3;
    public int got_wa_1;
    public int got_wa_2;
}
