using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// One flow a mode: from the main menu the mode's button and the pick panel's GO load the map, the match starts, the
// cheat finish ends it and the summary shows its panel and sends its writes.
[Collection("Engine")]
public class BattleModeTests
{
	/// <summary>The pick panel as a player uses it: the first hero, the owned weapons into the three slots, GO.</summary>
	internal static void PickAndGo()
	{
		EngineHost.Step(2);
		UIPanel_GO go = GameFixture.Find<UIPanel_GO>();
		Assert.NotNull(go);
		UIScrollItem_SelectWeapon hero = System.Array.Find(go.panel_SelectHero.GetComponentsInChildren<UIScrollItem_SelectWeapon>(), i => i.ID == 1001);
		hero.m_toggle.isOn = true;
		go.panel_SelectHero.BttnClick_SelectHero(hero);
		go.panel_SelectHero.BttnClick_NextToSelectWeapon();
		foreach (UIScrollItem_SelectWeapon weapon in go.panel_SelectWeapon.GetComponentsInChildren<UIScrollItem_SelectWeapon>())
		{
			if (PlayerGameDataSingleton.antiplayergamedata_weapon.Exists(w => (int)w.id == weapon.ID && w.unlckd))
			{
				weapon.m_toggle.isOn = true;
				go.panel_SelectWeapon.BttnClick_SelectWeapon(weapon);
			}
		}
		go.panel_SelectWeapon.BttnClick_GO();
		Assert.True(BattleFixture.Until(() => PUNSingleton.multipleGameStatus == FightingGameStatus.Fighting, 20f), BattleFixture.Errors());
		Assert.Equal(1001, (int)PUNSingleton.ObtakingHero);
		Assert.Equal(3, PUNSingleton.takingWeaponList.Count);
	}

	static UIPanel_GO OpenCupPick()
	{
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_CupMatch();
		GameFixture.Find<UIPanel_CupMatch>().BttnClick_SingleMatch();
		EngineHost.Step(2);
		return GameFixture.Find<UIPanel_GO>();
	}

	// A rented hero's cost shows with the rent; choosing an owned hero after it shows Next, not the old cost.
	[Fact]
	public void PickPanel_OwnedHeroAfterARentedOne_HidesTheRentCost()
	{
		Menu();
		UIPanel_GO_SelectHero pick = OpenCupPick().panel_SelectHero;
		UIScrollItem_SelectWeapon[] heroes = pick.GetComponentsInChildren<UIScrollItem_SelectWeapon>();
		UIScrollItem_SelectWeapon rented = System.Array.Find(heroes, i => i.ID == 1002), owned = System.Array.Find(heroes, i => i.ID == 1001);
		rented.m_toggle.isOn = true;
		pick.BttnClick_SelectHero(rented);
		Assert.True(pick.txt_RentCost.gameObject.activeInHierarchy);
		rented.m_toggle.isOn = false;
		owned.m_toggle.isOn = true;
		pick.BttnClick_SelectHero(owned);
		Assert.False(pick.txt_RentCost.gameObject.activeInHierarchy);
		Assert.True(pick.g_Next.activeSelf);
	}

	// A weapon picked again stays in its one slot.
	[Fact]
	public void PickPanel_AWeaponPickedTwice_TakesOneSlot()
	{
		Menu();
		PUNSingleton.takingWeaponList = new List<TakingWeaponAttribute>();
		UIPanel_GO go = OpenCupPick();
		UIScrollItem_SelectWeapon hero = System.Array.Find(go.panel_SelectHero.GetComponentsInChildren<UIScrollItem_SelectWeapon>(), i => i.ID == 1001);
		hero.m_toggle.isOn = true;
		go.panel_SelectHero.BttnClick_SelectHero(hero);
		go.panel_SelectHero.BttnClick_NextToSelectWeapon();
		UIScrollItem_SelectWeapon weapon = go.panel_SelectWeapon.GetComponentsInChildren<UIScrollItem_SelectWeapon>()
			.First(w => PlayerGameDataSingleton.antiplayergamedata_weapon.Exists(d => (int)d.id == w.ID && d.unlckd));
		weapon.m_toggle.isOn = true;
		go.panel_SelectWeapon.BttnClick_SelectWeapon(weapon);
		go.panel_SelectWeapon.BttnClick_SelectWeapon(weapon);
		Assert.Equal(weapon.ID, (int)Assert.Single(PUNSingleton.takingWeaponList).ObIndex);
	}

	/// <summary>The cheat finish, then the summary's panel; returns the writes the summary sent.</summary>
	internal static List<string> FinishAndShowSummary<TPanel>() where TPanel : Object
	{
		BattleFixture.Sent();
		GamePlaySingleton.enableCheat = true;
		GameFixture.Find<UI_PUNMain>().Bttn_CheatFinishLevel();
		Assert.True(BattleFixture.Until(() => GameFixture.Find<TPanel>() != null, 30f), BattleFixture.Errors());
		GamePlaySingleton.enableCheat = false;
		return BattleFixture.Sent();
	}

	internal static void Menu()
	{
		MenuFixture.Login();
		BattleRecordSingleton.battleRecords.Clear();   // a new player's history
		PUNSingleton.multipleGameStatus = FightingGameStatus.NONE;
		GamePlaySingleton.b_ConnectNetwork = false;
		GameFixture.Log.Clear();
	}

	// The robots walk to their targets and shoot; hits lower HP, someone dies within 60 s and the
	// kill board counts it, first blood told; a team reaching its kills ends the match and the summary opens.
	[Fact]
	public void CupSingleMatch_IsFoughtToItsEnd_AndSavesTheCupResult()
	{
		Menu();
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_CupMatch();
		GameFixture.Find<UIPanel_CupMatch>().BttnClick_SingleMatch();
		PickAndGo();
		Assert.StartsWith("PVP_AI_ctf", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		GamePlayManager gameplay = GameFixture.Find<GamePlayManager>();
		UIPanel_RENBEVIA board = gameplay.UI_Main.panel_RENBEVIA;

		Assert.True(BattleFixture.Until(() => gameplay.m_baseRoots.Exists(r => r.damageController.ObHP < r.damageController.ObInitialHP), 30f), BattleFixture.Errors());
		Assert.True(BattleFixture.Until(() => GameFixture.Find<UIPanel_FirstBlood>() != null, 60f), BattleFixture.Errors());
		EngineHost.Step(1);
		Assert.Equal(1, int.Parse(board.txt_friendKill.text) + int.Parse(board.txt_enemyKill.text));

		BattleFixture.Sent();
		Assert.True(BattleFixture.Until(() => GameFixture.Find<UIPanel_Summary_Presum>() != null, 240f), BattleFixture.Errors());
		List<string> sent = BattleFixture.Sent();
		Assert.True(int.Parse(board.txt_friendKill.text) >= 10 || int.Parse(board.txt_enemyKill.text) >= 10);
		Assert.NotNull(PUNSingleton.crrtBattleResult);
		Assert.Contains("UpdateBaseInfo", sent);
		Assert.Contains("WriteCupInfo", sent);
		Assert.Contains("WriteHeroInfo", sent);

		// Through the summary back to the menu: the cups and the record are kept, and the battle history lists the match.
		int cups = PlayerSingleton.antiplayerbasedata.crrtcup;
		Assert.True(BattleFixture.Until(() =>
		{
			GameFixture.Find<UIPanel_Summary_Presum>().BttnClick_Continue();
			return GameFixture.Find<UIPanel_Summary_Multipleplayer>() != null;
		}, 1f));
		GameFixture.Find<UIPanel_Summary_Multipleplayer>().BttnClick_OK();
		EngineHost.Step(2);
		EngineHost.Command("click SceneTransition");
		Assert.True(GameFixture.StepUntil(() => GameFixture.Find<UIPanel_Start>() != null, 5f), BattleFixture.Errors());
		Assert.Equal(cups, (int)PlayerSingleton.antiplayerbasedata.crrtcup);
		EngineHost.Step(2);
		EngineHost.Command("click Bttn_PlayerProfile");
		EngineHost.Step(2);
		GameFixture.Find<UIPanel_PlayerProfile>().BttnClick_OpenBattleHistory();
		EngineHost.Step(2);
		UIItem_BattleHistoryMain row = System.Array.Find(Object.FindObjectsOfType<UIItem_BattleHistoryMain>(), r => r.dataIndex == 0);
		Assert.Equal(PUNSingleton.crrtBattleResult.win, row.panel_Win.activeSelf);
		Assert.StartsWith("tester  ", row.txt_Players[0].text);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	[Fact]
	public void SingleBoss_FightsTheDaysBoss_AndSavesTheBossRun()
	{
		Menu();
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_OtherMatch();
		GameFixture.Find<UIPanel_OtherMatch>().BttnClick_OpenBoss();
		EngineHost.Step(1);
		Assert.Equal("", EngineHost.Command("click button_SingleBoss"));
		PickAndGo();
		Assert.StartsWith("BOSS_", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		// The boss sleeps until it is hit (the player holds the fire button); then it comes and its skills (a rush with a
		// hitbox on its body) hurt the player.
		BaseRootManager player = GamePlaySingleton.m_baseRootManager;
		BaseRootManager boss = GameFixture.Find<GamePlayManager>().gamemaster_boss.baseBossManagers[0];
		UIPanel_Menu controls = GameFixture.Find<UIPanel_Menu>();
		float full = player.damageController.ObHP, bossHP = boss.damageController.ObHP;
		EngineHost.Step(30);
		Assert.Equal(full, (float)player.damageController.ObHP);
		controls.Bttn_Active_PointDown();
		Assert.True(BattleFixture.Until(() => { controls.Bttn_Active_Controlling(Vector3.zero); return player.damageController.ObHP < full; }, 20f), BattleFixture.Errors());
		controls.Bttn_Active_PointUp();
		Assert.True(boss.damageController.ObHP < bossHP);

		List<string> sent = FinishAndShowSummary<UIPanel_Summary_Presum>();
		Assert.Contains("UpdateBaseInfo", sent);
		Assert.Contains("WriteGamePlayInfo", sent);
		// Past the first summary, the boss summary's card shows the boss's tier and its starting HP.
		UIPanel_Summary_Presum presum = GameFixture.Find<UIPanel_Summary_Presum>();
		Assert.True(BattleFixture.Until(() => { if (presum) presum.BttnClick_Continue(); return GameFixture.Find<UIPanel_Summary_Boss>() != null; }, 10f));
		EngineHost.Step(2);
		UIPanel_Summary_Boss summary = GameFixture.Find<UIPanel_Summary_Boss>();
		Assert.Equal(GameFixture.Gm.dailyChallenge_Boss[boss.m_BossTier].BossTierName, summary.bossUI.t_BossName.text);
		Assert.Equal(((float)boss.playerFightStatus.playerstatus.Obm_InitialHP).ToString(), summary.bossUI.t_BossIniHP.text);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	static void StartCareerLevel()
	{
		Menu();
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_Career();
		EngineHost.Step(1);
		UIPanel_CareerLevel career = GameFixture.Find<UIPanel_CareerLevel>();
		career.BttnClick_LevelSelect(career.items[0]);
		career.BttnClick_StartCareer();
		PickAndGo();
		Assert.StartsWith("PVE_Career_1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void Career_PlaysTheChosenLevel_AndSavesTheCareer()
	{
		StartCareerLevel();

		List<string> sent = FinishAndShowSummary<UIPanel_CareerReward>();
		Assert.Contains("WriteCareerInfo", sent);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	// A kill-all level won with no deaths takes its first star and is saved as won.
	[Fact]
	public void Career_KillAllLevel_WonWithNoDeaths_IsSavedAsWon()
	{
		StartCareerLevel();
		GameFixture.Find<GameMaster_CareerLevel>().levelType = CareerLevelType.全杀;

		List<string> sent = FinishAndShowSummary<UIPanel_CareerReward>();
		Assert.Equal(1, PUNSingleton.crrtBattleResult.star[0]);
		Assert.True(PUNSingleton.crrtBattleResult.win);
		Assert.Contains("WriteCareerInfo", sent);
	}

	// With chapter 100 cleared (the server's career records), chapter 100's window opens chapter 200's, whose
	// first level is played.
	[Fact]
	public void Career_Chapter200_OpensFromChapter100_AndPlaysItsLevel()
	{
		Menu();
		MenuFixture.Reply("ReadCareerInfoRsp", 0, JArray.Parse("[{careerid:101,unlocked:1},{careerid:102,unlocked:1},{careerid:103,unlocked:1},{careerid:201},{careerid:202},{careerid:203},{careerid:301},{careerid:302},{careerid:303}]"));
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_Career();
		EngineHost.Step(1);
		Assert.Equal("", EngineHost.Command("click button_Career_200"));
		EngineHost.Step(1);
		UIPanel_CareerLevel career = Object.FindObjectsOfType<UIPanel_CareerLevel>().Single(c => c.levelGroupIndex == 200);
		Assert.Equal("PVE_Career_201", career.items[0].transform.Find("txt_LevelName").GetComponent<UnityEngine.UI.Text>().text);
		career.BttnClick_LevelSelect(career.items[0]);
		career.BttnClick_StartCareer();
		PickAndGo();
		Assert.Equal("PVE_Career_201", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	// The level's spawner (Data/NPCSpawnerController.json), started with the player's weapons, sends its NPC
	// into the fight: registered with the gameplay manager on the enemy side, it comes to the player and shoots, its
	// death is the player's kill, and the spawner sends the next one RespawnDeltaTime (10 s) later.
	[Fact]
	public void Career_SpawnerSendsItsNPCsIntoTheFight()
	{
		StartCareerLevel();
		GamePlayManager gameplay = GameFixture.Find<GamePlayManager>();
		NPCSpawner spawner = GameFixture.Find<NPCSpawnerController>().spawner;
		Assert.True(BattleFixture.Until(() => spawner.npcBaseRoots.Count == 1 && gameplay.m_baseRoots.Contains(spawner.npcBaseRoots[0]), 5f), BattleFixture.Errors());
		BaseRootManager npc = spawner.npcBaseRoots[0];
		BaseRootManager player = GamePlaySingleton.m_baseRootManager;
		Assert.Equal("Enemy", npc.tag);
		// It sees the player, walks up and shoots.
		Assert.True(BattleFixture.Until(() => player.damageController.ObHP < player.damageController.ObInitialHP, 20f), BattleFixture.Errors());
		Assert.Equal(player.m_CharacterMain, npc.LockingTarget);

		npc.damageController.ApplyDamage_ByBullet(5000, 1, npc.playerFightStatus.playerstatus.Obm_ownerId, player.playerFightStatus.playerstatus.Obm_ownerId, 0);
		Assert.Equal(1, (int)player.playerFightStatus.playerstatus.Obm_Kills);
		Assert.True(BattleFixture.Until(() => spawner.npcBaseRoots.Count == 1 && spawner.npcBaseRoots[0] != npc, 15f), BattleFixture.Errors());
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	[Fact]
	public void Landlord_StakedMatch_PlaysOneAgainstTwo_AndSpendsTheStake()
	{
		Menu();
		CurrencySingleton.antyScurrency.coin = 1000;
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_OtherMatch();
		GameFixture.Find<UIPanel_OtherMatch>().BttnClick_Open2v1();
		EngineHost.Step(1);
		UIPanel_2v1Match landlord = GameFixture.Find<UIPanel_2v1Match>();
		landlord.dropDown_Coin.value = 1;
		landlord.BttnClick_Start();
		BattleFixture.Sent();
		PickAndGo();
		Assert.Equal(BattleNameType.Arena_Landlords_1v2, PUNSingleton.selectedGamePlay.battlenameType);
		// The two robots: the player's partner and the landlord.
		Assert.Equal(2, AIManagerSingleton.AI.AIs.Count);
		Assert.Equal(1, (int)PlayerGameDataSingleton.playergamedata_anti2v1Data.robnum);
		RMQMessageDtoReq spend = MenuFixture.Pending("WriteUserPurchaseInternalInfo");
		Assert.Contains("GamePlay_2v1", MenuFixture.Content(spend).ToString());
		Assert.Equal(200, (int)MenuFixture.Content(spend)[0]["fee"]);

		List<string> sent = FinishAndShowSummary<UIPanel_Summary_Presum>();
		Assert.Contains("UpdateBaseInfo", sent);
		Assert.Contains("WriteGamePlayInfo", sent);
		Assert.Equal(1, (int)PlayerGameDataSingleton.playergamedata_anti2v1Data.btlnum);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	static void StartEscape()
	{
		Menu();
		// Escape has no pick panel: it takes the hero picked for the last match.
		BattleFixture.PickHeroAndWeapons();
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_OtherMatch();
		EngineHost.Step(1);
		GameObject.Find("button_Escape").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		EngineHost.Step(1);
		GameFixture.Find<UIPanel_EscapeMatch>().BttnClick_SingleMatch();
		Assert.True(BattleFixture.Until(() => PUNSingleton.multipleGameStatus == FightingGameStatus.Fighting, 20f), BattleFixture.Errors());
	}

	[Fact]
	public void Escape_LootsABox_FinishesAndGoesBackThroughLoadingBack()
	{
		StartEscape();
		Assert.StartsWith("PVP_Escape", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		// The player walks up to a box with the joystick, opens it and takes what it holds.
		InteractableProp box = GameFixture.Find<InteractableProp>();
		UIPanel_Escape escape = GameFixture.Find<UIPanel_Escape>();
		Assert.False(escape.button_OpenBox.activeSelf);
		Assert.True(BattleFixture.Walk(box.transform.position, () => escape.button_OpenBox.activeSelf), BattleFixture.Errors());
		escape.Bttn_Click_OpenBox();
		escape.Bttn_Click_PickUpAll();
		Assert.True(box.m_drops.TrueForAll(d => d.ObIndex == 0));
		Assert.Equal(21001, (int)PUNSingleton.esp_TakingWeaponList[0].ObIndex);
		Assert.Equal(1002, (int)PUNSingleton.esp_TakingHeroSkillList[0].ObIndex);

		List<string> sent = FinishAndShowSummary<UIPanel_Summary_Escape>();
		Assert.Contains("UpdateBaseInfo", sent);
		GameFixture.Find<UIPanel_Summary_Escape>().BttnClick_OK();
		EngineHost.Step(2);
		Assert.Equal("Loading_Back", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	// The player's death in an escape match leaves no survivor, and the match ends.
	[Fact]
	public void Escape_ThePlayersDeath_LeavesNoSurvivor()
	{
		StartEscape();
		Assert.Equal("1", GameFixture.Find<UIPanel_Escape>().txt_CrrtPlayers.text);

		BaseRootManager player = GamePlaySingleton.m_baseRootManager;
		int id = player.playerFightStatus.playerstatus.Obm_ownerId;
		player.damageController.ApplyDamage_ByBullet(5000, 1, id, id, 0);
		EngineHost.Step(2);
		Assert.Equal(0, PUNSingleton.esp_SurvivorNum);
		Assert.Equal(FightingGameStatus.Finished, PUNSingleton.multipleGameStatus);
	}

	[Fact]
	public void TugSingleMatch_PlaysThreeAgainstThree_AndSavesTheTugResult()
	{
		Menu();
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_OtherMatch();
		GameFixture.Find<UIPanel_OtherMatch>().BttnClick_OpenTug();
		EngineHost.Step(1);
		GameFixture.Find<UIPanel_TugMatch>().BttnClick_SingleMatch();
		PickAndGo();
		Assert.StartsWith("PVP_Escort", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(5, AIManagerSingleton.AI.AIs.Count);

		List<string> sent = FinishAndShowSummary<UIPanel_Summary_Presum>();
		Assert.Contains("UpdateBaseInfo", sent);
		Assert.Contains("WriteGamePlayInfo", sent);
		Assert.Equal(1, (int)PlayerGameDataSingleton.playergamedata_antiTugData.btlnum);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	[Fact]
	public void PennonSingleMatch_PlaysThreeAgainstThree_AndSavesThePennonResult()
	{
		Menu();
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_OtherMatch();
		GameFixture.Find<UIPanel_OtherMatch>().BttnClick_OpenPennon();
		EngineHost.Step(1);
		GameFixture.Find<UIPanel_PennonMatch>().BttnClick_SingleMatch();
		PickAndGo();
		Assert.StartsWith("PVP_Pennon", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(5, AIManagerSingleton.AI.AIs.Count);
		// The robots walk to the flags: one is taken by a team that stands by it alone long enough.
		GameMaster_PennonLevel flags = GameFixture.Find<GameMaster_PennonLevel>();
		Assert.True(BattleFixture.Until(() => System.Array.Exists(flags.ObflagBlongFriend, f => f != 0), 90f), BattleFixture.Errors());

		List<string> sent = FinishAndShowSummary<UIPanel_Summary_Presum>();
		Assert.Contains("UpdateBaseInfo", sent);
		Assert.Contains("WriteGamePlayInfo", sent);
		Assert.Equal(1, (int)PlayerGameDataSingleton.playergamedata_antiPennonData.btlnum);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	[Fact]
	public void TugTeamMatch_ForAGuest_OpensTheOwnersRoom()
	{
		Menu();
		// A guest has no nickname (its name shows as its uid).
		PlayerSingleton.player_NickName = null;
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_OtherMatch();
		GameFixture.Find<UIPanel_OtherMatch>().BttnClick_OpenTug();
		EngineHost.Step(1);
		GameFixture.Find<UIPanel_TugMatch>().BttnClick_TeamMatch();
		Assert.True(GameFixture.StepUntil(() => PhotonNetwork.inRoom, 2f), BattleFixture.Errors());
		EngineHost.Step(2);
		Assert.Equal((int)BattleNameType.Tug_3v3, PhotonNetwork.room.customProperties["ty"]);
		Assert.True(GameFixture.Find<UIPanel_Lobby>().panel_Room.activeSelf);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	[Fact]
	public void Training_PlaysTheTrainingLevel_AndShowsTheSummary()
	{
		Menu();
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_OtherMatch();
		GameFixture.Find<UIPanel_OtherMatch>().BttnClick_Training();
		PickAndGo();
		Assert.Equal("PVE_normal_JiaoCheng", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		List<string> sent = FinishAndShowSummary<UIPanel_Summary_Presum>();
		Assert.Equal(BattleNameType.Casual_Training, PUNSingleton.selectedGamePlay.battlenameType);
		Assert.Contains("UpdateBaseInfo", sent);
		Assert.Contains("WriteHeroInfo", sent);
		// Training counts in no mode's record.
		Assert.DoesNotContain("WriteGamePlayInfo", sent);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	// An arena 1v1 match of a signed-up player (the arena's HTTP calls carry the account's check code): its
	// summary sends the result to the arena ranking (uprankinfo) and the player's arena record takes the server's counts.
	[Fact]
	public void Arena1v1_TheSummaryUploadsTheResultToTheArenaRanking()
	{
		LoginTests.SignUp("secret1");
		PUNSingleton.multipleGameStatus = FightingGameStatus.NONE;
		GamePlaySingleton.b_ConnectNetwork = false;
		EngineHost.Step(2);
		Assert.Equal("", EngineHost.Command("click Bttn_Arena"));
		EngineHost.Step(2);
		UIPanel_KZ_JJC hub = GameFixture.Find<UIPanel_KZ_JJC>();
		hub.BttnClick_StartRegistJJC1v1();
		Assert.True(GameFixture.StepUntil(() => PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking != null && !hub.panel_JJCloading.activeSelf));
		hub.BttnClick_Start_Arena_1v1();
		PickAndGo();

		FinishAndShowSummary<UIPanel_Summary_Presum>();
		for (int i = 0; i < 3 && GameFixture.Find<UIPanel_Summary_Presum>(); i++, EngineHost.Step(1))
			GameFixture.Find<UIPanel_Summary_Presum>().BttnClick_Continue();
		ServeData_AntiJJCRankingBase season = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking;
		Assert.True(BattleFixture.Until(() => (int)season.win + (int)season.lose == 1), BattleFixture.Errors());
		Assert.False(GameFixture.Find<UIPanel_Summary_JJC>().panel_loadingSaveData.activeSelf);
		// The upload's time-out has passed: the upload succeeded, so no failure shows.
		EngineHost.Step(12, 1f);
		Assert.False(GameFixture.Find<UIPanel_Summary_JJC>().panel_uploadFailed.activeSelf);
		Assert.DoesNotContain(GameFixture.Log, m => m.Contains("Exception"));
	}

	// The header's AI level button shows only in the cheat build and loads the AI map with the hero taken.
	[Fact]
	public void CheatAILevel_ShowsWithCheats_AndPlaysTheAIMap()
	{
		MenuFixture.Login(loadMenu: false);
		GamePlaySingleton.enableCheat = true;
		MenuFixture.LoadMenu();
		GamePlaySingleton.enableCheat = false;
		Assert.True(GameFixture.Find<UIPanel_PlayerInfo>().cheatButton_LoadAILevel.activeSelf);
		BattleFixture.PickHeroAndWeapons();
		GamePlaySingleton.enableCheat = true;
		EngineHost.Command("click cheatButton_LoadAILevel");
		GamePlaySingleton.enableCheat = false;
		Assert.True(BattleFixture.Until(() => PUNSingleton.multipleGameStatus == FightingGameStatus.Fighting, 20f), BattleFixture.Errors());
		Assert.Equal("PVP_AI_ctf_02", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}
}
