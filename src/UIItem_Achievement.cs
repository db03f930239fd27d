/*
 * Binds one achievement to a scroller cell and handles its claim button. A claim changes the
 * shared AchievementListBase in place, sends it to the server, then redraws this cell and the
 * owning panel.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using Beebyte.Obfuscator;

/// <summary>
/// One row of the achievement list: title, progress and state. A reached achievement can be
/// claimed; claiming marks it taken and writes it (state 2).
/// </summary>
public class UIItem_Achievement : EnhancedScrollerCellView
{
	public Text txt_Title;
	public Text txt_Progress;
	public Slider slider_Progress;
	public GameObject button_Get;
	public GameObject panel_Got;

	private AchievementListBase m_achievement;
	private UIPanel_Achievement m_panel;

	public void SetData(AchievementListBase achievement, UIPanel_Achievement panel)
	{
		m_achievement = achievement;
		m_panel = panel;
		txt_Title.text = StrUtil.GetText(FileType.AchievementText, achievement.title);
		txt_Progress.text = achievement.progress.crrt + "/" + achievement.progress.max;
		// A max of 0 shows a full bar instead of dividing by zero. Otherwise 3/4 gives 0.75, and a
		// crrt above max is clamped to 1.
		slider_Progress.value = achievement.progress.max == 0 ? 1 : Mathf.Clamp01((float)achievement.progress.crrt / achievement.progress.max);
		button_Get.SetActive(achievement.b_Get && !achievement.b_Got);
		panel_Got.SetActive(achievement.b_Got);
	}

	[SkipRename]
	public void BttnClick_Get()
	{
		// This guard allows only one claim: after the first click b_Got is true, so later clicks
		// return before a second write.
		if (!m_achievement.b_Get || m_achievement.b_Got)
		{
			return;
		}
		m_achievement.b_Got = true;
		CC_GameManager gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
		// b_Got is set first, so the SetData call below hides the button and shows the claimed
		// panel.
		gamemanager.rabbitmqclientmanager.WriteArchievementInfo(m_achievement.achievementid, 2, m_achievement.progress.crrt);
		SetData(m_achievement, m_panel);
		m_panel.Refresh();
	}
}
