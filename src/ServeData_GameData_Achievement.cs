using System.Collections.Generic;

/// <summary>
/// The live achievement list that AchievementSingleton.achievement holds. The Check_Achievement_*
/// groups read entries by fixed index, so the list keeps the table order.
/// ServeData_GameData_AchievementStatus is the part of it that is saved.
/// </summary>
[System.Serializable]
public class ServeData_GameData_Achievement
{
    public List<AchievementListBase> achievements;
}
