using UnityEngine;

/// <summary>
/// The menu button of the grow guide (daily missions and achievements). Its tip shows while a
/// mission or an achievement is reached and not claimed.
/// </summary>
public class UIButton_DailyMission : MonoBehaviour
{
	public GameObject tips;

	void Start()
	{
		RefreshTips();
	}

	public void RefreshTips()
	{
		tips.SetActive(DailyMissionSingleton.CheckNewDailyMissionAvailable(null) > 0 || AchievementSingleton.CheckNewAchievementAvailable() > 0);
	}
}
