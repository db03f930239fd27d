/*
 * Uploads the local player's arena result to the ranking manager for the current battle type, and
 * shows a loading panel or a failed panel around that request. UploadJJCResult finds the player's
 * stats by name, builds an ArenaUploadDataBase, registers this panel with the manager and sends
 * it. The manager answers through the overridden success and failed methods. Update acts as a
 * 10-second watchdog, and Retry resends the stored data through the reupload call.
 */
using Beebyte.Obfuscator;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIPanel_Summary_JJC : UIPanel_Ranking_JJC {

    public UIPanel_Summary_Multipleplayer summarymain;
    public GameObject panel_loadingSaveData;
    public GameObject panel_uploadFailed;

    private ArenaUploadDataBase uploaddata;
    private Manager_JJCRankingMain m_JJCmanager;
    /// <summary>
    /// This is the deadline, in Time.time seconds, for the pending upload, and 0 means nothing is
    /// pending. Each send sets it to now plus 10, and success resets it to 0.
    /// </summary>
    private float timer;

    private void Update() {
        // The timer != 0 test keeps the idle state from firing. For example, a send at t=30 shows
        // the failed panel on the first frame after t=40, unless success has already reset the
        // timer.
        if (Time.time > timer && timer != 0) {
            timer = 0;
            this.panel_loadingSaveData.SetActive(false);
            this.panel_uploadFailed.SetActive(true);
        }
    }

    public void UploadJJCResult() {
        UploadResult();
    }

    /// <summary>
    /// This reuses the manager and data kept by the last UploadResult, so UploadResult must have
    /// run first.
    /// </summary>
    private void ReuploadResult() {
        timer = Time.time + 10f;
        this.panel_loadingSaveData.SetActive(true);
        this.panel_uploadFailed.SetActive(false);

        m_JJCmanager.Serve_ReuploadMyResult(uploaddata.type, uploaddata.win, uploaddata.lose, uploaddata.tie, uploaddata.kill, uploaddata.death, uploaddata.suicide, 1);
    }

    private void UploadResult() {
        timer = Time.time + 10f;        
        this.panel_loadingSaveData.SetActive(true);
        this.panel_uploadFailed.SetActive(false);

        // This starts as a fresh status object, and it is uploaded as it is if no entry matches
        // the shown user name.
        MultiplePlayerStatusBase multiplePlayerStatueTemp = new MultiplePlayerStatusBase();
        for (int i = 0; i < this.summarymain.gameplaymanager.allPlayerStatusList.Length; i++) {
            // Every entry is scanned, so if several share the name, the last one wins.
            if (PlayerSingleton.player_ShowingUserName == this.summarymain.gameplaymanager.allPlayerStatusList[i].m_PlayerName) {
                multiplePlayerStatueTemp = this.summarymain.gameplaymanager.allPlayerStatusList[i];
            }
        }

        
        // Each arena type uploads only while its ranking has open == 1. The type codes sent are 1
        // for 1v2, 2 for 2v2, 4 for 1v1 and 3 for boss.
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2 && PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open == 1) {
            Manager_JJCRanking_1v2 ratingTemp = (Manager_JJCRanking_1v2)FindObjectOfType(typeof(Manager_JJCRanking_1v2));
            m_JJCmanager = (Manager_JJCRankingMain)ratingTemp;

            // Exactly one of win and lose is 1, and tie is always 0 here.
            this.uploaddata = new ArenaUploadDataBase() {
                type = 1,
                win = PUNSingleton.crrtBattleResult.win == true ? 1 : 0,
                lose = PUNSingleton.crrtBattleResult.win == true ? 0 : 1,
                tie = 0,
                kill = (int)multiplePlayerStatueTemp.Obm_Kills,
                death = (int)multiplePlayerStatueTemp.Obm_Deaths,
                suicide = (int)multiplePlayerStatueTemp.Obm_SelfKill,
            };
        }
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Team_2v2 && PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.open == 1) {
            Manager_JJCRanking_2v2 ratingTemp = (Manager_JJCRanking_2v2)FindObjectOfType(typeof(Manager_JJCRanking_2v2));
            m_JJCmanager = (Manager_JJCRankingMain)ratingTemp;

            this.uploaddata = new ArenaUploadDataBase() {
                type = 2,
                win = PUNSingleton.crrtBattleResult.win == true ? 1 : 0,
                lose = PUNSingleton.crrtBattleResult.win == true ? 0 : 1,
                tie = 0,
                kill = (int)multiplePlayerStatueTemp.Obm_Kills,
                death = (int)multiplePlayerStatueTemp.Obm_Deaths,
                suicide = (int)multiplePlayerStatueTemp.Obm_SelfKill,
            };
        }

        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_1v1 && PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open == 1) {
            Manager_JJCRanking_1v1 ratingTemp = (Manager_JJCRanking_1v1)FindObjectOfType(typeof(Manager_JJCRanking_1v1));
            m_JJCmanager = (Manager_JJCRankingMain)ratingTemp;

            this.uploaddata = new ArenaUploadDataBase() {
                type = 4,
                win = PUNSingleton.crrtBattleResult.win == true ? 1 : 0,
                lose = PUNSingleton.crrtBattleResult.win == true ? 0 : 1,
                tie = 0,
                kill = (int)multiplePlayerStatueTemp.Obm_Kills,
                death = (int)multiplePlayerStatueTemp.Obm_Deaths,
                suicide = (int)multiplePlayerStatueTemp.Obm_SelfKill,
            };
        }

        // Both boss modes share one ranking and type 3. They report Obm_KillsHP rather than
        // Obm_Kills as the kill count.
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_1P || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_2P) {
            if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 1) {
                Manager_JJCRanking_Boss ratingTemp = (Manager_JJCRanking_Boss)FindObjectOfType(typeof(Manager_JJCRanking_Boss));
                m_JJCmanager = (Manager_JJCRankingMain)ratingTemp;

                this.uploaddata = new ArenaUploadDataBase() {
                    type = 3,
                    win = PUNSingleton.crrtBattleResult.win == true ? 1 : 0,
                    lose = PUNSingleton.crrtBattleResult.win == true ? 0 : 1,
                    tie = 0,
                    kill = (int)multiplePlayerStatueTemp.Obm_KillsHP,
                    death = (int)multiplePlayerStatueTemp.Obm_Deaths,
                    suicide = (int)multiplePlayerStatueTemp.Obm_SelfKill,
                };
            }
        }

        // Registering before sending lets the manager route its answer back to UploadResultSuccess
        // or UploadResultFailed on this panel.
        m_JJCmanager.OnPanelRegister(this);
        m_JJCmanager.Serve_UploadMyResult(uploaddata.type, uploaddata.win, uploaddata.lose, uploaddata.tie, uploaddata.kill, uploaddata.death, uploaddata.suicide, 1);
        
    }

    /// <summary>
    /// Clearing the timer stops Update from later swapping in the failed panel over a successful
    /// result.
    /// </summary>
    public override void UploadResultSuccess() {
        timer = 0;
        this.panel_loadingSaveData.SetActive(false);
        base.UploadResultSuccess();
    }

    /// <summary>
    /// The retry panel appears at once, and Retry later sends the same stored data again.
    /// </summary>
    public override void UploadResultFailed() {
        this.panel_loadingSaveData.SetActive(false);
        this.panel_uploadFailed.SetActive(true);
        base.UploadResultFailed();
    }

    [SkipRename]
    public void BttnClick_Retry() {
        ReuploadResult();
    }
}

/// <summary>
/// This holds one match result as passed to a ranking manager. UploadResult never sets tierid, so
/// it stays 0.
/// </summary>
public class ArenaUploadDataBase {
    public int type = 0;
    public int win = 0;
    public int lose = 0;
    public int tie = 0;
    public int kill = 0;
    public int death = 0;
    public int suicide = 0;
    public int tierid = 0;
}
