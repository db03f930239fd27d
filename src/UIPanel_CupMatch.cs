/*
 * Drives the cup-match screen. On Start it finds the CC_GameManager and fills the season, tier,
 * reward and star displays from the player data singletons, then calls Refresh to set the arena,
 * reward-button and star states. Refresh may create placeholder arena records and ask the
 * rabbitmqclientmanager to read or write them. The read and write success callbacks call Refresh
 * again, so the screen redraws when server data arrives. Reward buttons set season flags, send
 * writes and open popups, and the diamond grant finishes in the base-info callbacks. Match buttons
 * set the shared PUNSingleton game-play selection before opening the next panel.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using KBEngine;
using Beebyte.Obfuscator;


[SkipRename]
public class UIPanel_CupMatch : MonoBehaviour, IUpdateBaseInfo, IReadUserArenaInfo, IWriteUserArenaInfo
{
    public Popup m_pop;

    public GameObject panel_UserSort;
    public GameObject panel_Grading;
    public GameObject panel_Play;
    public GameObject panel_Lobby;
    public GameObject panel_GetSkin;
    public GameObject panel_GetDiamond;
    public GameObject panel_NormalMatch;
    public GameObject panel_SettleMatch;
    public GameObject panel_Stars;
    public Text txt_SeasonId;
    public GameObject panel_Rule;
    public Text txt_SettleMatchNum;
    public GameObject panel_LastCupSeasonInfo;
    public Text txt_lastCupSsnId;
    public Text txt_lastCupSsnMaxTier;
    public Text txt_lastCupSsnBttlNum;
    public Text txt_lastCupSsnWinNum;

    public Sprite sprite_SettleMatch;
    public Image img_CrrtSeasonRewardPoster;
    public Image img_CrrtCupIcon;
    public Text txt_crrtCupTier;
    public Text txt_crrtSeasonTime;
    public Text txt_crrtSkinStatus;
    public Text txt_crrtSeasonWin;
    public Text txt_crrtSeasonBattle;
    public Text txt_SeasonReward_Diamond;
    public Text txt_SeasonReward_maxCuptier;
    public Image img_SeasonReward_Skin;
    public Text txt_SkinRewardGot;
    public GameObject getSkinRewardButton;
    public GameObject historyRewardButton;


    public Text txt_braverScore;
    public Text txt_maxBraverScore;
    public GameObject panel_BraverScore;

    public GameObject[] stars;

    public GameObject tipsNew_Arena;
    public GameObject panel_ArenaNotStart;
    public GameObject panel_ArenaInProgress;
    public Text txt_leftTicket;
    public GameObject panel_ArenaFinished;
    public GameObject panel_ArenaGetReward;

    /// <summary>
    /// Found in Start and used by every other method, so no method may run before Start has set it.
    /// </summary>
    CC_GameManager gamemanager;
    /// <summary>
    /// Index into gamemanager.cupSeasonReward for the current season, set in Initial and reused by
    /// BttnClick_GetSkinReward.
    /// </summary>
    int crrtSeasonRewardIndex;
    /// <summary>
    /// Index into cupSeasonReward for the previous season, used when the history reward grants a
    /// skin.
    /// </summary>
    int lastSeasonRewardIndex;
    /// <summary>
    /// Holds the diamond amount between the UpdateBaseInfo_Currency request and its success or
    /// failure callback, which report or resend the same value.
    /// </summary>
    int updatebaseinfo_deltadiamond;

    void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        Initial();
    }

    void Initial()
    {
        // Raises the stored season maximum tier to the current tier, so the reward lines below use
        // at least the current tier; for example, a maximum of 3 with a current tier of 5 becomes
        // 5.
        if (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.maxcuptier < PlayerSingleton.antiplayerbasedata.crrtcuptie)
        {
            PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.maxcuptier = PlayerSingleton.antiplayerbasedata.crrtcuptie;
        }

        if (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch == 1)          //定级赛
        {
            txt_crrtCupTier.text = "定级赛";
            img_CrrtCupIcon.sprite = sprite_SettleMatch;
        }
        else
        {
            // While sttlmtch is not 1, crrtcuptie indexes cupTies directly for the tier name and
            // icon.
            txt_crrtCupTier.text = gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].CupTieName;
            img_CrrtCupIcon.sprite = gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].CupIcon;
        }

        txt_SeasonId.text = PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.seasonid.ToString();
        txt_crrtSeasonTime.text = "本周";
        // The season reward diamonds and tier name come from the highest tier reached, not the
        // current one.
        txt_SeasonReward_Diamond.text = gamemanager.cupTies[PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.maxcuptier].CupMatchReward_Diamond.ToString();
        txt_SeasonReward_maxCuptier.text = gamemanager.cupTies[PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.maxcuptier].CupTieName;
        // The reward changes every four season indices and wraps over the reward list; with index
        // 9 and three rewards, 9/4 = 2 and 2 % 3 = 2.
        crrtSeasonRewardIndex = (PlayerGuideSingleton.crrtCupSeasonIndex / 4) % gamemanager.cupSeasonReward.Length;
        // The previous index uses crrtCupSeasonIndex minus one; with index 8 this gives 7/4 = 1
        // while the current index gives 2. At index 0, C# integer division truncates -1/4 to 0, so
        // both indices are 0.
        lastSeasonRewardIndex = ((PlayerGuideSingleton.crrtCupSeasonIndex - 1) / 4) % gamemanager.cupSeasonReward.Length;

        int crrtRewardOutlookIndex = gamemanager.cupSeasonReward[crrtSeasonRewardIndex].outlookindex;
        // The outlook index carries its character index in the hundreds; for example, 1203 / 100
        // gives character 12.
        int crrtRewardCharIndex = crrtRewardOutlookIndex / 100;

        int characterListIndex = gamemanager.CharacterIndex_To_ListIndex(crrtRewardCharIndex);
        int outlooklistIndex = gamemanager.OutlookIndex_To_ListIndex(crrtRewardCharIndex, crrtRewardOutlookIndex);

        // Either lookup returns -1 when nothing matches, and the skin sprite is then left
        // unchanged.
        if (characterListIndex != -1 && outlooklistIndex != -1)
        {
            img_SeasonReward_Skin.sprite = gamemanager.characters[characterListIndex]._characterOutlook[outlooklistIndex].Avatar;
        }

        if(gamemanager.cupSeasonReward[crrtSeasonRewardIndex].RewardPoster)
        {
            img_CrrtSeasonRewardPoster.sprite = gamemanager.cupSeasonReward[crrtSeasonRewardIndex].RewardPoster;

            // A negative x scale mirrors the poster horizontally. The scale is only set when
            // reversePoster is true.
            if (gamemanager.cupSeasonReward[crrtSeasonRewardIndex].reversePoster)
            {
                img_CrrtSeasonRewardPoster.transform.localScale = new Vector3(-1, 1, 1);
            }
        }

        txt_crrtSeasonBattle.text = PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.btlnum.ToString(); ;
        txt_crrtSeasonWin.text = PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.winnum.ToString();
        // Win progress is shown out of 10 and capped; 7 wins gives "7/10", and 12 wins still gives
        // "10/10".
        txt_crrtSkinStatus.text = PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.winnum > 10 ? "10/10" : PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.winnum.ToString() + "/10";

        for (int i = 0; i < stars.Length; i++)
        {
            // Shows one star slot, the parent object, for each star the current tier needs to
            // upgrade. Refresh fills the stars inside those slots.
            stars[i].transform.parent.gameObject.SetActive(i < gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].Upgrade_StarNum);
        }

        // sttlmtch 2 shows the normal-match panel and stars, and 1 shows the settle-match panel.
        // Any other value hides all three panels.
        panel_NormalMatch.SetActive(PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch == 2);
        panel_SettleMatch.SetActive(PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch == 1);
        // Progress is shown out of five battles, for example "(3/5)".
        txt_SettleMatchNum.text = "(" + PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.btlnum.ToString() + "/5)";
        panel_Stars.SetActive(PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch == 2);
        panel_LastCupSeasonInfo.SetActive(false);

        txt_braverScore.text = PlayerSingleton.antiplayerbasedata.crrtcup.ToString();
        txt_maxBraverScore.text = gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].MaxBraveScore.ToString();
        Refresh();
    }

    /// <summary>
    /// Resets every arena panel to hidden, then turns on only the ones matching yesterday's and
    /// today's arena records. It also sets the reward buttons and the filled stars. It is public
    /// and is also called from the arena callbacks and the reward buttons.
    /// </summary>
    public void Refresh()
    {
        panel_ArenaNotStart.SetActive(false);
        panel_ArenaInProgress.SetActive(false);
        panel_ArenaFinished.SetActive(false);
        tipsNew_Arena.SetActive(false);
        panel_ArenaGetReward.SetActive(false);

        // With no record for yesterday, a placeholder with an empty value is stored before the
        // read is sent. The next Refresh, run by OnReadUserArenaInfo_Success, then takes the else
        // branch instead of sending the read again.
        if (PlayerGameDataSingleton.lastplayergamedata_arena_cup == null)
        {
            PlayerGameDataSingleton.lastplayergamedata_arena_cup = new ServeData_AntiUserSortDtoRet()
            {
                sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday()),
                value = new ServeData_AntiUserSortValueDto()
            };

            gamemanager.rabbitmqclientmanager.iReadUserArenaInfo = this;
            gamemanager.rabbitmqclientmanager.ReadUserArenaInfo(UserSortTypeEnum.Cup, GameTimeSingleton.DateOfYear(GameTimeSingleton.yesterday()), 0);
            panel_ArenaNotStart.SetActive(true);
        }
        else
        {
            // A previous record still in battle or already finished means a reward can be
            // collected, so the reward panel replaces the not-started panel.
            if (PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.inbattle || PlayerGameDataSingleton.lastplayergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.byeBye)
            {
                panel_ArenaGetReward.SetActive(true);
            }
            else
            {
                // Otherwise the not-started panel appears when there is no record for today or
                // today's status is notRegister or register.
                panel_ArenaNotStart.SetActive(PlayerGameDataSingleton.playergamedata_arena_cup == null || (PlayerGameDataSingleton.playergamedata_arena_cup != null && (PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.notRegister || PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.register)));
            }
        }

        // Same placeholder-then-read pattern as above, for today's date. Refresh runs again on a
        // successful read.
        if (PlayerGameDataSingleton.playergamedata_arena_cup == null)
        {
            PlayerGameDataSingleton.playergamedata_arena_cup = new ServeData_AntiUserSortDtoRet()
            {
                sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
                value = new ServeData_AntiUserSortValueDto()
            };

            gamemanager.rabbitmqclientmanager.iReadUserArenaInfo = this;
            gamemanager.rabbitmqclientmanager.ReadUserArenaInfo(UserSortTypeEnum.Cup, GameTimeSingleton.DateOfYear(GameTimeSingleton.today()), 0);
        }
        else if (PlayerGameDataSingleton.playergamedata_arena_cup != null)
        {
            // The new-arena tip appears when the stored record belongs to another day or its
            // countdowntimer is earlier than the current timestamp.
            tipsNew_Arena.SetActive(PlayerGameDataSingleton.playergamedata_arena_cup.sortdate != GameTimeSingleton.DateOfYear(GameTimeSingleton.today()) ||
                PlayerGameDataSingleton.playergamedata_arena_cup.value.countdowntimer < GameTimeSingleton.GetTimeStamp());

            // Five entries per record; with battletimes at 3 this shows "2".
            txt_leftTicket.text = (5 - PlayerGameDataSingleton.playergamedata_arena_cup.value.battletimes).ToString();
            panel_ArenaInProgress.SetActive(PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.inbattle);
            panel_ArenaFinished.SetActive(PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.byeBye);

            // Closes the record when it is from an earlier day, or when all five battles are used
            // and it is not yet finished.
            if (PlayerGameDataSingleton.playergamedata_arena_cup.sortdate != GameTimeSingleton.DateOfYear(GameTimeSingleton.today()) ||
                (PlayerGameDataSingleton.playergamedata_arena_cup.value.battletimes >= 5 && PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus != (int)ArenaRewardsStatus.byeBye))
            {
                PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus = (int)ArenaRewardsStatus.byeBye;
                // The closed record's countdown is set to the current timestamp plus 600.
                PlayerGameDataSingleton.playergamedata_arena_cup.value.countdowntimer = GameTimeSingleton.GetTimeStamp() + 600;

                // The closed record becomes the previous record, so after the write succeeds, the
                // following Refresh shows the reward panel for it.
                PlayerGameDataSingleton.lastplayergamedata_arena_cup = PlayerGameDataSingleton.playergamedata_arena_cup;

                gamemanager.rabbitmqclientmanager.iWriteUserArenaInfo = this;
                gamemanager.rabbitmqclientmanager.WriteUserArenaInfo(UserSortTypeEnum.Cup, PlayerGameDataSingleton.lastplayergamedata_arena_cup);

                // Starts a new record object for today, so lastplayergamedata_arena_cup keeps the
                // closed record that the write call above received.
                PlayerGameDataSingleton.playergamedata_arena_cup = new ServeData_AntiUserSortDtoRet()
                {
                    sortdate = GameTimeSingleton.DateOfYear(GameTimeSingleton.today()),
                    value = new ServeData_AntiUserSortValueDto()
                };
            }
        }

        // The skin button needs at least 10 wins, a maximum tier of at least 7, and the skin not
        // yet taken.
        getSkinRewardButton.SetActive(PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.winnum >= 10 && 
             PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.skingot == 0 && 
             PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.maxcuptier >= 7);

        // The status text ignores skingot, so it still reads as done after the skin has been
        // taken.
        if (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.winnum < 10 || PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.maxcuptier < 7)
        {
            txt_SkinRewardGot.text = "未完成";
        }
        else
        {
            txt_SkinRewardGot.text = "已完成";
        }

        // The history reward needs a previous-season record with at least five battles whose
        // diamonds have not been taken.
        historyRewardButton.SetActive(PlayerGameDataSingleton.playergamedata_lastcupSeasonData != null && 
            PlayerGameDataSingleton.playergamedata_lastcupSeasonData.dmndgot == 0 && 
            PlayerGameDataSingleton.playergamedata_lastcupSeasonData.btlnum >= 5);

        for (int i = 0; i < stars.Length; i++)
        {
            // Fills stars up to the current star count inside the slots shown by Initial; 4 slots
            // with crrtstar 2 show two filled stars.
            stars[i].SetActive(i < PlayerSingleton.antiplayerbasedata.crrtstar);
        }
    }

    [SkipRename]
    public void BttnClick_OpenGradingPanel()
    {
        UIMethods.OpenPopUp(panel_Grading, null);
    }

    [SkipRename]
    public void BttnClick_GetSkinReward()
    {
        // Repeats the button's conditions. Setting skingot to 1 before the write makes any later
        // click fail this check.
        if (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.winnum >= 10 && 
           PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.skingot == 0 && 
           PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.maxcuptier >= 7)
        {
            PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.skingot = 1;
            gamemanager.rabbitmqclientmanager.WriteCupInfo(false, false);

            // The skin comes from the current season's reward entry, chosen by
            // crrtSeasonRewardIndex from Initial.
            int rewardskinId = gamemanager.cupSeasonReward[crrtSeasonRewardIndex].outlookindex;
            var o = UIMethods.OpenPopUp(panel_GetSkin, null).GetComponent<UIMsg_PurchaseSkin>();
            o.Initial(gamemanager, gamemanager.cupSeasonReward[crrtSeasonRewardIndex].rewardnum, rewardskinId,
                 DropType.HERO_OUTLOOK);
        }

        Refresh();
    }

    [SkipRename]
    public void BttnClick_GetHistoryReward()
    {
        if (PlayerGameDataSingleton.playergamedata_lastcupSeasonData != null &&
            PlayerGameDataSingleton.playergamedata_lastcupSeasonData.dmndgot == 0 &&
            PlayerGameDataSingleton.playergamedata_lastcupSeasonData.btlnum >= 5)
        {
            // The diamond amount comes from the previous season's highest tier and is kept in the
            // field for the callbacks.
            updatebaseinfo_deltadiamond = gamemanager.cupTies[PlayerGameDataSingleton.playergamedata_lastcupSeasonData.maxcuptier].CupMatchReward_Diamond;

            // A previous-season skin that was never taken is granted here too, using
            // lastSeasonRewardIndex.
            if (PlayerGameDataSingleton.playergamedata_lastcupSeasonData.skingot == 0)
            {
                PlayerGameDataSingleton.playergamedata_lastcupSeasonData.skingot = 1;

                int rewardskinId = gamemanager.cupSeasonReward[lastSeasonRewardIndex].outlookindex;
                var o = UIMethods.OpenPopUp(panel_GetSkin, null).GetComponent<UIMsg_PurchaseSkin>();
                o.Initial(gamemanager, gamemanager.cupSeasonReward[lastSeasonRewardIndex].rewardnum, rewardskinId, 
                     DropType.HERO_OUTLOOK);
            }

            // dmndgot is set before the write, so the history button and this check stay off from
            // here on.
            PlayerGameDataSingleton.playergamedata_lastcupSeasonData.dmndgot = 1;
            gamemanager.rabbitmqclientmanager.WriteCupInfo(true, false);

            gamemanager.rabbitmqclientmanager.iUpdateBaseInfo = this;
            // The result comes back through OnUpdateBaseInfo_Success or OnUpdateBaseInfo_Failed,
            // because this panel is registered as iUpdateBaseInfo just above.
            gamemanager.rabbitmqclientmanager.UpdateBaseInfo_Currency(
                               null, updatebaseinfo_deltadiamond, 0, "杯赛赛季奖励");
        }

        Refresh();
    }

    public void OnUpdateBaseInfo_Success()
    {
        // Unity's overloaded == reports a destroyed component as null, so a callback arriving
        // after the panel is gone does nothing.
        if (this == null) return;

        // Clears the registration only if no other receiver has replaced this panel in the
        // meantime.
        if (gamemanager.rabbitmqclientmanager.iUpdateBaseInfo == this)
        {
            gamemanager.rabbitmqclientmanager.iUpdateBaseInfo = null;
        }

        // Logs and shows the diamonds stored when the request was sent.
        gamemanager.trackingManager.OnRewardDiamond(updatebaseinfo_deltadiamond, "杯赛赛季奖励");
        var o = UIMethods.OpenPopUp(panel_GetDiamond, null).GetComponent<UIMsg_Purchase>();
        o.Initial(true, updatebaseinfo_deltadiamond);
    }

    public bool OnUpdateBaseInfo_Failed()
    {
        if (this == null) return false;

        // Retries with the same stored diamond amount; returning true reports that the failure was
        // handled.
        gamemanager.rabbitmqclientmanager.ReUpdateBaseInfo_AfterFailed(updatebaseinfo_deltadiamond, "杯赛赛季奖励");
        return true;
    }

    public void OnReadUserArenaInfo_Success()
    {
        if (this == null) return;

        // Redraws after server arena data arrives, replacing the placeholder state.
        Refresh();
    }

    public void OnReadUserArenaInfo_Failed()
    {
        if (this == null) return;

    }

    public void OnWriteUserArenaInfo_Success()
    {
        if (this == null) return;

        // Redraws after the closed record is saved, which turns on the reward panel for it.
        Refresh();
    }

    public void OnWriteUserArenaInfo_Failed()
    {
        if (this == null) return;

    }

    [SkipRename]
    public void BttnClick_SingleMatch()
    {
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_3v3;
        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.RENBEVIA;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._3V3;
        // A 3v3 match allows six players in total. The same game-play selection is shared with the
        // panel opened next.
        PUNSingleton.maxPlayer = 6;

        UIMethods.OpenPopUp(panel_Play, null);
        BttnClick_Close();
    }

    [SkipRename]
    public void BttnClick_TeamMatch()
    {
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_3v3;
        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.RENBEVIA;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._3V3;
        PUNSingleton.maxPlayer = 6;

        var o = UIMethods.OpenPopUp(panel_Lobby, null, true).GetComponent<UIPanel_Lobby>();
        // Unlike the single match, team play opens the lobby instead of the play panel.
        o.Initial_Main(true, false);
        BttnClick_Close();
    }

    [SkipRename]
    public void BttnClick_AIMatch()
    {
        // Same setup as the single match except for the Cup_AI battle name.
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_AI;
        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.RENBEVIA;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._3V3;
        PUNSingleton.maxPlayer = 6;

        UIMethods.OpenPopUp(panel_Play, null);
        BttnClick_Close();
    }

    [SkipRename]
    public void BttnClick_OpenMatchRule()
    {
        panel_Rule.SetActive(true);
    }

    [SkipRename]
    public void BttnClick_CloseMatchRule()
    {
        panel_Rule.SetActive(false);
    }

    [SkipRename]
    public void BttnClick_Close()
    {
        m_pop.Close_AutoOpenOtherCanvas();
    }

    //练习赛
    [SkipRename]
    public void BttnClick_Training()
    {
        // Training sets a one-player mode, leaves maxPlayer unchanged, and keeps this panel open.
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Casual_Training;
        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.TRAINING;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1P;
        UIMethods.OpenPopUp(panel_Play, transform.parent, true);
    }

    [SkipRename]
    public void BttnClick_OpenLastCupSeasonInfo()
    {
        panel_LastCupSeasonInfo.SetActive(true);
        if (PlayerGameDataSingleton.playergamedata_lastcupSeasonData != null &&
            PlayerGameDataSingleton.playergamedata_lastcupSeasonData.btlnum > 0)
        {
            // A season id of 0 is shown as empty text.
            txt_lastCupSsnId.text = (PlayerGameDataSingleton.playergamedata_lastcupSeasonData.seasonid == 0) ? string.Empty : PlayerGameDataSingleton.playergamedata_lastcupSeasonData.seasonid.ToString();
            txt_lastCupSsnMaxTier.text = gamemanager.cupTies[PlayerGameDataSingleton.playergamedata_lastcupSeasonData.maxcuptier].CupTieName;
            txt_lastCupSsnBttlNum.text = PlayerGameDataSingleton.playergamedata_lastcupSeasonData.btlnum.ToString();
            txt_lastCupSsnWinNum.text = PlayerGameDataSingleton.playergamedata_lastcupSeasonData.winnum.ToString();
        }
        else
        {
            // With no previous-season record, or one without battles, every field is blanked.
            txt_lastCupSsnId.text = string.Empty;
            txt_lastCupSsnMaxTier.text = string.Empty;
            txt_lastCupSsnBttlNum.text = string.Empty;
            txt_lastCupSsnWinNum.text = string.Empty;
        }
    }

    [SkipRename]
    public void BttnClick_CloseLastCupSeasonInfo()
    {
        panel_LastCupSeasonInfo.SetActive(false);
    }

    [SkipRename]
    public void BttnClick_OpenBraverInfo()
    {
        panel_BraverScore.SetActive(true);
    }

    [SkipRename]
    public void BttnClick_CloseBraverInfo()
    {
        panel_BraverScore.SetActive(false);
    }

    [SkipRename]
    public void BttnClick_OpenUserSort()
    {
        var o = UIMethods.OpenPopUp(panel_UserSort, transform.parent).GetComponent<UIPanel_ArenaSortList_Cup>();
        // The sort list receives this panel as well as the manager.
        o.Initial(gamemanager, this);
    }
}
