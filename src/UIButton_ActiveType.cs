/*
 * Names the button from the activity text keyed by the type's sharedType, and a click passes the
 * stored type index to the panel given in Initial.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

/// <summary>
/// The button of one activity type (ActiveEventSingleton.activePromotionList[typeindex]). Its tip
/// shows while a goal of that type is reached and not taken.
/// </summary>
public class UIButton_ActiveType : MonoBehaviour
{
	public Text txt_Name;
	public GameObject tips;
	public GameObject panel_OnSelected;

	private int m_typeindex;
	private UIButtonPanel_ActivePromotionType m_panel;

	/// <summary>
	/// Call before any click or RefreshTips: m_panel is only set here, and m_typeindex otherwise
	/// stays 0.
	/// </summary>
	public void Initial(int typeindex, UIButtonPanel_ActivePromotionType panel)
	{
		m_typeindex = typeindex;
		m_panel = panel;
		txt_Name.text = StrUtil.GetText(FileType.ActiveEventText, ActiveEventSingleton.activePromotionList[typeindex].sharedType.ToString());
		RefreshTips();
	}

	public void RefreshTips()
	{
		bool reached = false;
		ServeData_ActivePromotion promotion = ActiveEventSingleton.activePromotionList[m_typeindex];
		for (int j = 0; j < promotion.activities.Count; j++)
		{
			// Scans every goal of every activity; a single reached-but-not-taken goal lights the
			// tip.
			for (int k = 0; k < promotion.activities[j].activeEvents.Count; k++)
			{
				if (promotion.activities[j].activeEvents[k].status == (int)ActiveEventStatus.REACHED_BUT_NOT_GET)
					reached = true;
			}
		}
		tips.SetActive(reached);
	}

	[SkipRename]
	public void BttnClick_Open()
	{
		m_panel.OnButtonClick_OpenType(m_typeindex);
	}
}
