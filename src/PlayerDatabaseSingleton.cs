/*
 * Keeps the client's player-state flags in static fields and runs the periodic checks that refresh
 * them. These checks cover daily and weekly mission resets, arena time windows, weekday opening of
 * modes, level unlocks, random-shop refresh timing, cup-season rollover, per-day gameplay records,
 * activity-event progress and status, today's purchase totals and server-sent system configs.
 * Callers run a check and then read the result from these fields or from the other static
 * singletons it writes. Some checks depend on values set earlier by others, so call order matters,
 * and a few values persist across sessions in PlayerPrefs under string keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds only static members, so every caller shares one copy of this state for the whole session.
/// </summary>
public class PlayerGuideSingleton
{
	static Dictionary<string,int> qp;

    /// <summary>
    /// The four arena flags are recomputed from player level by CheckGameplayUnlocked. The boss
    /// arena flag, once true, stays true there.
    /// </summary>
    public static bool b_GameplayUnlocked_Arena	             = false;
    public static bool b_GameplayUnlocked_Xiuxian            = false;
    public static bool b_GameplayUnlocked_Arena1v1           = false;
    public static bool b_GameplayUnlocked_Arena1v2           = false;
    public static bool b_GameplayUnlocked_Arena2v2           = false;
    public static bool b_GameplayUnlocked_ArenaBoss          = false;

    /// <summary>
    /// These start true, so every mode counts as open until CheckGameplayUnlocked has checked
    /// today's weekday codes.
    /// </summary>
    public static bool b_GamePlayOpen_Boss                   = true;
    public static bool b_GamePlayOpen_Landlord               = true;
    public static bool b_GamePlayOpen_Pennon                 = true;
    public static bool b_GamePlayOpen_Tug                    = true;
    public static bool b_GamePlayOpen_Career                 = true;

    /// <summary>
    /// CheckArenaAvailableStatus rewrites all four flags on each call, from the current time and
    /// today's arena windows.
    /// </summary>
    public static bool b_TimeOpened_Arena2v2 = false;
	public static bool b_TimeOpened_Arena1v2 = false;
	public static bool b_TimeOpened_Arena1v1 = false;
    public static bool b_TimeOpened_ArenaBoss = false;

	public static bool b_CanGetReward_Arena1v2 = false;
	public static bool b_CanGetReward_Arena2v2 = false;
	public static bool b_CanGetReward_Arena1v1 = false;
    public static bool b_CanGetReward_ArenaBoss = false;

    public static bool b_NewMessageOnButton = false;

    /// <summary>
    /// The next refresh boundary, computed by CheckRandomShopRefresh. The flag below is true only
    /// after a call that reset the shop record.
    /// </summary>
    public static DateTime randomShopTargetRefreshTime;
    public static bool b_RandomShopRefreshed;

    /// <summary>
    /// CheckPurchaseNum rebuilds this from the purchase list. CheckActivityEventsAvailable creates
    /// an empty one if it is still null.
    /// </summary>
    public static DailyPurchaseInfo dailyPurchaseInfo;

    /// <summary>
    /// The number of whole weeks since the first cup season. It is set by
    /// CheckNewCupSeasonAvailable and then compared against the stored season id.
    /// </summary>
    public static int crrtCupSeasonIndex                        = 0;
    public static bool b_NewCupSeasonAvailable                  = false;

    /// <summary>
    /// GetMustInfo loads these from PlayerPrefs strings. A key that was never saved reads as
    /// "False", so each flag starts false.
    /// </summary>
    public static bool b_PlayerClick_UnlockGameplay_1v1,
                b_PlayerClick_UnlockGameplay_1v2,
                b_PlayerClick_UnlockGameplay_2v2,
                b_PlayerClick_UnlockGameplay_Boss;

    /// <summary>
    /// This value persists under the key "tipsHelpPanel" through SetTipsHelpPanel and
    /// GetTipsHelpPanel.
    /// </summary>
    public static int tipsHelpPanel;

    public static NewPlayerGuide playerGuideStep;

    /// <summary>
    /// Stores the guide status as an int under the caller's key. GetNewPlayerGuide returns 0 for a
    /// key that was never set, because PlayerPrefs.GetInt defaults to 0.
    /// </summary>
    public static void SetNewPlayerGuide(string name, int status)
    {
        PlayerPrefs.SetInt(name, status);
    }

    public static int GetNewPlayerGuide(string name)
    {
        return PlayerPrefs.GetInt(name);
    }

    /// <summary>
    /// Callers should store a bool's string form here, because GetMustInfo feeds the value read
    /// back to bool.Parse, which throws on any other text.
    /// </summary>
    public static void SetModeUnlockedStatus(string name, string status)
    {
        PlayerPrefs.SetString(name, status);
    }

    public static string GetModeUnlockedStatus(string name)
    {
        return PlayerPrefs.GetString(name, "False");
    }

    /// <summary>
    /// Writes the current static value. It must be paired with GetTipsHelpPanel, which reads 0 back
    /// if nothing was ever saved.
    /// </summary>
    public static void SetTipsHelpPanel()
    {
        PlayerPrefs.SetInt("tipsHelpPanel", tipsHelpPanel);
    }

    public static void GetTipsHelpPanel()
    {
        tipsHelpPanel = PlayerPrefs.GetInt("tipsHelpPanel");
    }
    /// <summary>
    /// Loads the persisted help-panel value and the four unlock-click flags into the statics. It
    /// should run before anything reads those fields.
    /// </summary>
    public static void GetMustInfo()
    {
        GetTipsHelpPanel();
        b_PlayerClick_UnlockGameplay_1v1 = bool.Parse(GetModeUnlockedStatus("b_PlayerClick_UnlockGameplay_1v1"));
        b_PlayerClick_UnlockGameplay_1v2 = bool.Parse(GetModeUnlockedStatus("b_PlayerClick_UnlockGameplay_1v2"));
        b_PlayerClick_UnlockGameplay_2v2 = bool.Parse(GetModeUnlockedStatus("b_PlayerClick_UnlockGameplay_2v2"));
        b_PlayerClick_UnlockGameplay_Boss = bool.Parse(GetModeUnlockedStatus("b_PlayerClick_UnlockGameplay_Boss"));
    }

    public static void CheckNewEventReward()
    {
    }

    /// <summary>
    /// Does nothing until the day-of-year number changes, then clears daily missions and, if the
    /// week has also changed, the weekly tally. The server write-back is skipped when no manager is
    /// passed in.
    /// </summary>
    public static void CheckDailyMissionAvailable(RabbitMQClientManager rabbitmqclientmanager = null)
    {

		// Resets when today's day-of-year number differs from the stored one (a new day, also across New Year).
		if((int)DailyMissionSingleton.mission.latestDayNum != GameTimeSingleton.DateOfYear(GameTimeSingleton.today()))
		{
			// The week test sits inside the day test, so it runs only on a day change, which every
			// week change brings. For example, a stored week 10 against today's week 11 clears
			// weeklyActive and both weekly claim markers.
			if((int)DailyMissionSingleton.mission.latestWeekNum != GameTimeSingleton.weekOfYear(GameTimeSingleton.today()))
			{
				DailyMissionSingleton.mission.weeklyActive = 0;
				DailyMissionSingleton.mission.got_wa_1 = 0;
				DailyMissionSingleton.mission.got_wa_2 = 0;

				DailyMissionSingleton.mission.latestWeekNum = GameTimeSingleton.weekOfYear(GameTimeSingleton.today());
			}

			// Clears the daily activity points and the three daily claim markers, whatever their
			// values were.
			DailyMissionSingleton.mission.dailyActive = 0;
            DailyMissionSingleton.mission.got_da_1 = 0;
			DailyMissionSingleton.mission.got_da_2 = 0;
            DailyMissionSingleton.mission.got_da_3 = 0;

            // Stamping today's number makes later calls on the same day skip the whole reset.
            DailyMissionSingleton.mission.latestDayNum = GameTimeSingleton.DateOfYear(GameTimeSingleton.today());

            // Each daily mission loses its progress and both claim flags. The cupWins activity
            // condition reads mission index 1 from this list, so it drops to 0 here as well.
            for (int i = 0; i < DailyMissionSingleton.mission.dailymission.Count ; i++)
            {
				DailyMissionSingleton.mission.dailymission[i].progress.crrt = 0;
				DailyMissionSingleton.mission.dailymission[i].b_Get  = false;
				DailyMissionSingleton.mission.dailymission[i].b_Got  = false;
            }

            // Only a passed-in manager receives the cleared state, sent first as the summary and
            // then as the full mission list.
            if(rabbitmqclientmanager)
			{
				rabbitmqclientmanager.WriteMissionSummary();
				rabbitmqclientmanager.WriteAllMissionInfo();
			}
		}
	}

	public static void CheckArenaAvailableStatus()
	{
        // Each arena is open between today's start and end times (GameTimeSingleton).
        GameTimeSingleton.RefreshArenaTime();
        // RefreshArenaTime runs first so that the bounds are today's. The time is read once so
        // that all four windows test the same instant, with start inclusive and end exclusive. For
        // example, a 12:00 to 14:00 window is closed at exactly 14:00.
        DateTime now = GameTimeSingleton.now();
        b_TimeOpened_Arena1v1 = now >= GameTimeSingleton.Arena1v1_startTime && now < GameTimeSingleton.Arena1v1_endTime;
        b_TimeOpened_Arena1v2 = now >= GameTimeSingleton.Arena1v2_startTime && now < GameTimeSingleton.Arena1v2_endTime;
        b_TimeOpened_Arena2v2 = now >= GameTimeSingleton.Arena2v2_startTime && now < GameTimeSingleton.Arena2v2_endTime;
        b_TimeOpened_ArenaBoss = now >= GameTimeSingleton.ArenaBoss_startTime && now < GameTimeSingleton.ArenaBoss_endTime;
    }

    public static void CheckDiamondPromotionTime()
    {
    }

    public static void CheckCanGetRewardArena()
    {
    }

    /// <summary>
    /// Reads the weekday codes that CheckSystemConifgs stored in SystemSingleton. It sets the open
    /// flags and the recommended mode, then the arena unlocks from player level.
    /// </summary>
    public static void CheckGameplayUnlocked(CC_GameManager gamemanager)
    {
        // Each mode's open flag comes from its own code, decoded by CheckDayOfWeek against today's
        // weekday.
        b_GamePlayOpen_Boss = CheckDayOfWeek(SystemSingleton.bossOpen);
        b_GamePlayOpen_Career = CheckDayOfWeek(SystemSingleton.careerOpen);
        b_GamePlayOpen_Landlord = CheckDayOfWeek(SystemSingleton.lordOpen);
        b_GamePlayOpen_Pennon = CheckDayOfWeek(SystemSingleton.flagOpen);
        b_GamePlayOpen_Tug = CheckDayOfWeek(SystemSingleton.riverOpen);

        // Later lines override earlier ones, so the recommendation is the last open mode in the
        // order Boss, Landlord, Pennon, Tug. For example, with Boss and Tug open it becomes TUG.
        // Career is never recommended, and if none of the four is open the previous value stays.
        if (b_GamePlayOpen_Boss)             { GamePlaySingleton.recommandGameplayType = GamePlayType.BOSS; }
        if (b_GamePlayOpen_Landlord)         { GamePlaySingleton.recommandGameplayType = GamePlayType.LANDLORD; }
        if (b_GamePlayOpen_Pennon)           { GamePlaySingleton.recommandGameplayType = GamePlayType.PENNON; }
        if (b_GamePlayOpen_Tug)              { GamePlaySingleton.recommandGameplayType = GamePlayType.TUG; }

        // An arena unlocks at its battlefield's player level, as shown (the level counts from 0
        // and shows from 1). A career win may have unlocked the boss arena already.
        int shownLevel = (int)PlayerSingleton.antiplayerbasedata.plevel + 1;
        // For example, plevel 4 gives a shown level of 5, which meets an unlock level of 5.
        b_GameplayUnlocked_Arena1v1 = shownLevel >= gamemanager.battlefieldBase.Battle_Arena_1v1.unlockPlayerLevel;
        b_GameplayUnlocked_Arena1v2 = shownLevel >= gamemanager.battlefieldBase.Battle_Arena_Landlords1v2.unlockPlayerLevel;
        b_GameplayUnlocked_Arena2v2 = shownLevel >= gamemanager.battlefieldBase.Battle_Arena_Team2v2.unlockPlayerLevel;
        // The OR means this call can set the flag but never clear it.
        b_GameplayUnlocked_ArenaBoss = b_GameplayUnlocked_ArenaBoss || shownLevel >= gamemanager.battlefieldBase.Battle_Arena_SingleBoss.unlockPlayerLevel;
    }

    /// <summary>
    /// Worked examples: an open value of 10 gives 10 % 10 = 0 and fails the above-10 test, so it
    /// opens on Sunday only. An open value of 16 gives units 6 and tens 1, so it opens on Saturday
    /// and Monday.
    /// </summary>
    static bool CheckDayOfWeek(int open)
    {
        // The DayOfWeek enum runs from Sunday as 0 to Saturday as 6, the range the digit codes are
        // matched against.
        System.DayOfWeek crrtDay = GameTimeSingleton.today().DayOfWeek;

        // 0 closes the mode and 8 opens it every day. Any other value holds one or two weekdays as
        // digits, counted from Sunday as 0, so 63 opens on Saturday and Wednesday and 6 on Saturday
        // alone; the tens digit counts only above 10, as the mode list shows it.
        return  open == 8 ? true : open != 0 && (((int)crrtDay == open % 10) || (open > 10 && (int)crrtDay == open / 10));
    }

    /// <summary>
    /// Works out the next refresh boundary from today's hour. It resets the shop record when the
    /// last stored boundary is older than that boundary or the product list is empty.
    /// </summary>
    public static void CheckRandomShopRefresh(CC_GameManager gamemanager)
    {
        // Without a product record there is nothing to refresh. The flag then keeps its value from
        // the last call.
        if (CurrencySingleton.antiRandomProducts == null) return;

        b_RandomShopRefreshed = false;

        // The day is cut into blocks of randomShopRefreshHours, which must be positive or this
        // division throws. With 6 hours at 14:xx, the block is 2 and the target is 6 * 3 = 18,
        // that is, today 18:00.
        int crrtRefreshTimePoint = GameTimeSingleton.now().Hour / gamemanager.randomshop.randomShopRefreshHours;
        int targetRefreshTimeHour = gamemanager.randomshop.randomShopRefreshHours * (crrtRefreshTimePoint + 1);
        // A target of 24 survives the modulo. With 6 hours at 20:xx the block is 3, and today plus
        // 24 hours gives midnight starting tomorrow.
        targetRefreshTimeHour %= 25;
        randomShopTargetRefreshTime = GameTimeSingleton.today().AddHours(targetRefreshTimeHour);

        DateTime recordLastRefreshTime;
        // If parsing fails, the value is left at DateTime.MinValue, which is earlier than any
        // target, so the test below resets the shop.
        DateTime.TryParse(CurrencySingleton.antiRandomProducts.RandomShopRefreshTimeValue, out recordLastRefreshTime);

        // The target boundary is stored rather than the current time, so a later call in the same
        // block sees an equal value and does not reset again.
        if (recordLastRefreshTime < randomShopTargetRefreshTime ||
            CurrencySingleton.antiRandomProducts.randomProduct == null ||
            CurrencySingleton.antiRandomProducts.randomProduct.Count == 0)
        {
            // The value is written with ToString and read back with TryParse, both using the
            // current culture.
            CurrencySingleton.antiRandomProducts.RandomShopRefreshTimeValue = randomShopTargetRefreshTime.ToString();
            // The refresh counter restarts at 0 for the new block.
            CurrencySingleton.antiRandomProducts.rfhnum = 0;
            b_RandomShopRefreshed = true;
        }
    }

    /// <summary>
    /// Performs the local rollover when the stored season id differs from crrtCupSeasonIndex. It
    /// clears stars and cups, starts a new season record, and pulls battle power toward 1000, so
    /// crrtCupSeasonIndex must already be computed.
    /// </summary>
    public static void RefreshCupSeasonAvailable(CC_GameManager gamemanager)
    {
        if (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData != null)
        {
			// The season record keeps the highest cup tier seen so far.
			if((int)PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.maxcuptier < (int)PlayerSingleton.antiplayerbasedata.crrtcuptie)
			{
				PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.maxcuptier = PlayerSingleton.antiplayerbasedata.crrtcuptie;
			}

			// Any difference counts as a new season, whether the stored id is lower or higher.
			b_NewCupSeasonAvailable = ((int)PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.seasonid == crrtCupSeasonIndex) ? false : true;
            
            if (b_NewCupSeasonAvailable)
            {
				PlayerSingleton.antiplayerbasedata.crrtstar = 0;

                // The old season record is replaced by a fresh one that carries only the current
                // season id.
                PlayerGameDataSingleton.antiplayergamedata_cupSeasonData = new ServeData_AntiCupSeasonDataBase();
                PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.seasonid = (ObscuredInt)crrtCupSeasonIndex;

                // With no previous season data, or a previous season id of 1, battle power first
                // drops to 1000 and sttlmtch becomes 2. Otherwise sttlmtch is 1.
                if (PlayerGameDataSingleton.playergamedata_lastcupSeasonData == null ||
                        PlayerGameDataSingleton.playergamedata_lastcupSeasonData.seasonid == 1)
                {
					PlayerSingleton.antiplayerbasedata.btpwr = 1000;
					PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch = 2;
                }
                else
                {
					PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch = 1;
                }
				// Averages battle power with 1000 using integer division. 1600 becomes 1300 and
				// 1601 also becomes 1300, while after the 1000 reset above the result stays 1000.
				PlayerSingleton.antiplayerbasedata.btpwr = ((int)PlayerSingleton.antiplayerbasedata.btpwr + 1000) / 2;

				// The cup count starts again at 0 for the new season.
				PlayerSingleton.antiplayerbasedata.crrtcup = 0;
				

				// Sends nothing when RabbitMQ is off, so the reset is then only local. Base info
				// is written before cup info.
				if(ServerSingleton.b_useRabbitMQ)
				{
					gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData(null, false, false, false, false, false, false, false, false, true, false, false, false, true, false, false, false, false, true, false, false, false, false, false);
					gamemanager.rabbitmqclientmanager.WriteCupInfo(false,false);
				}
            }
        }
    }

    /// <summary>
    /// Computes the current season index and, on a change, asks the server for cup data. It also
    /// replaces any per-day gameplay record stamped with another day by a fresh one stamped today.
    /// </summary>
    public static void CheckNewCupSeasonAvailable(CC_GameManager gamemanager)
    {
        // The index counts whole weeks from firstCupSeasonDateId. For example, 20 days since the
        // first date gives 20 / 7 = 2.
        crrtCupSeasonIndex = GameTimeSingleton.DeltaDayBetweenDateOfYear(gamemanager.firstCupSeasonDateId, GameTimeSingleton.DateOfYear(GameTimeSingleton.today())) / 7;

        if (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData != null)
        {
			if((int)PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.maxcuptier < (int)PlayerSingleton.antiplayerbasedata.crrtcuptie)
			{
				PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.maxcuptier = PlayerSingleton.antiplayerbasedata.crrtcuptie;
			}

			// Unlike RefreshCupSeasonAvailable, a change here triggers a server read instead of a
			// local reset.
			b_NewCupSeasonAvailable = ((int)PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.seasonid == crrtCupSeasonIndex) ? false : true;
            
            if (b_NewCupSeasonAvailable)
            {
				// No b_useRabbitMQ test guards this call, so gamemanager.rabbitmqclientmanager
				// must be set whenever a season change is seen.
				gamemanager.rabbitmqclientmanager.ReadCupInfo();
            }
        }

        // Today's day-of-year is the stamp used to judge whether each per-day record is stale.
        int crrtDayId = GameTimeSingleton.DateOfYear(GameTimeSingleton.today());

        // A null record stays null, so only records that have already been loaded are renewed. The
        // 2v1 and boss records compare dayid, while pennon and tug compare playdayid.
        if (PlayerGameDataSingleton.playergamedata_anti2v1Data != null && crrtDayId != PlayerGameDataSingleton.playergamedata_anti2v1Data.dayid)
        {
            PlayerGameDataSingleton.playergamedata_anti2v1Data = new ServeData_Anti2v1DataBase();
            PlayerGameDataSingleton.playergamedata_anti2v1Data.dayid = crrtDayId;
        }

        if (PlayerGameDataSingleton.playergamedata_antiBossData != null && crrtDayId != PlayerGameDataSingleton.playergamedata_antiBossData.dayid)
        {
            PlayerGameDataSingleton.playergamedata_antiBossData = new ServeData_AntiBossDataBase();
            PlayerGameDataSingleton.playergamedata_antiBossData.dayid = crrtDayId;
        }

        if (PlayerGameDataSingleton.playergamedata_antiPennonData != null && crrtDayId != PlayerGameDataSingleton.playergamedata_antiPennonData.playdayid)
        {
            PlayerGameDataSingleton.playergamedata_antiPennonData = new ServeData_AntiUserGameplaydata();
            PlayerGameDataSingleton.playergamedata_antiPennonData.playdayid = crrtDayId;
        }

        if (PlayerGameDataSingleton.playergamedata_antiTugData != null && crrtDayId != PlayerGameDataSingleton.playergamedata_antiTugData.playdayid)
        {
            PlayerGameDataSingleton.playergamedata_antiTugData = new ServeData_AntiUserGameplaydata();
            PlayerGameDataSingleton.playergamedata_antiTugData.playdayid = crrtDayId;
        }
    }

    /// <summary>
    /// Walks every promotion, activity and event. It copies the matching counter into crrtprogress,
    /// updates the status from the time range, the repeat rule and the progress bounds, and drops
    /// discount products of events that are out of range. Returns true if any in-range event is
    /// waiting to be claimed.
    /// </summary>
    public static bool CheckActivityEventsAvailable(CC_GameManager gamemanager)
    {
        // Lazy creation lets the daily-charge conditions read zeros if CheckPurchaseNum has not
        // run yet.
        if(dailyPurchaseInfo == null)
        {
            dailyPurchaseInfo = new DailyPurchaseInfo();
        }

        bool hasAvailableEvent = false;

        // A null promotion list leaves every status untouched and returns false.
        if (ActiveEventSingleton.activePromotionList != null)
        {
            for (int i = 0; i < ActiveEventSingleton.activePromotionList.Count; i++)
            {
                for (int j = 0; j < ActiveEventSingleton.activePromotionList[i].activities.Count; j++)
                {
                    for (int k = 0; k < ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents.Count; k++)
                    {
                        // A condition not listed here keeps its previous crrtprogress.
                        switch (ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].condition)
                        {
                            case ActiveEventConditionEnum.bossWins:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = PlayerGameDataSingleton.playergamedata_antiBossData.crrttier;
                                break;
                            case ActiveEventConditionEnum.bossTimes:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = PlayerGameDataSingleton.playergamedata_antiBossData.btlnum;
                                break;
                            case ActiveEventConditionEnum.chargetimes:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = (int)PlayerSingleton.pPlayerBase.chargetimes;
                                break;
                            case ActiveEventConditionEnum.dailychargefee:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = dailyPurchaseInfo.dailyChargeFee;
                                break;
                            case ActiveEventConditionEnum.dailychargetimes:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = dailyPurchaseInfo.dailyChargeTimes;
                                break;
                            case ActiveEventConditionEnum.dailydiamondcostnum:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = dailyPurchaseInfo.dailyDiamondCostNum;
                                break;
                            case ActiveEventConditionEnum.chargefee:
                                // The charge fee counter is divided by 100, so 650 becomes 6.5 in
                                // the progress compared below.
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = PlayerSingleton.pPlayerBase.chargefee / 100f;
                                break;
                            case ActiveEventConditionEnum.claimtimes:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = PlayerGameDataSingleton.antiUserClaimInfo.days;
                                break;
                            case ActiveEventConditionEnum.cuptier:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = (int)PlayerSingleton.antiplayerbasedata.crrtcuptie;
                                break;
                            case ActiveEventConditionEnum.cupWins:
                                // Reads the current progress of daily mission index 1, which
                                // CheckDailyMissionAvailable zeroes each new day.
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = DailyMissionSingleton.mission.dailymission[1].progress.crrt;
                                break;
                            case ActiveEventConditionEnum.cupTimes:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.btlnum;
                                break;
                            case ActiveEventConditionEnum.diamondcostnum:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = PlayerSingleton.pPlayerBase.diamondcostnum;
                                break;
                            case ActiveEventConditionEnum.dropeggtimes:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = PlayerSingleton.pPlayerBase.dropeggtimes;
                                break;
                            case ActiveEventConditionEnum.killheronum:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = PlayerSingleton.pPlayerBase.killheronum;
                                break;
                            case ActiveEventConditionEnum.landlordWins:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = PlayerGameDataSingleton.playergamedata_anti2v1Data.winnum;
                                break;
                            case ActiveEventConditionEnum.landlordTimes:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = PlayerGameDataSingleton.playergamedata_anti2v1Data.btlnum;
                                break;
                            case ActiveEventConditionEnum.logintime:
                                // Encodes the clock as HHMM, so 14:05 becomes 1405. Min and max
                                // conditions such as 1200 and 1400 then bound a time of day.
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = GameTimeSingleton.now().Hour * 100 + GameTimeSingleton.now().Minute;
                                break;
                            case ActiveEventConditionEnum.onlinetime:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = PlayerSingleton.pPlayerBase.onlinetime;
                                break;
                            case ActiveEventConditionEnum.unlockheronum:
                                // Counts the heroes whose unlckd flag is true.
                                int unlockedHeroNum = 0;
                                for (int l = 0; l < PlayerGameDataSingleton.antiplayergamedata_hero.Count; l++)
                                {
                                    if ((bool)PlayerGameDataSingleton.antiplayergamedata_hero[l].unlckd) unlockedHeroNum++;
                                }
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = unlockedHeroNum;
                                break;
                            case ActiveEventConditionEnum.unlockweaponnum:
                                int unlockWeaponNum = 0;
                                for (int l = 0; l < PlayerGameDataSingleton.antiplayergamedata_weapon.Count; l++)
                                {
                                    if ((bool)PlayerGameDataSingleton.antiplayergamedata_weapon[l].unlckd) unlockWeaponNum++;
                                }
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = unlockWeaponNum;
                                break;
                            case ActiveEventConditionEnum.unlockskinnum:
                                int unlockedSkinNum = 0;
                                for (int l=0; l< PlayerGameDataSingleton.antiplayergamedata_heroskin.Count; l++)
                                {
                                    // Counts the skins whose lkd value is exactly 1.
                                    if ((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[l].lkd == 1) unlockedSkinNum++;
                                }
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = unlockedSkinNum;
                                break;
                            case ActiveEventConditionEnum.pennonWins:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = (int)PlayerGameDataSingleton.playergamedata_antiPennonData.winnum;
                                break;
                            case ActiveEventConditionEnum.tugWins:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = (int)PlayerGameDataSingleton.playergamedata_antiTugData.winnum;
                                break;
                            case ActiveEventConditionEnum.pennonTimes:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = (int)PlayerGameDataSingleton.playergamedata_antiPennonData.btlnum;
                                break;
                            case ActiveEventConditionEnum.tugTimes:
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = (int)PlayerGameDataSingleton.playergamedata_antiTugData.btlnum;
                                break;
                            case ActiveEventConditionEnum.changeNickName: //changed my nickname
                                // Reads the progress of achievement slot 44.
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = (int)AchievementSingleton.achievement.achievements[44].progress.crrt;
                                break;
                            case ActiveEventConditionEnum.free:
                                {
                                    // Progress is set to the event's own minCondition, so its
                                    // lower-bound test always holds.
                                    ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress = ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].minCondition;
                                    break;
                                }                                
                        }

                        // A zero bound means no limit on that side, and both zero means always in
                        // range. Nonzero bounds are compared inclusively against the current
                        // timestamp. For example, periodFrom 0 with periodTo T stays in range
                        // until T.
                        bool timeRangeAvailable = (ActiveEventSingleton.activePromotionList[i].activities[j].periodFrom == 0
                                                    && ActiveEventSingleton.activePromotionList[i].activities[j].periodTo == 0)
                                                  || (ActiveEventSingleton.activePromotionList[i].activities[j].periodFrom <= GameTimeSingleton.GetTimeStamp()
                                                    && ActiveEventSingleton.activePromotionList[i].activities[j].periodTo >= GameTimeSingleton.GetTimeStamp())
                                                  || (ActiveEventSingleton.activePromotionList[i].activities[j].periodFrom == 0
                                                    && ActiveEventSingleton.activePromotionList[i].activities[j].periodTo >= GameTimeSingleton.GetTimeStamp())
                                                  || (ActiveEventSingleton.activePromotionList[i].activities[j].periodFrom <= GameTimeSingleton.GetTimeStamp()
                                                    && ActiveEventSingleton.activePromotionList[i].activities[j].periodTo == 0);
                        
                        // True for a TODAY event whose last claim day is at least one day before
                        // today. For example, a lastgettime of 100 with today 101 gives 1 and
                        // resets, while a claim today gives 0 and does not.
                        bool repeatableAvailable = ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].repeatable == (int)RepeatableEnum.TODAY
                                                    && !(GameTimeSingleton.DateOfYear(GameTimeSingleton.today()) - ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].lastgettime < 1);

                        // Both bounds zero matches any progress, both set needs min <= progress <=
                        // max, and only min set needs progress >= min. A zero min with a nonzero
                        // max never matches. For example, min 3, max 0 and progress 5 is
                        // available.
                        bool eventAvailable = (ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].minCondition == 0
                                                    && ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].maxCondition == 0)
                                                || (ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].minCondition != 0
                                                     && ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].maxCondition != 0
                                                     && ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress >= ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].minCondition
                                                     && ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress <= ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].maxCondition)
                                                 || (ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].minCondition != 0
                                                     && ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].maxCondition == 0
                                                    && ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].crrtprogress >= ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].minCondition);
                        if (timeRangeAvailable)
                        {
                            if (repeatableAvailable) //if reset time is come, reset status to not triggered
                            {
                                ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].status = (int)ActiveEventStatus.NOT_TRIGGERED;
                            }

                            if (eventAvailable)
                            {
                                // Only these two statuses move to ready-to-claim. Any other status
                                // is left as it is.
                                if(ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].status == (int)ActiveEventStatus.NOT_TRIGGERED
                                    || ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].status == (int)ActiveEventStatus.REACHED_LIMIT_HAS_GOT)
                                {
                                    ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].status = (int)ActiveEventStatus.REACHED_BUT_NOT_GET;
                                }
                            }
                            // Any event ready to claim, reached now or earlier, keeps the flag.
                            if (ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].status == (int)ActiveEventStatus.REACHED_BUT_NOT_GET) hasAvailableEvent = true;

                        }
                        else
                        {
                            // An event outside its range is marked out of range whatever its
                            // progress, and never sets the return flag.
                            ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].status = (int)ActiveEventStatus.OUT_OF_TIMERANGE;
                        }

                        // Discount products tied to an out-of-range event are taken out of the
                        // shared list.
                        if (ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].status == (int)ActiveEventStatus.OUT_OF_TIMERANGE && ActiveEventSingleton.discountProductList != null && ActiveEventSingleton.discountProductList.Count > 0)
                        {
                            for (int i2 = 0; i2 < ActiveEventSingleton.discountProductList.Count; i2++)
                            {
                                if (ActiveEventSingleton.discountProductList[i2].eventid == ActiveEventSingleton.activePromotionList[i].activities[j].activeEvents[k].eventid)
                                {
                                    ActiveEventSingleton.discountProductList.Remove(ActiveEventSingleton.discountProductList[i2]);
                                    // After Remove, the next item shifts into slot i2, so stepping
                                    // back makes the loop test it too. For example, removing at 2
                                    // then tests the new item at 2.
                                    i2--;
                                }
                            }
                        }
                    }
                }
            }
        }

        return hasAvailableEvent;
    }

    /// <summary>
    /// Rebuilds today's totals from scratch on every call, so they reflect only the list passed in.
    /// A null or empty list leaves all three at zero.
    /// </summary>
    public static void CheckPurchaseNum(List<UserPurchaseDto> purchaseinfolist)
    {
        dailyPurchaseInfo = new DailyPurchaseInfo();

        if (purchaseinfolist != null && purchaseinfolist.Count > 0)
        {
            for(int i=0; i< purchaseinfolist.Count; i++)
            {
                // Diamond purchases add their fee to the daily diamond cost with no status test.
                if(purchaseinfolist[i].paychannel == UserPurchaseChannel.DIAMOND)
                {
                    if (purchaseinfolist[i].lastupdatetime != null)
                    {
                        // The purchase's time is converted with GetTheDatetime2 and counts when
                        // its DayOfYear equals today's.
                        if (GameTimeSingleton.GetTheDatetime2((long)purchaseinfolist[i].lastupdatetime).DayOfYear == GameTimeSingleton.DateOfYear(GameTimeSingleton.today()))
                        {
                            // A null fee adds 0.
                            dailyPurchaseInfo.dailyDiamondCostNum += (purchaseinfolist[i].fee == null ? 0 : (int)purchaseinfolist[i].fee);
                        }
                    }
                }
                else if(purchaseinfolist[i].paychannel != UserPurchaseChannel.DIAMOND 
                    && purchaseinfolist[i].paychannel != UserPurchaseChannel.WECHAT
                    && purchaseinfolist[i].paychannel != UserPurchaseChannel.ALIPAY && purchaseinfolist[i].status == UserPurchaseStatus.SUCCESS)
                {
                    if (purchaseinfolist[i].lastupdatetime != null)
                    {

                        if (GameTimeSingleton.GetTheDatetime2((long)purchaseinfolist[i].lastupdatetime).DayOfYear == GameTimeSingleton.DateOfYear(GameTimeSingleton.today()))
                        {
                                // A null fee adds nothing to the total but still counts as one
                                // charge below.
                                dailyPurchaseInfo.dailyChargeFee += (purchaseinfolist[i].fee == null ? 0 : (int)purchaseinfolist[i].fee);
                            dailyPurchaseInfo.dailyChargeTimes++;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies server config entries by name. Each value is parsed as an int, so non-numeric text
    /// becomes 0, and names not listed are ignored. When a name repeats, the later entry wins.
    /// </summary>
    public static void CheckSystemConifgs(CC_GameManager gamemanager, List<sysConfigs> sysConfigs)
    {
        for(int i=0; i< sysConfigs.Count; i++)
        {
            int sysconfigvalue = 0;
            int.TryParse(sysConfigs[i].value, out sysconfigvalue);
            switch (sysConfigs[i].name)
            {
                // HP and WP values are given in hundredths, so 85 becomes 0.85. AI1 to AI3 map to
                // indexes 0 to 2, and AI0 sets the shared bases.
                case "AI1_DecreaseHP":
                    gamemanager.aiManager.IQManager.AI[0].decrease_hp = (float)sysconfigvalue / 100f;
                    break;
                case "AI2_DecreaseHP":
                    gamemanager.aiManager.IQManager.AI[1].decrease_hp = (float)sysconfigvalue / 100f;
                    break;
                case "AI3_DecreaseHP":
                    gamemanager.aiManager.IQManager.AI[2].decrease_hp = (float)sysconfigvalue / 100f;
                    break;
                case "AI1_DecreaseWP":
                    gamemanager.aiManager.IQManager.AI[0].decrease_wp = (float)sysconfigvalue / 100f;
                    break;
                case "AI2_DecreaseWP":
                    gamemanager.aiManager.IQManager.AI[1].decrease_wp = (float)sysconfigvalue / 100f;
                    break;
                case "AI3_DecreaseWP":
                    gamemanager.aiManager.IQManager.AI[2].decrease_wp = (float)sysconfigvalue / 100f;
                    break;
                case "AI0_DecreaseHP":
                    gamemanager.aiManager.IQManager.shared_hpDecreaseBase = (float)sysconfigvalue / 100f;
                    break;
                case "AI0_DecreaseWP":
                    gamemanager.aiManager.IQManager.shared_wpDecreaseBase = (float)sysconfigvalue / 100f;
                    break;
                case "maxPlayerInRoom":
                    gamemanager.aiManager.maxPlayerInRoom = sysconfigvalue;
                    break;
                case "deltaBttlPowerForMatching":
                    gamemanager.aiManager.deltaBttlePowerForSearching = sysconfigvalue;
                    break;
                case "matchWaitMaxTime":
                    gamemanager.aiManager.matchWaitMaxTime = sysconfigvalue;
                    break;
                // Chat and the forum are on only when the value equals WorldChatEnum.OPEN. Any
                // other number, including a failed parse, turns them off.
                case "openWorldChat":
                    SystemSingleton.b_enableWorldChat = sysconfigvalue == (int)WorldChatEnum.OPEN ? true : false;
                    break;
                case "openForum":
                    SystemSingleton.b_enableForum = sysconfigvalue == (int)WorldChatEnum.OPEN ? true : false;
                    break;
                // These weekday codes are stored raw and later decoded by CheckDayOfWeek inside
                // CheckGameplayUnlocked.
                case "careerOpen":
                    SystemSingleton.careerOpen = sysconfigvalue;
                    break;
                case "bossOpen":
                    SystemSingleton.bossOpen = sysconfigvalue;
                    break;
                case "lordOpen":
                    SystemSingleton.lordOpen = sysconfigvalue;
                    break;
                case "flagOpen":
                    SystemSingleton.flagOpen = sysconfigvalue;
                    break;
                case "riverOpen":
                    SystemSingleton.riverOpen = sysconfigvalue;
                    break;
            }
        }
    }
}

/// <summary>
/// Holds today's totals. All three are zero on construction, CheckPurchaseNum fills them, and
/// CheckActivityEventsAvailable reads them as event progress.
/// </summary>
public class DailyPurchaseInfo
{
    public int dailyDiamondCostNum;
    public int dailyChargeTimes;
    public int dailyChargeFee;
}
