using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

/// <summary>
/// The button of one activity of a type (activePromotionList[typeindex].activities[eventindex]).
/// Its tip shows while a goal of the activity is reached and not taken.
/// </summary>
public class UIButton_ActiveEvent : MonoBehaviour
{
	public Text txt_Title;
	public GameObject tips;
	public GameObject panel_OnSelected;

	private int m_typeindex;
	private int m_eventindex;
	private UIButtonPanel_ActivePromotionEvent m_panel;

	public void Initial(int typeindex, int eventindex, UIButtonPanel_ActivePromotionEvent panel)
	{
		m_typeindex = typeindex;
		m_eventindex = eventindex;
		m_panel = panel;
		txt_Title.text = ActiveEventSingleton.activePromotionList[typeindex].activities[eventindex].title;
		RefreshTips();
	}

	public void RefreshTips()
	{
		bool reached = false;
		ServeData_ActiveEvent activity = ActiveEventSingleton.activePromotionList[m_typeindex].activities[m_eventindex];
		for (int k = 0; k < activity.activeEvents.Count; k++)
		{
			if (activity.activeEvents[k].status == (int)ActiveEventStatus.REACHED_BUT_NOT_GET)
				reached = true;
		}
		tips.SetActive(reached);
	}

	[SkipRename]
	public void BttnClick_Open()
	{
		m_panel.OnButtonClick_OpenEvent(m_typeindex, m_eventindex);
	}
}
