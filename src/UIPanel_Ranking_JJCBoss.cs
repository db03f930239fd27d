/*
 * Runs the boss arena ranking panel, with the same flow as the 2v2 panel but using the boss season
 * record, the boss ranking list and maxtierj3. Start may start a 30-second result countdown, then
 * fills in the status, tier icon and reward preview before loading the list. Each list load shows
 * a three-second overlay. When it ends, Update opens ShowRewardPanel for a settled, unclaimed
 * season. ShowRewardPanel sets tierIndex and canGetCoinNum, which BttnClick_GetReward uses to
 * adjust the tier, pay the coins and move the record into the last-season slot.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleInfoManagerLitJson;
using SimpleJson;
using LitJson;
using ZentatecFramework;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Uses panelMain and the base list handler from UIPanel_Ranking_JJC, and binds them to the boss
/// arena season.
/// </summary>
public class UIPanel_Ranking_JJCBoss : UIPanel_Ranking_JJC
{
    #region  开启/接收 消息
    /// <summary>
    /// Start finds this manager and registers the panel with it. BttnClick_Close passes null to
    /// detach the panel.
    /// </summary>
    private Manager_JJCRanking_Boss manager;
    /// <summary>
    /// Provides the tier data and the lookups from rank to bucket and from tier to coins.
    /// </summary>
    private CC_GameManager gamemanager;
    #endregion


    /// <summary>
    /// Holds the end time of the loading overlay in Time.time units. A value of 0 means idle.
    /// </summary>
    private float delaytimer = 0f;
    /// <summary>
    /// Holds the bucket written by ShowRewardPanel, where 0 means up, 1 means stay and 2 means
    /// down. BttnClick_GetReward consumes it.
    /// </summary>
    private int tierIndex;

    /// <summary>
    /// Holds the coin amount to pay out. It stays -1 until ShowRewardPanel sets it.
    /// </summary>
    private int canGetCoinNum = -1;

    void Start()
    {
        //显示当前 和 最高 阶级
        #region 如果没有领取奖励 但是已经结算出比赛结果了 则首次进来 显示3秒的loading 再显示奖励
        if (PlayerGuideSingleton.b_TimeOpened_ArenaBoss == false)
        {
            if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null)
            {
                // Only a running (open 1), unclaimed season with both stamps still at zero is
                // stamped.
                if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 1 && PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.got == 0 && PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.stmp == 0 && PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rfstm == 0)
                {
                    // Sets rfstm to the current server time plus 30, so the boss final-result
                    // timer appears for about 30 seconds.
                    PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rfstm = (int)GameTimeSingleton.serveTimeStamp + 30;
                }
            }
        }
        #endregion

        // Neither lookup result is null-checked, so both objects need to exist in the scene before
        // Start runs.
        gamemanager = GameObject.FindObjectOfType(typeof(CC_GameManager)) as CC_GameManager;
        manager = GameObject.FindObjectOfType(typeof(Manager_JJCRanking_Boss)) as Manager_JJCRanking_Boss;
        manager.OnPanelRegister(this);

        panelMain.panel_CanGetReward.SetActive(false);

        panelMain.txt_StartTime.text = GameTimeSingleton.ArenaBoss_startTime.ToString("HH:mm");
        panelMain.txt_endTime.text = GameTimeSingleton.ArenaBoss_endTime.ToString("HH:mm");

        // The tier 0 icon is a default that the branches below overwrite whenever a record exists.
        if (panelMain.img_CrrtTierIcon) panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[0].tierIcon;
        // Status chain: open 0 or no record means no season. Open 1 depends on the boss arena time
        // window. Open 2 means the result can be claimed.
        if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking == null || PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 0)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "新赛季未开启，请密切关注开启时间!");
            if (PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking != null)
            { 
                // The icon falls back to the tier of the archived last boss season.
                if (panelMain.img_CrrtTierIcon) panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking.tierId].tierIcon;
            }
        }
        else if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 1 && PlayerGuideSingleton.b_TimeOpened_ArenaBoss)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "赛季进行中");
            if (panelMain.img_CrrtTierIcon) panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId].tierIcon;
        }
        else if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 1 && PlayerGuideSingleton.b_TimeOpened_ArenaBoss == false)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "赛季已结束，请耐心等待比赛结果");
            if (panelMain.img_CrrtTierIcon) panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId].tierIcon;
        }
        else if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 2)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "赛季已结束，请尽快领取奖励!");
            if (panelMain.img_CrrtTierIcon) panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId].tierIcon;
        }

        // The hint shows exactly when the no-season branch above applied.
        panelMain.tips_ThisIsLastRankingList.SetActive(PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking == null || PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 0);


        // Picks the reward preview tier: the current record first, then the archived record,
        // otherwise 0.
        int crrtTierId = 0;
        if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null) crrtTierId = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId;
        else if (PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking != null) crrtTierId = PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking.tierId;
        for (int i = 0; i < panelMain.txt_Rewards.Length; i++)
        {
            // The coin array is looked up again for each label and must hold at least
            // txt_Rewards.Length entries.
            panelMain.txt_Rewards[i].text = gamemanager.JJCTier_To_RewardCoins(JJCType.JJCBoss, crrtTierId)[i].ToString();
        }




        // Loading the list here also starts the three-second overlay.
        GetRankingListSuccess();
    }

    void Update()
    {
        #region 每次显示奖励面板前 先显示转圈 3秒
        // Example: delaytimer set to 25 makes the first frame with Time.time above 25 hide the
        // overlay, and the reset to 0 keeps it from firing twice.
        if (Time.time > delaytimer && delaytimer != 0)
        {
            delaytimer = 0f;
            panelMain.panel_loading.SetActive(false);
            if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null)
            {
                // Requires a settled, unclaimed season and a reward panel that is not already
                // open.
                if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 2 && PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.got == 0 && panelMain.panel_CanGetReward.activeSelf == false)
                {
                    ShowRewardPanel();
                }
            }
        }
        #endregion

        #region 刷新倒计时
        if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null)
        {
            // The refresh countdown label is cleared once stmp is no longer in the future.
            if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.stmp >= (int)GameTimeSingleton.serveTimeStamp)
                panelMain.txt_RankRefreshCountDown_Minute.text = (PublicFunctions.Convert_Second_To_MinuteInt((int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.stmp - (int)GameTimeSingleton.serveTimeStamp) + 1).ToString();
            else
                panelMain.txt_RankRefreshCountDown_Minute.text = string.Empty;

            // The result timer is visible only while open is still 1 and rfstm has not passed.
            if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rfstm >= (int)GameTimeSingleton.serveTimeStamp && PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 1)
            {
                panelMain.txt_TargetCountDown_FinialResult.transform.parent.gameObject.SetActive(true);
                panelMain.txt_TargetCountDown_FinialResult.text = (PublicFunctions.Convert_Second_To_MinuteInt((int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rfstm - (int)GameTimeSingleton.serveTimeStamp) + 1).ToString();
            }
            else
            {
                panelMain.txt_TargetCountDown_FinialResult.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            // With no current boss record, both countdowns are hidden or cleared.
            panelMain.txt_TargetCountDown_FinialResult.transform.parent.gameObject.SetActive(false);
            panelMain.txt_RankRefreshCountDown_Minute.text = string.Empty;
        }
        #endregion
    }

    #region 接收到 显示当前界面的消息
    /// <summary>
    /// Overrides the base handler, and Start also calls it.
    /// </summary>
    public override void GetRankingListSuccess()
    {
        // Every list load restarts the three-second overlay, so Update makes the reward decision
        // after it ends.
        panelMain.panel_loading.SetActive(true);
        delaytimer = Time.time + 3f;

        //显示列表
        panelMain.m_SlotController.LoadLargeData(JJCType.JJCBoss);

        //显示当前 和 最高 阶级
        //显示当前 和 最高 阶级
        panelMain.txt_LastRankId.text = gamemanager.JJCTier.JJCTiers[PlayerSingleton.pPlayerBase.maxtierj3].formalName;
        // The current rank is blank when there is no record or the rank id is 0.
        panelMain.txt_CrrtRankId.text = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking == null || PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rkid == 0 ? string.Empty : PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rkid.ToString();

        #region 如果没有领取奖励 但是已经结算出比赛结果了 则首次进来 显示3秒的loading 再显示奖励
        if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null)
        {
            if (delaytimer == 0f && PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 2 && PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.got == 0 && panelMain.panel_CanGetReward.activeSelf == false)
                {
                    ShowRewardPanel();
                }
            }
        }
        #endregion

        // The base handler runs after the boss fields are filled in.
        base.GetRankingListSuccess();
    }

    /// <summary>
    /// Either closes the season with no reward or prepares the reward panel. Callers have already
    /// checked that the boss record is non-null.
    /// </summary>
    void ShowRewardPanel()
    {


        // Becomes true when the player's uid appears anywhere in the boss ranking list.
        bool flg = false;
        if (RankingSingleton.antiRanking_JJCBoss != null && RankingSingleton.antiRanking_JJCBoss.list != null)
        {
            for (int j = 0; j < RankingSingleton.antiRanking_JJCBoss.list.Count; j++)
            {
                if (RankingSingleton.antiRanking_JJCBoss.list[j].uid == PlayerSingleton.player_UID)
                {
                    flg = true;
                }
            }
        }
        // If there is no list, the rank is 0 or the player is not listed, the season is marked
        // claimed, archived to the last-season slot and cleared without showing a panel.
        if (RankingSingleton.antiRanking_JJCBoss == null || RankingSingleton.antiRanking_JJCBoss.list == null || PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rkid == 0 || flg == false)
        {
            PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.got = 1;
            PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking = PlayerGameDataSingleton.SetDataToServe_GameData_JJCBossRanking();
            PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking = null;


        }
        else
        {
            panelMain.panel_CanGetReward.SetActive(true);

            // All outcome banners are reset, so at most one of them shows after the chain below.
            panelMain.panel_Tier_MAX.SetActive(false);
            panelMain.panel_Tier_UP.SetActive(false);
            panelMain.panel_Tier_Mid.SetActive(false);
            panelMain.panel_Tier_DOWN.SetActive(false);
            panelMain.panel_Tier_MIN.SetActive(false);

            int listcount = RankingSingleton.antiRanking_JJCBoss.list.Count;
            // The rank id is converted to a list position for the current list size, then to
            // bucket 0, 1 or 2. The coins are that bucket's entry in the tier's reward array.
            float positionOfRank = gamemanager.JJCRankId_To_ListPosition(PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rkid, listcount);
            tierIndex = gamemanager.JJCRankId_To_TierIndex(JJCType.JJCBoss, positionOfRank);
            canGetCoinNum = gamemanager.JJCTier_To_RewardCoins(JJCType.JJCBoss, PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId)[tierIndex];

            panelMain.txt_FinalRankId.text = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rkid.ToString();

            // Bucket 0 shows the promotion banner below maxtier and the top-tier banner otherwise.
            if (tierIndex == 0)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId < PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.maxtier)
                {
                    panelMain.panel_Tier_UP.SetActive(true);
                }
                else
                {
                    panelMain.panel_Tier_MAX.SetActive(true);
                }
            }
            else if (tierIndex == 1)
            {
                panelMain.panel_Tier_Mid.SetActive(true);
            }
            else if (tierIndex == 2)
            {
                // Bucket 2 shows the demotion banner above tier 0 and the bottom-tier banner at
                // tier 0.
                if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId > 0)
                {
                    panelMain.panel_Tier_DOWN.SetActive(true);
                }
                else
                {
                    panelMain.panel_Tier_MIN.SetActive(true);
                }
            }



            // The icons show the tier as it is before the claim changes it.
            if (panelMain.img_RewardTierIcon) panelMain.img_RewardTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId].tierIcon;
            if (panelMain.img_RewardTierIcon2) panelMain.img_RewardTierIcon2.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId].tierIcon;
        }
    }

    /// <summary>
    /// Pays out the reward prepared by ShowRewardPanel.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_GetReward()
    {
        if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking == null) return;
        // If got is not 0, the claim is skipped, but the panel is still hidden and the arena
        // reward check below still runs.
        if ((int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.got == 0)
        {
            // The tier moves by one step and stays within 0 to maxtier. Bucket 1 leaves it
            // unchanged.
            if (tierIndex == 0)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId < PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.maxtier) PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId++;
            }
            else if (tierIndex == 2)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId > 0) PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId--;
            }
            // maxtierj3 records the best boss tier reached and never goes down.
            if (PlayerSingleton.pPlayerBase.maxtierj3 < (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId)
            {
                PlayerSingleton.pPlayerBase.maxtierj3 = (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId;
            }
            // The popup is given canGetCoinNum as the coin amount.
            UIMethods.OpenPopUp(panelMain.panel_Reward).GetComponent<UIPanel_CareerReward>().Show(0,canGetCoinNum,-1,gamemanager);

            // The record is marked claimed, archived and cleared, the same close-out as the
            // no-reward path.
            PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.got = 1;
            PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking = PlayerGameDataSingleton.SetDataToServe_GameData_JJCBossRanking();
            PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking = null;
            if (PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking != null)
            {
                // The current-tier icon is refreshed from the archived record.
                if (panelMain.img_CrrtTierIcon) panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking.tierId].tierIcon;
            }
        }
        panelMain.panel_CanGetReward.SetActive(false);
        PlayerGuideSingleton.CheckCanGetRewardArena();
    }
    #endregion

    #region 接收请求 各种请求
    #region 请求关闭窗口
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Close()
    {
        // Passing null detaches this panel from the manager.
        manager.OnPanelRegister(null);
    }
    #endregion
    #endregion
}
