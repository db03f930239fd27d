/*
 * Tabbed guide panel. Each button first runs CloseAllPanel, so only one of the daily-mission,
 * achievement and I-want views is visible. Start opens daily missions and sets the two badges from
 * the pending counts kept by the mission and achievement singletons.
 */
using UnityEngine;

public class UIPanel_GrowGuide : MonoBehaviour {
    public GameObject panel_DailyMission;
    public GameObject panel_Achievement;
    public UIPanel_IWant panel_IWant;

    public GameObject tips_NewDailyMission;
    public GameObject tips_NewAchievement;

	// Use this for initialization
	void Start () {
        BttnClick_OpenDailyMission();
        Check_NewTips();;
	}
    
    public void Check_NewTips()
    {
        // A badge shows only when its count is above zero. The daily check is passed null.
        tips_NewDailyMission.SetActive(DailyMissionSingleton.CheckNewDailyMissionAvailable(null) > 0);
        tips_NewAchievement.SetActive(AchievementSingleton.CheckNewAchievementAvailable() > 0);
    }

	private void CloseAllPanel()
	{
        panel_DailyMission.SetActive(false);
        panel_Achievement.SetActive(false);
        panel_IWant.gameObject.SetActive(false);
	}

	#region --- Btn Click Event ---
	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_OpenDailyMission()
	{
		CloseAllPanel();

        panel_DailyMission.SetActive(true);

	}

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenAchievement()
    {
        CloseAllPanel();

        panel_Achievement.SetActive(true);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenIWant(int baseguidetype)
    {
        CloseAllPanel();

        // Activated before Initial, so the I-want view is already active when it receives the
        // guide type.
        panel_IWant.gameObject.SetActive(true);
        panel_IWant.Initial(baseguidetype);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Close()
    {
        // Closing only refreshes the daily-mission button's tips, if one is found in the scene. It
        // does not hide this panel.
        UIButton_DailyMission dmission = (UIButton_DailyMission)FindObjectOfType(typeof(UIButton_DailyMission));
        if (dmission)
        {
            dmission.RefreshTips();
        }
    }
    #endregion
}
