using UnityEngine;
using Mad2D;
using Beebyte.Obfuscator;

/// <summary>
/// Two-level browser: a type button fills the event list, and an event button fills the detail
/// panel.
/// </summary>
public class UIPanel_ActivePromotion : MonoBehaviour 
{
	public UIButtonPanel_ActivePromotionType buttonPanel_Type;
	public UIButtonPanel_ActivePromotionEvent buttonPanel_Event;
	public UIPanel_ActivePromotionEvent_N panel_Event_N;

	public Popup m_pop;
	
	// Use this for initialization
	void Start ()
	{
		this.buttonPanel_Type.Initial (this);
	}
	
	/// <summary>
	/// 【显示细节】按下活动类型按钮 →【二级菜单】选择对应活动分类
	/// 通知UIButtonPanel_ActivePromotionEvent刷新活动事件列表
	/// </summary>
	/// <param name="typeindex">Typeindex.</param>
	public void RefreshEvents_OnSelectType(int typeindex)
	{
		this.buttonPanel_Event.Refresh (typeindex, this);
	}
	
	/// <summary>
	/// 【显示细节】按下事件按钮 →【二级菜单】选择对应活动事件*
	/// 刷新二级菜单右方事件显示内容
	/// 刷新一级菜单右上成就Tips
	/// </summary>
	/// <param name="typeindex">Typeindex.</param>
	/// <param name="eventindex">Eventindex.</param>
	public void RefreshContent_OnSelectEvent(int typeindex, int eventindex)
	{
		this.panel_Event_N.gameObject.SetActive (true);
		this.panel_Event_N.Refresh (typeindex, eventindex, this);
		// Selecting an event may change the tip count, so its type button is refreshed too.
		this.buttonPanel_Type.RefreshTip (typeindex);
	}
	
	/// <summary>
	/// 【二级菜单】通知某一类型活动提示Tips刷新
	/// 【二级菜单】通知活动Tips刷新
	/// </summary>
	/// <param name="typeindex">Typeindex.</param>
	/// <param name="eventindex">Eventindex.</param>
	public void RefreshTips(int typeindex, int eventindex)
	{
		this.buttonPanel_Type.RefreshTip (typeindex);
		this.buttonPanel_Event.RefreshTips (eventindex);
	}	
	
	//【界面按钮】关闭 
	[SkipRename]
	public void BttnClick_Close()
	{
		#region 【公共】战斗界面小功能热点的Tips刷新
		// Shared menu tips are refreshed before closing so they match any changes made here.
		MenuTips.RefreshTips ();
		#endregion

		this.m_pop.Close_AutoOpenOtherCanvas();
	}
}
