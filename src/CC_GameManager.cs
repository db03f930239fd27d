using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// The game manager: holds the game's tables (handed over by the List_* components of List_Top),
/// the services (RabbitMQ sender, tracking, chat, SDK, ads, GameCenter) and the lookups from ids
/// to table rows and to the player's data entries. It lives through every scene load.
/// </summary>
public class CC_GameManager : MonoBehaviour {

	#region 服务
	public RabbitMQClientManager rabbitmqclientmanager;
	public TrackingManager_TD trackingManager;
	public ChatManager chatmanager;
	public SDKMain sdkmain;
	public AdsSdkManager adsSdkManager;
	public GameCenterManager gamecentermanager;
	public UISpriteManager uiSpriteManager;
	#endregion

	#region 表格（由List_*填入）
	public List<CharacterListBase> characters;
	public CharacterMaxAttributeBase characterMaxAttribute;
	public List<WeaponListBase> weapons;
	public WeaponMaxAttributeBase weaponMaxAttribute;
	public OutlookListBase[] outlooklists;

	public CupListBase[] cupTies;
	public CupSeasonRewardBase[] cupSeasonReward;
	/// <summary>
	/// Day of the year on which the first cup season began; seasons last seven days.
	/// </summary>
	public int firstCupSeasonDateId;

	public BattleFieldBase battlefieldBase;
	public ExpGetBase expGet;
	public JJCTierListBase JJCTier;
	public JJCRewardListBase JJcRewards;
	public AIManagerBase aiManager;

	public BossListBase[] bosses;
	public DailyChallengeBossBase[] dailyChallenge_Boss;
	public ChestSpawnerBase[] chestSpawnInDifference;
	public RandomEggDropNum RandomEggDropNum;

	public RandomShopListBase randomshop;
	public CurrencyShopExchangeBase[] currencyShopProducts;
	public PromotionListBase promotions;
	public SignUpBase[] signUp;

	public BaseGuide[] guides;
	public int IntroTextKeyNum;

	public PoolBase[] pools_Career;
	public PoolBase pools_CareerShared;
	#endregion

	/// <summary>
	/// The panel prefab that the detail button of an activity opens, per condition.
	/// </summary>
	public ConditionPrefabBase[] conditionPrefabs;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// The sender sits in the RabbitMQ prefab, which List_Top instantiates first.
		rabbitmqclientmanager = (RabbitMQClientManager)FindObjectOfType(typeof(RabbitMQClientManager));
	}

	void Start()
	{
		// The tables are in place by now (List_Top hands them over in its Awake): the player's
		// hero, weapon and skin entries are made so that saved or server data has entries to land in.
		RefreshGameDataOnDataLoaded(false);
	}

	#region 序号转换
	/// <summary>
	/// Index in characters of the hero with this id, or -1.
	/// </summary>
	public int CharacterIndex_To_ListIndex(int heroid)
	{
		for (int i = 0; i < characters.Count; i++)
		{
			if (characters[i]._characterIndex == heroid)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Index in the player's hero data (PlayerGameDataSingleton.antiplayergamedata_hero) of the hero
	/// with this id, or -1.
	/// </summary>
	public int CharacterIndex_To_ArrayListIndex(int heroid)
	{
		for (int i = 0; i < PlayerGameDataSingleton.antiplayergamedata_hero.Count; i++)
		{
			if (PlayerGameDataSingleton.antiplayergamedata_hero[i].id == heroid)
				return i;
		}
		return -1;
	}

	public int WeaponIndex_To_ListIndex(int weaponid)
	{
		for (int i = 0; i < weapons.Count; i++)
		{
			if (weapons[i]._weaponIndex == weaponid)
				return i;
		}
		return -1;
	}

	public int WeaponIndex_To_ArrayListIndex(int weaponid)
	{
		for (int i = 0; i < PlayerGameDataSingleton.antiplayergamedata_weapon.Count; i++)
		{
			if (PlayerGameDataSingleton.antiplayergamedata_weapon[i].id == weaponid)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Index of the skin outlookid among the skins (_characterOutlook) of hero heroid, or -1.
	/// </summary>
	public int OutlookIndex_To_ListIndex(int heroid, int outlookid)
	{
		int listindex = CharacterIndex_To_ListIndex(heroid);
		if (listindex == -1)
			return -1;
		for (int i = 0; i < characters[listindex]._characterOutlook.Length; i++)
		{
			if (characters[listindex]._characterOutlook[i].ID == outlookid)
				return i;
		}
		return -1;
	}

	public int OutlookIndex_To_ArrayListIndex(int outlookid)
	{
		for (int i = 0; i < PlayerGameDataSingleton.antiplayergamedata_heroskin.Count; i++)
		{
			if (PlayerGameDataSingleton.antiplayergamedata_heroskin[i].ID == outlookid)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Index in outlooklists of the unlock costs of this skin rarity, or -1.
	/// </summary>
	public int OutlookRarity_To_ListIndex(OutlookRarity rarity)
	{
		for (int i = 0; i < outlooklists.Length; i++)
		{
			if (outlooklists[i].outlookRarity == rarity)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Place of a rank in a list of listcount players, from just above 0 (first) to 1 (last).
	/// </summary>
	public float JJCRankId_To_ListPosition(int rankid, int listcount)
	{
		return (float)rankid / listcount;
	}

	/// <summary>
	/// The band a list position falls in for this arena: the first positionRange limit it does not
	/// pass (0 moves up a tier, 1 stays, 2 moves down), or the last band.
	/// </summary>
	public int JJCRankId_To_TierIndex(JJCType type, float position)
	{
		for (int i = 0; i < JJcRewards.JJCRewards.Length; i++)
		{
			if (JJcRewards.JJCRewards[i].JJCType == type)
			{
				float[] limits = JJcRewards.JJCRewards[i].positionRange;
				for (int j = 0; j < limits.Length; j++)
				{
					if (position <= limits[j])
						return j;
				}
				return limits.Length;
			}
		}
		return -1;
	}

	/// <summary>
	/// The coins each band (up, stay, down) of this arena's list gets at a tier.
	/// </summary>
	public int[] JJCTier_To_RewardCoins(JJCType type, int tier)
	{
		for (int i = 0; i < JJcRewards.JJCRewards.Length; i++)
		{
			if (JJcRewards.JJCRewards[i].JJCType == type)
				return JJcRewards.JJCRewards[i].arenaTier[tier].reward_Coin;
		}
		return null;
	}

	public int CupTier_To_SharedCupTier(int cuptier)
	{
		return cupTies[cuptier].sharedCupTier;
	}

	/// <summary>
	/// The cup tier whose range holds this cup number (min &lt;= cup &lt; max); the top tier above
	/// all ranges.
	/// </summary>
	public int Cup_To_CupTier(int cup)
	{
		for (int i = 0; i < cupTies.Length; i++)
		{
			if (cup >= cupTies[i].CupRange.min && cup < cupTies[i].CupRange.max)
				return i;
		}
		return cupTies.Length - 1;
	}

	/// <summary>
	/// Index in chestSpawnInDifference of the egg with this id; an id with a tier in its last two
	/// digits (401) is the egg of its hundred (400). -1 if there is none.
	/// </summary>
	public int ChestID_To_EggListIndex(int chestid)
	{
		for (int i = 0; i < chestSpawnInDifference.Length; i++)
		{
			if (chestSpawnInDifference[i].ID == chestid - chestid % 100)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Index in bosses of the boss with this id, or -1.
	/// </summary>
	public int BossIndex_To_ListIndex(int bossid)
	{
		for (int i = 0; i < bosses.Length; i++)
		{
			if (bosses[i]._bossIndex == bossid)
				return i;
		}
		return -1;
	}

	public DropType ProductID_To_DropType(int productid)
	{
		return ActiveEventSingleton.ProductID_To_DropType(productid);
	}
	#endregion

	/// <summary>
	/// How far the player has collected the card of a hero, weapon or skin: the fragments held
	/// against the fragments the next step needs (unlocking, or the next level), as a slider value
	/// and as "held/needed". A card with no next step shows full.
	/// </summary>
	public CardStatus GetCardStatus(int productid)
	{
		int held = 0;
		int needed = 0;
		DropType droptype = ProductID_To_DropType(productid);
		if (droptype == DropType.HERO)
		{
			AntiCurrentInfo hero = PlayerGameDataSingleton.antiplayergamedata_hero[CharacterIndex_To_ArrayListIndex(productid)];
			CharacterListBase character = characters[CharacterIndex_To_ListIndex(productid)];
			held = hero.cfgm;
			if (!hero.unlckd)
				needed = character._characterUnlockCost.fragmentNum;
			else if (hero.clvl < character._characterUpgrade.Length - 1)
				needed = character._characterUpgrade[hero.clvl + 1].fragmentNum;
		}
		else if (droptype == DropType.WEAPON)
		{
			AntiCurrentInfo weaponinfo = PlayerGameDataSingleton.antiplayergamedata_weapon[WeaponIndex_To_ArrayListIndex(productid)];
			WeaponListBase weapon = weapons[WeaponIndex_To_ListIndex(productid)];
			held = weaponinfo.cfgm;
			if (!weaponinfo.unlckd)
				needed = weapon._weaponUnlockCost.fragmentNum;
			else if (weaponinfo.clvl < weapon._weaponUpgrade.Length - 1)
				needed = weapon._weaponUpgrade[weaponinfo.clvl + 1].fragmentNum;
		}
		else if (droptype == DropType.HERO_OUTLOOK)
		{
			AntiCurrentOutlookInfo skin = PlayerGameDataSingleton.antiplayergamedata_heroskin[OutlookIndex_To_ArrayListIndex(productid)];
			OutlookBase outlook = characters[CharacterIndex_To_ListIndex(productid / 100)]._characterOutlook[OutlookIndex_To_ListIndex(productid / 100, productid)];
			held = skin.cfgm;
			if (skin.lkd == 0)
				needed = outlooklists[OutlookRarity_To_ListIndex(outlook.outlookRarity)].unlockCost.fragmentCost;
		}

		CardStatus cardstatus = new CardStatus();
		if (needed > 0)
		{
			cardstatus.sliderStatus = held * 1f / needed;
			cardstatus.textStatus = held + "/" + needed;
		}
		else
		{
			cardstatus.sliderStatus = 1f;
			cardstatus.textStatus = held.ToString();
		}
		return cardstatus;
	}

	#region 数据
	/// <summary>
	/// Gives the player one hero, weapon and skin entry for each row of the tables that has none
	/// yet, in table order. A new hero or weapon is unlocked when it needs no fragments to unlock
	/// (or when unlockAll), on its first skin; a new skin is unlocked when it is the plain one. Each
	/// career level gets its record as well.
	/// </summary>
	public void RefreshGameDataOnDataLoaded(bool unlockAll)
	{
		if (PlayerGameDataSingleton.antiplayergamedata_hero == null)
			PlayerGameDataSingleton.antiplayergamedata_hero = new List<AntiCurrentInfo>();
		if (PlayerGameDataSingleton.antiplayergamedata_weapon == null)
			PlayerGameDataSingleton.antiplayergamedata_weapon = new List<AntiCurrentInfo>();
		if (PlayerGameDataSingleton.antiplayergamedata_heroskin == null)
			PlayerGameDataSingleton.antiplayergamedata_heroskin = new List<AntiCurrentOutlookInfo>();

		for (int i = 0; i < characters.Count; i++)
		{
			if (CharacterIndex_To_ArrayListIndex(characters[i]._characterIndex) == -1)
			{
				PlayerGameDataSingleton.antiplayergamedata_hero.Add(new AntiCurrentInfo()
				{
					id = characters[i]._characterIndex,
					cOlkIdx = characters[i]._characterIndex * 100 + 1,
					unlckd = unlockAll || characters[i]._characterUnlockCost.fragmentNum == 0
				});
			}
			for (int j = 0; j < characters[i]._characterOutlook.Length; j++)
			{
				if (OutlookIndex_To_ArrayListIndex(characters[i]._characterOutlook[j].ID) == -1)
				{
					PlayerGameDataSingleton.antiplayergamedata_heroskin.Add(new AntiCurrentOutlookInfo()
					{
						ID = characters[i]._characterOutlook[j].ID,
						lkd = (unlockAll || characters[i]._characterOutlook[j].outlookRarity == OutlookRarity.Default) ? 1 : 0
					});
				}
			}
		}

		for (int i = 0; i < weapons.Count; i++)
		{
			if (WeaponIndex_To_ArrayListIndex(weapons[i]._weaponIndex) == -1)
			{
				PlayerGameDataSingleton.antiplayergamedata_weapon.Add(new AntiCurrentInfo()
				{
					id = weapons[i]._weaponIndex,
					unlckd = unlockAll || weapons[i]._weaponUnlockCost.fragmentNum == 0
				});
			}
		}

		AddCareerLevels(PlayerGameDataSingleton.playergamedata_careerlvl_100, 100, battlefieldBase.careerlevels_100);
		AddCareerLevels(PlayerGameDataSingleton.playergamedata_careerlvl_200, 200, battlefieldBase.careerlevels_200);
		AddCareerLevels(PlayerGameDataSingleton.playergamedata_careerlvl_300, 300, battlefieldBase.careerlevels_300);
	}

	/// <summary>
	/// A record, nothing won yet, for each level of the chapter that the player's data lacks: level 2
	/// of chapter 200 is careerid 202 at index 1. Before the player's data is made (at start) there is none.
	/// </summary>
	void AddCareerLevels(ServeData_AntiGameData_CareerLevel career, int group, CareerLevelsBase levels)
	{
		if (career == null)
			return;
		for (int i = career.lvl.Count; i < levels.levelbase.Length; i++)
			career.lvl.Add(new CareerLevelDataBase() { careerid = group + i + 1, strget = new List<int>() { 0, 0, 0 } });
	}

	/// <summary>
	/// Reads the player's data kept on this device, then fills in what the tables hold beyond it.
	/// </summary>
	public void GetLocalData(bool unlockAll)
	{
		PlayerGameDataSingleton.GetAll(this);
		RefreshGameDataOnDataLoaded(unlockAll);
	}

	/// <summary>
	/// Sends all of the player's data as one save to the HTTP server. With RabbitMQ each change is
	/// written as it is made, so nothing is sent here.
	/// </summary>
	public void SetDataToServer()
	{
		if (ServerSingleton.b_useRabbitMQ)
			return;

		PlayerGameData pgd = new PlayerGameData();
		pgd.pBck = PlayerSingleton.SetDataToServe_PlayerBackconsole();
		pgd.pCurrency = CurrencySingleton.SetDataToServe_Currency();
		pgd.pPlayerBase = PlayerSingleton.SetDataToServe_PlayerBase();
		pgd.pHeroInfo = PlayerGameDataSingleton.SetDataToServe_GameData_Hero(this);
		pgd.pWeaponInfo = PlayerGameDataSingleton.SetDataToServe_GameData_Weapon(this);
		pgd.pHeroOutlookInfo = PlayerGameDataSingleton.SetDataToServe_GameData_HeroOutlook(this);
		pgd.pCareer_100 = PlayerGameDataSingleton.SetDataToServe_GameData_Careerlevel_100();
		pgd.pCareer_200 = PlayerGameDataSingleton.SetDataToServe_GameData_Careerlevel_200();
		pgd.pCareer_300 = PlayerGameDataSingleton.SetDataToServe_GameData_Careerlevel_300();
		pgd.pAchievement = AchievementSingleton.SetDataToServe_GameData_Achievement();
		pgd.pDailyMission = DailyMissionSingleton.SetDataToServe_GameData_DailyMission();
		pgd.pJJC2v2Ranking = PlayerGameDataSingleton.SetDataToServe_GameData_JJC2v2Ranking();
		pgd.pJJC1v2Ranking = PlayerGameDataSingleton.SetDataToServe_GameData_JJC1v2Ranking();
		pgd.plastJJC2v2Ranking = PlayerGameDataSingleton.SetDataToServe_GameData_lastJJC2v2Ranking();
		pgd.plastJJC1v2Ranking = PlayerGameDataSingleton.SetDataToServe_GameData_lastJJC1v2Ranking();
		pgd.pJJC1v1Ranking = PlayerGameDataSingleton.SetDataToServe_GameData_JJC1v1Ranking();
		pgd.pJJCBossRanking = PlayerGameDataSingleton.SetDataToServe_GameData_JJCBossRanking();
		pgd.plastJJC1v1Ranking = PlayerGameDataSingleton.SetDataToServe_GameData_lastJJC1v1Ranking();
		pgd.plastJJCBossRanking = PlayerGameDataSingleton.SetDataToServe_GameData_lastJJCBossRanking();
		pgd.pRandomProduct = CurrencySingleton.SetDataToServe_RandomProduct();
		pgd.pRandomSkinProduct = CurrencySingleton.SetDataToServe_RandomSkinProduct();
		pgd.pDiamondPromotion = CurrencySingleton.SetDataToServe_DiamondPromotion();
		pgd.pReward_XiuXian = PlayerGameDataSingleton.SetDataToServe_GameData_EventReward_XiuXian();
		pgd.pReward_Cup = PlayerGameDataSingleton.SetDataToServe_GameData_EventReward_Cup();
		pgd.pReward_JJC = PlayerGameDataSingleton.SetDataToServe_GameData_EventReward_JJC();
		pgd.pCupSeason = PlayerGameDataSingleton.SetDataToServe_GameData_CupSeason();
		pgd.plastCupSeason = PlayerGameDataSingleton.SetDataToServe_GameData_lastCupSeason();
		pgd.pBossMatch = PlayerGameDataSingleton.SetDataToServe_GameData_BossMatch();
		pgd.pPPData = CurrencySingleton.purchasePendingData;

		// The HTTP connection sits in the boot scene only.
		ServerConnectManager servemain = (ServerConnectManager)FindObjectOfType(typeof(ServerConnectManager));
		if (servemain)
			servemain.SetPlayerData(JsonUtility.ToJson(pgd));
	}
	#endregion

	#region 开始战斗
	/// <summary>
	/// The scene of the next battle for the selected game play, chosen at random among the maps of
	/// that mode (a career level has its own map); it is also kept in PUNSingleton.selectedMapName.
	/// </summary>
	public string GetNextLevelName()
	{
		BattleMapBase maps;
		switch (PUNSingleton.selectedGamePlay.gameplayType)
		{
		case GamePlayType.CAREER:
			PUNSingleton.selectedMapName = CareerLevel(PUNSingleton.crrtSelectCareerLevelIndex).levelName;
			return PUNSingleton.selectedMapName;
		case GamePlayType.LANDLORD:
			maps = battlefieldBase.Battle_Arena_Landlords1v2;
			break;
		case GamePlayType.BOSS:
			maps = battlefieldBase.Battle_Arena_SingleBoss;
			break;
		case GamePlayType.ESCAPE:
			maps = battlefieldBase.Battle_Escape;
			break;
		case GamePlayType.TRAINING:
			maps = battlefieldBase.Battle_Training;
			break;
		case GamePlayType.PENNON:
			maps = ByTeamSize(battlefieldBase.Battle_Pennon, battlefieldBase.Battle_Pennon_2V2, battlefieldBase.Battle_Pennon_3V3);
			break;
		case GamePlayType.TUG:
			maps = ByTeamSize(battlefieldBase.Battle_Escort, battlefieldBase.Battle_Escort_2V2, battlefieldBase.Battle_Escort_3V3);
			break;
		default:
			if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_1v1)
				maps = battlefieldBase.Battle_Arena_1v1;
			else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Team_2v2)
				maps = battlefieldBase.Battle_Arena_Team2v2;
			else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2)
				maps = battlefieldBase.Battle_Arena_Landlords1v2;
			else
				maps = ByTeamSize(battlefieldBase.Battle_RENBEVIA, battlefieldBase.Battle_RENBEVIA_2V2, battlefieldBase.Battle_RENBEVIA_3V3);
			break;
		}
		PUNSingleton.selectedMapName = maps.levelName[Random.Range(0, maps.levelName.Length)];
		return PUNSingleton.selectedMapName;
	}

	BattleMapBase ByTeamSize(BattleMapBase maps_1v1, BattleMapBase maps_2v2, BattleMapBase maps_3v3)
	{
		if (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._2V2)
			return maps_2v2;
		if (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._3V3)
			return maps_3v3;
		return maps_1v1;
	}

	/// <summary>
	/// Career level 203 is the third level of chapter 200.
	/// </summary>
	CareerLevelBase CareerLevel(int careerlevelindex)
	{
		if (careerlevelindex / 300 == 1)
			return battlefieldBase.careerlevels_300.levelbase[careerlevelindex % 300 - 1];
		if (careerlevelindex / 200 == 1)
			return battlefieldBase.careerlevels_200.levelbase[careerlevelindex % 200 - 1];
		return battlefieldBase.careerlevels_100.levelbase[careerlevelindex % 100 - 1];
	}

	/// <summary>
	/// Starts the selected game play on this device, once hero and weapons are chosen: its map is
	/// loaded without the network. A deathmatch, landlord, tug or pennon match is played as a room
	/// match (its robots come through the room), so it gets a room of its own in Photon's offline mode, the
	/// player alone in seat 0 and robots in the other seats, filled as the room's start fills them
	/// (PhotonManager_BattleMain.SyncStartBattle).
	/// </summary>
	public void StartToPlay()
	{
		GamePlaySingleton.b_ConnectNetwork = false;
		GamePlayType type = PUNSingleton.selectedGamePlay.gameplayType;
		if (type == GamePlayType.RENBEVIA || type == GamePlayType.LANDLORD || type == GamePlayType.TUG || type == GamePlayType.PENNON)
		{
			PhotonNetwork.offlineMode = true;
			PhotonNetwork.CreateRoom(null, new RoomOptions() { MaxPlayers = (byte)PUNSingleton.maxPlayer }, null);
			// What a room's seat and ready set on the player (PhotonManager_Lobby, PhotonManager_PlayerPosition).
			PhotonNetwork.player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable {
				{ "pn", PlayerSingleton.player_ShowingUserName }, { "pid", PlayerSingleton.player_UID }, { "id", 0 },
				{ "hi", (int)PUNSingleton.ObtakingHero }, { "hl", (int)PUNSingleton.takingHeroAttribute.ObHeroLevel }, { "ho", (int)PUNSingleton.ObtakingHeroOutlookId } });
			GamePlaySingleton.b_ConnectNetwork = true;
			if (type == GamePlayType.LANDLORD)
				GetComponent<Manager_AIFillRule>().Fill_ArenaAI(1, 0, PhotonNetwork.playerList);
			else
				GetComponent<Manager_AIFillRule>().Fill_AI(PlayerSingleton.battleWin, 0, 1, 0, PlayerSingleton.antiplayerbasedata.crrtcuptie, 0, PhotonNetwork.playerList);
		}
		SceneManager.LoadScene(GetNextLevelName());
	}
	#endregion

	/// <summary>
	/// Opens the panel that belongs to an activity's condition (where the player can work on it).
	/// </summary>
	public void ConditionEnumToPrefab(ActiveEventConditionEnum condition)
	{
		for (int i = 0; i < conditionPrefabs.Length; i++)
		{
			if (conditionPrefabs[i].condition == condition)
			{
				UIMethods.OpenPopUp(conditionPrefabs[i].prefab, null, true);
				return;
			}
		}
	}
}
