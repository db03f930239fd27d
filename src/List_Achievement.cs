using UnityEngine;

/// <summary>
/// The achievement table. Its rows become the live achievement list (AchievementSingleton.achievement),
/// whose order the Check_Achievement_* groups rely on.
/// </summary>
public class List_Achievement : MonoBehaviour {
	public ServeData_GameData_Achievement achievement;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		AchievementSingleton.achievement = this.achievement;
	}
}
