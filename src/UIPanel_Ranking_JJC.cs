/*
 * Opens and closes the JJC rule panel by enabling its tweener and setting which direction it runs.
 * It also declares empty virtual callbacks for match registration, ranking list, ticket and result
 * upload outcomes, which subclasses may override. JJCPanelUIBase groups the UI references the
 * panel uses.
 */
using UnityEngine;
using UnityEngine.UI;
using CydaLin;

public class UIPanel_Ranking_JJC : MonoBehaviour {

	public JJCPanelUIBase panelMain;
	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_OpenRule(){
		panelMain.panel_Rule.enabled = true;
		panelMain.panel_Rule.isForward = true;
	}
	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_CloseRule(){
		// Closing also enables the tweener; only isForward differs from opening.
		panelMain.panel_Rule.enabled = true;
		panelMain.panel_Rule.isForward = false;
	}






	/// <summary>
	/// In this class every callback is empty, so each outcome does nothing unless a subclass
	/// overrides it.
	/// </summary>
	public virtual void RegistThisMatchSuccess(){}
	public virtual void RegistThisMatchFailed(){}

	public virtual void RegistStoped(){}

	public virtual void GetRankingListSuccess(){}
	public virtual void GetRankingListFailed(){}

	public virtual void UseATicketSuccess(){}
	public virtual void UseATicketFailed(){}

	public virtual void UploadResultSuccess(){}
	public virtual void UploadResultFailed(){}
}

/// <summary>
/// Serializable so that a component holding it can show and assign its fields in the Unity
/// inspector.
/// </summary>
[System.Serializable]
public class JJCPanelUIBase{

	public GameObject panel_Reward;
	public Tweener panel_Rule;
	public Text[] txt_Rewards;
	public Text txt_JJCStatus;
	public GameObject tips_ThisIsLastRankingList;
	public Text txt_StartTime;
	public Text txt_endTime;
	public Text txt_CrrtRankId;
	public Text txt_LastRankId;
	public Text txt_RankRefreshCountDown_Minute;
	public Text txt_TargetCountDown_FinialResult;
	public Image img_CrrtTierIcon;

	public GameObject panel_loading;
	public GameObject panel_CanGetReward;
	public RankingJJCSlotController m_SlotController;

	public Text txt_FinalRankId;
	public Image img_RewardTierIcon;
	public Image img_RewardTierIcon2;

	public GameObject panel_Tier_MAX;
	public GameObject panel_Tier_UP;
	public GameObject panel_Tier_Mid;
	public GameObject panel_Tier_DOWN;
	public GameObject panel_Tier_MIN;
}
