using System.Collections.Generic;

/// <summary>
/// Saved achievement state (PlayerGameData.pAchievement): one entry per live achievement, matched
/// back by uniqueID.
/// </summary>
[System.Serializable]
public class ServeData_GameData_AchievementStatus
{
    public List<AchievementStatus> achievements;
}
