using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using Beebyte.Obfuscator;

/// <summary>
/// One mail of the inbox (ActiveEventSingleton.SystemEmailList[dataIndex]): title, content and
/// date of its first activity. A goal still at status 0 is what makes the mail new; taking the
/// mail sets every such goal to status 2 and writes it (WriteActivityInfo_SystemEmail with the
/// mail, activity and goal indices).
/// </summary>
public class UIItem_SystemMessage : EnhancedScrollerCellView
{
	public Text txt_Title;
	public Text txt_Content;
	public Text txt_Date;
	public GameObject button_Get;

	private ServeData_ActivePromotion m_mail;
	private CC_GameManager gamemanager;
	private UIPanel_SystemMessage m_panel;

	public void SetData(ServeData_ActivePromotion mail, CC_GameManager gamemanager, UIPanel_SystemMessage panel)
	{
		m_mail = mail;
		this.gamemanager = gamemanager;
		m_panel = panel;
		ServeData_ActiveEvent first = mail.activities[0];
		txt_Title.text = first.title;
		txt_Content.text = first.content;
		txt_Date.text = first.periodFrom == 0 ? string.Empty : GameTimeSingleton.GetTheDatetime(first.periodFrom).ToString("yyyy-MM-dd");
		button_Get.SetActive(HasNew());
	}

	bool HasNew()
	{
		for (int j = 0; j < m_mail.activities.Count; j++)
		{
			for (int k = 0; k < m_mail.activities[j].activeEvents.Count; k++)
			{
				if (m_mail.activities[j].activeEvents[k].status == 0)
					return true;
			}
		}
		return false;
	}

	[SkipRename]
	public void BttnClick_Get()
	{
		for (int j = 0; j < m_mail.activities.Count; j++)
		{
			for (int k = 0; k < m_mail.activities[j].activeEvents.Count; k++)
			{
				if (m_mail.activities[j].activeEvents[k].status == 0)
				{
					m_mail.activities[j].activeEvents[k].status = (int)ActiveEventStatus.REACHED_LIMIT_HAS_GOT;
					gamemanager.rabbitmqclientmanager.WriteActivityInfo_SystemEmail(dataIndex, j, k);
				}
			}
		}
		button_Get.SetActive(false);
		m_panel.RefreshPanelEmailMainTips();
	}
}
