/*
 * Drives an arena lobby panel for four modes (1v1, 1v2, 2v2 and Boss), each backed by an
 * ArenaGameplayUIBase that holds that mode's widgets. Start finds the CC_GameManager, has
 * PlayerGuideSingleton check unlocks, then Initial fills the open-time labels, tier icons and
 * ticket counts and hides every dialog. Update polls PlayerGuideSingleton, PlayerGameDataSingleton
 * and GameTimeSingleton each frame and mirrors the time windows, rewards, tickets, countdowns and
 * lock state onto the widgets. A start button writes the chosen mode into
 * PUNSingleton.selectedGamePlay, then shows a register dialog, shows a no-ticket tip, or opens the
 * room or play popup. Registration goes through a Manager_JJCRanking_* object found in the scene,
 * which answers through RegistThisMatchSuccess, RegistThisMatchFailed or RegistStoped.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// KZ_UI
/// </summary>
public class UIPanel_KZ_JJC : UIPanel_Ranking_JJC
{
    /// <summary>
    /// Prefab that each unlock button instantiates beside that mode's panel_CanUnlock.
    /// </summary>
    public GameObject shared_UnlockAnim;

    public GameObject panel_CreateRoom;//创建房间界面
    /// <summary>
    /// Closed after a start or continue button has opened the next popup.
    /// </summary>
    public Popup pop;
    public GameObject panel_play;//玩法界面
    /// <summary>
    /// A single tooltip shared by all four modes. Each ProgressInfoCloseTime button moves it onto
    /// the clicked mode's countdown label. A localScale magnitude above 0.5 is treated as open.
    /// </summary>
    public CydaLin.Tweener tweener_ProgressInfoCloseTime;
    public Text txt_ProgressInfo_CloseTime;
    /// <summary>
    /// Shown while a registration request is waiting for an answer. All three registration
    /// callbacks hide it again.
    /// </summary>
    public GameObject panel_JJCloading;
    public GameObject tips_RegistFailed;
    public GameObject tips_RegistStoped;
    public GameObject tips_RegistNotOpen;
    public GameObject tips_NoTicketAnyMore;

    /// <summary>
    /// Initial, Update and the button handlers use these four without null checks, so each one must
    /// be assigned in the scene.
    /// </summary>
    public ArenaGameplayUIBase ArenaUI_1v1;
    public ArenaGameplayUIBase ArenaUI_1v2;
    public ArenaGameplayUIBase ArenaUI_2v2;
    public ArenaGameplayUIBase ArenaUI_Boss;

    /// <summary>
    /// Set in Start. Initial and Update read its JJCTier and battlefieldBase, so neither can run
    /// before Start has assigned it.
    /// </summary>
    CC_GameManager gamemanager;

    /// <summary>
    /// The randommatch value from the last team 2v2 start. BttnClick_Continue and
    /// RegistThisMatchSuccess read it back to repeat that choice; Continue also uses it for Boss
    /// 2P.
    /// </summary>
    bool b_JJC2v2RandomMatch = false;
    /// <summary>
    /// The singleboss value from the last Boss start, replayed by RegistThisMatchSuccess. It starts
    /// as true and Initial resets it to true.
    /// </summary>
    bool b_JJCBossSingle = true;

    /// <summary>
    /// The unlock check runs before Initial so the guide flags are current by the time Update first
    /// reads them. Initial needs gamemanager, so the lookup has to come first.
    /// </summary>
    private void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        PlayerGuideSingleton.CheckGameplayUnlocked(gamemanager);
        Initial();
    }

    /// <summary>
    /// Most blocks compare activeSelf with the wanted state and call SetActive only when the two
    /// differ. The countdown texts and the lock section at the end are written on every frame.
    /// </summary>
    private void Update()
    {
        // Each mode's "time not open" tip is shown exactly while that mode's b_TimeOpened flag is
        // false.
        if (ArenaUI_2v2.tips_timeNotOpen.activeSelf != !PlayerGuideSingleton.b_TimeOpened_Arena2v2)
        {
            ArenaUI_2v2.tips_timeNotOpen.SetActive(!PlayerGuideSingleton.b_TimeOpened_Arena2v2);
        }
        if (ArenaUI_1v2.tips_timeNotOpen.activeSelf != !PlayerGuideSingleton.b_TimeOpened_Arena1v2)
        {
            ArenaUI_1v2.tips_timeNotOpen.SetActive(!PlayerGuideSingleton.b_TimeOpened_Arena1v2);
        }
        if (ArenaUI_1v1.tips_timeNotOpen.activeSelf != !PlayerGuideSingleton.b_TimeOpened_Arena1v1)
        {
            ArenaUI_1v1.tips_timeNotOpen.SetActive(!PlayerGuideSingleton.b_TimeOpened_Arena1v1);
        }
        if (ArenaUI_Boss.tips_timeNotOpen.activeSelf != !PlayerGuideSingleton.b_TimeOpened_ArenaBoss)
        {
            ArenaUI_Boss.tips_timeNotOpen.SetActive(!PlayerGuideSingleton.b_TimeOpened_ArenaBoss);
        }

        // Each reward panel follows its b_CanGetReward flag directly.
        if (ArenaUI_1v2.panel_CanGetRankReward.activeSelf != PlayerGuideSingleton.b_CanGetReward_Arena1v2)
        {
            ArenaUI_1v2.panel_CanGetRankReward.SetActive(PlayerGuideSingleton.b_CanGetReward_Arena1v2);
        }
        if (ArenaUI_2v2.panel_CanGetRankReward.activeSelf != PlayerGuideSingleton.b_CanGetReward_Arena2v2)
        {
            ArenaUI_2v2.panel_CanGetRankReward.SetActive(PlayerGuideSingleton.b_CanGetReward_Arena2v2);
        }
        if (ArenaUI_1v1.panel_CanGetRankReward.activeSelf != PlayerGuideSingleton.b_CanGetReward_Arena1v1)
        {
            ArenaUI_1v1.panel_CanGetRankReward.SetActive(PlayerGuideSingleton.b_CanGetReward_Arena1v1);
        }
        if (ArenaUI_Boss.panel_CanGetRankReward.activeSelf != PlayerGuideSingleton.b_CanGetReward_ArenaBoss)
        {
            ArenaUI_Boss.panel_CanGetRankReward.SetActive(PlayerGuideSingleton.b_CanGetReward_ArenaBoss);
        }

        // The "have ticket" tip needs three things: the window is open, ranking data exists, and
        // num is below mtkt. For example, num 2 with mtkt 5 shows the tip, and num 5 with mtkt 5
        // hides it. The && chain short-circuits, so num and mtkt are read only after the null
        // check passes.
        if (ArenaUI_1v2.tips_HaveTicket.activeSelf != (PlayerGuideSingleton.b_TimeOpened_Arena1v2 && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.num < (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.mtkt))
        {
            ArenaUI_1v2.tips_HaveTicket.SetActive(PlayerGuideSingleton.b_TimeOpened_Arena1v2 && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.num < (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.mtkt);
        }
        if (ArenaUI_2v2.tips_HaveTicket.activeSelf != (PlayerGuideSingleton.b_TimeOpened_Arena2v2 && PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.num < (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.mtkt))
        {
            ArenaUI_2v2.tips_HaveTicket.SetActive(PlayerGuideSingleton.b_TimeOpened_Arena2v2 && PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.num < (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.mtkt);
        }
        if (ArenaUI_1v1.tips_HaveTicket.activeSelf != (PlayerGuideSingleton.b_TimeOpened_Arena1v1 && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.num < (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.mtkt))
        {
            ArenaUI_1v1.tips_HaveTicket.SetActive(PlayerGuideSingleton.b_TimeOpened_Arena1v1 && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.num < (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.mtkt);
        }
        if (ArenaUI_Boss.tips_HaveTicket.activeSelf != (PlayerGuideSingleton.b_TimeOpened_ArenaBoss && PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.num < (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.mtkt))
        {
            ArenaUI_Boss.tips_HaveTicket.SetActive(PlayerGuideSingleton.b_TimeOpened_ArenaBoss && PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.num < (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.mtkt);
        }

        // A missing label makes the Unity object test false, so that mode's countdown is skipped.
        // Only the Hours and Minutes parts of the TimeSpan are shown and whole days are dropped,
        // so 1 day 2 h 5 min shows as 2 and 5. Once now() is past the end time the span is
        // negative and both numbers print negative.
        if (ArenaUI_1v1.txt_closeTime)
        {
            TimeSpan time = GameTimeSingleton.Arena1v1_endTime.Subtract(GameTimeSingleton.now());
            ArenaUI_1v1.txt_closeTime.text = time.Hours.ToString() + StrUtil.GetText(FileType.Common, "小时") + time.Minutes.ToString() + StrUtil.GetText(FileType.Common, "分");
        }
        if (ArenaUI_1v2.txt_closeTime)
        {
            TimeSpan time = GameTimeSingleton.Arena1v2_endTime.Subtract(GameTimeSingleton.now());
            ArenaUI_1v2.txt_closeTime.text = time.Hours.ToString() + StrUtil.GetText(FileType.Common, "小时") + time.Minutes.ToString() + StrUtil.GetText(FileType.Common, "分");
        }
        if (ArenaUI_2v2.txt_closeTime)
        {
            TimeSpan time = GameTimeSingleton.Arena2v2_endTime.Subtract(GameTimeSingleton.now());
            ArenaUI_2v2.txt_closeTime.text = time.Hours.ToString() + StrUtil.GetText(FileType.Common, "小时") + time.Minutes.ToString() + StrUtil.GetText(FileType.Common, "分");
        }
        if (ArenaUI_Boss.txt_closeTime)
        {
            TimeSpan time = GameTimeSingleton.ArenaBoss_endTime.Subtract(GameTimeSingleton.now());
            ArenaUI_Boss.txt_closeTime.text = time.Hours.ToString() + StrUtil.GetText(FileType.Common, "小时") + time.Minutes.ToString() + StrUtil.GetText(FileType.Common, "分");
        }
        // panel_locked shows while the mode is still locked. panel_CanUnlock shows after the mode
        // is unlocked but before the player presses its unlock button, so it disappears on the
        // frame after BttnClick_UnlockGameplay_1v1. The required level text is only rewritten
        // while the mode is locked.
        ArenaUI_1v1.panel_locked.SetActive(!PlayerGuideSingleton.b_GameplayUnlocked_Arena1v1);
        ArenaUI_1v1.panel_CanUnlock.SetActive(PlayerGuideSingleton.b_GameplayUnlocked_Arena1v1 && !PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_1v1);
        if (!PlayerGuideSingleton.b_GameplayUnlocked_Arena1v1)
        {
            ArenaUI_1v1.txt_UnlockPlayerLevel.text = StrUtil.GetText(FileType.Common, "玩家等级") + gamemanager.battlefieldBase.Battle_Arena_1v1.unlockPlayerLevel.ToString() + StrUtil.GetText(FileType.Common, "级");
        }

        // The same lock logic applies here. 1v2 reads its required level from
        // Battle_Arena_Landlords1v2, 2v2 from Battle_Arena_Team2v2 and Boss from
        // Battle_Arena_SingleBoss.
        ArenaUI_1v2.panel_locked.SetActive(!PlayerGuideSingleton.b_GameplayUnlocked_Arena1v2);
        ArenaUI_1v2.panel_CanUnlock.SetActive(PlayerGuideSingleton.b_GameplayUnlocked_Arena1v2 && !PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_1v2);
        if (!PlayerGuideSingleton.b_GameplayUnlocked_Arena1v2)
        {
            ArenaUI_1v2.txt_UnlockPlayerLevel.text = StrUtil.GetText(FileType.Common, "玩家等级") + gamemanager.battlefieldBase.Battle_Arena_Landlords1v2.unlockPlayerLevel.ToString() + StrUtil.GetText(FileType.Common, "级");
        }

        ArenaUI_2v2.panel_locked.SetActive(!PlayerGuideSingleton.b_GameplayUnlocked_Arena2v2);
        ArenaUI_2v2.panel_CanUnlock.SetActive(PlayerGuideSingleton.b_GameplayUnlocked_Arena2v2 && !PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_2v2);
        if (!PlayerGuideSingleton.b_GameplayUnlocked_Arena2v2)
        {
            ArenaUI_2v2.txt_UnlockPlayerLevel.text = StrUtil.GetText(FileType.Common, "玩家等级") + gamemanager.battlefieldBase.Battle_Arena_Team2v2.unlockPlayerLevel.ToString() + StrUtil.GetText(FileType.Common, "级");
        }

        ArenaUI_Boss.panel_locked.SetActive(!PlayerGuideSingleton.b_GameplayUnlocked_ArenaBoss);
        ArenaUI_Boss.panel_CanUnlock.SetActive(PlayerGuideSingleton.b_GameplayUnlocked_ArenaBoss && !PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_Boss);
        if (!PlayerGuideSingleton.b_GameplayUnlocked_ArenaBoss)
        {
            ArenaUI_Boss.txt_UnlockPlayerLevel.text = StrUtil.GetText(FileType.Common, "玩家等级") + gamemanager.battlefieldBase.Battle_Arena_SingleBoss.unlockPlayerLevel.ToString() + StrUtil.GetText(FileType.Common, "级");
        }
    }

    /// <summary>
    /// Runs once, from Start. It writes the static labels and puts the panel into its first state.
    /// </summary>
    void Initial()
    {
        // Shows each mode's window as start and end times in 24-hour HH:mm, such as "19:00-21:00".
        ArenaUI_1v1.txt_OpenTime.text = GameTimeSingleton.Arena1v1_startTime.ToString("HH:mm") + "-" + GameTimeSingleton.Arena1v1_endTime.ToString("HH:mm");
        ArenaUI_1v2.txt_OpenTime.text = GameTimeSingleton.Arena1v2_startTime.ToString("HH:mm") + "-" + GameTimeSingleton.Arena1v2_endTime.ToString("HH:mm");
        ArenaUI_2v2.txt_OpenTime.text = GameTimeSingleton.Arena2v2_startTime.ToString("HH:mm") + "-" + GameTimeSingleton.Arena2v2_endTime.ToString("HH:mm");
        ArenaUI_Boss.txt_OpenTime.text = GameTimeSingleton.ArenaBoss_startTime.ToString("HH:mm") + "-" + GameTimeSingleton.ArenaBoss_endTime.ToString("HH:mm");

        // The tier icon comes from the last ranking's tierId, used as an index into JJCTiers.
        // Without that ranking, entry 0 is used. A tierId outside the JJCTiers range throws here.
        if (PlayerGameDataSingleton.antiplayergamedata_lastjjc1v2Ranking != null)
        {
            ArenaUI_1v2.img_TierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_lastjjc1v2Ranking.tierId].tierIcon;
        }
        else
        {
            ArenaUI_1v2.img_TierIcon.sprite = gamemanager.JJCTier.JJCTiers[0].tierIcon;
        }

        if (PlayerGameDataSingleton.antiplayergamedata_lastjjc2v2Ranking != null)
        {
            ArenaUI_2v2.img_TierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_lastjjc2v2Ranking.tierId].tierIcon;
        }
        else
        {
            ArenaUI_2v2.img_TierIcon.sprite = gamemanager.JJCTier.JJCTiers[0].tierIcon;
        }

        if (PlayerGameDataSingleton.antiplayergamedata_lastjjc1v1Ranking != null)
        {
            ArenaUI_1v1.img_TierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_lastjjc1v1Ranking.tierId].tierIcon;
        }
        else
        {
            ArenaUI_1v1.img_TierIcon.sprite = gamemanager.JJCTier.JJCTiers[0].tierIcon;
        }
        if (PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking != null)
        {
            ArenaUI_Boss.img_TierIcon.sprite = gamemanager.JJCTier.JJCTiers[PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking.tierId].tierIcon;
        }
        else
        {
            ArenaUI_Boss.img_TierIcon.sprite = gamemanager.JJCTier.JJCTiers[0].tierIcon;
        }

        // The ticket labels are written here and again after a successful registration. Update
        // never touches them.
        RefreshTicketNumber();

        // All confirm panels must start inactive, because RegistThisMatchSuccess picks the mode to
        // resume by finding the active one.
        panel_JJCloading.SetActive(false);
        tips_RegistFailed.SetActive(false);
        tips_NoTicketAnyMore.SetActive(false);
        ArenaUI_1v1.panel_confirmRegister.SetActive(false);
        ArenaUI_1v2.panel_confirmRegister.SetActive(false);
        ArenaUI_2v2.panel_confirmRegister.SetActive(false);
        ArenaUI_Boss.panel_confirmRegister.SetActive(false);

        // Resets the remembered choices to their field defaults.
        b_JJC2v2RandomMatch = false;
        b_JJCBossSingle = true;
    }

    /// <summary>
    /// Writes remaining tickets over the total as "(mtkt-num/mtkt)"; for example mtkt 5 and num 2
    /// give "(3/5)". If ranking data is missing or open is not 1, the label shows "(..)". The four
    /// modes are handled independently.
    /// </summary>
    void RefreshTicketNumber()
    {
        if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open == 1)
        {
            ArenaUI_2v2.txt_TicketNum.text = "(" + ((int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.mtkt - (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.num).ToString() + "/" + PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.mtkt.ToString() + ")";
        }
        else
        {
            ArenaUI_2v2.txt_TicketNum.text = "(..)";
        }

        if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open == 1)
        {
            ArenaUI_1v2.txt_TicketNum.text = "(" + ((int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.mtkt - (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.num).ToString() + "/" + PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.mtkt.ToString() + ")";
        }
        else
        {
            ArenaUI_1v2.txt_TicketNum.text = "(..)";
        }

        if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open == 1)
        {
            ArenaUI_1v1.txt_TicketNum.text = "(" + ((int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.mtkt - (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.num).ToString() + "/" + PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.mtkt.ToString() + ")";
        }
        else
        {
            ArenaUI_1v1.txt_TicketNum.text = "(..)";
        }

        if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 1)
        {
            ArenaUI_Boss.txt_TicketNum.text = "(" + ((int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.mtkt - (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.num).ToString() + "/" + PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.mtkt.ToString() + ")";
        }
        else
        {
            ArenaUI_Boss.txt_TicketNum.text = "(..)";
        }
    }

    /// <summary>
    /// Starts team 2v2. PUNSingleton is filled in before any check, so it already holds 2v2 if this
    /// returns early to show the register dialog. randommatch is stored for Continue and for the
    /// replay after registration.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Start_Arena_Team2v2(bool randommatch)
    {
        CloseAllPopTips();

        b_JJC2v2RandomMatch = randommatch;

        PUNSingleton.maxPlayer = 2;
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Arena_Team_2v2;
        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.RENBEVIA;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._2V2;

        // Registration is requested only while the window is open and there is no ranking data or
        // its open value is 0. If the window is closed and the data is null, this check and the
        // ticket check below both pass, and the room popup opens.
        if (PlayerGuideSingleton.b_TimeOpened_Arena2v2 && (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking == null || (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open == 0))
        {
            ArenaUI_2v2.panel_confirmRegister.SetActive(true);
            return;
        }

        // Tickets are used up when num reaches mtkt; for example num 5 with mtkt 5 shows the
        // no-ticket tip and stops here.
        if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.num >= (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.mtkt)
        {
            tips_NoTicketAnyMore.SetActive(true);
            return;
        }

        // Opens the room popup under this panel's parent and starts its lobby with the stored
        // random-match choice. pop is then closed.
        UIMethods.OpenPopUp(panel_CreateRoom, transform.parent, true).GetComponent<UIPanel_Lobby>().Initial_Main(true, randommatch);

        pop.Close();
    }

    /// <summary>
    /// Starts 1v2 with three players. It uses the same register and ticket checks as 2v2 but reads
    /// the 1v2 ranking data, and on success it opens panel_play instead of the room popup.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Start_Arena_Landlord1vX()
    {
        CloseAllPopTips();

        PUNSingleton.maxPlayer = 3;
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Arena_Landlords_1v2;
        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.RENBEVIA;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1vX;

        if (PlayerGuideSingleton.b_TimeOpened_Arena1v2 && (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking == null || (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open == 0))
        {
            ArenaUI_1v2.panel_confirmRegister.SetActive(true);
            return;
        }

        if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.num >= (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.mtkt)
        {
            tips_NoTicketAnyMore.SetActive(true);
            return;
        }

        UIMethods.OpenPopUp(panel_play, transform.parent, true);

        pop.Close();
    }

    /// <summary>
    /// Starts 1v1 with two players. It runs the same checks against the 1v1 ranking data and then
    /// opens panel_play.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Start_Arena_1v1()
    {
        CloseAllPopTips();

        PUNSingleton.maxPlayer = 2;
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Arena_1v1;
        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.RENBEVIA;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1V1;

        if (PlayerGuideSingleton.b_TimeOpened_Arena1v1 && (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking == null || (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open == 0))
        {
            ArenaUI_1v1.panel_confirmRegister.SetActive(true);
            return;
        }

        if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.num >= (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.mtkt)
        {
            tips_NoTicketAnyMore.SetActive(true);
            return;
        }

        UIMethods.OpenPopUp(panel_play, transform.parent, true);

        pop.Close();
    }

    /// <summary>
    /// singleboss chooses between two setups. Single player uses 1P with maxPlayer 1 and opens
    /// panel_play. Otherwise it uses 2P with maxPlayer 2 and opens the room popup with random match
    /// false. Both branches check the same Boss ranking data.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Start_Arena_Boss(bool singleboss)
    {
        CloseAllPopTips();

        b_JJCBossSingle = singleboss;

        if (b_JJCBossSingle)
        {
            PUNSingleton.maxPlayer = 1;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Arena_Boss_1P;
            PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.BOSS;
            PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1P;

            if (PlayerGuideSingleton.b_TimeOpened_ArenaBoss && (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking == null || (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 0))
            {
                ArenaUI_Boss.panel_confirmRegister.SetActive(true);
                return;
            }

            if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.num >= (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.mtkt)
            {
                tips_NoTicketAnyMore.SetActive(true);
                return;
            }

            UIMethods.OpenPopUp(panel_play, transform.parent, true);

            pop.Close();
        }
        else
        {
            PUNSingleton.maxPlayer = 2;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Arena_Boss_2P;
            PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.BOSS;
            PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._2P;

            if (PlayerGuideSingleton.b_TimeOpened_ArenaBoss && (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking == null || (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 0))
            {
                ArenaUI_Boss.panel_confirmRegister.SetActive(true);
                return;
            }

            if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null && (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.num >= (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.mtkt)
            {
                tips_NoTicketAnyMore.SetActive(true);
                return;
            }

            UIMethods.OpenPopUp(panel_CreateRoom, transform.parent, true).GetComponent<UIPanel_Lobby>().Initial_Main(true, false);

            pop.Close();
        }
    }

    /// <summary>
    /// Opens the next popup from the battlenameType already stored in PUNSingleton, with no
    /// registration or ticket checks. 2v2 and Boss 2P go to the room popup with
    /// b_JJC2v2RandomMatch, and the other three arena types go to panel_play. pop closes even if no
    /// branch matched.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Continue()
    {
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Team_2v2 ||
            PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_2P)
        {
            UIMethods.OpenPopUp(panel_CreateRoom, transform.parent, true).GetComponent<UIPanel_Lobby>().Initial_Main(true, b_JJC2v2RandomMatch);
        }
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2 ||
        PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_1v1 || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_1P)
        {
            UIMethods.OpenPopUp(panel_play, transform.parent, true);
        }

        pop.Close();
    }

    /// <summary>
    /// Each OpenRanking button closes every tip first and then opens that mode's ranking list under
    /// this panel's parent.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenRanking1v2()
    {
        CloseAllPopTips();

        UIMethods.OpenPopUp(ArenaUI_1v2.panel_Ranklist, transform.parent, true);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenRanking2v2()
    {
        CloseAllPopTips();

        UIMethods.OpenPopUp(ArenaUI_2v2.panel_Ranklist, transform.parent, true);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenRanking1v1()
    {
        CloseAllPopTips();

        UIMethods.OpenPopUp(ArenaUI_1v1.panel_Ranklist, transform.parent, true);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenRankingBoss()
    {
        CloseAllPopTips();

        UIMethods.OpenPopUp(ArenaUI_Boss.panel_Ranklist, transform.parent, true);
    }

    /// <summary>
    /// Hides any earlier failure tip and finds the 1v2 ranking manager in the scene, which must
    /// exist. It registers this panel so the manager can call the Regist callbacks, sends the
    /// request and shows the loading panel until a callback arrives.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_StartRegistJJC1v2()
    {
        tips_RegistFailed.SetActive(false);
        Manager_JJCRanking_1v2 network_JJC = (Manager_JJCRanking_1v2)FindObjectOfType(typeof(Manager_JJCRanking_1v2));
        network_JJC.OnPanelRegister(this);
        network_JJC.Serve_RegistThisMatch((int)JJCType.JJC1v2, 1);
        panel_JJCloading.SetActive(true);
    }

    /// <summary>
    /// Opens the 1v2 ranking list without closing the tips, unlike BttnClick_OpenRanking1v2.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CheckRankingList1v2()
    {
        UIMethods.OpenPopUp(ArenaUI_1v2.panel_Ranklist, transform.parent, true);
    }

    /// <summary>
    /// Same flow as the 1v2 registration, using Manager_JJCRanking_2v2 and JJCType.JJC2v2.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_StartRegistJJC2v2()
    {
        tips_RegistFailed.SetActive(false);
        Manager_JJCRanking_2v2 network_JJC = (Manager_JJCRanking_2v2)FindObjectOfType(typeof(Manager_JJCRanking_2v2));
        network_JJC.OnPanelRegister(this);
        network_JJC.Serve_RegistThisMatch((int)JJCType.JJC2v2, 1);
        panel_JJCloading.SetActive(true);
    }

    /// <summary>
    /// Opens the 2v2 ranking list without closing the tips.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CheckRankingList2v2()
    {
        UIMethods.OpenPopUp(ArenaUI_2v2.panel_Ranklist, transform.parent, true);
    }

    /// <summary>
    /// Same flow as the 1v2 registration, using Manager_JJCRanking_1v1 and JJCType.JJC1v1.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_StartRegistJJC1v1()
    {
        tips_RegistFailed.SetActive(false);
        Manager_JJCRanking_1v1 network_JJC = (Manager_JJCRanking_1v1)FindObjectOfType(typeof(Manager_JJCRanking_1v1));
        network_JJC.OnPanelRegister(this);
        network_JJC.Serve_RegistThisMatch((int)JJCType.JJC1v1, 1);
        panel_JJCloading.SetActive(true);
    }

    /// <summary>
    /// Opens the 1v1 ranking list without closing the tips.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CheckRankingList1v1()
    {
        UIMethods.OpenPopUp(ArenaUI_1v1.panel_Ranklist, transform.parent, true);
    }

    /// <summary>
    /// Same flow as the 1v2 registration, using Manager_JJCRanking_Boss and JJCType.JJCBoss.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_StartRegistJJCBoss()
    {
        tips_RegistFailed.SetActive(false);
        Manager_JJCRanking_Boss network_JJC = (Manager_JJCRanking_Boss)FindObjectOfType(typeof(Manager_JJCRanking_Boss));
        network_JJC.OnPanelRegister(this);
        network_JJC.Serve_RegistThisMatch((int)JJCType.JJCBoss, 1);
        panel_JJCloading.SetActive(true);
    }

    /// <summary>
    /// Opens the Boss ranking list without closing the tips.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CheckRankingListBoss()
    {
        UIMethods.OpenPopUp(ArenaUI_Boss.panel_Ranklist, transform.parent, true);
    }

    /// <summary>
    /// Resumes the start that led to registration. The open confirm panel is found in the order
    /// 1v2, 2v2, 1v1, Boss, and only the first match is used. That mode's start button is then
    /// called again with the remembered flags, and it reruns its checks against the current ranking
    /// data. The confirm panel is hidden after the call, even if the replay just reopened it.
    /// Ticket labels are refreshed before the base handler runs.
    /// </summary>
    public override void RegistThisMatchSuccess()
    {
        panel_JJCloading.SetActive(false);
        
        if (ArenaUI_1v2.panel_confirmRegister.activeSelf)
        {
            BttnClick_Start_Arena_Landlord1vX();
            ArenaUI_1v2.panel_confirmRegister.SetActive(false);
        }
        else if (ArenaUI_2v2.panel_confirmRegister.activeSelf)
        {
            BttnClick_Start_Arena_Team2v2(b_JJC2v2RandomMatch);
            ArenaUI_2v2.panel_confirmRegister.SetActive(false);
        }
        else if (ArenaUI_1v1.panel_confirmRegister.activeSelf)
        {
            BttnClick_Start_Arena_1v1();
            ArenaUI_1v1.panel_confirmRegister.SetActive(false);
        }
        else if (ArenaUI_Boss.panel_confirmRegister.activeSelf)
        {
            BttnClick_Start_Arena_Boss(b_JJCBossSingle);
            ArenaUI_Boss.panel_confirmRegister.SetActive(false);
        }

        RefreshTicketNumber();
        base.RegistThisMatchSuccess();
    }

    /// <summary>
    /// Swaps the loading panel for the failure tip. The tip stays until its close button is pressed
    /// or a new registration starts.
    /// </summary>
    public override void RegistThisMatchFailed()
    {
        panel_JJCloading.SetActive(false);
        tips_RegistFailed.SetActive(true);
        base.RegistThisMatchFailed();
    }

    /// <summary>
    /// Opens the "stopped" tip as a popup with no parent, instead of toggling it in place like the
    /// failure tip.
    /// </summary>
    public override void RegistStoped()
    {
        panel_JJCloading.SetActive(false);
        UIMethods.OpenPopUp(tips_RegistStoped, null, false);
        base.RegistStoped();
    }

    /// <summary>
    /// Close handlers for the single tips and the per-mode confirm panels. Each one only
    /// deactivates its object.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseRegistFailed()
    {
        tips_RegistFailed.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseNoTicketAnyMore()
    {
        tips_NoTicketAnyMore.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseConfirmRegistJJC2v2()
    {
        ArenaUI_2v2.panel_confirmRegister.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseConfirmRegistJJC1v2()
    {
        ArenaUI_1v2.panel_confirmRegister.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseConfirmRegistJJC1v1()
    {
        ArenaUI_1v1.panel_confirmRegister.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseConfirmRegistJJCBoss()
    {
        ArenaUI_Boss.panel_confirmRegister.SetActive(false);
    }

    /// <summary>
    /// Closes every tip and then opens the "not open" tip as a popup with no parent.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_JJCNotOpen()
    {
        CloseAllPopTips();

        UIMethods.OpenPopUp(tips_RegistNotOpen, null, false);
    }

    /// <summary>
    /// popTip_GameplayInfo is a tweener that is played forward to open and backward to close. A
    /// scale magnitude under 0.5 counts as closed, so it plays forward only then. A zero scale has
    /// magnitude 0, while (1,1,1) has about 1.73. Clicking a tip that is already open does nothing.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenInfo_1v1()
    {
        CloseAllPopTips();

        if (ArenaUI_1v1.popTip_GameplayInfo.transform.localScale.magnitude < 0.5f)
        {
            ArenaUI_1v1.popTip_GameplayInfo.enabled = true;
            ArenaUI_1v1.popTip_GameplayInfo.isForward = true;
        }
    }

    /// <summary>
    /// Plays the tip backward only if its scale magnitude is above 0.5, so a tip that is already
    /// closed is left alone. CloseAllPopTips relies on this to call every close method safely.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseInfo_1v1()
    {
        if (ArenaUI_1v1.popTip_GameplayInfo.transform.localScale.magnitude > 0.5f)
        {
            ArenaUI_1v1.popTip_GameplayInfo.enabled = true;
            ArenaUI_1v1.popTip_GameplayInfo.isForward = false;
        }
    }

    /// <summary>
    /// Same open logic as 1v1, applied to the 1v2 tip.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenInfo_1v2()
    {
        CloseAllPopTips();

        if (ArenaUI_1v2.popTip_GameplayInfo.transform.localScale.magnitude < 0.5f)
        {
            ArenaUI_1v2.popTip_GameplayInfo.enabled = true;
            ArenaUI_1v2.popTip_GameplayInfo.isForward = true;
        }
    }

    /// <summary>
    /// Same close logic as 1v1, applied to the 1v2 tip.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseInfo_1v2()
    {
        if (ArenaUI_1v2.popTip_GameplayInfo.transform.localScale.magnitude > 0.5f)
        {
            ArenaUI_1v2.popTip_GameplayInfo.enabled = true;
            ArenaUI_1v2.popTip_GameplayInfo.isForward = false;
        }
    }

    /// <summary>
    /// Same open logic as 1v1, applied to the 2v2 tip.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenInfo_2v2()
    {
        CloseAllPopTips();

        if (ArenaUI_2v2.popTip_GameplayInfo.transform.localScale.magnitude < 0.5f)
        {
            ArenaUI_2v2.popTip_GameplayInfo.enabled = true;
            ArenaUI_2v2.popTip_GameplayInfo.isForward = true;
        }
    }

    /// <summary>
    /// Same close logic as 1v1, applied to the 2v2 tip.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseInfo_2v2()
    {
        if (ArenaUI_2v2.popTip_GameplayInfo.transform.localScale.magnitude > 0.5f)
        {
            ArenaUI_2v2.popTip_GameplayInfo.enabled = true;
            ArenaUI_2v2.popTip_GameplayInfo.isForward = false;
        }
    }

    /// <summary>
    /// Same open logic as 1v1, applied to the Boss tip.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenInfo_Boss()
    {
        CloseAllPopTips();

        if (ArenaUI_Boss.popTip_GameplayInfo.transform.localScale.magnitude < 0.5f)
        {
            ArenaUI_Boss.popTip_GameplayInfo.enabled = true;
            ArenaUI_Boss.popTip_GameplayInfo.isForward = true;
        }
    }

    /// <summary>
    /// Same close logic as 1v1, applied to the Boss tip.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseInfo_Boss()
    {
        if (ArenaUI_Boss.popTip_GameplayInfo.transform.localScale.magnitude > 0.5f)
        {
            ArenaUI_Boss.popTip_GameplayInfo.enabled = true;
            ArenaUI_Boss.popTip_GameplayInfo.isForward = false;
        }
    }

    /// <summary>
    /// Fills the tier popup with the game manager and this mode's JJCType. Closing it goes through
    /// its own OnClose.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenTierInfo_Boss()
    {
        CloseAllPopTips();

        ArenaUI_Boss.popItem_TierInfo.Initial(gamemanager, JJCType.JJCBoss);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseTierInfo_Boss()
    {
        ArenaUI_Boss.popItem_TierInfo.OnClose();
    }

    /// <summary>
    /// 1v1 tier popup, opened the same way with JJCType.JJC1v1.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenTierInfo_1v1()
    {
        CloseAllPopTips();

        ArenaUI_1v1.popItem_TierInfo.Initial(gamemanager, JJCType.JJC1v1);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseTierInfo_1v1()
    {
        ArenaUI_1v1.popItem_TierInfo.OnClose();
    }

    /// <summary>
    /// 1v2 tier popup, opened the same way with JJCType.JJC1v2.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenTierInfo_1v2()
    {
        CloseAllPopTips();

        ArenaUI_1v2.popItem_TierInfo.Initial(gamemanager, JJCType.JJC1v2);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseTierInfo_1v2()
    {
        ArenaUI_1v2.popItem_TierInfo.OnClose();
    }

    /// <summary>
    /// 2v2 tier popup, opened the same way with JJCType.JJC2v2.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenTierInfo_2v2()
    {
        CloseAllPopTips();

        ArenaUI_2v2.popItem_TierInfo.Initial(gamemanager, JJCType.JJC2v2);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseTierInfo_2v2()
    {
        ArenaUI_2v2.popItem_TierInfo.OnClose();
    }

    /// <summary>
    /// Closes all four tier popups, all four gameplay-info tips (each only if it is open) and the
    /// shared close-time tooltip. Most open and start buttons call this first, so opening one of
    /// their tips closes the rest.
    /// </summary>
    public void CloseAllPopTips()
    {
        ArenaUI_Boss.popItem_TierInfo.OnClose();
        ArenaUI_1v1.popItem_TierInfo.OnClose();
        ArenaUI_1v2.popItem_TierInfo.OnClose();
        ArenaUI_2v2.popItem_TierInfo.OnClose();

        BttnClick_CloseInfo_Boss();
        BttnClick_CloseInfo_2v2();
        BttnClick_CloseInfo_1v2();
        BttnClick_CloseInfo_1v1();

        BttnClick_CloseProgressInfoTime();
    }

    /// <summary>
    /// Records that the player pressed unlock. It sets the guide flag, which hides panel_CanUnlock
    /// on the next Update, and stores it through SetModeUnlockedStatus under the field's name with
    /// the value "True".
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_UnlockGameplay_1v1()
    {
        PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_1v1 = true;
        PlayerGuideSingleton.SetModeUnlockedStatus("b_PlayerClick_UnlockGameplay_1v1", PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_1v1.ToString());

        // The unlock animation is created at panel_CanUnlock's world position and parented beside
        // it. Its scale is then reset to one, because SetParent keeps world scale by default and
        // that can leave a different local scale under a scaled parent.
        var panel = Instantiate(shared_UnlockAnim, ArenaUI_1v1.panel_CanUnlock.transform.position, Quaternion.identity);
        panel.transform.SetParent(ArenaUI_1v1.panel_CanUnlock.transform.parent);
        panel.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// Same unlock flow for 1v2, using the 1v2 flag, key and panel.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_UnlockGameplay_1v2()
    {
        PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_1v2 = true;
        PlayerGuideSingleton.SetModeUnlockedStatus("b_PlayerClick_UnlockGameplay_1v2", PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_1v2.ToString());

        var panel = Instantiate(shared_UnlockAnim, ArenaUI_1v2.panel_CanUnlock.transform.position, Quaternion.identity);
        panel.transform.SetParent(ArenaUI_1v2.panel_CanUnlock.transform.parent);
        panel.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Same unlock flow for 2v2, using the 2v2 flag, key and panel.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_UnlockGameplay_2v2()
    {
        PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_2v2 = true;
        PlayerGuideSingleton.SetModeUnlockedStatus("b_PlayerClick_UnlockGameplay_2v2", PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_2v2.ToString());

        var panel = Instantiate(shared_UnlockAnim, ArenaUI_2v2.panel_CanUnlock.transform.position, Quaternion.identity);
        panel.transform.SetParent(ArenaUI_2v2.panel_CanUnlock.transform.parent);
        panel.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Same unlock flow for Boss, using the Boss flag, key and panel.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_UnlockGameplay_Boss()
    {
        PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_Boss = true;
        PlayerGuideSingleton.SetModeUnlockedStatus("b_PlayerClick_UnlockGameplay_Boss", PlayerGuideSingleton.b_PlayerClick_UnlockGameplay_Boss.ToString());

        var panel = Instantiate(shared_UnlockAnim, ArenaUI_Boss.panel_CanUnlock.transform.position, Quaternion.identity);
        panel.transform.SetParent(ArenaUI_Boss.panel_CanUnlock.transform.parent);
        panel.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Moves the shared tooltip onto the Boss countdown label, plays it forward and shows the
    /// window's end time as HH:mm. The label is used without the null check that Update makes, and
    /// the other tips are not closed first.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ProgressInfoCloseTime_Boss()
    {
        tweener_ProgressInfoCloseTime.transform.position = ArenaUI_Boss.txt_closeTime.transform.position;
        tweener_ProgressInfoCloseTime.enabled = true;
        tweener_ProgressInfoCloseTime.isForward = true;
        txt_ProgressInfo_CloseTime.text = GameTimeSingleton.ArenaBoss_endTime.ToString("HH:mm");
    }

    /// <summary>
    /// Same as the Boss version, using the 2v2 countdown label and end time.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ProgressInfoCloseTime_2v2()
    {
        tweener_ProgressInfoCloseTime.transform.position = ArenaUI_2v2.txt_closeTime.transform.position;
        tweener_ProgressInfoCloseTime.enabled = true;
        tweener_ProgressInfoCloseTime.isForward = true;
        txt_ProgressInfo_CloseTime.text = GameTimeSingleton.Arena2v2_endTime.ToString("HH:mm");
    }

    /// <summary>
    /// Same as the Boss version, using the 1v2 countdown label and end time.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ProgressInfoCloseTime_1v2()
    {
        tweener_ProgressInfoCloseTime.transform.position = ArenaUI_1v2.txt_closeTime.transform.position;
        tweener_ProgressInfoCloseTime.enabled = true;
        tweener_ProgressInfoCloseTime.isForward = true;
        txt_ProgressInfo_CloseTime.text = GameTimeSingleton.Arena1v2_endTime.ToString("HH:mm");
    }

    /// <summary>
    /// Same as the Boss version, using the 1v1 countdown label and end time.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ProgressInfoCloseTime_1v1()
    {
        tweener_ProgressInfoCloseTime.transform.position = ArenaUI_1v1.txt_closeTime.transform.position;
        tweener_ProgressInfoCloseTime.enabled = true;
        tweener_ProgressInfoCloseTime.isForward = true;
        txt_ProgressInfo_CloseTime.text = GameTimeSingleton.Arena1v1_endTime.ToString("HH:mm");
    }

    /// <summary>
    /// Plays the shared tooltip backward only when its scale magnitude is above 0.5, so calling
    /// this while it is closed does nothing.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseProgressInfoTime()
    {
        if (tweener_ProgressInfoCloseTime.transform.localScale.magnitude > 0.5f)
        {
            tweener_ProgressInfoCloseTime.enabled = true;
            tweener_ProgressInfoCloseTime.isForward = false;
        }
    }
}
