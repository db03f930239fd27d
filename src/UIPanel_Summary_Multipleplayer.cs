using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Beebyte.Obfuscator;

/// <summary>
/// Final summary of a multiplayer battle: win or lose, the team kills and a card for each player
/// of both teams, from PUNSingleton.crrtBattleResult. A player may compliment another (a human
/// one); the complimented player is offered to add them as a friend.
/// </summary>
public class UIPanel_Summary_Multipleplayer : MonoBehaviour
{
	public GameObject panel_Win;
	public GameObject panel_Lose;
	public Text txt_FriendKills;
	public Text txt_EnemyKills;
	public UISummaryBase[] friendSummaries;
	public UISummaryBase[] enemySummaries;
	public GameObject tips_BeComplimented;

	[HideInInspector]
	public GamePlayManager gameplaymanager;
	[HideInInspector]
	public CC_GameManager gamemagager;

	void Start()
	{
		gameplaymanager = (GamePlayManager)FindObjectOfType(typeof(GamePlayManager));
		gamemagager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

		panel_Win.SetActive(PUNSingleton.crrtBattleResult.win);
		panel_Lose.SetActive(!PUNSingleton.crrtBattleResult.win);
		txt_FriendKills.text = PUNSingleton.crrtBattleResult.allKills_Friend.ToString();
		txt_EnemyKills.text = PUNSingleton.crrtBattleResult.allKills_Enemy.ToString();
		ShowPlayers(friendSummaries, PUNSingleton.crrtBattleResult.friends);
		ShowPlayers(enemySummaries, PUNSingleton.crrtBattleResult.enemy);

		// A match of an arena season the player is in sends its result to the arena ranking.
		UIPanel_Summary_JJC arena = GetComponentInChildren<UIPanel_Summary_JJC>();
		if (arena && ArenaSeasonOpen())
			arena.UploadJJCResult();

		// The boss summary's boss card reads the managers found above.
		if (this is UIPanel_Summary_Boss)
			((UIPanel_Summary_Boss)this).RefreshBossUI();
	}

	/// <summary>
	/// The arena record of this match's mode is open (1), as UIPanel_Summary_JJC reads it; the
	/// modes' own matches (the staked landlord, the daily boss) share the arena's battle names.
	/// </summary>
	static bool ArenaSeasonOpen()
	{
		ServeData_AntiJJCRankingBase season = null;
		switch (PUNSingleton.selectedGamePlay.battlenameType)
		{
			case BattleNameType.Arena_1v1: season = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking; break;
			case BattleNameType.Arena_Landlords_1v2: season = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking; break;
			case BattleNameType.Arena_Team_2v2: season = PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking; break;
			case BattleNameType.Arena_Boss_1P:
			case BattleNameType.Arena_Boss_2P: season = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking; break;
		}
		return season != null && (int)season.open == 1;
	}

	/// <summary>
	/// Deaths count self kills too; the distance shows in tug only.
	/// </summary>
	void ShowPlayers(UISummaryBase[] cards, List<MultiplePlayerStatusBase> players)
	{
		for (int i = 0; i < cards.Length && i < players.Count; i++)
		{
			MultiplePlayerStatusBase p = players[i];
			cards[i].txt_PlayerName.text = p.m_PlayerName;
			cards[i].txt_Kills.text = ((int)p.Obm_Kills).ToString();
			cards[i].txt_Deaths.text = ((int)p.Obm_Deaths + (int)p.Obm_SelfKill).ToString();
			cards[i].txt_Helps.text = ((int)p.Obm_helps).ToString();
			cards[i].txt_MaxDistance.gameObject.SetActive(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.TUG);
			cards[i].txt_MaxDistance.text = ((int)p.Obm_maxDistance).ToString();

			int heroListIndex = gamemagager.CharacterIndex_To_ListIndex((int)p.Obm_heroId);
			if (heroListIndex != -1)
				cards[i].img_HeroIcon.sprite = gamemagager.characters[heroListIndex]._characterBase.Icon;
			for (int w = 0; w < cards[i].imgs_WeaponIcon.Length && w < p.m_takingWeapons.Length; w++)
			{
				int weaponListIndex = gamemagager.WeaponIndex_To_ListIndex((int)p.m_takingWeapons[w].ObIndex);
				if (weaponListIndex != -1)
					cards[i].imgs_WeaponIcon[w].sprite = gamemagager.weapons[weaponListIndex]._weaponBase.Icon;
			}
		}
	}

	/// <summary>
	/// index counts the friend cards first, then the enemy cards.
	/// </summary>
	[SkipRename]
	public void BttnClick_Compliment(int index)
	{
		List<MultiplePlayerStatusBase> players = new List<MultiplePlayerStatusBase>(PUNSingleton.crrtBattleResult.friends);
		players.AddRange(PUNSingleton.crrtBattleResult.enemy);
		MultiplePlayerStatusBase target = players[index];
		if (target.m_IamAI || target.m_PlayerUid == PlayerSingleton.player_UID)
			return;
		gameplaymanager.pungameplaymanager.TransmitComplimentPlayer(target.m_PlayerUid, PlayerSingleton.player_UID, PlayerSingleton.GetPlayerShowingName());
	}

	public void GetCompliment(long complimentuid, string complimentnickname)
	{
		UIMethods.OpenPopUp(tips_BeComplimented, transform).GetComponent<UITips_BeComplimented>().Initial(complimentuid, complimentnickname);
	}

	/// <summary>
	/// Back to the main menu through the loading scene.
	/// </summary>
	[SkipRename]
	public void BttnClick_OK()
	{
		PhotonNetwork.Disconnect();
		PUNSingleton.selectedMapName = "ArmyChickenUI_Level_02";
		if (ObjectPoolController.instance)
		{
			ObjectPoolController.instance.DestoryAllSpawnPool();
		}
		SceneManager.LoadScene("Loading_Back");
	}
}
