using System.Collections.Generic;

/// <summary>
/// The daily missions. The mission rows are set by the daily mission table (List_DailyMission);
/// progress comes from play (Check_DailyMission_Shared), from the save (GetDataToServe_*) and from
/// the server (RefreshServeDataFromUserDto_Mission). A new day resets them
/// (PlayerGuideSingleton.CheckDailyMissionAvailable).
/// </summary>
public class DailyMissionSingleton
{
	public static ServeData_GameData_DailyMission mission = new ServeData_GameData_DailyMission();

	/// <summary>
	/// Adds delta to the progress of mission number index (its place in the list) unless its reward
	/// is already claimed, marks it reached at max, and sends the missions to the server. A new day
	/// is rolled over first, so today's play never counts for yesterday.
	/// </summary>
	public static void Check_DailyMission_Shared(int index, RabbitMQClientManager rabbitmqclientmanager, int delta)
	{
		PlayerGuideSingleton.CheckDailyMissionAvailable(rabbitmqclientmanager);

		DailyMissionListBase dailymission = mission.dailymission[index];
		if (dailymission.b_Got)
			return;
		dailymission.progress.crrt = dailymission.progress.crrt + delta;
		if (dailymission.progress.crrt >= dailymission.progress.max)
		{
			dailymission.b_Get = true;
		}
		rabbitmqclientmanager.WriteAllMissionInfo();
	}

	/// <summary>
	/// After the day check, flags every mission whose progress met max and returns how many are
	/// reached but not yet claimed.
	/// </summary>
	public static int CheckNewDailyMissionAvailable(RabbitMQClientManager rabbitmqclientmanager)
	{
		PlayerGuideSingleton.CheckDailyMissionAvailable(rabbitmqclientmanager);

		int result = 0;
		for (int i = 0; i < mission.dailymission.Count; i++)
		{
			if (mission.dailymission[i].progress.crrt >= mission.dailymission[i].progress.max)
				mission.dailymission[i].b_Get = true;
			if (mission.dailymission[i].b_Get && !mission.dailymission[i].b_Got)
				result++;
		}
		return result;
	}

	/// <summary>
	/// missionstatus: 0 not reached, 1 reached, 2 claimed. Missions the server does not list keep
	/// their state.
	/// </summary>
	public static void RefreshServeDataFromUserDto_Mission(List<UserDailyMissionDto> missionlist, UserMissionSummaryDto summary)
	{
		for (int i = 0; i < missionlist.Count; i++)
		{
			for (int j = 0; j < mission.dailymission.Count; j++)
			{
				if (mission.dailymission[j].missionid == missionlist[i].missionid)
				{
					mission.dailymission[j].b_Get = missionlist[i].missionstatus >= 1;
					mission.dailymission[j].b_Got = missionlist[i].missionstatus == 2;
					mission.dailymission[j].progress.crrt = missionlist[i].current_progress;
				}
			}
		}

		mission.latestDayNum = summary.latestDayNum;
		mission.latestWeekNum = summary.latestWeekNum;
		mission.dailyActive = summary.dailyActive;
		mission.weeklyActive = summary.weeklyActive;
		mission.got_da_1 = summary.got_da_1;
		mission.got_da_2 = summary.got_da_2;
		mission.got_da_3 = summary.got_da_3;
		mission.got_wa_1 = summary.got_wa_1;
		mission.got_wa_2 = summary.got_wa_2;
	}

	/// <summary>
	/// Restores a save: missions are matched by uniqueID; a mission the save lacks starts over.
	/// </summary>
	public static void GetDataToServe_GameData_DailyMission(ServeData_GameData_DailyMissionStatus content)
	{
		mission.latestDayNum = content.latestDayNum;
		mission.latestWeekNum = content.latestWeekNum;
		mission.dailyActive = content.dailyActive;
		mission.weeklyActive = content.weeklyActive;
		mission.got_da_1 = content.got_da_1;
		mission.got_da_2 = content.got_da_2;
		mission.got_da_3 = content.got_da_3;
		mission.got_wa_1 = content.got_wa_1;
		mission.got_wa_2 = content.got_wa_2;

		for (int i = 0; i < mission.dailymission.Count; i++)
		{
			AchievementStatus saved = content.dailymission == null ? null : content.dailymission.Find(s => s.uniqueID == mission.dailymission[i].uniqueID);
			mission.dailymission[i].b_Get = saved != null && saved.b_Get;
			mission.dailymission[i].b_Got = saved != null && saved.b_Got;
			mission.dailymission[i].progress.crrt = saved == null ? 0 : saved.progress.crrt;
		}
	}

	public static ServeData_GameData_DailyMissionStatus SetDataToServe_GameData_DailyMission()
	{
		ServeData_GameData_DailyMissionStatus ret = new ServeData_GameData_DailyMissionStatus()
		{
			latestDayNum = mission.latestDayNum,
			latestWeekNum = mission.latestWeekNum,
			dailyActive = mission.dailyActive,
			weeklyActive = mission.weeklyActive,
			got_da_1 = mission.got_da_1,
			got_da_2 = mission.got_da_2,
			got_da_3 = mission.got_da_3,
			got_wa_1 = mission.got_wa_1,
			got_wa_2 = mission.got_wa_2,
			dailymission = new List<AchievementStatus>(),
		};
		for (int i = 0; i < mission.dailymission.Count; i++)
		{
			ret.dailymission.Add(new AchievementStatus()
			{
				uniqueID = mission.dailymission[i].uniqueID,
				b_Get = mission.dailymission[i].b_Get,
				b_Got = mission.dailymission[i].b_Got,
				progress = new AchvProgress() { crrt = mission.dailymission[i].progress.crrt, max = mission.dailymission[i].progress.max },
			});
		}
		return ret;
	}
}
