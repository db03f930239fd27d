/*
 * Runs the two-versus-two arena ranking panel. Start reads the player's current season record and,
 * if the season closed without settling, starts a 30-second result countdown. It then fills in the
 * status text, the tier icon and the coin reward for each outcome, and calls GetRankingListSuccess
 * to load the list. GetRankingListSuccess shows a loading overlay and sets a three-second
 * delaytimer. When the timer runs out, Update hides the overlay and, if the season is settled
 * (open 2) and the reward is unclaimed (got 0), calls ShowRewardPanel. ShowRewardPanel stores
 * tierIndex and canGetCoinNum, and BttnClick_GetReward later uses them to move the tier, grant the
 * coins and archive the record into the last-season slot.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleInfoManagerLitJson;
using SimpleJson;
using LitJson;
using ZentatecFramework;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Uses panelMain and the base GetRankingListSuccess from UIPanel_Ranking_JJC, and binds them to
/// the 2v2 season record and the 2v2 ranking list.
/// </summary>
public class UIPanel_Ranking_JJC2v2 : UIPanel_Ranking_JJC
{
    #region  开启/接收 消息
    /// <summary>
    /// Start finds this manager and registers the panel with it through OnPanelRegister(this).
    /// BttnClick_Close passes null to the same call to detach the panel.
    /// </summary>
    private Manager_JJCRanking_2v2 manager;
    /// <summary>
    /// Supplies the tier sprites, tier names, the rank-to-bucket lookup and the tier-to-coins
    /// lookup.
    /// </summary>
    private CC_GameManager gamemanager;
    #endregion


    /// <summary>
    /// Holds the Time.time at which the loading overlay ends. A value of 0 means no wait is
    /// pending, so Update acts only on a nonzero value.
    /// </summary>
    private float delaytimer = 0f;
    /// <summary>
    /// Holds the result bucket set by ShowRewardPanel: 0 promotes, 1 keeps the tier and 2 demotes.
    /// BttnClick_GetReward reads it later.
    /// </summary>
    private int tierIndex;

    /// <summary>
    /// Holds the coin amount granted by BttnClick_GetReward. It stays -1 until ShowRewardPanel
    /// computes it.
    /// </summary>
    private int canGetCoinNum = -1;

    void Start()
    {
        //显示当前 和 最高 阶级
        #region 如果没有领取奖励 但是已经结算出比赛结果了 则首次进来 显示3秒的loading 再显示奖励
        if (PlayerGuideSingleton.b_TimeOpened_Arena2v2 == false)
        {
            if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking != null)
            {
                // Only a season still marked running (open 1), unclaimed (got 0) and with neither
                // countdown stamp set receives a stamp.
                if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open == 1 && PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.got == 0 && PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.stmp == 0 && PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.rfstm == 0)
                {
                    // Gives Update a result countdown. rfstm becomes the current server time plus
                    // 30, so the final-result timer shows for about 30 seconds while open stays 1.
                    PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.rfstm = (int)GameTimeSingleton.serveTimeStamp + 30;
                }
            }
        }
        #endregion

        // Both lookups search the scene. Start needs both objects to be present, because manager
        // and gamemanager are used with no null check.
        gamemanager = GameObject.FindObjectOfType(typeof(CC_GameManager)) as CC_GameManager;
        manager = GameObject.FindObjectOfType(typeof(Manager_JJCRanking_2v2)) as Manager_JJCRanking_2v2;
        manager.OnPanelRegister(this);

        panelMain.panel_CanGetReward.SetActive(false);

        panelMain.txt_StartTime.text = GameTimeSingleton.Arena2v2_startTime.ToString("HH:mm");
        panelMain.txt_endTime.text = GameTimeSingleton.Arena2v2_endTime.ToString("HH:mm");

        // The tier 0 icon is the fallback. The branches below replace it whenever a season record
        // exists.
        if (panelMain.img_CrrtTierIcon) panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[0].tierIcon;
        // Status chain: no record or open 0 means no season is running. Open 1 splits on whether
        // the arena time window is still open. Open 2 means results are ready to claim.
        if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking == null || PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open == 0)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "新赛季未开启，请密切关注开启时间!");
            if (PlayerGameDataSingleton.antiplayergamedata_lastjjc2v2Ranking != null)
            { 
                // With no current season, the icon shows the tier of the archived last season.
                if (panelMain.img_CrrtTierIcon) panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_lastjjc2v2Ranking.tierId].tierIcon;
            }
        }
        else if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open == 1 && PlayerGuideSingleton.b_TimeOpened_Arena2v2)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "赛季进行中");
            if (panelMain.img_CrrtTierIcon) panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId].tierIcon;
        }
        else if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open == 1 && PlayerGuideSingleton.b_TimeOpened_Arena2v2 == false)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "赛季已结束，请耐心等待比赛结果");
            if (panelMain.img_CrrtTierIcon) panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId].tierIcon;
        }
        else if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open == 2)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "赛季已结束，请尽快领取奖励!");
            if (panelMain.img_CrrtTierIcon) panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId].tierIcon;
        }

        // The last-ranking-list hint shows under exactly the same condition as the no-season
        // branch above.
        panelMain.tips_ThisIsLastRankingList.SetActive(PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking == null || PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open == 0);


        // Picks the tier for the reward preview: the current season's tier first, then the
        // archived season's tier, otherwise 0.
        int crrtTierId = 0;
        if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking != null) crrtTierId = PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId;
        else if (PlayerGameDataSingleton.antiplayergamedata_lastjjc2v2Ranking != null) crrtTierId = PlayerGameDataSingleton.antiplayergamedata_lastjjc2v2Ranking.tierId;
        for (int i = 0; i < panelMain.txt_Rewards.Length; i++)
        {
            // Label i takes entry i of the tier's coin array, so that array needs at least
            // txt_Rewards.Length entries. ShowRewardPanel later indexes the same array by
            // tierIndex.
            panelMain.txt_Rewards[i].text = gamemanager.JJCTier_To_RewardCoins(JJCType.JJC2v2, crrtTierId)[i].ToString();
        }

        // Loading the list here also starts the three-second loading delay.
        GetRankingListSuccess();
    }

    void Update()
    {
        #region 每次显示奖励面板前 先显示转圈 3秒
        // Example: a list load at Time.time 10 sets delaytimer to 13. The first frame after 13
        // runs this block, and resetting delaytimer to 0 stops it from running again.
        if (Time.time > delaytimer && delaytimer != 0)
        {
            delaytimer = 0f;
            panelMain.panel_loading.SetActive(false);
            if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking != null)
            {
                // The activeSelf check stops ShowRewardPanel from running again while its panel is
                // already shown.
                if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open == 2 && PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.got == 0 && panelMain.panel_CanGetReward.activeSelf == false)
                {
                    ShowRewardPanel();
                }
            }
        }
        #endregion

        #region 刷新倒计时
        if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking != null)
        {
            // Shows the minutes left until the next ranking refresh, using the whole-minute value
            // plus one. Once stmp is in the past, the label is blank.
            if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.stmp >= (int)GameTimeSingleton.serveTimeStamp)
                panelMain.txt_RankRefreshCountDown_Minute.text = (PublicFunctions.Convert_Second_To_MinuteInt((int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.stmp - (int)GameTimeSingleton.serveTimeStamp) + 1).ToString();
            else
                panelMain.txt_RankRefreshCountDown_Minute.text = string.Empty;

            // The final-result countdown shows only while the season is still open 1 and rfstm is
            // in the future. Otherwise its parent object is hidden.
            if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.rfstm >= (int)GameTimeSingleton.serveTimeStamp && PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open == 1)
            {
                panelMain.txt_TargetCountDown_FinialResult.transform.parent.gameObject.SetActive(true);
                panelMain.txt_TargetCountDown_FinialResult.text = (PublicFunctions.Convert_Second_To_MinuteInt((int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.rfstm - (int)GameTimeSingleton.serveTimeStamp) + 1).ToString();
            }
            else
            {
                panelMain.txt_TargetCountDown_FinialResult.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            // With no current record, both countdowns are cleared.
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
        // Every list load restarts the three-second overlay, so the reward panel is decided in
        // Update after the overlay ends.
        panelMain.panel_loading.SetActive(true);
        delaytimer = Time.time + 3f;

        //显示列表
        panelMain.m_SlotController.LoadLargeData(JJCType.JJC2v2);

        //显示当前 和 最高 阶级
        //显示当前 和 最高 阶级
        panelMain.txt_LastRankId.text = gamemanager.JJCTier.JJCTiers[PlayerSingleton.pPlayerBase.maxtierj2].formalName;
        // The rank is left blank when there is no record or the rank id is 0. ShowRewardPanel also
        // treats rank 0 as unranked.
        panelMain.txt_CrrtRankId.text = PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking == null || PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.rkid == 0 ? string.Empty : PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.rkid.ToString();

        #region 如果没有领取奖励 但是已经结算出比赛结果了 则首次进来 显示3秒的loading 再显示奖励
        if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking != null)
        {
            if (delaytimer == 0f && PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking != null)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open == 2 && PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.got == 0 && panelMain.panel_CanGetReward.activeSelf == false)
                {
                    ShowRewardPanel();
                }
            }
        }
        #endregion

        // The base handling runs last, after the 2v2 fields are set.
        base.GetRankingListSuccess();
    }

    /// <summary>
    /// Decides whether the settled season gives a claimable reward. Callers have already checked
    /// that the current record is non-null.
    /// </summary>
    void ShowRewardPanel()
    {


        // Becomes true when the player's uid appears anywhere in the loaded 2v2 list. The loop
        // keeps scanning after a match.
        bool flg = false;
        if (RankingSingleton.antiRanking_JJC2v2 != null && RankingSingleton.antiRanking_JJC2v2.list != null)
        {
            for (int j = 0; j < RankingSingleton.antiRanking_JJC2v2.list.Count; j++)
            {
                if (RankingSingleton.antiRanking_JJC2v2.list[j].uid == PlayerSingleton.player_UID)
                {
                    flg = true;
                }
            }
        }
        // If there is no list, the rank is 0 or the player is not listed, the season is closed
        // with no reward panel. The record is marked claimed, archived to the last-season slot and
        // cleared.
        if (RankingSingleton.antiRanking_JJC2v2 == null || RankingSingleton.antiRanking_JJC2v2.list == null || PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.rkid == 0 || flg == false)
        {
            PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.got = 1;
            PlayerGameDataSingleton.antiplayergamedata_lastjjc2v2Ranking = PlayerGameDataSingleton.SetDataToServe_GameData_JJC2v2Ranking();
            PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking = null;


        }
        else
        {
            panelMain.panel_CanGetReward.SetActive(true);

            // All five outcome banners are hidden first, so at most one of them shows after the
            // chain below.
            panelMain.panel_Tier_MAX.SetActive(false);
            panelMain.panel_Tier_UP.SetActive(false);
            panelMain.panel_Tier_Mid.SetActive(false);
            panelMain.panel_Tier_DOWN.SetActive(false);
            panelMain.panel_Tier_MIN.SetActive(false);

            int listcount = RankingSingleton.antiRanking_JJC2v2.list.Count;
            // The rank id is first mapped to a position within the list size, then to bucket 0, 1
            // or 2. The coin amount is that bucket's entry in the current tier's reward array.
            float positionOfRank = gamemanager.JJCRankId_To_ListPosition(PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.rkid, listcount);
            tierIndex = gamemanager.JJCRankId_To_TierIndex(JJCType.JJC2v2, positionOfRank);
            canGetCoinNum = gamemanager.JJCTier_To_RewardCoins(JJCType.JJC2v2, PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId)[tierIndex];

            panelMain.txt_FinalRankId.text = PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.rkid.ToString();

            // Bucket 0 shows the promotion banner unless tierId already equals or exceeds maxtier,
            // in which case it shows the top-tier banner.
            if (tierIndex == 0)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId < PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.maxtier)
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
                // Bucket 2 shows the demotion banner unless the tier is already 0, in which case
                // it shows the bottom-tier banner.
                if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId > 0)
                {
                    panelMain.panel_Tier_DOWN.SetActive(true);
                }
                else
                {
                    panelMain.panel_Tier_MIN.SetActive(true);
                }
            }



            // Both reward icons show the tier as it is before BttnClick_GetReward applies the
            // change.
            if (panelMain.img_RewardTierIcon) panelMain.img_RewardTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId].tierIcon;
            if (panelMain.img_RewardTierIcon2) panelMain.img_RewardTierIcon2.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId].tierIcon;
        }
    }

    /// <summary>
    /// Claims the reward prepared by ShowRewardPanel, using its tierIndex and canGetCoinNum.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_GetReward()
    {
        if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking == null) return;
        // If the reward is already claimed, the method returns before hiding the panel or running
        // the arena reward check.
        if ((int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.got == 1) return;
        if ((int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.got == 0)
        {
            // The tier moves by one step and stays within 0 to maxtier. Bucket 1 leaves the tier
            // unchanged.
            if (tierIndex == 0)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId < PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.maxtier) PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId++;
            }
            else if (tierIndex == 2)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId > 0) PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId--;
            }

            // The all-time best 2v2 tier only ever goes up.
            if (PlayerSingleton.pPlayerBase.maxtierj2 < (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId)
            {
                PlayerSingleton.pPlayerBase.maxtierj2 = (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId;
            }
            // The popup receives canGetCoinNum as the coin amount.
            UIMethods.OpenPopUp(panelMain.panel_Reward).GetComponent<UIPanel_CareerReward>().Show(0,canGetCoinNum,-1,gamemanager);

            // This is the same close-out as ShowRewardPanel's no-reward path: the record is marked
            // claimed, archived and cleared. After that, Update treats the player as having no
            // current season.
            PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.got = 1;
            PlayerGameDataSingleton.antiplayergamedata_lastjjc2v2Ranking = PlayerGameDataSingleton.SetDataToServe_GameData_JJC2v2Ranking();
            PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking = null;
            if (PlayerGameDataSingleton.antiplayergamedata_lastjjc2v2Ranking != null)
            {
                // Refreshes the current-tier icon from the archived record.
                if (panelMain.img_CrrtTierIcon) panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_lastjjc2v2Ranking.tierId].tierIcon;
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
