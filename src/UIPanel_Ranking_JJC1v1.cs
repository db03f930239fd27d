/*
 * Drives the 1v1 arena ranking panel. Start registers it with the 1v1 ranking manager, picks a
 * season status line and tier icon from the player's current 1v1 ranking record, then calls
 * GetRankingListSuccess to load the list. That call shows a loading cover and sets a three-second
 * deadline. When the deadline passes, Update drops the cover and, for a finished season whose
 * reward is unclaimed, opens the reward dialog through ShowRewardPanel. ShowRewardPanel stores a
 * tier outcome and coin amount that BttnClick_GetReward later applies before it archives and
 * clears the current record.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Specialised to the 1v1 ranking record, the 1v1 time window and the player's maxtierj4 field;
/// panelMain and the base GetRankingListSuccess come from UIPanel_Ranking_JJC.
/// </summary>
public class UIPanel_Ranking_JJC1v1 : UIPanel_Ranking_JJC
{
    /// <summary>
    /// Set in Start, which registers this panel with it; BttnClick_Close undoes that by registering
    /// null.
    /// </summary>
    Manager_JJCRanking_1v1 manager;
    /// <summary>
    /// Supplies tier icons and names, the rank-to-bucket mapping and the reward coin tables used
    /// throughout.
    /// </summary>
    CC_GameManager gamemanager;
    /// <summary>
    /// Time.time at which the loading cover drops; 0 means nothing is pending, which is why Update
    /// also tests for non-zero.
    /// </summary>
    float delaytimer;
    /// <summary>
    /// Outcome bucket from the last ShowRewardPanel run: 0 promotes, 1 keeps, 2 demotes;
    /// BttnClick_GetReward reads it to change tierId.
    /// </summary>
    int tierIndex;
    /// <summary>
    /// Coin amount handed to the reward popup; stays -1 until ShowRewardPanel computes it.
    /// </summary>
    int canGetCoinNum = -1;

    void Start()
    {

        // Once the 1v1 time window has closed on a season still marked open 1, unclaimed and with
        // both stamps unset, rfstm is seeded 30 past the server timestamp so Update has a
        // final-result countdown to show; because rfstm is then non-zero, this runs only once per
        // record.
        if (!PlayerGuideSingleton.b_TimeOpened_Arena1v1
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking != null
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open == 1
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.got == 0
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.stmp == 0
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rfstm == 0)
        {
            PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rfstm = (int)GameTimeSingleton.serveTimeStamp + 30;
        }
        

        // Both lookups must find an object, since manager is used on the next line and every tier
        // icon below comes from gamemanager.
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        manager = (Manager_JJCRanking_1v1)FindObjectOfType(typeof(Manager_JJCRanking_1v1));
        manager.OnPanelRegister(this);//因为与排行榜界面共用，首先建立联系
        // The reward popup starts hidden; ShowRewardPanel is what shows it, and the activeSelf
        // checks elsewhere stop it being rebuilt while visible.
        panelMain.panel_CanGetReward.SetActive(false);

        panelMain.txt_StartTime.text = GameTimeSingleton.Arena1v1_startTime.ToString("HH:mm");
        panelMain.txt_endTime.text = GameTimeSingleton.Arena1v1_endTime.ToString("HH:mm");
        // Tier 0 icon is the fallback; each branch below replaces it, so only a record whose open
        // value is none of 0, 1 or 2 keeps it.
        if (panelMain.img_CrrtTierIcon)
        {
            panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[0].tierIcon;
        }

        // Season states: no record or open 0 means not started; open 1 splits on whether the 1v1
        // time window is open now (running versus waiting for results); open 2 means results are
        // in and the reward can be claimed.
        if (
               PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking == null
            || PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open == 0)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "新赛季未开启，请密切关注开启时间!");
            // Between seasons the icon comes from the archived last-season record, which
            // ShowRewardPanel and BttnClick_GetReward fill when they clear the current one.
            if (PlayerGameDataSingleton.antiplayergamedata_lastjjc1v1Ranking != null && panelMain.img_CrrtTierIcon)
            {
                panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_lastjjc1v1Ranking.tierId].tierIcon;
            }
        }
        else if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open == 1
            && PlayerGuideSingleton.b_TimeOpened_Arena1v1)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "赛季进行中");
            if (panelMain.img_CrrtTierIcon)
            {
                panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId].tierIcon;
            }
        }
        else if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open == 1
            && !PlayerGuideSingleton.b_TimeOpened_Arena1v1)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "赛季已结束，请耐心等待比赛结果");
            if (panelMain.img_CrrtTierIcon)
            {
                panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId].tierIcon;
            }
        }
        else if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open == 2)
        {
            panelMain.txt_JJCStatus.text = StrUtil.GetText(FileType.Common, "赛季已结束，请尽快领取奖励!");
            if (panelMain.img_CrrtTierIcon)
            {
                panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId].tierIcon;
            }
        }
        // The previous-list hint uses the same condition as the not-started status.
        panelMain.tips_ThisIsLastRankingList.SetActive(
               PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking == null
            || PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open == 0);

        GetRankingListSuccess();
    }

    void Update()
    {
        // Fires once per deadline: delaytimer is reset to 0 before anything else so later frames
        // skip this block.
        if (Time.time > delaytimer && delaytimer != 0)
        {
            delaytimer = 0;
            panelMain.panel_loading.SetActive(false);
            // The null check here is what lets ShowRewardPanel read the current record without
            // checking it again; the dialog only opens for open 2, got 0 and when not already
            // visible.
            if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking != null && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open == 2 && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.got == 0 && !panelMain.panel_CanGetReward.activeSelf)
            {
                ShowRewardPanel();
            }
        }
        
        if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking != null)
        {
            // While stmp has not passed the server timestamp, the label shows one more than the
            // minute conversion of their difference, both cast to int first; afterwards it is
            // blank.
            if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.stmp >= GameTimeSingleton.serveTimeStamp)
            {
                panelMain.txt_RankRefreshCountDown_Minute.text = (PublicFunctions.Convert_Second_To_MinuteInt((int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.stmp - (int)GameTimeSingleton.serveTimeStamp) + 1).ToString();
            }
            else
            {
                panelMain.txt_RankRefreshCountDown_Minute.text = string.Empty;
            }

            // The final-result countdown is only for a season still at open 1; the label's parent
            // is toggled so the label and its frame hide together.
            if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rfstm >= GameTimeSingleton.serveTimeStamp
                && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open == 1)
            {
                panelMain.txt_TargetCountDown_FinialResult.transform.parent.gameObject.SetActive(true);
                panelMain.txt_TargetCountDown_FinialResult.text = (PublicFunctions.Convert_Second_To_MinuteInt((int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rfstm - (int)GameTimeSingleton.serveTimeStamp) + 1).ToString();
            }
            else
            {
                panelMain.txt_TargetCountDown_FinialResult.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            // Without a current record both countdowns are cleared.
            panelMain.txt_TargetCountDown_FinialResult.transform.parent.gameObject.SetActive(false);
            panelMain.txt_RankRefreshCountDown_Minute.text = string.Empty;
        }

    }


    //告诉本界面已经从服务器获取到了玩家排名，你是否可以读取了。本方法仅在竞技场界面存在时有用，每次本界面被销毁再创建时自动启动
    public override void GetRankingListSuccess()
    {
        // Arms the three-second loading delay that Update completes.
        panelMain.panel_loading.SetActive(true);
        delaytimer = Time.time + 3;

        panelMain.m_SlotController.LoadLargeData(JJCType.JJC1v1);
        // Shows the formal name of the tier indexed by maxtierj4, which BttnClick_GetReward raises
        // when a claim reaches a higher tier.
        panelMain.txt_LastRankId.text = gamemanager.JJCTier.JJCTiers[PlayerSingleton.pPlayerBase.maxtierj4].formalName;
        // A missing record or rank 0 leaves the label empty instead of showing 0.
        panelMain.txt_CrrtRankId.text = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking == null || PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rkid == 0 ? string.Empty : PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rkid.ToString();

        if (delaytimer == 0
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking != null 
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open == 2
            && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.got == 0
            && !panelMain.panel_CanGetReward.activeSelf)
        {
            ShowRewardPanel();
        }
        base.GetRankingListSuccess();
    }

    //让奖励弹出框显示出来
    void ShowRewardPanel()
    {
        // The dialog needs the player's uid in the downloaded 1v1 list; the loop does not stop at
        // a match, which leaves the result the same.
        bool canshow = false;
        if (RankingSingleton.antiRanking_JJC1v1 != null && RankingSingleton.antiRanking_JJC1v1.list != null)
        {
            for (int i = 0; i < RankingSingleton.antiRanking_JJC1v1.list.Count; i++)
            {
                if (RankingSingleton.antiRanking_JJC1v1.list[i].uid == PlayerSingleton.player_UID)
                {
                    canshow = true;
                }
            }
        }

        // Expects a non-null current record. With no list, rank 0 or the player absent, the reward
        // is treated as taken: got becomes 1, the record is archived to the last-season slot and
        // the current slot is nulled, so later Update frames find no record and nothing reopens.
        if (RankingSingleton.antiRanking_JJC1v1 == null || RankingSingleton.antiRanking_JJC1v1.list == null || PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rkid == 0 || !canshow)
        {
            PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.got = 1;
            PlayerGameDataSingleton.antiplayergamedata_lastjjc1v1Ranking = PlayerGameDataSingleton.SetDataToServe_GameData_JJC1v1Ranking();
            PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking = null;
        }
        else
        {
            // All five outcome panels are hidden first so only the one chosen below shows; a
            // tierIndex outside 0 to 2 leaves them all hidden.
            panelMain.panel_CanGetReward.SetActive(true);
            panelMain.panel_Tier_MAX.SetActive(false);
            panelMain.panel_Tier_UP.SetActive(false);
            panelMain.panel_Tier_Mid.SetActive(false);
            panelMain.panel_Tier_DOWN.SetActive(false);
            panelMain.panel_Tier_MIN.SetActive(false);


            // The rank is turned into a position within the list length, that into a bucket, and
            // the bucket indexes the coin array of the current tier; for example bucket 2 takes
            // the third entry of that array.
            int array_length = RankingSingleton.antiRanking_JJC1v1.list.Count;
            float position = gamemanager.JJCRankId_To_ListPosition(PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rkid, array_length);
            tierIndex = gamemanager.JJCRankId_To_TierIndex(JJCType.JJC1v1, position);
            canGetCoinNum = gamemanager.JJCTier_To_RewardCoins(JJCType.JJC1v1, PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId)[tierIndex];
            panelMain.txt_FinalRankId.text = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rkid.ToString();


            // Bucket 0 at maxtier shows MAX instead of UP, and bucket 2 at tier 0 shows MIN
            // instead of DOWN, matching the capped change BttnClick_GetReward makes.
            if (tierIndex == 0)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId < PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.maxtier)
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
                if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId > 0)
                {
                    panelMain.panel_Tier_DOWN.SetActive(true);
                }
                else
                {
                    panelMain.panel_Tier_MIN.SetActive(true);
                }
            }

            // Both reward icons show the tier as it stands before the claim changes it.
            if (panelMain.img_RewardTierIcon)
            {
                panelMain.img_RewardTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId].tierIcon;
            }
            if (panelMain.img_RewardTierIcon2)
            {
                panelMain.img_RewardTierIcon2.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId].tierIcon;
            }
        }
    }
    /// <summary>
    /// Applies the outcome stored by the last ShowRewardPanel run, grants its coins, then archives
    /// and clears the current 1v1 record.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_GetReward()
    {
        // With no current record there is nothing to claim, and the popup is left as it is.
        if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking == null)
        {
            return;
        }

        // got 0 keeps the tier change and coin grant to one per record.
        if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.got == 0)
        {
            // Example: tierId 3, maxtier 5 and bucket 0 give tierId 4, and a maxtierj4 of 2 then
            // becomes 4; bucket 2 at tierId 0 stays at 0, and bucket 1 leaves the tier alone.
            if (tierIndex == 0)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId < PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.maxtier)
                {
                    PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId += 1;
                }
            }
            else if (tierIndex == 2)
            {
                if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId > 0)
                { 
                    PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId -= 1;
                }
            }
            
            // maxtierj4 only ever rises here.
            if (PlayerSingleton.pPlayerBase.maxtierj4 < PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId)
            {
                PlayerSingleton.pPlayerBase.maxtierj4 = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId;
            }

            // The coin amount is canGetCoinNum from the last ShowRewardPanel run.
            UIMethods.OpenPopUp(panelMain.panel_Reward, null, true).GetComponent<UIPanel_CareerReward>().Show(0, canGetCoinNum, -1, gamemanager);
            PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.got = 1;
            // The snapshot is taken after the tier and got changes and before the current slot is
            // nulled.
            PlayerGameDataSingleton.antiplayergamedata_lastjjc1v1Ranking = PlayerGameDataSingleton.SetDataToServe_GameData_JJC1v1Ranking();
            PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking = null;
            // The main icon switches to the tier in the archived record.
            if (PlayerGameDataSingleton.antiplayergamedata_lastjjc1v1Ranking != null && panelMain.img_CrrtTierIcon)
            {
                panelMain.img_CrrtTierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_lastjjc1v1Ranking.tierId].tierIcon;
            }
        }
        // Runs whether or not a reward was granted, then reruns the arena reward check.
        panelMain.panel_CanGetReward.SetActive(false);
        PlayerGuideSingleton.CheckCanGetRewardArena();
    }


    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Close()
    {
        // Only unregisters from the manager; nothing is hidden or destroyed here.
        manager.OnPanelRegister(null);
    }
}
