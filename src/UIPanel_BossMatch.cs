/*
 * Shows the player's daily boss-challenge progress and starts a solo or two-player boss match from
 * it. Start reads the shared anti-boss record once and fills in the counters and stars. It also
 * fills each tier's boss name, HP and reward from the game manager's daily boss table, and turns
 * off both match buttons once the tier passes 5. Update only runs a one-shot timer that opens the
 * rule panel for players with no recorded progress. Either match button writes the chosen mode
 * into PUNSingleton, opens the next popup and closes this one.
 */
using Beebyte.Obfuscator;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using CydaLin;

public class UIPanel_BossMatch : MonoBehaviour {
	public Popup m_pop;
	public GameObject panel_Rule;
	public GameObject panel_Lobby;
	public GameObject panel_Play;
	public GameObject panel_DailyChallengeComplete;
    public Button button_SingleBoss;
    public Button button_TeamBoss;
	public Text txt_BattleNum;
	public Text txt_LostNum;
	public Text txt_CrrtTier;
	public Slider slider_BossTier;
	public GameObject[] stars;
	public Text[] txt_BossName;
	public Text[] txt_BossHP;
	public Text[] txt_Reward;

	private CC_GameManager gamemanager;
	private float timer_showRule;

	void Start() {
		gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

		txt_BattleNum.text = PlayerGameDataSingleton.playergamedata_antiBossData.btlnum.ToString();
		txt_LostNum.text = PlayerGameDataSingleton.playergamedata_antiBossData.losenum.ToString();
        if(txt_CrrtTier) txt_CrrtTier.text = PlayerGameDataSingleton.playergamedata_antiBossData.crrttier + "/6";
		// The loop length comes from stars, so txt_BossName, txt_BossHP, txt_Reward and the daily
		// boss table must each have at least that many entries. A star is lit for each tier below
		// the current one; for example, tier 2 lights stars 0 and 1.
		for(int a=0; a<stars.Length; a++) {
			if(a < PlayerGameDataSingleton.playergamedata_antiBossData.crrttier) {
				stars[a].SetActive(true);
			}
			else {
				stars[a].SetActive(false);
			}
			txt_BossName[a].text = gamemanager.dailyChallenge_Boss[a].BossTierName;
			txt_BossHP[a].text = "(" + gamemanager.dailyChallenge_Boss[a].BossHP + ")";
			txt_Reward[a].text = "x" + gamemanager.dailyChallenge_Boss[a].Reward;
		}
		// Tiers 0 to 5 map onto the slider's 0 to 1 range; for example, tier 3 gives 0.6.
		slider_BossTier.value = (int)PlayerGameDataSingleton.playergamedata_antiBossData.crrttier / 5f;

		// Past tier 5 there is no next star to scale, so the lookup is skipped; up to tier 5 it
		// needs at least six stars.
		if((int)PlayerGameDataSingleton.playergamedata_antiBossData.crrttier <= 5)
        	stars[PlayerGameDataSingleton.playergamedata_antiBossData.crrttier].transform.parent.transform.localScale = Vector3.one * 1f;

		panel_DailyChallengeComplete.SetActive(PlayerGameDataSingleton.playergamedata_antiBossData.crrttier > 5);
        button_SingleBoss.interactable = PlayerGameDataSingleton.playergamedata_antiBossData.crrttier <= 5;
        button_TeamBoss.interactable = PlayerGameDataSingleton.playergamedata_antiBossData.crrttier <= 5;

		// A zero sum of these two progress counters counts as a first visit, so the rule panel is
		// scheduled for one second later.
		if(DailyMissionSingleton.mission.dailymission[2].progress.crrt+AchievementSingleton.achievement.achievements[38].progress.crrt == 0) {
			timer_showRule = Time.time + 1f;
		}
	}

	void Update() {
		// Zero marks the timer as idle, and clearing it before opening the panel makes it fire
		// only once.
		if(timer_showRule != 0 && Time.time > timer_showRule) {
			timer_showRule = 0;
			BttnClick_OpenRule();
		}
	}

	[SkipRename]
	public void BttnClick_OpenRule() {
		panel_Rule.SetActive(true);
	}

	[SkipRename]
	public void BttnClick_CloseRule() {
		panel_Rule.SetActive(false);
	}

	[SkipRename]
	public void BttnClick_SingleBoss() {
		// Same tier limit as the disabled buttons, so a finished challenge cannot start another
		// match.
		if ((int)PlayerGameDataSingleton.playergamedata_antiBossData.crrttier > 5) {
			return;
		}

		// Both match paths clear Obb_HelpBoss; they differ only in maxPlayer, battle name, player
		// type and the popup they open.
		PUNSingleton.Obb_HelpBoss = false;
		PUNSingleton.maxPlayer = 1;
		PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Arena_Boss_1P;
		PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.BOSS;
		PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1P;
		UIMethods.OpenPopUp(panel_Play, transform.parent, true);
		BttnClick_Close();
	}

	[SkipRename]
	public void BttnClick_TeamBoss() {
		if ((int)PlayerGameDataSingleton.playergamedata_antiBossData.crrttier > 5) {
			return;
		}

		PUNSingleton.Obb_HelpBoss = false;
		PUNSingleton.maxPlayer = 2;
		PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Arena_Boss_2P;
		PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.BOSS;
		PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._2P;
		// The lobby opens in its main mode through Initial_Main(true) before this panel closes.
		UIMethods.OpenPopUp(panel_Lobby, transform.parent, true).GetComponent<UIPanel_Lobby>().Initial_Main(true);
		BttnClick_Close();
	}

	[SkipRename]
	public void BttnClick_Close() {
		m_pop.Close_AutoOpenOtherCanvas();
	}
}
