/*
 * Runs the 1v2 arena ranking panel with the same flow as the 1v1 panel, but on the 1v2 ranking
 * record, the 1v2 time window and the maxtierj1 best-tier field. Start links to the 1v2 manager,
 * sets the status text and tier icon for the season state, and calls GetRankingListSuccess. That
 * call arms a three-second loading delay. Once it expires, Update may open the reward dialog
 * through ShowRewardPanel, whose stored bucket and coin amount BttnClick_GetReward then applies
 * before it moves the record to the last-season slot. Update also keeps the refresh and
 * final-result minute countdowns current.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// panelMain and the base GetRankingListSuccess are inherited from UIPanel_Ranking_JJC.
/// </summary>
public class UIPanel_Ranking_JJC1v2 : UIPanel_Ranking_JJC
{
    /// <summary>
    /// Registered with this panel in Start and released by BttnClick_Close.
    /// </summary>
    Manager_JJCRanking_1v2 manager;
    /// <summary>
    /// Holds the tier table and the rank, bucket and coin calculations.
    /// </summary>
    CC_GameManager gamemanager;
    /// <summary>
    /// Deadline on Time.time for hiding the loading cover; 0 means no deadline is set.
    /// </summary>
    float delaytimer;
    /// <summary>
    /// Bucket chosen by ShowRewardPanel (0 up, 1 same, 2 down) and reused when the reward is
    /// claimed.
    /// </summary>
    int tierIndex;
    /// <summary>
    /// -1 until ShowRewardPanel looks up the coin amount.
    /// </summary>
    int canGetCoinNum = -1;

    void Start()
    {
        // After the 1v2 window closes on an open, unclaimed season with neither stamp set, rfstm
        // gets the server timestamp plus 30, which starts the final-result countdown in Update;
        // the zero check makes this a one-time seed.
        if (!PlayerGuideSingleton.b_TimeOpened_Arena1v2
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking != null
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open == 1
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.got == 0
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.stmp == 0
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rfstm == 0)
        {
            PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rfstm = (int)GameTimeSingleton.serveTimeStamp + 30;
        }

        // manager is dereferenced right away and gamemanager feeds every icon lookup, so both must
        // exist in the scene.
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        manager = (Manager_JJCRanking_1v2)FindObjectOfType(typeof(Manager_JJCRanking_1v2));
        manager.OnPanelRegister(this);//因为与排行榜界面共用，首先建立联系
        // Hidden here; later code opens it only when it is not already active.
        panelMain.panel_CanGetReward.SetActive(false);

        panelMain.txt_StartTime.text = GameTimeSingleton.Arena1v2_startTime.ToString("HH:mm");
        panelMain.txt_endTime.text = GameTimeSingleton.Arena1v2_endTime.ToString("HH:mm");
        // Default icon of tier 0, replaced by every branch below; an open value other than 0, 1 or
        // 2 keeps it.
        if (panelMain.img_CrrtTierIcon)
        {
            panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[0].tierIcon;
        }

        // Missing record or open 0 is the not-started state; open 1 is running or waiting for
        // results depending on the 1v2 window; open 2 is ready to claim.
        if (
               PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking == null
            || PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open == 0)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "新赛季未开启，请密切关注开启时间!");
            // The icon comes from the archived record, filled whenever the current record is
            // cleared.
            if (PlayerGameDataSingleton.antiplayergamedata_lastjjc1v2Ranking != null && panelMain.img_CrrtTierIcon)
            {
                panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_lastjjc1v2Ranking.tierId].tierIcon;
            }
        }
        else if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open == 1
            && PlayerGuideSingleton.b_TimeOpened_Arena1v2)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "赛季进行中");
            if (panelMain.img_CrrtTierIcon)
            {
                panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId].tierIcon;
            }
        }
        else if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open == 1
            && !PlayerGuideSingleton.b_TimeOpened_Arena1v2)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "赛季已结束，请耐心等待比赛结果");
            if (panelMain.img_CrrtTierIcon)
            {
                panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId].tierIcon;
            }
        }
        else if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open == 2)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "赛季已结束，请尽快领取奖励!");
            if (panelMain.img_CrrtTierIcon)
            {
                panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId].tierIcon;
            }
        }
        // Shown exactly when the not-started status applies.
        panelMain.tips_ThisIsLastRankingList.SetActive(
               PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking == null
            || PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open == 0);

        GetRankingListSuccess();
    }

    void Update()
    {
        // Clearing delaytimer first makes this block run once per armed delay.
        if (Time.time > delaytimer && delaytimer != 0)
        {
            delaytimer = 0;
            panelMain.panel_loading.SetActive(false);
            // The check for a non-null record here is the guard ShowRewardPanel depends on.
            if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking != null && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open == 2 && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.got == 0 && !panelMain.panel_CanGetReward.activeSelf)
            {
                ShowRewardPanel();
            }
        }
        if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking != null)
        {
            // Shows one more than the minute conversion of stmp minus the server timestamp while
            // stmp is not yet past; otherwise blank.
            if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.stmp >= GameTimeSingleton.serveTimeStamp)
            {
                panelMain.txt_RankRefreshCountDown_Minute.text = (PublicFunctions.Convert_Second_To_MinuteInt((int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.stmp - (int)GameTimeSingleton.serveTimeStamp) + 1).ToString();
            }
            else
            {
                panelMain.txt_RankRefreshCountDown_Minute.text = string.Empty;
            }

            // Visible only while rfstm is ahead of the server timestamp and the season is still
            // open 1.
            if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rfstm >= GameTimeSingleton.serveTimeStamp
                && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open == 1)
            {
                panelMain.txt_TargetCountDown_FinialResult.transform.parent.gameObject.SetActive(true);
                panelMain.txt_TargetCountDown_FinialResult.text = (PublicFunctions.Convert_Second_To_MinuteInt((int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rfstm - (int)GameTimeSingleton.serveTimeStamp) + 1).ToString();
            }
            else
            {
                panelMain.txt_TargetCountDown_FinialResult.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            // No record, so both countdowns go away.
            panelMain.txt_TargetCountDown_FinialResult.transform.parent.gameObject.SetActive(false);
            panelMain.txt_RankRefreshCountDown_Minute.text = string.Empty;
        }
    }


    //告诉本界面已经从服务器获取到了玩家排名，你是否可以读取了。本方法仅在竞技场界面存在时有用，每次本界面被销毁再创建时自动启动
    public override void GetRankingListSuccess()
    {
        // Cover stays up for three seconds, then Update removes it.
        panelMain.panel_loading.SetActive(true);
        delaytimer = Time.time + 3;

        panelMain.m_SlotController.LoadLargeData(JJCType.JJC1v2);
        // maxtierj1 indexes the tier whose formal name is shown; BttnClick_GetReward is where it
        // goes up.
        panelMain.txt_LastRankId.text = gamemanager.JJCTier.JJCTiers[PlayerSingleton.pPlayerBase.maxtierj1].formalName;
        // Empty text for no record or rank 0.
        panelMain.txt_CrrtRankId.text = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking == null || PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rkid == 0 ? string.Empty : PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rkid.ToString();

        if (delaytimer == 0
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking != null
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open == 2
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.got == 0
            && !panelMain.panel_CanGetReward.activeSelf)
        {
            ShowRewardPanel();
        }
        base.GetRankingListSuccess();
    }

    //让奖励弹出框显示出来
    void ShowRewardPanel()
    {
        // True only if the player's uid is somewhere in the 1v2 list.
        bool canshow = false;
        if (RankingSingleton.antiRanking_JJC1v2 != null && RankingSingleton.antiRanking_JJC1v2.list != null)
        {
            for (int i = 0; i < RankingSingleton.antiRanking_JJC1v2.list.Count; i++)
            {
                if (RankingSingleton.antiRanking_JJC1v2.list[i].uid == PlayerSingleton.player_UID)
                {
                    canshow = true;
                }
            }
        }

        // Needs a current record. A missing list, rank 0 or an unlisted player closes out the
        // reward without a dialog: got is set, the record is archived and the current slot is
        // cleared.
        if (RankingSingleton.antiRanking_JJC1v2 == null || RankingSingleton.antiRanking_JJC1v2.list == null || PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rkid == 0 || !canshow)
        {
            PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.got = 1;
            PlayerGameDataSingleton.antiplayergamedata_lastjjc1v2Ranking = PlayerGameDataSingleton.SetDataToServe_GameData_JJC1v2Ranking();
            PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking = null;
        }
        else
        {
            // Start from all outcome panels hidden so exactly one is enabled for buckets 0 to 2.
            panelMain.panel_CanGetReward.SetActive(true);
            panelMain.panel_Tier_MAX.SetActive(false);
            panelMain.panel_Tier_UP.SetActive(false);
            panelMain.panel_Tier_Mid.SetActive(false);
            panelMain.panel_Tier_DOWN.SetActive(false);
            panelMain.panel_Tier_MIN.SetActive(false);


            // Rank to list position, position to bucket, then the bucket picks the entry in the
            // current tier's coin array; bucket 0 takes the first entry.
            int array_length = RankingSingleton.antiRanking_JJC1v2.list.Count;
            float position = gamemanager.JJCRankId_To_ListPosition(PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rkid, array_length);
            tierIndex = gamemanager.JJCRankId_To_TierIndex(JJCType.JJC1v2, position);
            canGetCoinNum = gamemanager.JJCTier_To_RewardCoins(JJCType.JJC1v2, PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId)[tierIndex];
            panelMain.txt_FinalRankId.text = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rkid.ToString();


            // The MAX and MIN panels cover the cases where the claim cannot move the tier.
            if (tierIndex == 0)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId < PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.maxtier)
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
                if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId > 0)
                {
                    panelMain.panel_Tier_DOWN.SetActive(true);
                }
                else
                {
                    panelMain.panel_Tier_MIN.SetActive(true);
                }
            }

            // Icons reflect the tier before the claim.
            if (panelMain.img_RewardTierIcon)
            {
                panelMain.img_RewardTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId].tierIcon;
            }
            if (panelMain.img_RewardTierIcon2)
            {
                panelMain.img_RewardTierIcon2.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId].tierIcon;
            }
        }
    }


    /// <summary>
    /// Claims the 1v2 reward using the bucket and coins from ShowRewardPanel, then archives and
    /// clears the record.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_GetReward()
    {
        // No record means nothing to do, and the popup is not touched.
        if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking == null)
        {
            return;
        }

        // Guards against granting twice for the same record.
        if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.got == 0)
        {
            // Tier moves one step, held within 0 and maxtier; for example tierId 5 with maxtier 5
            // stays 5 in bucket 0.
            if (tierIndex == 0)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId < PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.maxtier)
                {
                    PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId += 1;
                }
            }
            else if (tierIndex == 2)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId > 0)
                {
                    PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId -= 1;
                }
            }

            // The best-tier field only ever increases.
            if (PlayerSingleton.pPlayerBase.maxtierj1 < PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId)
            {
                PlayerSingleton.pPlayerBase.maxtierj1 = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId;
            }

            // Popup receives canGetCoinNum as computed in ShowRewardPanel.
            UIMethods.OpenPopUp(panelMain.panel_Reward, null, true).GetComponent<UIPanel_CareerReward>().Show(0, canGetCoinNum, -1, gamemanager);
            PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.got = 1;
            // Archive taken after got and tierId are updated and before the current slot is
            // emptied.
            PlayerGameDataSingleton.antiplayergamedata_lastjjc1v2Ranking = PlayerGameDataSingleton.SetDataToServe_GameData_JJC1v2Ranking();
            PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking = null;
            if (PlayerGameDataSingleton.antiplayergamedata_lastjjc1v2Ranking != null && panelMain.img_CrrtTierIcon)
            {
                panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_lastjjc1v2Ranking.tierId].tierIcon;
            }
        }
        // Always closes the popup and reruns the arena reward check.
        panelMain.panel_CanGetReward.SetActive(false);
        PlayerGuideSingleton.CheckCanGetRewardArena();
    }


    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Close()
    {
        // Unregisters this panel from the manager.
        manager.OnPanelRegister(null);
    }
}
