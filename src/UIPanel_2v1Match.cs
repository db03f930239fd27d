/*
 * Shows the player's 2v1 landlord record and starts a three-player landlord match in 1vX mode,
 * either free or with a coin stake. Start fills the counters and, while achievement index 11 has
 * zero progress, schedules the rule panel to open after one second; Update fires that once. Both
 * start paths write the match settings into PUNSingleton, open panel_Play under this panel's
 * parent and then close this popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Mad2D;
using Beebyte.Obfuscator;

public class UIPanel_2v1Match : MonoBehaviour
{
	public Popup m_pop;

	public GameObject panel_Rule = null;
	public GameObject panel_Play = null;
	public Text txt_BattleNum = null;
	public Text txt_WinNum = null;
	public Text txt_RobLeftTime = null;

	public Dropdown dropDown_Coin = null;


	/// <summary>
	/// Time.time deadline for opening the rules automatically; 0 means nothing is pending.
	/// </summary>
	private float timer_showRule;
	void Start()
	{
		this.txt_BattleNum.text = PlayerGameDataSingleton.playergamedata_anti2v1Data.btlnum.ToString();
		this.txt_WinNum.text = PlayerGameDataSingleton.playergamedata_anti2v1Data.winnum.ToString();
		// Remaining count is 5 minus robnum, so robnum 2 shows "(3)".
		this.txt_RobLeftTime.text = "("+(5 - (int)PlayerGameDataSingleton.playergamedata_anti2v1Data.robnum).ToString()+")";

		if ((int)AchievementSingleton.achievement.achievements[11].progress.crrt == 0) //未完成挑战地主新手任务
		{
			timer_showRule = Time.time + 1.0f; //显示
		} 
	}

	void Update()
	{
		if (timer_showRule != 0 && Time.time > timer_showRule)
		{
			// Cleared before opening so the rules open only once.
			timer_showRule = 0; //停止显示
			BttnClick_OpenRule();
		}
	}

	//【界面按钮】规则
	[SkipRename]
	public void BttnClick_OpenRule()
	{
		this.panel_Rule.SetActive(true);
	}

	//【界面按钮】关闭规则
	[SkipRename]
	public void BttnClick_CloseRule()
	{
		this.panel_Rule.SetActive(false);
	}



	//【界面按钮】一挑三
	[SkipRename]
	public void BttnClick_2v1()
	{
		PUNSingleton.maxPlayer = 3;
		PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Arena_Landlords_1v2;
		PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.LANDLORD;
		PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1vX;
		PUNSingleton.robLandlordCoin = 0;
		
		UIMethods.OpenPopUp(this.panel_Play, this.transform.parent, true);
		
		BttnClick_Close();
	}


	//【界面按钮】一挑三
	[SkipRename]
	public void BttnClick_2v1_Coin()
	{
		// Same cap of 5 as the displayed count; at 5 the click does nothing.
		if((int)PlayerGameDataSingleton.playergamedata_anti2v1Data.robnum >= 5)
		{
			return;
		}

		PUNSingleton.maxPlayer = 3;
		PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Arena_Landlords_1v2;
		PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.LANDLORD;
		PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1vX;
		
		BttnClick_Start();
	}

	//【界面按钮】关闭
	[SkipRename]
	public void BttnClick_Close()
	{
		m_pop.Close_AutoOpenOtherCanvas();
	}

	//【按钮界面】开始
	[SkipRename]
	public void BttnClick_Start()
	{
		// Stake is the selected option's text parsed as an int, e.g. "500" gives 500.
		int num = int.Parse(this.dropDown_Coin.options[this.dropDown_Coin.value].text);

		if((int)CurrencySingleton.antyScurrency.coin < num)
		{
			TipsCenterManager.instance.ShowTips("金币不足");
			return;
		}

		PUNSingleton.sumLandlordCoin = 0;
		PUNSingleton.maxPlayer = 3;
		PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Arena_Landlords_1v2;
		PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.LANDLORD;
		PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1vX;
		// The free path sets this to 0 instead and skips the coin check.
		PUNSingleton.robLandlordCoin = num;

		UIMethods.OpenPopUp(this.panel_Play, this.transform.parent, true);
		
		BttnClick_Close();
	}
}
