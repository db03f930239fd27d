using System.Collections.Generic;

/// <summary>
/// The daily missions and their summary, sent together (ReadMissionSummaryRsp).
/// </summary>
[System.Serializable]
public class UserMissionInfoDto
{
    public List<UserDailyMissionDto> userDailyMissions;
    public UserMissionSummaryDto userMissionSummary;
}
