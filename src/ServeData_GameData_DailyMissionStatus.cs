using System.Collections.Generic;

/// <summary>
/// Saved daily mission state (PlayerGameData.pDailyMission): the day and week counters and
/// reward flags of DailyMissionSingleton.mission, and one AchievementStatus per mission in list
/// order.
/// </summary>
[System.Serializable]
public class ServeData_GameData_DailyMissionStatus
{
    /// <summary>
    /// Day of year of the last daily reset.
    /// </summary>
    public int latestDayNum;
    /// <summary>
    /// Week of year of the last weekly reset.
    /// </summary>
    public int latestWeekNum;
    public int dailyActive;
    public int weeklyActive;
    public int got_da_1;
    public int got_da_2;
    public int got_da_3;
    public int got_wa_1;
    public int got_wa_2;
    public List<AchievementStatus> dailymission;
}
