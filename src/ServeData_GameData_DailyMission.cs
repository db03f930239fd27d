using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The daily missions and their summary: the day and week they belong to, the activity points of
/// the day and week, and which activity rewards were claimed (got_da_1..3 daily, got_wa_1..2
/// weekly; 1 claimed). Plain twin: ServeData_GameData_DailyMissionStatus.
/// </summary>
[Serializable]
public class ServeData_GameData_DailyMission
{
	public List<DailyMissionListBase> dailymission = new List<DailyMissionListBase>();
	public ObscuredInt latestDayNum;
	public ObscuredInt latestWeekNum;
	public ObscuredInt dailyActive;
	public ObscuredInt weeklyActive;
	public ObscuredInt got_da_1;
	public ObscuredInt got_da_2;
	public ObscuredInt got_da_3;
	public ObscuredInt got_wa_1;
	public ObscuredInt got_wa_2;
}
