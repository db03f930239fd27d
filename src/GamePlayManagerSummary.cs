/*
 * Turns a finished battle into the local player's results, saved stats and uploads.
 * GameComplete_ReadyShowSummary is the single public entry point, and it runs the private steps in
 * a fixed order. Later steps read what earlier ones wrote into the shared
 * PUNSingleton.crrtBattleResult and CurrencySingleton.tempStar: team lists and totals, then win
 * and stars, then MVP and ranks, then count flags, then the cup score change. After that it
 * updates hero, weapon, history, season and achievement records held in static singletons. It
 * sends them out through the game manager's rabbitmqclientmanager and reports tracking events for
 * the chosen battle type. A flag makes the full sequence run once per component instance.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class GamePlayManagerSummary : MonoBehaviour
{
    /// <summary>
    /// Looked up with FindObjectOfType on the first summary call. Later steps use it for the
    /// rabbitmq client, the tracking manager, the cupTies table and the index lookups, so a scene
    /// without a CC_GameManager fails at its first use.
    /// </summary>
    CC_GameManager gamemanager;
    /// <summary>
    /// Stored from the first call's argument. It supplies allPlayerStatusList, Obm_flagBelong and
    /// gamemaster_boss to the calculation steps.
    /// </summary>
    GamePlayManager gameplaymanager;
    /// <summary>
    /// Holds the highest kills plus assists of any single player, updated while the players are
    /// grouped. It starts at -1, so even a player with zero kills and zero assists raises it to 0.
    /// </summary>
    int maxKill = -1;
    /// <summary>
    /// Set before any work is done and never cleared in this class, so the summary sequence runs at
    /// most once for this component.
    /// </summary>
    bool showsummary;

    /// <summary>
    /// Called when a battle ends. It clears spawned pool objects, computes results, records and
    /// uploads stats, and sends tracking events. The manager is only read on the first call,
    /// because later calls do nothing past the pool cleanup.
    /// </summary>
    public void GameComplete_ReadyShowSummary(GamePlayManager manager)
    {

        // Runs before the once-only check, so spawned pool objects are destroyed on every call,
        // including repeated ones that skip the summary.
        ObjectPoolController.instance.DestoryAllSpawnPool();

        if (showsummary == false)
        {
            // Setting the flag first means a second call that arrives while this one is still
            // running also skips the summary.
            showsummary = true;

            gameplaymanager = manager;
            // Takes the first active CC_GameManager in the scene. Every upload and tracking call
            // below goes through this reference.
            gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

            // Tells the main UI the game is complete before any result is computed.
            gameplaymanager.UI_Main.GameComplete();

            // Order matters here. Grouping puts the local player at friends[0] and sums the team
            // kills that star and win rules read. Refresh_MVP sets the Obm_Rank that
            // RecordBattleHistory scores. Caculate_DeltaCups needs win, tempStar and the
            // b_CountCupNum flag that RefreshCountTriggers sets.
            Caculate_BattlePlayerGroup();
            // Also resets tempStar to zero, so stars from an earlier battle never carry into this
            // one.
            Refresh_StarAndWin();
            Refresh_MVP();

            // If this came after Caculate_DeltaCups, the cup step would see b_CountCupNum still at
            // its value from the BattleResult that was freshly created during grouping.
            RefreshCountTriggers();
            // Runs before CheckAchievementStatus, so the placement-match state (sttlmtch) and tier
            // it reads are the values from before this battle.
            Caculate_DeltaCups();

            //记录信息
            RecordPlayerBaseDataInfo();
            // Appends this battle to the history before the achievement step. The Cup_3v3 win
            // streak inside it therefore counts the current battle, and PlayerSingleton.battleWin
            // is already updated when tracking reads it.
            RecordBattleHistory();
            // May change crrtcuptie, crrtstar and btpwr. The tracking code further down reads
            // crrtcuptie after this step, so it sees the post-battle tier.
            CheckAchievementStatus();

            //上传战场数据
            if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Friend_3v3 || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_AI)
            {
                // 只更新基础数值
                gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData(null, false, false, false, false, false, false, false, false, false, false, false, false, false, true, true, false, false, false, false, false, false, false, false);
            }
            else
            {
                // 更新基础数值及英雄基本数值
                gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData(null, false, false, false, true, false, false, false, false, true, true, true, true, true, true, true, true, true, true, false, false, false, false, true);
            }

            // Cup_3v3 writes the cup record. It then adds the local player's tallies to the arena
            // cup data, but only while that record exists, has at most 5 battles, and is still in
            // the inbattle status.
            if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
            {
                gamemanager.rabbitmqclientmanager.WriteCupInfo(false, false);

                if (PlayerGameDataSingleton.playergamedata_arena_cup != null &&
                    PlayerGameDataSingleton.playergamedata_arena_cup.value != null &&
                    PlayerGameDataSingleton.playergamedata_arena_cup.value.battletimes <= 5 &&
                    PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus == (int)ArenaRewardsStatus.inbattle)
                {
                    // friends[0] is the local player's own status, placed first during grouping.
                    // So these counters add that player's kills, assists and deaths, plus 1 for a
                    // win.
                    PlayerGameDataSingleton.playergamedata_arena_cup.value.killherotimes += PUNSingleton.crrtBattleResult.friends[0].Obm_Kills;
                    PlayerGameDataSingleton.playergamedata_arena_cup.value.assistanttimes += PUNSingleton.crrtBattleResult.friends[0].Obm_helps;
                    PlayerGameDataSingleton.playergamedata_arena_cup.value.diedtimes += PUNSingleton.crrtBattleResult.friends[0].Obm_Deaths;
                    PlayerGameDataSingleton.playergamedata_arena_cup.value.wintimes += (PUNSingleton.crrtBattleResult.win ? 1 : 0);
                    // If today's day of the year no longer matches the stored sortdate, the entry
                    // is marked byeBye. It is still sent to UserSortStart in that case, carrying
                    // the new status.
                    if (GameTimeSingleton.DateOfYear(GameTimeSingleton.today()) != (int)PlayerGameDataSingleton.playergamedata_arena_cup.sortdate)
                    {
                        PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus = (int)ArenaRewardsStatus.byeBye;
                    }
                    // The arena cup record is uploaded with its updated counters whenever the
                    // guard above passes.
                    gamemanager.rabbitmqclientmanager.UserSortStart(UserSortTypeEnum.Cup, PlayerGameDataSingleton.playergamedata_arena_cup);
                }
            }
            else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Friend_3v3)
            {
                // 友谊赛不记录王者杯信息
            }
            else
            {
                // Reached by every battle type other than Cup_3v3 and Friend_3v3, including
                // Cup_AI. The gameplay info is keyed by gameplayType rather than by battle name.
                gamemanager.rabbitmqclientmanager.WriteGamePlayInfo(PUNSingleton.selectedGamePlay.gameplayType);
            }

            // After a BOSS gameplay, the client leaves the Photon room first and then disconnects,
            // and each call is made only when that state applies.
            if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS)
            {
                // Checking inRoom first avoids asking Photon to leave when no room is joined.
                if (PhotonNetwork.inRoom)
                {
                    PhotonNetwork.LeaveRoom();
                }

                if (PhotonNetwork.connected)
                {
                    PhotonNetwork.Disconnect();
                }
            }

            // Fires on every completed battle until the guide step reaches Guide5_Finished, not
            // just the first one.
            if (PlayerGuideSingleton.playerGuideStep != NewPlayerGuide.Guide5_Finished)
            {
                // These three tracking calls always go out together while the guide is unfinished.
                gamemanager.trackingManager.CustomEvent_AITrainingFinish();
                gamemanager.trackingManager.OnMissionBegin("人机训练");
                gamemanager.trackingManager.CustomEvent_AntiFakePlayer_FirstAILevelFinish();
            }

            // Each battle type below follows the same tracking pattern: a finish event, then
            // mission complete or failed by the win flag, then a daily event carrying that type's
            // achievement progress counter.
            if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
            {
                // Cup tracking also reports the tier name, the stored win count and this battle's
                // result.
                gamemanager.trackingManager.CustomEvent_FinishCup();
                if (PUNSingleton.crrtBattleResult.win)
                {
                    gamemanager.trackingManager.OnMissionComplete("杯赛战斗");
                }
                else
                {
                    gamemanager.trackingManager.OnMissionFailed("杯赛战斗", "失败");
                }
                // cupTies is indexed by crrtcuptie, which CheckAchievementStatus may have just
                // changed when placement ends. PlayerSingleton.battleWin was adjusted in
                // RecordBattleHistory, so the event carries post-battle values.
                gamemanager.trackingManager.CustomEvent_DailyCup(gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].CupTieName, PlayerSingleton.battleWin, PUNSingleton.crrtBattleResult.win, AchievementSingleton.achievement.achievements[1].progress.crrt);
            }
            else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Pennon_3v3)
            {
                // Pennon battles report under their gameplay name and pass their own achievement's
                // current progress.
                gamemanager.trackingManager.CustomEvent_FinishGamePlay("抢旗");
                if (PUNSingleton.crrtBattleResult.win)
                {
                    gamemanager.trackingManager.OnMissionComplete("抢旗");
                }
                else
                {
                    gamemanager.trackingManager.OnMissionFailed("抢旗", "失败");
                }
                gamemanager.trackingManager.CustomEvent_DailyPennon(PUNSingleton.crrtBattleResult.win, AchievementSingleton.achievement.achievements[17].progress.crrt);
            }
            else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Tug_3v3)
            {
                // Tug battles follow the same pattern with a different achievement progress slot.
                gamemanager.trackingManager.CustomEvent_FinishGamePlay("拔河");
                if (PUNSingleton.crrtBattleResult.win)
                {
                    gamemanager.trackingManager.OnMissionComplete("拔河");
                }
                else
                {
                    gamemanager.trackingManager.OnMissionFailed("拔河", "失败");
                }
                gamemanager.trackingManager.CustomEvent_DailyTug(PUNSingleton.crrtBattleResult.win, AchievementSingleton.achievement.achievements[7].progress.crrt);
            }
            else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2)
            {
                // Landlords battles follow the same pattern with their own achievement progress
                // slot.
                gamemanager.trackingManager.CustomEvent_FinishGamePlay("斗地主");
                if (PUNSingleton.crrtBattleResult.win)
                {
                    gamemanager.trackingManager.OnMissionComplete("斗地主");
                }
                else
                {
                    gamemanager.trackingManager.OnMissionFailed("斗地主", "失败");
                }
                gamemanager.trackingManager.CustomEvent_DailyLandlord(PUNSingleton.crrtBattleResult.win, AchievementSingleton.achievement.achievements[12].progress.crrt);
            }
            else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_2P)
            {
                // Two-player boss battles report an achievement progress value in the daily event.
                gamemanager.trackingManager.CustomEvent_FinishGamePlay("双人Boss");
                if (PUNSingleton.crrtBattleResult.win)
                {
                    gamemanager.trackingManager.OnMissionComplete("双人Boss");
                }
                else
                {
                    gamemanager.trackingManager.OnMissionFailed("双人Boss", "失败");
                }
                // The two-player boss daily event carries an achievement progress value.
                gamemanager.trackingManager.CustomEvent_DailyBoss(PUNSingleton.crrtBattleResult.win, AchievementSingleton.achievement.achievements[39].progress.crrt);
            }
            else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_1P)
            {
                // Single-player boss battles share the daily boss event with the two-player
                // version.
                gamemanager.trackingManager.CustomEvent_FinishGamePlay("单人Boss");
                if (PUNSingleton.crrtBattleResult.win)
                {
                    gamemanager.trackingManager.OnMissionComplete("单人Boss");
                }
                else
                {
                    gamemanager.trackingManager.OnMissionFailed("单人Boss", "失败");
                }
                // Single-player boss passes null in place of an achievement progress value.
                gamemanager.trackingManager.CustomEvent_DailyBoss(PUNSingleton.crrtBattleResult.win, null);
            }
            else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Career)
            {
                // Career missions are named by appending the selected level index to the prefix,
                // so level 102 is reported as the prefix followed by 102.
                if (PUNSingleton.crrtBattleResult.win)
                {
                    gamemanager.trackingManager.OnMissionComplete("生涯" + PUNSingleton.crrtSelectCareerLevelIndex);
                }
                else
                {
                    gamemanager.trackingManager.OnMissionFailed("生涯" + PUNSingleton.crrtSelectCareerLevelIndex, "失败");
                }
                // The daily career event gets the raw level index and the result.
                gamemanager.trackingManager.CustomEvent_DailyCareer(PUNSingleton.crrtSelectCareerLevelIndex, PUNSingleton.crrtBattleResult.win);
            }
            else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_AI)
            {
                // Cup_AI reports the mission as complete whatever the win flag says.
                gamemanager.trackingManager.OnMissionComplete("人机训练");
                gamemanager.trackingManager.CustomEvent_AntiFakePlayer_FirstAILevelFinish();
            }
        }
    }

    //计算战场玩家分组
    void Caculate_BattlePlayerGroup()
    {
        // A new BattleResult replaces the previous one, so team totals, flags and the star array
        // all start from that type's defaults for each summary.
        PUNSingleton.crrtBattleResult = new BattleResult();
        // Both lists start empty. The local player is added first so that friends[0] is that
        // player.
        PUNSingleton.crrtBattleResult.friends = new List<MultiplePlayerStatusBase>();
        PUNSingleton.crrtBattleResult.enemy = new List<MultiplePlayerStatusBase>();

        // 将自己或者自己的机器人进行分类
        for (int i = 0; i < gameplaymanager.allPlayerStatusList.Length; i++)
        {
            // Finds the first Friend-tagged entry owned locally and stops there. If no entry
            // matches, friends[0] ends up being the first non-local teammate added by the next
            // loop.
            if (gameplaymanager.allPlayerStatusList[i].m_rootTag == "Friend" && gameplaymanager.allPlayerStatusList[i].Obm_isMine)
            {
                PUNSingleton.crrtBattleResult.friends.Add(gameplaymanager.allPlayerStatusList[i]);
                break;
            }
        }
        // 将自己队伍和敌方队伍进行分类
        for (int i = 0; i < gameplaymanager.allPlayerStatusList.Length; i++)
        {
            // maxKill takes kills plus assists across every entry, whatever its tag.
            if (gameplaymanager.allPlayerStatusList[i].Obm_Kills + gameplaymanager.allPlayerStatusList[i].Obm_helps > maxKill)
            {
                maxKill = gameplaymanager.allPlayerStatusList[i].Obm_Kills + gameplaymanager.allPlayerStatusList[i].Obm_helps;
            }
            // Friend entries other than the local one are added here. The local player's kills and
            // deaths still count toward the team totals, because totals are summed for all Friend
            // entries.
            if (gameplaymanager.allPlayerStatusList[i].m_rootTag == "Friend")
            {
                if (!gameplaymanager.allPlayerStatusList[i].Obm_isMine)
                {
                    PUNSingleton.crrtBattleResult.friends.Add(gameplaymanager.allPlayerStatusList[i]);
                }
                PUNSingleton.crrtBattleResult.allKills_Friend += gameplaymanager.allPlayerStatusList[i].Obm_Kills;
                PUNSingleton.crrtBattleResult.allDeath_Friend += gameplaymanager.allPlayerStatusList[i].Obm_Deaths;
                // A friend's self-kills count as kills for the enemy. For example, a friend with 3
                // kills and 1 self-kill adds 3 to allKills_Friend and 1 to allKills_Enemy.
                PUNSingleton.crrtBattleResult.allKills_Enemy += gameplaymanager.allPlayerStatusList[i].Obm_SelfKill;
            }
            else if (gameplaymanager.allPlayerStatusList[i].m_rootTag == "Enemy")
            {
                // Enemy entries are listed in array order. Entries tagged neither Friend nor Enemy
                // only affect maxKill.
                PUNSingleton.crrtBattleResult.enemy.Add(gameplaymanager.allPlayerStatusList[i]);
                PUNSingleton.crrtBattleResult.allKills_Enemy += gameplaymanager.allPlayerStatusList[i].Obm_Kills;
                PUNSingleton.crrtBattleResult.allDeath_Enemy += gameplaymanager.allPlayerStatusList[i].Obm_Deaths;
                // An enemy's self-kills are credited to the friendly kill total, mirroring the
                // rule for friends.
                PUNSingleton.crrtBattleResult.allKills_Friend += gameplaymanager.allPlayerStatusList[i].Obm_SelfKill;
            }
        }
    }
    /// <summary>
    /// Scores every player and, except in Landlords, marks one MVP and one assist star and gives
    /// ranks across both teams. Other battle types leave all of these untouched.
    /// </summary>
    void Refresh_MVP()
    {
        //只有死亡竞赛模式,或者其他需要判断MVP的模式有效
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_AI ||
            PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3 ||
            PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Friend_3v3 ||
            PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2)
        {
            // Scores are computed for friends and enemies by the same formula, and the MVP flag is
            // cleared before selection.
            for (int i = 0; i < PUNSingleton.crrtBattleResult.friends.Count; i++)
            {
                // The score is (kills + assists) * 10 / deaths, with 0 deaths treated as 1,
                // truncated to an int, divided by 10 for one decimal, then plus kills. For
                // example, 4 kills, 3 assists and 2 deaths give 70 / 2 = 35, then 3.5 + 4 = 7.5.
                PUNSingleton.crrtBattleResult.friends[i].Obm_Kda = (int)((PUNSingleton.crrtBattleResult.friends[i].Obm_Kills + PUNSingleton.crrtBattleResult.friends[i].Obm_helps) * 10f / (PUNSingleton.crrtBattleResult.friends[i].Obm_Deaths == 0 ? 1f : PUNSingleton.crrtBattleResult.friends[i].Obm_Deaths)) / 10f + PUNSingleton.crrtBattleResult.friends[i].Obm_Kills;	//Kda += 击杀
                // Kda keeps a copy of the score. The ranking below sorts by Kda, not by Obm_Kda.
                PUNSingleton.crrtBattleResult.friends[i].Kda = PUNSingleton.crrtBattleResult.friends[i].Obm_Kda;
                PUNSingleton.crrtBattleResult.friends[i].Obm_isMVP = false;
            }

            for (int i = 0; i < PUNSingleton.crrtBattleResult.enemy.Count; i++)
            {
                // Same score formula for enemies. For example, 0 kills, 2 assists and 0 deaths
                // give 20 / 1 = 20, then 2.0 + 0 = 2.0.
                PUNSingleton.crrtBattleResult.enemy[i].Obm_Kda = (int)((PUNSingleton.crrtBattleResult.enemy[i].Obm_Kills + PUNSingleton.crrtBattleResult.enemy[i].Obm_helps) * 10f / (PUNSingleton.crrtBattleResult.enemy[i].Obm_Deaths == 0 ? 1f : PUNSingleton.crrtBattleResult.enemy[i].Obm_Deaths)) / 10f + PUNSingleton.crrtBattleResult.enemy[i].Obm_Kills;   //Kda += 击杀
                PUNSingleton.crrtBattleResult.enemy[i].Kda = PUNSingleton.crrtBattleResult.enemy[i].Obm_Kda;
                PUNSingleton.crrtBattleResult.enemy[i].Obm_isMVP = false;
            }

            // Landlords battles get scores but no MVP, assist star or rank.
            if (PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Arena_Landlords_1v2)
            {
                //Kda最高者为MVP
                float crrtKda = 0;
                // The best index starts at 0 and the comparisons below are strict. Ties keep the
                // earlier player, and a team whose best score is 0 reports index 0 with a best of
                // 0.
                int crrt_mostKda_index = 0;
                int crrt_mostHelp = 0;
                int crrt_mostHelp_index = 0;
                // One pass finds each team's highest score and highest assist count.
                for (int i = 0; i < PUNSingleton.crrtBattleResult.friends.Count; i++)
                {
                    if (crrtKda < PUNSingleton.crrtBattleResult.friends[i].Obm_Kda)
                    {
                        crrtKda = PUNSingleton.crrtBattleResult.friends[i].Obm_Kda;
                        crrt_mostKda_index = i;
                    }
                    // Assists are compared separately, so the assist star can go to a different
                    // player than the MVP.
                    if (crrt_mostHelp < PUNSingleton.crrtBattleResult.friends[i].Obm_helps)
                    {
                        crrt_mostHelp = PUNSingleton.crrtBattleResult.friends[i].Obm_helps;
                        crrt_mostHelp_index = i;
                    }
                }

                float enemy_crrtKda = 0;
                int enemy_crrt_mostKda_index = 0;
                int enemy_crrt_mostHelp = 0;
                int enemy_crrt_mostHelp_index = 0;
                // The same search runs over the enemy list.
                for (int i = 0; i < PUNSingleton.crrtBattleResult.enemy.Count; i++)
                {
                    if (enemy_crrtKda < PUNSingleton.crrtBattleResult.enemy[i].Obm_Kda)
                    {
                        enemy_crrtKda = PUNSingleton.crrtBattleResult.enemy[i].Obm_Kda;
                        enemy_crrt_mostKda_index = i;
                    }
                    if (enemy_crrt_mostHelp < PUNSingleton.crrtBattleResult.enemy[i].Obm_helps)
                    {
                        enemy_crrt_mostHelp = PUNSingleton.crrtBattleResult.enemy[i].Obm_helps;
                        enemy_crrt_mostHelp_index = i;
                    }
                }

                // The friendly best gets MVP only if it is nonzero and strictly higher than the
                // enemy best. On a tie, such as 7.5 against 7.5, the enemy's top player gets MVP
                // as long as that score is nonzero.
                if (crrtKda != 0 && PUNSingleton.crrtBattleResult.friends[crrt_mostKda_index].Obm_Kda > PUNSingleton.crrtBattleResult.enemy[enemy_crrt_mostKda_index].Obm_Kda)
                {
                    PUNSingleton.crrtBattleResult.friends[crrt_mostKda_index].Obm_isMVP = true;
                }
                else if (enemy_crrtKda != 0)
                {
                    PUNSingleton.crrtBattleResult.enemy[enemy_crrt_mostKda_index].Obm_isMVP = true;
                }

                // The assist star uses the same rule. The friendly leader needs a nonzero count
                // strictly above the enemy's best, otherwise the enemy leader gets it if their
                // count is nonzero.
                if (crrt_mostHelp != 0 && PUNSingleton.crrtBattleResult.friends[crrt_mostHelp_index].Obm_helps > PUNSingleton.crrtBattleResult.enemy[enemy_crrt_mostHelp_index].Obm_helps)
                {
                    PUNSingleton.crrtBattleResult.friends[crrt_mostHelp_index].Obm_isHelp = true;
                }
                else if (enemy_crrt_mostHelp != 0)
                {
                    PUNSingleton.crrtBattleResult.enemy[enemy_crrt_mostHelp_index].Obm_isHelp = true;
                }

                //对战斗双方进行统一排名
                List<MultiplePlayerStatusBase> BothSidesList = new List<MultiplePlayerStatusBase>();
                // Friends are added before enemies. OrderByDescending is a stable sort, so players
                // with equal Kda keep that order and friends rank ahead of enemies.
                BothSidesList.AddRange(PUNSingleton.crrtBattleResult.friends);
                BothSidesList.AddRange(PUNSingleton.crrtBattleResult.enemy);
                // Sorts a copy of the combined list, so the friends and enemy lists keep their
                // order.
                var orderBy = BothSidesList.OrderByDescending(ob => ob.Kda).ToArray();
                // A rank is the sorted position plus one, matched back by m_PlayerName. If two
                // players share a name, both get the rank of the later position.
                for (int i = 0; i < orderBy.Length; i++)
                {
                    for (int j = 0; j < PUNSingleton.crrtBattleResult.friends.Count; j++)
                    {
                        if (PUNSingleton.crrtBattleResult.friends[j].m_PlayerName == orderBy[i].m_PlayerName)
                        {
                            // The rank written here is what the Cup_3v3 rank score in
                            // RecordBattleHistory is based on.
                            PUNSingleton.crrtBattleResult.friends[j].Obm_Rank = i + 1;
                        }
                    }
                    for (int j = 0; j < PUNSingleton.crrtBattleResult.enemy.Count; j++)
                    {
                        if (PUNSingleton.crrtBattleResult.enemy[j].m_PlayerName == orderBy[i].m_PlayerName)
                        {

                            PUNSingleton.crrtBattleResult.enemy[j].Obm_Rank = i + 1;
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Sets win, the three stars and the team scores according to gameplayType, and counts awarded
    /// stars in tempStar. A disconnect ending at the bottom can override the win flag.
    /// </summary>
    void Refresh_StarAndWin()
    {
        // Start from zero stars and an assumed win. Each branch below only ever turns win off.
        CurrencySingleton.tempStar = 0;
        PUNSingleton.crrtBattleResult.win = true;

        // ESCAPE decides win from the local player's deaths alone, and awards no stars.
        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.ESCAPE)
        {
            if (PUNSingleton.crrtBattleResult.friends[0].Obm_Deaths > 0)
            {
                // A local death places the player one below the survivor count. With 2 survivors,
                // the rank is 3.
                PUNSingleton.crrtBattleResult.m_Rank = PUNSingleton.esp_SurvivorNum + 1;
                PUNSingleton.crrtBattleResult.win = false;
            }
            else
            {
                PUNSingleton.crrtBattleResult.m_Rank = 1;

                PUNSingleton.crrtBattleResult.win = true;
            }

        }
        else if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.RENBEVIA || PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.LANDLORD)
        {
            // Each star compares the team's kill total with the threshold table for the team size:
            // 1v1 for _1vIsOnline and _1vAI, 2v2 for _2V2 and _1vX, 3v3 for _3V3. If the 3v3
            // thresholds were 5, 10 and 15, a total of 12 would give stars 1, 1, 0 and tempStar 2.
            if (PUNSingleton.crrtBattleResult.allKills_Friend >= PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_1stStar && ((((PUNSingleton.selectedGamePlay.multiPlayerType) == MultiplePlayerType._1vIsOnline || PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vAI))))
            {
                PUNSingleton.crrtBattleResult.star[0] = 1;
                CurrencySingleton.tempStar++;
            }
            else if (PUNSingleton.crrtBattleResult.allKills_Friend >= PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_1stStar && (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._2V2 || PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vX))
            {
                PUNSingleton.crrtBattleResult.star[0] = 1;
                CurrencySingleton.tempStar++;
            }
            else if (PUNSingleton.crrtBattleResult.allKills_Friend >= PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_1stStar && PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._3V3)
            {
                PUNSingleton.crrtBattleResult.star[0] = 1;
                CurrencySingleton.tempStar++;
            }
            else
            {
                // Any other team size falls through to 0 for every star.
                PUNSingleton.crrtBattleResult.star[0] = 0;
            }

            // Second star, checked against the same tables with their second-star thresholds.
            if (PUNSingleton.crrtBattleResult.allKills_Friend >= PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_2ndStar && ((((PUNSingleton.selectedGamePlay.multiPlayerType) == MultiplePlayerType._1vIsOnline || PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vAI))))
            {
                PUNSingleton.crrtBattleResult.star[1] = 1;
                CurrencySingleton.tempStar++;
            }

            else if (PUNSingleton.crrtBattleResult.allKills_Friend >= PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_2ndStar && (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._2V2 || PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vX))
            {
                PUNSingleton.crrtBattleResult.star[1] = 1;
                CurrencySingleton.tempStar++;
            }
            else if (PUNSingleton.crrtBattleResult.allKills_Friend >= PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_2ndStar && PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._3V3)
            {
                PUNSingleton.crrtBattleResult.star[1] = 1;
                CurrencySingleton.tempStar++;
            }
            else
            {
                PUNSingleton.crrtBattleResult.star[1] = 0;
            }

            // Third star, same tables, third-star thresholds.
            if (PUNSingleton.crrtBattleResult.allKills_Friend >= PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_3rdStar && (((PUNSingleton.selectedGamePlay.multiPlayerType) == MultiplePlayerType._1vIsOnline || PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vAI)))
            {
                PUNSingleton.crrtBattleResult.star[2] = 1;
                CurrencySingleton.tempStar++;
            }
            else if (PUNSingleton.crrtBattleResult.allKills_Friend >= PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_3rdStar && (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._2V2 || PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vX))
            {
                PUNSingleton.crrtBattleResult.star[2] = 1;
                CurrencySingleton.tempStar++;
            }
            else if (PUNSingleton.crrtBattleResult.allKills_Friend >= PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_3rdStar && PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._3V3)
            {
                PUNSingleton.crrtBattleResult.star[2] = 1;
                CurrencySingleton.tempStar++;
            }
            else
            {
                PUNSingleton.crrtBattleResult.star[2] = 0;
            }

            // The battle is lost with fewer kills than the enemy or with no first star. Equal kill
            // totals still win if the first star was earned.
            if (PUNSingleton.crrtBattleResult.allKills_Friend < PUNSingleton.crrtBattleResult.allKills_Enemy || PUNSingleton.crrtBattleResult.star[0] == 0)
            {
                PUNSingleton.crrtBattleResult.win = false;
            }

            // When the battle ended by a disconnect, a win exactly one kill short of the third
            // star is granted that star. This applies to _1vIsOnline, _2V2 and _3V3, but not to
            // _1vAI or _1vX.
            if (PUNSingleton.multipleBattleFinishType == BattleFinishType.someonedisconnect && PUNSingleton.crrtBattleResult.win && PUNSingleton.crrtBattleResult.star[2] == 0)
            {

                if (PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_3rdStar - PUNSingleton.crrtBattleResult.allKills_Friend == 1 && PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vIsOnline
                   || (PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_3rdStar - PUNSingleton.crrtBattleResult.allKills_Friend == 1 && PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._2V2
                   || PUNSingleton.RENBEVIA_howtowin_3v3.MOH_killNum_3rdStar - PUNSingleton.crrtBattleResult.allKills_Friend == 1 && PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._3V3))
                {
                    PUNSingleton.crrtBattleResult.star[2] = 1;

                    CurrencySingleton.tempStar++;
                }
            }

            // The displayed scores for this mode are the two kill totals.
            PUNSingleton.crrtBattleResult.finalScore_Friend = PUNSingleton.crrtBattleResult.allKills_Friend;
            PUNSingleton.crrtBattleResult.finalScore_Enemy = PUNSingleton.crrtBattleResult.allKills_Enemy;
        }
        else if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.TUG)
        {

            // The escort master object supplies the three distance thresholds for the stars.
            GameMaster_EscortLevel gamemaster_escort = (GameMaster_EscortLevel)FindObjectOfType(typeof(GameMaster_EscortLevel));

            // The loop breaks after its first pass, so only friends[0], the local player, is
            // checked.
            foreach (MultiplePlayerStatusBase item in PUNSingleton.crrtBattleResult.friends)
            {
                // The checks are cumulative. A distance past the second threshold but short of the
                // third gives stars 0 and 1 and adds 2 to tempStar.
                if (item.Obm_maxDistance >= gamemaster_escort.Obdis_Star_1)
                {
                    PUNSingleton.crrtBattleResult.star[0] = 1;
                    CurrencySingleton.tempStar++;
                }
                if (item.Obm_maxDistance >= gamemaster_escort.Obdis_Star_2)
                {
                    PUNSingleton.crrtBattleResult.star[1] = 1;
                    CurrencySingleton.tempStar++;
                }
                if (item.Obm_maxDistance >= gamemaster_escort.Obdis_Star_3)
                {
                    PUNSingleton.crrtBattleResult.star[2] = 1;
                    CurrencySingleton.tempStar++;
                }
                break;
            }

            // Win and score come from index 0 of each list. The battle is lost only when the
            // friendly distance is strictly smaller, so equal distances count as a win.
            PUNSingleton.crrtBattleResult.distance_Friend = PUNSingleton.crrtBattleResult.friends[0].Obm_maxDistance;
            PUNSingleton.crrtBattleResult.distance_Enemy = PUNSingleton.crrtBattleResult.enemy[0].Obm_maxDistance;

            if (PUNSingleton.crrtBattleResult.distance_Friend < PUNSingleton.crrtBattleResult.distance_Enemy)
            {
                PUNSingleton.crrtBattleResult.win = false;
            }

            // Distances are truncated to whole numbers for the displayed scores.
            PUNSingleton.crrtBattleResult.finalScore_Friend = (int)PUNSingleton.crrtBattleResult.distance_Friend;
            PUNSingleton.crrtBattleResult.finalScore_Enemy = (int)PUNSingleton.crrtBattleResult.distance_Enemy;

        }
        else if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.PENNON)
        {

            // Flags are owned by 1 or -1. Which value belongs to the local side depends on whether
            // the local team index equals the master client's team index.
            int friend_flagnum = 0;

            for (int i = 0; i < 3; i++)
            {
                PUNSingleton.crrtBattleResult.star[i] = 0;

                // Same team as the master client: flags with value 1 are friendly.
                if (PUNSingleton.OblocalPlayerTeamIndex == PUNSingleton.ObMasterClientTeamIndex)
                {
                    if (gameplaymanager.Obm_flagBelong[i] == 1)
                    {
                        friend_flagnum++;
                    }
                }
                else if (PUNSingleton.OblocalPlayerTeamIndex != PUNSingleton.ObMasterClientTeamIndex)
                {
                    if (gameplaymanager.Obm_flagBelong[i] == -1)
                    {
                        friend_flagnum++;
                    }
                }
            }

            // Stars fill from index 0, one per friendly flag. Two friendly flags give star[0] and
            // star[1] and add 2 to tempStar.
            for (int i = 0; i < 3; i++)
            {
                if (i < friend_flagnum)
                {

                    PUNSingleton.crrtBattleResult.star[i] = 1;
                    CurrencySingleton.tempStar++;
                }
            }

            // The flag counts for each side use the same ownership mapping. Slots holding any
            // other value count for neither side.
            for (int i = 0; i < 3; i++)
            {

                if (PUNSingleton.OblocalPlayerTeamIndex == PUNSingleton.ObMasterClientTeamIndex)
                {
                    if (gameplaymanager.Obm_flagBelong[i] == 1)
                    {
                        PUNSingleton.crrtBattleResult.flag_Friend += 1;
                    }
                    if (gameplaymanager.Obm_flagBelong[i] == -1)
                    {
                        PUNSingleton.crrtBattleResult.flag_Enemy += 1;
                    }
                }
                else if (PUNSingleton.OblocalPlayerTeamIndex != PUNSingleton.ObMasterClientTeamIndex)
                {
                    if (gameplaymanager.Obm_flagBelong[i] == 1)
                    {
                        PUNSingleton.crrtBattleResult.flag_Enemy += 1;
                    }
                    if (gameplaymanager.Obm_flagBelong[i] == -1)
                    {
                        PUNSingleton.crrtBattleResult.flag_Friend += 1;
                    }
                }

            }

            // The battle is lost with fewer flags than the enemy, or with no flag at all. A tie of
            // at least one flag each is a win.
            if (PUNSingleton.crrtBattleResult.flag_Friend < PUNSingleton.crrtBattleResult.flag_Enemy || PUNSingleton.crrtBattleResult.flag_Friend < 1)
            {
                PUNSingleton.crrtBattleResult.win = false;
            }

            PUNSingleton.crrtBattleResult.finalScore_Friend = PUNSingleton.crrtBattleResult.flag_Friend;
            PUNSingleton.crrtBattleResult.finalScore_Enemy = PUNSingleton.crrtBattleResult.flag_Enemy;

        }
        else if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.CAREER)
        {

            // The career master object supplies levelType and npcNumber.
            GameMaster_CareerLevel gamemaster_career = (GameMaster_CareerLevel)FindObjectOfType(typeof(GameMaster_CareerLevel));

            // For the 占旗 level type, stars are awarded only when no friendly player died. The
            // number of stars equals the number of flag slots holding 1, across the whole
            // Obm_flagBelong array.
            if (gamemaster_career.levelType == CareerLevelType.占旗)
            {
                if (PUNSingleton.crrtBattleResult.allDeath_Friend == 0)
                {
                    int side_num = 0;
                    for (int i = 0; i < gameplaymanager.Obm_flagBelong.Length; i++)
                    {
                        if (gameplaymanager.Obm_flagBelong[i] == 1)
                        {
                            side_num++;
                        }
                    }
                    for (int i = 0; i < PUNSingleton.crrtBattleResult.star.Length; i++)
                    {
                        if (i < side_num)
                        {
                            PUNSingleton.crrtBattleResult.star[i] = 1;

                            int index = 0;
                            // The level index selects a save group by integer division, and the
                            // position in the group is the remainder minus one. For example, 205
                            // falls in the 200 group at lvl[4]. The 300 test is checked first and
                            // also matches 300 to 599.
                            if (PUNSingleton.crrtSelectCareerLevelIndex / 300 == 1)
                            {
                                index = PUNSingleton.crrtSelectCareerLevelIndex % 300 - 1;
                                // strget records which stars this level has ever earned. It is
                                // only set here, never cleared.
                                PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[index].strget[i] = 1;
                            }
                            else if (PUNSingleton.crrtSelectCareerLevelIndex / 200 == 1)
                            {
                                index = PUNSingleton.crrtSelectCareerLevelIndex % 200 - 1;
                                PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[index].strget[i] = 1;
                            }
                            else if (PUNSingleton.crrtSelectCareerLevelIndex / 100 == 1)
                            {
                                index = PUNSingleton.crrtSelectCareerLevelIndex % 100 - 1;
                                PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[index].strget[i] = 1;
                            }

                        }
                    }
                }
            }
            else
            {
                // Other level types always award star 0 and save it. A friendly death still makes
                // the battle a loss in the check below.
                PUNSingleton.crrtBattleResult.star[0] = 1;
                int index = 0;
                if (PUNSingleton.crrtSelectCareerLevelIndex / 300 == 1)
                {
                    index = PUNSingleton.crrtSelectCareerLevelIndex % 300 - 1;
                    PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[index].strget[0] = 1;
                }
                else if (PUNSingleton.crrtSelectCareerLevelIndex / 200 == 1)
                {
                    index = PUNSingleton.crrtSelectCareerLevelIndex % 200 - 1;
                    PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[index].strget[0] = 1;
                }
                else if (PUNSingleton.crrtSelectCareerLevelIndex / 100 == 1)
                {
                    index = PUNSingleton.crrtSelectCareerLevelIndex % 100 - 1;
                    PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[index].strget[0] = 1;
                }

                // Star 1 needs the team's kill total to reach the level's npcNumber.
                if (PUNSingleton.crrtBattleResult.allKills_Friend >= gamemaster_career.npcNumber)
                {
                    PUNSingleton.crrtBattleResult.star[1] = 1;

                    index = 0;
                    if (PUNSingleton.crrtSelectCareerLevelIndex / 300 == 1)
                    {
                        index = PUNSingleton.crrtSelectCareerLevelIndex % 300 - 1;
                        PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[index].strget[1] = 1;
                    }
                    else if (PUNSingleton.crrtSelectCareerLevelIndex / 200 == 1)
                    {
                        index = PUNSingleton.crrtSelectCareerLevelIndex % 200 - 1;
                        PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[index].strget[1] = 1;
                    }
                    else if (PUNSingleton.crrtSelectCareerLevelIndex / 100 == 1)
                    {
                        index = PUNSingleton.crrtSelectCareerLevelIndex % 100 - 1;
                        PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[index].strget[1] = 1;
                    }
                }
                else
                {
                    PUNSingleton.crrtBattleResult.star[1] = 0;
                }

                // Star 2 goes to a local player with zero deaths. The loop stops at the first
                // local entry.
                PUNSingleton.crrtBattleResult.star[2] = 0;
                foreach (MultiplePlayerStatusBase item in PUNSingleton.crrtBattleResult.friends)
                {
                    if (item.Obm_isMine && item.Obm_Deaths == 0)
                    {

                        PUNSingleton.crrtBattleResult.star[2] = 1;

                        index = 0;
                        if (PUNSingleton.crrtSelectCareerLevelIndex / 300 == 1)
                        {
                            index = PUNSingleton.crrtSelectCareerLevelIndex % 300 - 1;
                            PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[index].strget[2] = 1;
                        }
                        else if (PUNSingleton.crrtSelectCareerLevelIndex / 200 == 1)
                        {
                            index = PUNSingleton.crrtSelectCareerLevelIndex % 200 - 1;
                            PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[index].strget[2] = 1;
                        }
                        else if (PUNSingleton.crrtSelectCareerLevelIndex / 100 == 1)
                        {
                            index = PUNSingleton.crrtSelectCareerLevelIndex % 100 - 1;
                            PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[index].strget[2] = 1;
                        }
                        break;
                    }
                }
            }
            // Career wins need zero friendly deaths and the first star. This applies to both level
            // types.
            if (PUNSingleton.crrtBattleResult.allDeath_Friend > 0 || PUNSingleton.crrtBattleResult.star[0] != 1)
            {
                PUNSingleton.crrtBattleResult.win = false;
            }

            // Unlike the other modes, career counts tempStar once, here, from the final star
            // array.
            for (int i = 0; i < PUNSingleton.crrtBattleResult.star.Length; i++)
            {
                if (PUNSingleton.crrtBattleResult.star[i] == 1)
                {
                    CurrencySingleton.tempStar++;
                }
            }

            // Cleared for every career battle. It becomes true only when a win with all three
            // stars first earns the level's fragment reward.
            PUNSingleton.b_uploadCareerGetCoin = false;
            if (PUNSingleton.crrtBattleResult.win)
            {
                if (PUNSingleton.crrtSelectCareerLevelIndex / 300 == 1)
                {
                    int index = PUNSingleton.crrtSelectCareerLevelIndex % 300 - 1;
                    // The level is updated and uploaded while it is still locked or its fragment
                    // is unclaimed. A level already unlocked with its fragment taken skips the
                    // upload.
                    if (PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[index].unlocked == 0 ||
                         PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[index].frgmget == 0)
                    {
                        PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[index].unlocked = 1;

                        // 达成3星目标开启全成就奖励
                        if (CurrencySingleton.tempStar == 3)
                        {
                            PUNSingleton.b_uploadCareerGetCoin = true;
                            PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[index].frgmget = 1;
                        }
                        gamemanager.rabbitmqclientmanager.WriteCareerInfo(PUNSingleton.crrtSelectCareerLevelIndex, PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[index].unlocked,
                            PlayerGameDataSingleton.playergamedata_careerlvl_300.lvl[index].frgmget, CurrencySingleton.tempStar);
                    }
                    // ulcklvl only rises, to the level's position plus two in index terms. For
                    // example, winning level 305 raises it to at least 6.
                    if (PlayerGameDataSingleton.playergamedata_careerlvl_300.ulcklvl < PUNSingleton.crrtSelectCareerLevelIndex % 300 + 1)
                    {
                        PlayerGameDataSingleton.playergamedata_careerlvl_300.ulcklvl = PUNSingleton.crrtSelectCareerLevelIndex % 300 + 1;
                    }

                }
                else if (PUNSingleton.crrtSelectCareerLevelIndex / 200 == 1)
                {
                    int index = PUNSingleton.crrtSelectCareerLevelIndex % 200 - 1;
                    if (PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[index].unlocked == 0 ||
                         PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[index].frgmget == 0)
                    {
                        // The 200 group follows the same unlock, fragment and upload rules.
                        PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[index].unlocked = 1;

                        // 达成3星目标开启全成就奖励
                        if (CurrencySingleton.tempStar == 3)
                        {
                            PUNSingleton.b_uploadCareerGetCoin = true;
                            PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[index].frgmget = 1;
                        }
                        gamemanager.rabbitmqclientmanager.WriteCareerInfo(PUNSingleton.crrtSelectCareerLevelIndex, PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[index].unlocked,
                            PlayerGameDataSingleton.playergamedata_careerlvl_200.lvl[index].frgmget, CurrencySingleton.tempStar);
                    }
                    // The same one-way raise applies to the 200 group, so winning level 203 sets
                    // it to at least 4.
                    if (PlayerGameDataSingleton.playergamedata_careerlvl_200.ulcklvl < PUNSingleton.crrtSelectCareerLevelIndex % 200 + 1)
                    {
                        PlayerGameDataSingleton.playergamedata_careerlvl_200.ulcklvl = PUNSingleton.crrtSelectCareerLevelIndex % 200 + 1;
                    }

                }
                else if (PUNSingleton.crrtSelectCareerLevelIndex / 100 == 1)
                {
                    int index = PUNSingleton.crrtSelectCareerLevelIndex % 100 - 1;
                    if (PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[index].unlocked == 0 ||
                         PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[index].frgmget == 0)
                    {
                        // The 100 group follows the same unlock, fragment and upload rules.
                        PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[index].unlocked = 1;

                        // 达成3星目标开启全成就奖励
                        if (CurrencySingleton.tempStar == 3)
                        {
                            PUNSingleton.b_uploadCareerGetCoin = true;
                            PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[index].frgmget = 1;
                        }
                        gamemanager.rabbitmqclientmanager.WriteCareerInfo(PUNSingleton.crrtSelectCareerLevelIndex, PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[index].unlocked,
                            PlayerGameDataSingleton.playergamedata_careerlvl_100.lvl[index].frgmget, CurrencySingleton.tempStar);
                    }
                    // For the 100 group, winning level 101 raises ulcklvl to 2, which the career
                    // unlock check in CheckAchievementStatus looks for.
                    if (PlayerGameDataSingleton.playergamedata_careerlvl_100.ulcklvl < PUNSingleton.crrtSelectCareerLevelIndex % 100 + 1)
                    {
                        PlayerGameDataSingleton.playergamedata_careerlvl_100.ulcklvl = PUNSingleton.crrtSelectCareerLevelIndex % 100 + 1;
                    }

                }
            }
        }
        else if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS)
        {
            // A dead first boss gives all three stars and replaces the star array with a new
            // three-element one.
            if (gameplaymanager.gamemaster_boss.baseBossManagers[0].characterstatus == FightingCharacterStatus.DEAD)
            {
                CurrencySingleton.tempStar = 3;
                PUNSingleton.crrtBattleResult.star = new int[3] { 1, 1, 1 };
            }
            else
            {

                // A fresh status is the fallback when no entry matches. Otherwise the last entry
                // whose Obm_heroId, divided by 10000, equals 1 is used, which covers ids 10000 to
                // 19999.
                MultiplePlayerStatusBase playerstatus = new MultiplePlayerStatusBase();
                for (int i = 0; i < gameplaymanager.allPlayerStatusList.Length; i++)
                {
                    if (gameplaymanager.allPlayerStatusList[i].Obm_heroId / 10000 == 1)
                    {
                        playerstatus = gameplaymanager.allPlayerStatusList[i];
                    }
                }

                if (gameplaymanager.allPlayerStatusList == null || gameplaymanager.allPlayerStatusList.Length == 0)
                {
                    PUNSingleton.crrtBattleResult.star[0] = 0;
                    PUNSingleton.crrtBattleResult.star[1] = 0;
                    PUNSingleton.crrtBattleResult.star[2] = 0;
                }
                else if (playerstatus.Obm_CrrtHP >= playerstatus.Obm_InitialHP)
                {
                    PUNSingleton.crrtBattleResult.star[0] = 0;
                    PUNSingleton.crrtBattleResult.star[1] = 0;
                    PUNSingleton.crrtBattleResult.star[2] = 0;
                }
                else
                {
                    // Star 0 needs HP at or below (1 - rate) of the initial value. With 1000
                    // initial HP and a rate of 0.3, that means HP of 700 or less. Star 1 uses the
                    // second rate in the same way.
                    if (playerstatus.Obm_CrrtHP <= (1 - gameplaymanager.gamemaster_boss.ObdamageRate_1star) * playerstatus.Obm_InitialHP)
                    {
                        PUNSingleton.crrtBattleResult.star[0] = 1;
                        CurrencySingleton.tempStar++;
                    }
                    if (playerstatus.Obm_CrrtHP <= (1 - gameplaymanager.gamemaster_boss.ObdamageRate_2star) * playerstatus.Obm_InitialHP)
                    {
                        PUNSingleton.crrtBattleResult.star[1] = 1;
                        CurrencySingleton.tempStar++;
                    }
                    // Star 2 needs that entry's HP at zero or below.
                    if (playerstatus.Obm_CrrtHP <= 0)
                    {
                        PUNSingleton.crrtBattleResult.star[2] = 1;
                        CurrencySingleton.tempStar++;
                    }
                }
            }

            // BOSS battles are won only with star 2.
            if (PUNSingleton.crrtBattleResult.star[2] == 0)
            {
                PUNSingleton.crrtBattleResult.win = false;
            }
        }

        // In every mode except BOSS, a disconnect ending forces a win after all the rules above,
        // including an ESCAPE death. Stars and scores are left as computed.
        if (PUNSingleton.multipleBattleFinishType == BattleFinishType.someonedisconnect && PUNSingleton.selectedGamePlay.gameplayType != GamePlayType.BOSS)
        {
            PUNSingleton.crrtBattleResult.win = true;
        }
    }
    /// <summary>
    /// Sets the two flags that control cup scoring and friendly handling, and counts battles for
    /// cup and arena types. Battle types not listed keep the BattleResult defaults and are not
    /// counted.
    /// </summary>
    void RefreshCountTriggers()
    {

        // Cup types count toward crrtBattleNum and enable cup score changes in Caculate_DeltaCups.
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_AI || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_1v1
            || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_2v2 || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
        {
            PUNSingleton.crrtBattleNum++;
            PUNSingleton.crrtBattleResult.b_CountCupNum = true;
            PUNSingleton.crrtBattleResult.b_FriendlyMode = false;
        }
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Friend_1v1
            || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Friend_2v2
            || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Friend_3v3)
        {
            // Friendly battles set b_FriendlyMode. That flag is saved in the history and makes
            // CheckAchievementStatus return before the MVP, assist and win rewards.
            PUNSingleton.crrtBattleResult.b_CountCupNum = false;
            PUNSingleton.crrtBattleResult.b_FriendlyMode = true;
        }
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2
            || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Team_2v2
            || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_1v1
            || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_1P
            || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_2P)
        {
            // Arena types count as battles but never change the cup score.
            PUNSingleton.crrtBattleNum++;
            PUNSingleton.crrtBattleResult.b_CountCupNum = false;
            PUNSingleton.crrtBattleResult.b_FriendlyMode = false;
        }
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_BOSS_1P
         || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_BOSS_2P)
        {
            // Casual boss battles clear both flags and are not counted.
            PUNSingleton.crrtBattleResult.b_CountCupNum = false;
            PUNSingleton.crrtBattleResult.b_FriendlyMode = false;
        }
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Career
          || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Training)
        {
            // Career and training battles are likewise not counted and clear both flags.
            PUNSingleton.crrtBattleResult.b_CountCupNum = false;
            PUNSingleton.crrtBattleResult.b_FriendlyMode = false;
        }
    }

    // 计算战力积分
    void Caculate_DeltaCups()
    {
        // Only Cup_3v3 changes the cup score. The base gain comes from the tier's ELO settings,
        // with K doubled while the placement stage (sttlmtch == 1) is active.
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
        {
            if (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch == 1)
            {
                PUNSingleton.ObPlayerDeltaCupThisBattle = SystemSingleton.EloDeltaCupNum(1, (gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].ELO.K * 2), PUNSingleton.ObplayerDeltaCups);
            }
            else
            {
                PUNSingleton.ObPlayerDeltaCupThisBattle = SystemSingleton.EloDeltaCupNum(1, gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].ELO.K, PUNSingleton.ObplayerDeltaCups);
            }

            if (PUNSingleton.crrtBattleResult.win)
            {
                // A win scales the base by stars out of 3, using integer division. A base of 20
                // with 2 stars gives 40 / 3 = 13.
                PUNSingleton.ObPlayerDeltaCupThisBattle = CurrencySingleton.tempStar * PUNSingleton.ObPlayerDeltaCupThisBattle / 3;

                if (PUNSingleton.crrtBattleResult.b_CountCupNum)
                {
                    // btpwr moves only when b_CountCupNum is set, and maxcup keeps the highest
                    // value btpwr has reached.
                    PlayerSingleton.antiplayerbasedata.btpwr += PUNSingleton.ObPlayerDeltaCupThisBattle;
                    if (PlayerSingleton.antiplayerbasedata.maxcup < PlayerSingleton.antiplayerbasedata.btpwr)
                    {
                        PlayerSingleton.antiplayerbasedata.maxcup = PlayerSingleton.antiplayerbasedata.btpwr;
                    }
                }
            }
            else
            {
                if (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch == 1)
                {
                    // A placement loss subtracts the remainder of the doubled K, scaled by
                    // XIfLose. With K 15 (doubled to 30), a base of 20 and XIfLose 0.5, that is
                    // -(int)(10 * 0.5) = -5.
                    PUNSingleton.ObPlayerDeltaCupThisBattle = -(int)(((gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].ELO.K * 2) - PUNSingleton.ObPlayerDeltaCupThisBattle) * gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].ELO.XIfLose);
                }
                else
                {
                    // A normal loss uses the single K, with the same remainder and scaling.
                    PUNSingleton.ObPlayerDeltaCupThisBattle = -(int)((gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].ELO.K - PUNSingleton.ObPlayerDeltaCupThisBattle) * gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].ELO.XIfLose);
                }

                if (PUNSingleton.crrtBattleResult.b_CountCupNum)
                {
                    // The negative delta lowers btpwr. On a loss the maxcup check can only match
                    // an earlier higher value.
                    PlayerSingleton.antiplayerbasedata.btpwr += PUNSingleton.ObPlayerDeltaCupThisBattle;
                    if (PlayerSingleton.antiplayerbasedata.maxcup < PlayerSingleton.antiplayerbasedata.btpwr)
                    {
                        PlayerSingleton.antiplayerbasedata.maxcup = PlayerSingleton.antiplayerbasedata.btpwr;
                    }
                }
            }
            // Cup_3v3 adds the local player's kills to the lifetime hero-kill tally, whatever the
            // result.
            PlayerSingleton.antiplayerbasedata.killheronum += PUNSingleton.crrtBattleResult.friends[0].Obm_Kills;
        }
    }

    /// <summary>
    /// Counts use of the hero, skin and weapons taken into battle, updates the favorite hero and
    /// weapon, and bumps the arena and overall win counters. Cup_AI battles change nothing here.
    /// </summary>
    void RecordPlayerBaseDataInfo()
    {
        if(PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_AI)
        {
            return; 
        }

        // The lookup returns -1 for a hero that is not in the list. In that case the hero's use
        // count and upload are skipped, and so is the favorite comparison.
        int crrtHeroArrlistIndex = gamemanager.CharacterIndex_To_ArrayListIndex(PUNSingleton.ObtakingHero);
        if (crrtHeroArrlistIndex != -1)
        {
            // The use count is incremented before the upload, so the server gets the new count
            // along with the hero's unchanged fields.
            PlayerGameDataSingleton.antiplayergamedata_hero[crrtHeroArrlistIndex].usdN++;
            gamemanager.rabbitmqclientmanager.WriteHeroInfo(PUNSingleton.ObtakingHero, PlayerGameDataSingleton.antiplayergamedata_hero[crrtHeroArrlistIndex].unlckd,
                PlayerGameDataSingleton.antiplayergamedata_hero[crrtHeroArrlistIndex].clvl, PlayerGameDataSingleton.antiplayergamedata_hero[crrtHeroArrlistIndex].cfgm,
                PlayerGameDataSingleton.antiplayergamedata_hero[crrtHeroArrlistIndex].cOlkIdx,
                PlayerGameDataSingleton.antiplayergamedata_hero[crrtHeroArrlistIndex].usdN);
        }

        // The skin is found by the outlook id the player took into battle.
        int crrtHeroSkinsArrlistIndex = gamemanager.OutlookIndex_To_ArrayListIndex(PUNSingleton.ObtakingHeroOutlookId);
        if (crrtHeroSkinsArrlistIndex != -1)
        {
            // Skins count battles in cbtln and upload their full record after the increment.
            PlayerGameDataSingleton.antiplayergamedata_heroskin[crrtHeroSkinsArrlistIndex].cbtln++;
            gamemanager.rabbitmqclientmanager.WriteSkinInfo(PlayerGameDataSingleton.antiplayergamedata_heroskin[crrtHeroSkinsArrlistIndex].ID,
                PlayerGameDataSingleton.antiplayergamedata_heroskin[crrtHeroSkinsArrlistIndex].lkd,
                PlayerGameDataSingleton.antiplayergamedata_heroskin[crrtHeroSkinsArrlistIndex].clvl,
                PlayerGameDataSingleton.antiplayergamedata_heroskin[crrtHeroSkinsArrlistIndex].cbtln,
                PlayerGameDataSingleton.antiplayergamedata_heroskin[crrtHeroSkinsArrlistIndex].cfgm);
        }

        // A stored favorite of 0 is treated as unset and replaced by the current hero.
        if (PlayerSingleton.pPlayerBase.hbbyhero == 0)
        {
            PlayerSingleton.pPlayerBase.hbbyhero = PUNSingleton.ObtakingHero;
        }
        else
        {
            int heroin_arrindex = gamemanager.CharacterIndex_To_ArrayListIndex(PlayerSingleton.pPlayerBase.hbbyhero);
            if (heroin_arrindex != -1 && crrtHeroArrlistIndex != -1)
            {
                // The favorite changes only when the current hero has been used strictly more
                // times. Equal counts keep the old favorite.
                if (PlayerGameDataSingleton.antiplayergamedata_hero[heroin_arrindex].usdN < PlayerGameDataSingleton.antiplayergamedata_hero[crrtHeroArrlistIndex].usdN)
                {
                    PlayerSingleton.pPlayerBase.hbbyhero = PUNSingleton.ObtakingHero;
                }
            }
        }

        // Each non-null weapon taken is counted.
        if (PUNSingleton.takingWeaponList != null)
        {
            for (int i = 0; i < PUNSingleton.takingWeaponList.Count; i++)
            {
                if (PUNSingleton.takingWeaponList[i] != null)
                {
                    int crrtWeaponArrListIndex = gamemanager.WeaponIndex_To_ArrayListIndex(PUNSingleton.takingWeaponList[i].ObIndex);
                    // Looked up again on every pass, because an earlier weapon in this loop may
                    // have just become the favorite.
                    int heroin_wpn_arrindex = gamemanager.WeaponIndex_To_ArrayListIndex(PlayerSingleton.pPlayerBase.hbbywpn);
                    if (crrtWeaponArrListIndex != -1)
                    {
                        PlayerGameDataSingleton.antiplayergamedata_weapon[crrtWeaponArrListIndex].usdN++;
                        // A favorite that cannot be found is replaced outright. Otherwise it
                        // changes only when this weapon has strictly more uses.
                        if (heroin_wpn_arrindex == -1)
                        {
                            PlayerSingleton.pPlayerBase.hbbywpn = PUNSingleton.takingWeaponList[i].ObIndex;
                        }
                        else if (PlayerGameDataSingleton.antiplayergamedata_weapon[heroin_wpn_arrindex].usdN < PlayerGameDataSingleton.antiplayergamedata_weapon[crrtWeaponArrListIndex].usdN)
                        {
                            PlayerSingleton.pPlayerBase.hbbywpn = PUNSingleton.takingWeaponList[i].ObIndex;
                        }

                        // The weapon record is uploaded after its use count and the favorite check
                        // are done.
                        gamemanager.rabbitmqclientmanager.WriteWeaponInfo(PUNSingleton.takingWeaponList[i].ObIndex, PlayerGameDataSingleton.antiplayergamedata_weapon[crrtWeaponArrListIndex].unlckd, PlayerGameDataSingleton.antiplayergamedata_weapon[crrtWeaponArrListIndex].clvl, PlayerGameDataSingleton.antiplayergamedata_weapon[crrtWeaponArrListIndex].cfgm, PlayerGameDataSingleton.antiplayergamedata_weapon[crrtWeaponArrListIndex].cOlkIdx, PlayerGameDataSingleton.antiplayergamedata_weapon[crrtWeaponArrListIndex].usdN);
                    }
                }
            }
        }

        // Landlords and team 2v2 arena battles increase the arena battle count, and the arena win
        // count on a win.
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2 || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Team_2v2)
        {
            PlayerSingleton.antiplayerbasedata.arnmax++;
            if (PUNSingleton.crrtBattleResult.win)
            {
                PlayerSingleton.antiplayerbasedata.arnwin++;
            }
        }

        // maxwin counts wins from every battle type that reaches this point.
        if (PUNSingleton.crrtBattleResult.win)
        {
            PlayerSingleton.antiplayerbasedata.maxwin++;
        }
    }
    //保存战场记录
    void RecordBattleHistory()
    {
        // Career and training battles skip the history. The braver score below is still reset for
        // them.
        if (PUNSingleton.selectedGamePlay.gameplayType != GamePlayType.CAREER && PUNSingleton.selectedGamePlay.gameplayType != GamePlayType.TRAINING)
        {

            if (PUNSingleton.crrtBattleResult.win)
            {
                // The stored Cup_3v3 win counter goes up on a win and down on a loss, and is then
                // saved.
                if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
                {
                    PlayerSingleton.battleWin++;
                    PlayerSingleton.SetBattleWinNum();
                }
            }
            else
            {
                if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
                {
                    PlayerSingleton.battleWin--;
                    PlayerSingleton.SetBattleWinNum();
                }
            }

            // A separate GamePlayBase holds just the three type fields of the selected gameplay.
            GamePlayBase _gameplaybase = new GamePlayBase()
            {
                gameplayType = PUNSingleton.selectedGamePlay.gameplayType,
                battlenameType = PUNSingleton.selectedGamePlay.battlenameType,
                multiPlayerType = PUNSingleton.selectedGamePlay.multiPlayerType,
            };
            // The record stores this battle's teams, time, cup change, result, friendly flag and
            // star count. The streak count below reads its gamePlay and b_Win.
            BattleRecordBase crrt_battlerecord = new BattleRecordBase()
            {
                friendinfo = PUNSingleton.crrtBattleResult.friends,
                enemyinfo = PUNSingleton.crrtBattleResult.enemy,
                battleTimeValue = GameTimeSingleton.now().ToString(),
                gamePlay = _gameplaybase,
                deltaCupNum = PUNSingleton.ObPlayerDeltaCupThisBattle,
                b_Win = PUNSingleton.crrtBattleResult.win,
                b_FriendBattle = PUNSingleton.crrtBattleResult.b_FriendlyMode,
                getStarNum = CurrencySingleton.tempStar
            };

            // The history list is created on first use.
            if (BattleRecordSingleton.battleRecords == null)
            {
                BattleRecordSingleton.battleRecords = new List<BattleRecordBase>();
            }

            // The oldest record is dropped once 20 are stored, so a list of 20 stays at 20 after
            // the append.
            if (BattleRecordSingleton.battleRecords != null && BattleRecordSingleton.battleRecords.Count >= 20)
            {
                BattleRecordSingleton.battleRecords.Remove(BattleRecordSingleton.battleRecords[0]);
            }
            BattleRecordSingleton.battleRecords.Add(crrt_battlerecord);

            // The list is saved after each append.
            BattleRecordSingleton.SetBattleRecord();
        }

        // Replaced on every summary. Outside Cup_3v3, or while b_Hanging is set, every score in it
        // stays at its default.
        PUNSingleton.crrtBattleResult.braverScoreInfo = new BraverScoreInfo();
        if (!PUNSingleton.b_Hanging && PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
        {
            // Every Cup_3v3 battle that is not flagged as hanging earns a base of 3.
            PUNSingleton.crrtBattleResult.braverScoreInfo.hangScore = 3;

            int continueWinNum = 0;
            // Counts consecutive Cup_3v3 wins from the newest record backwards, skipping other
            // types and stopping at the first loss. This includes the record just added, so a loss
            // now gives 0.
            for (int i = BattleRecordSingleton.battleRecords.Count - 1; i >= 0; i--)
            {
                if (BattleRecordSingleton.battleRecords[i].gamePlay.battlenameType == BattleNameType.Cup_3v3)
                {
                    if (!BattleRecordSingleton.battleRecords[i].b_Win)
                    {
                        break;
                    }
                    continueWinNum++;
                }
            }
            // Streak bonus: more than 5 wins gives 23, 5 gives 18, 4 gives 13, 3 gives 8, 2 gives
            // 3, and 0 or 1 gives nothing. The current win plus two earlier ones makes 3, which
            // gives 8.
            if (continueWinNum > 5)
            {
                PUNSingleton.crrtBattleResult.braverScoreInfo.continueWinScore = 23;
            }
            else if (continueWinNum > 4)
            {
                PUNSingleton.crrtBattleResult.braverScoreInfo.continueWinScore = 18;
            }
            else if (continueWinNum > 3)
            {
                PUNSingleton.crrtBattleResult.braverScoreInfo.continueWinScore = 13;
            }
            else if (continueWinNum > 2)
            {
                PUNSingleton.crrtBattleResult.braverScoreInfo.continueWinScore = 8;
            }
            else if (continueWinNum > 1)
            {
                PUNSingleton.crrtBattleResult.braverScoreInfo.continueWinScore = 3;
            }

            // Rank bonus from the combined ranking: rank 1 gives 5, ranks 2 and 3 give 4, ranks 4
            // and 5 give 3, and any other rank gives nothing.
            if (PUNSingleton.crrtBattleResult.friends[0].Obm_Rank == 1)
            {
                PUNSingleton.crrtBattleResult.braverScoreInfo.randScore = 5;
            }
            else if (PUNSingleton.crrtBattleResult.friends[0].Obm_Rank == 2)
            {
                PUNSingleton.crrtBattleResult.braverScoreInfo.randScore = 4;
            }
            else if (PUNSingleton.crrtBattleResult.friends[0].Obm_Rank == 3)
            {
                PUNSingleton.crrtBattleResult.braverScoreInfo.randScore = 4;
            }
            else if (PUNSingleton.crrtBattleResult.friends[0].Obm_Rank == 4)
            {
                PUNSingleton.crrtBattleResult.braverScoreInfo.randScore = 3;
            }
            else if (PUNSingleton.crrtBattleResult.friends[0].Obm_Rank == 5)
            {
                PUNSingleton.crrtBattleResult.braverScoreInfo.randScore = 3;
            }

            // On a loss where the local score beats both of the next two friends, the bonus is the
            // average of the truncated gaps. Scores of 9.5 against 4.0 and 6.5 give (5 + 3) / 2 =
            // 4. This reads friends[1] and friends[2].
            if (!PUNSingleton.crrtBattleResult.win && PUNSingleton.crrtBattleResult.friends[0].Obm_Kda > PUNSingleton.crrtBattleResult.friends[1].Obm_Kda
                && PUNSingleton.crrtBattleResult.friends[0].Obm_Kda > PUNSingleton.crrtBattleResult.friends[2].Obm_Kda)
            {
                int dif_ratio_1 = (int)(PUNSingleton.crrtBattleResult.friends[0].Obm_Kda - PUNSingleton.crrtBattleResult.friends[1].Obm_Kda);
                int dif_ratio_2 = (int)(PUNSingleton.crrtBattleResult.friends[0].Obm_Kda - PUNSingleton.crrtBattleResult.friends[2].Obm_Kda);
                PUNSingleton.crrtBattleResult.braverScoreInfo.loseRewardScore = (dif_ratio_1 + dif_ratio_2) / 2;
            }

            // The total is the sum of the four parts, each of which may still be at its default.
            PUNSingleton.crrtBattleResult.braverScoreInfo.braverScore = PUNSingleton.crrtBattleResult.braverScoreInfo.hangScore
                + PUNSingleton.crrtBattleResult.braverScoreInfo.continueWinScore
                + PUNSingleton.crrtBattleResult.braverScoreInfo.randScore
                + PUNSingleton.crrtBattleResult.braverScoreInfo.loseRewardScore;

            // crrtcup accumulates across battles. Reaching the tier's MaxBraveScore removes one
            // maximum and adds one star, and at most one star is gained per battle.
            PlayerSingleton.antiplayerbasedata.crrtcup += PUNSingleton.crrtBattleResult.braverScoreInfo.braverScore;
            if (PlayerSingleton.antiplayerbasedata.crrtcup >= gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].MaxBraveScore)
            {
                PlayerSingleton.antiplayerbasedata.crrtcup -= gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].MaxBraveScore;
                PlayerSingleton.antiplayerbasedata.crrtstar++;
            }
        }
    }

    /// <summary>
    /// Updates season, mode and boss progress and runs the achievement and daily-mission checks
    /// that apply to the battle type. Friendly battles stop before the personal-honor rewards.
    /// </summary>
    void CheckAchievementStatus()
    {
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_AI)
        {
            return;
        }

        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2 || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Team_2v2 || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_1v1 || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_2v2 || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
        {
            // The local player's kills feed the cumulative kill achievements for the arena and cup
            // types listed.
            AchievementSingleton.Check_Achievement_29_to_33(PUNSingleton.crrtBattleResult.friends[0].Obm_Kills, gamemanager);	                //累计击杀敌方英雄
            if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
            {
                // The first season Cup_3v3 starts placement and resets btpwr to 1000. That
                // overwrites whatever Caculate_DeltaCups changed earlier in this same summary.
                if (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch == 0)
                {
                    PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch = 1;
                    PlayerSingleton.antiplayerbasedata.btpwr = 1000;
                }
                PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.btlnum++;
                // Placement ends once the season battle count reaches 5. The star count is then
                // set to 1 and the tier is derived from btpwr.
                if (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch == 1 && PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.btlnum >= 5)      //首次完成开局对战
                {
                    PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch = 2;
                    PlayerSingleton.antiplayerbasedata.crrtstar = 1;
                    PlayerSingleton.antiplayerbasedata.crrtcuptie = gamemanager.Cup_To_CupTier(PlayerSingleton.antiplayerbasedata.btpwr);
                }

                // In the battle that ends placement, a win raises crrtstar from the freshly set 1
                // to 2.
                if (PUNSingleton.crrtBattleResult.win)
                {
                    DailyMissionSingleton.Check_DailyMission_Shared(1, gamemanager.rabbitmqclientmanager, 1);	//每日任务:3v3胜利
                    PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.winnum++;
                    if (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch == 2)
                    {
                        PlayerSingleton.antiplayerbasedata.crrtstar++;
                    }
                }
                else
                {
                    // Losses cost a star only above tier 2 and after placement, so tiers 0 to 2
                    // never lose stars.
                    if (PlayerSingleton.antiplayerbasedata.crrtcuptie > 2 && PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch == 2)
                    {
                        PlayerSingleton.antiplayerbasedata.crrtstar--;
                    }

                }
            }
            if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2)
            {
                // Landlords arena battles count separately from the shared arena counters updated
                // earlier.
                PlayerGameDataSingleton.playergamedata_anti2v1Data.btlnum++;
                if (PUNSingleton.crrtBattleResult.win)
                {
                    PlayerGameDataSingleton.playergamedata_anti2v1Data.winnum++;
                }
            }
        }

        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.CAREER)
        {
            // After the first career win in the 100 group, which makes ulcklvl 2, and while the
            // 200 group is still at 0, two gameplay unlock flags are set.
            if (PlayerGameDataSingleton.playergamedata_careerlvl_100.ulcklvl == 2 &&
            PlayerGameDataSingleton.playergamedata_careerlvl_200.ulcklvl == 0)
            {
                PlayerGuideSingleton.b_GameplayUnlocked_Arena = true;			//需要显示开启的玩法--竞技战场
                PlayerGuideSingleton.b_GameplayUnlocked_ArenaBoss = true;		//需要显示开启的玩法--竞技Boss
            }
        }

        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2)
        {
            AchievementSingleton.Check_Achievement_12_to_16(gamemanager);
        }
        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS)
        {
            // Helper runs (Obb_HelpBoss) do not touch boss progress. Otherwise only a win with all
            // three stars advances crrttier and clears losenum, and anything else adds to losenum.
            if (PUNSingleton.Obb_HelpBoss == false)
            {
                PlayerGameDataSingleton.playergamedata_antiBossData.btlnum++;
                if (PUNSingleton.crrtBattleResult.win &&
                     PUNSingleton.crrtBattleResult.star[0] == 1 &&
                     PUNSingleton.crrtBattleResult.star[1] == 1 &&
                     PUNSingleton.crrtBattleResult.star[2] == 1)
                {
                    PlayerGameDataSingleton.playergamedata_antiBossData.crrttier++;
                    PlayerGameDataSingleton.playergamedata_antiBossData.losenum = 0;
                }
                else
                {
                    PlayerGameDataSingleton.playergamedata_antiBossData.losenum++;
                }

            }
            // Two-player boss achievements are checked whether or not this was a helper run.
            if (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._2P)
            {
                AchievementSingleton.Check_Achievement_39_to_42(gamemanager);
            }
        }
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Tug_3v3)
        {
            // Tug battles count battles and wins. The local player's kills are added to
            // continuelosenum before the tug achievement check.
            PlayerGameDataSingleton.playergamedata_antiTugData.btlnum++;
            if (PUNSingleton.crrtBattleResult.win)
            {
                PlayerGameDataSingleton.playergamedata_antiTugData.winnum++;
            }

            PlayerGameDataSingleton.playergamedata_antiTugData.continuelosenum += PUNSingleton.crrtBattleResult.friends[0].Obm_Kills;
            AchievementSingleton.Check_Achievement_7_to_11(gamemanager);
        }

        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Pennon_3v3)
        {
            // Pennon battles count the same way and add the local player's kills to their own
            // continuelosenum.
            PlayerGameDataSingleton.playergamedata_antiPennonData.btlnum++;
            if (PUNSingleton.crrtBattleResult.win)
            {
                PlayerGameDataSingleton.playergamedata_antiPennonData.winnum++;
            }
            PlayerGameDataSingleton.playergamedata_antiPennonData.continuelosenum += PUNSingleton.crrtBattleResult.friends[0].Obm_Kills;
            AchievementSingleton.Check_Achievement_17_to_21(gamemanager);
        }

        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
        {
            // Cup_3v3 has one more achievement group checked after the season updates above.
            AchievementSingleton.Check_Achievement_1_to_6(gamemanager);
        }


        // The shared multiplayer daily mission fires when GrpBttle_pnum is above 1, even in
        // friendly battles.
        if (PUNSingleton.GrpBttle_pnum > 1)
        {
            DailyMissionSingleton.Check_DailyMission_Shared(6, gamemanager.rabbitmqclientmanager, 1); //每日任务:进行一场多人竞技
        }

        // Friendly battles stop here. Every check above still ran for them, but the MVP, assist,
        // cumulative-assist, win and kill-plus-assist rewards do not.
        if (PUNSingleton.crrtBattleResult.b_FriendlyMode)
        {
            return;
        }

        // friends[0] is the local player, so these rewards follow that player's MVP and assist
        // flags from Refresh_MVP. Both flags trigger the same achievement group.
        if (PUNSingleton.crrtBattleResult.friends[0].Obm_isMVP)
        {
            AchievementSingleton.Check_Achievement_46_to_50(gamemanager);
            DailyMissionSingleton.Check_DailyMission_Shared(3, gamemanager.rabbitmqclientmanager, 1); //每日任务:成为MVP
        }
        if (PUNSingleton.crrtBattleResult.friends[0].Obm_isHelp)
        {
            AchievementSingleton.Check_Achievement_46_to_50(gamemanager);                       //拭血宝刀-辅助之星
            DailyMissionSingleton.Check_DailyMission_Shared(2, gamemanager.rabbitmqclientmanager, 1); //每日任务:成为本场辅助之星
        }
        // Assists are added toward the cumulative assist achievements on every non-friendly battle
        // that reaches this point.
        AchievementSingleton.Check_Achievement_34_to_38(PUNSingleton.crrtBattleResult.friends[0].Obm_helps, gamemanager);  //累计辅助英雄
        // Wins feed the per-gameplay victory achievements. After this, the daily mission gets the
        // local player's kills plus assists as its progress amount.
        if (PUNSingleton.crrtBattleResult.win)
        {
            AchievementSingleton.Check_Achievement_22_to_28(gamemanager);                   //铸剑征途-各个玩法游戏的胜利次数
        }

        //每日任务:击杀+辅助
        DailyMissionSingleton.Check_DailyMission_Shared(4, gamemanager.rabbitmqclientmanager, PUNSingleton.crrtBattleResult.friends[0].Obm_helps + PUNSingleton.crrtBattleResult.friends[0].Obm_Kills);
    }
}
