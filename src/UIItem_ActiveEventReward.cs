/*
 * Binds one activity goal to a scroller cell by its three indices and handles claiming it. Each
 * time, the goal is read fresh from ActiveEventSingleton, so the cell always shows the current
 * status, not a cached copy.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using Beebyte.Obfuscator;

/// <summary>
/// One goal of an activity (ActiveEventSingleton.activePromotionList[type].activities[event]
/// .activeEvents[index]): progress, rewards and state. A reached goal (status 1) can be taken;
/// taking it sets status 2 and writes it (WriteActivityInfo with the three indices).
/// </summary>
public class UIItem_ActiveEventReward : EnhancedScrollerCellView
{
	public Text txt_Progress;
	public Text txt_Rewards;
	public GameObject button_Get;
	public GameObject panel_Got;

	private int m_typeindex;
	private int m_eventindex;
	private int m_index;
	private UIPanel_ActivePromotionEvent_N m_panel;

	public void SetData(int typeindex, int eventindex, int index, UIPanel_ActivePromotionEvent_N panel)
	{
		m_typeindex = typeindex;
		m_eventindex = eventindex;
		m_index = index;
		m_panel = panel;

		// All three indices must be in range, or this lookup throws.
		ActiveEvent goal = ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].activeEvents[index];
		// Progress is shown as a whole number against minCondition.
		txt_Progress.text = (int)goal.crrtprogress + "/" + goal.minCondition;
		txt_Rewards.text = string.Empty;
		for (int i = 0; i < goal.eventRewards.Count; i++)
		{
			// Rewards are written as id x count and separated by single spaces; for example, two
			// rewards give "101x5 102x2".
			txt_Rewards.text += (i == 0 ? string.Empty : " ") + goal.eventRewards[i].rewardid + "x" + goal.eventRewards[i].rewardnum;
		}
		// Neither the button nor the claimed panel shows for any other status, such as not yet
		// reached.
		button_Get.SetActive(goal.status == (int)ActiveEventStatus.REACHED_BUT_NOT_GET);
		panel_Got.SetActive(goal.status == (int)ActiveEventStatus.REACHED_LIMIT_HAS_GOT);
	}

	[SkipRename]
	public void BttnClick_Get()
	{
		ActiveEvent goal = ActiveEventSingleton.activePromotionList[m_typeindex].activities[m_eventindex].activeEvents[m_index];
		// This guard sends only one write per goal: after the first click the status is no longer
		// REACHED_BUT_NOT_GET.
		if (goal.status != (int)ActiveEventStatus.REACHED_BUT_NOT_GET)
		{
			return;
		}
		goal.status = (int)ActiveEventStatus.REACHED_LIMIT_HAS_GOT;
		// The server write identifies the goal only by the same three indices, so they must match
		// the server's order.
		m_panel.gamemanager.rabbitmqclientmanager.WriteActivityInfo(m_typeindex, m_eventindex, m_index);
		m_panel.RefreshActiveNum();
	}
}
