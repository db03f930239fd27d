/*
 * Runs one match from scene load to the result screen, offline or over Photon. Awake finds scene
 * objects, sends tracking events and resets shared timing, or sets b_forceback, which makes Start
 * and Update do nothing. Each frame, Update copies the shared PUNSingleton.multipleGameStatus and
 * acts on it. The status moves from PRE_Start to CountDown, Fighting and Finished, with an
 * optional PRE_Overtime and OVERTIME detour, and the public methods below advance it. Networked
 * play measures time with PhotonNetwork.time and offline play with Time.time, so a stored
 * timestamp and the clock it is compared with must come from the same mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Shared by many scene components: they register characters, items and animals here and read the
/// player lists and status arrays it rebuilds.
/// </summary>
public class GamePlayManager : MonoBehaviour 
{

#region 变量

	//游戏一场的时长
	[SerializeField, Header("-----本局游戏时间（秒）")]
	public	ObscuredInt	 OtotalGameTime;
	//游戏开始时间戳
	[HideInInspector]  public ObscuredFloat ObstartTime;

	//角色出生点
	[SerializeField,Header("-----角色出生点")]
	public Transform[] spawnPoints;

	//生涯，枪旗中，旗子归属情况
	[SerializeField,Header("-----生涯，枪旗中，旗子归属情况")]
	//1：我们队占领，数值：2   2：我们队占领，数值1  -1：敌方占领，数值-1   -2：地方占领，数值2（实时）
	public ObscuredInt[] Obm_flagBelong = new ObscuredInt[3];

	//游戏当前时间戳
	public ObscuredFloat ObstartTimestamp = 0f;

	//游戏状态
	[SerializeField,Header("-----当前游戏状态")]
	public FightingGameStatus	gameStatus;

	//游戏角色状态
	[SerializeField,Header("-----当前游戏角色状态")]
	public MulitplePlayerFightingStatus[]	allPlayerList;
	/// <summary>
	/// Kept parallel to allPlayerList or m_baseRoots, so entry i belongs to element i of whichever
	/// list last rebuilt it; RefreshAllPlayerStatus writes into it by those indexes without
	/// resizing it.
	/// </summary>
	public MultiplePlayerStatusBase[]		allPlayerStatusList;

	//加载这局游戏的起始时间
	[HideInInspector]
	public float startTimestamp;

	//加载完成的玩家数
	[HideInInspector]
	public int loadedPlayers;
	/// <summary>
	/// Compared with PhotonNetwork.playerList.Length in CheckInPreStart; when the two are equal,
	/// the master client announces that every player has settled.
	/// </summary>
	public ObscuredInt ObloadedPlayers=0 ;

	//本局游戏的正式开始的起始时间
	public ObscuredFloat ObraceTime = 0f;
	private float raceTime;
	
	[HideInInspector] 
	public UI_PUNMain UI_Main;
	/// <summary>
	/// Set by SyncTakingWeapon, so the CountDown branch of Update sends the weapon loadout only
	/// once per match.
	/// </summary>
	private bool syncedTakingWeapon = false;
	/// <summary>
	/// Assigned in Awake only when the same GameObject has a PUNPropsControl; Update checks it
	/// before each use.
	/// </summary>
	private PUNPropsControl propControlMain;

	[HideInInspector] public PUNGamePlayManager		pungameplaymanager;
	[HideInInspector] public UICanvas_JFB			UICanvas_JFB;
	[HideInInspector] public AIManager_MultiplePlayer	aimanager;
	[HideInInspector] public GamePlayManagerSummary		gameplayManagerSum;

	//local game playing
	[HideInInspector] public CC_GameManager				gamemanager;
	[HideInInspector] public CameraHandler_Main			cameramain;
	[HideInInspector] public GameMaster_PennonLevel		gamemastger_Pennon;

	[HideInInspector] public GameMaster_EscortLevel		gamemaster_tug;
	[HideInInspector] public GameMaster_CoorperateLevel	gamemaster_boss;


	//所有角色List
	public List<Actor>						m_actors;

	/// <summary>
	/// Character roots of the BaseRootManager kind, held next to m_actors; most per-character loops
	/// in this class walk both lists.
	/// </summary>
	public List<BaseRootManager>				m_baseRoots;

	//浣熊列表
	public List<LittleAnimalTargetHandler>	m_littleAnimals;

	/// <summary>
	/// Creates the list on first use, so animals can register before anything else has set it.
	/// </summary>
	public void AddLittleAnimalInScene(LittleAnimalTargetHandler obj)
	{
		if (m_littleAnimals == null)            {
								m_littleAnimals = new List<LittleAnimalTargetHandler>();
							}
			
		m_littleAnimals.Add (obj);
	}

	/// <summary>
	/// Only the first animal with a matching id is handled: its BulletBaseManager is switched off
	/// and the loop stops. The entry itself stays in the list unless its object has already been
	/// destroyed.
	/// </summary>
	public void RemoveAnimalInScene(int animalId)
	{
		foreach(LittleAnimalTargetHandler la in m_littleAnimals)
		{
			if (la.animalId == animalId)
			{
				if (la)
				{
					la.GetComponent<BulletBaseManager>().Active (false);
				}
				break;
			}
		}

		// UnityEngine.Object overloads == so that destroyed components also compare equal to null,
		// which means this drops destroyed entries as well as real nulls.
		m_littleAnimals.RemoveAll(item => item==null);
	}

	//删除动物列表
	public void RemoveAnimalInSceneList()
	{
		m_littleAnimals.RemoveAll(item => item==null);
	}

	//保险箱
	public SceneProp_CaoControl[] m_CaoControl;

	//NPC巡逻点
	public NPCPatrolPointMain npcPatrolPointMain;
	//草坛
	[HideInInspector] public NPCCaoPoint[]				npcCaoPoints;

	//Monster Gameplay manager
	public MonsterGamePlayManager						monsterGameplayManager;

	//Items
	public List<ItemBase>			   					m_items;
	public int											m_itemId;

	//被弹出...
	private bool b_forceback;
		
#endregion

	/// <summary>
	/// Ids come from a running counter and are never handed back: with m_itemId at 0, the first
	/// item gets id 1 and the next gets id 2, and removing items does not lower the counter.
	/// </summary>
	public void AddItemInScene(ItemBase item)
	{
		m_itemId++;
		item.id = m_itemId;
		m_items.Add (item);
		// Prunes items destroyed since they were added; the item just added keeps its place.
		m_items.RemoveAll(i => i==null);
	}
	public void RemoveItemInScene(ItemBase item)
	{
		m_items.Remove (item);
	}
	//重载01-初始函数---------------------------------------
	void Awake()
	{
		// Only searched for when the inspector left it empty.
		if(!UI_Main ) UI_Main = (UI_PUNMain)FindObjectOfType(typeof(UI_PUNMain));

		//召唤TrackingManager
		gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

		//Tracking Gameplay Event
		{
			// The tracking manager is taken from gamemanager, so the CC_GameManager search above
			// has to succeed before any branch here runs.
			if (PlayerGuideSingleton.playerGuideStep != NewPlayerGuide.Guide5_Finished)
			{
				gamemanager.trackingManager.CustomEvent_AITrainingStart ();

				gamemanager.trackingManager.OnMissionBegin ("人机训练");

				gamemanager.trackingManager.CustomEvent_AntiFakePlayer_NewplayerLevelStart ();
			}

			if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
			{
				gamemanager.trackingManager.CustomEvent_IntoCup ();

				gamemanager.trackingManager.OnMissionBegin ("杯赛战斗");

				if (PlayerGameDataSingleton.playergamedata_arena_cup != null && PlayerGameDataSingleton.playergamedata_arena_cup.value != null)
				{
					// Counts at most five cup battles while the reward status is Normally_Claim,
					// and stores each new count through RabbitMQ; for example, a count of 4
					// becomes 5 and is written, and at 5 nothing more is counted.
					if (PlayerGameDataSingleton.playergamedata_arena_cup.value.battletimes < 5 && PlayerGameDataSingleton.playergamedata_arena_cup.value.rewardsstatus == ArenaRankRewardsStatus.Normally_Claim)
					{
						PlayerGameDataSingleton.playergamedata_arena_cup.value.battletimes ++;
						gamemanager.rabbitmqclientmanager.WriteUserArenaInfo (UserSortTypeEnum.Cup, PlayerGameDataSingleton.playergamedata_arena_cup);						
					}
				}
			}
			else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Pennon_3v3)
			{
				gamemanager.trackingManager.CustomEvent_IntoGamePlay ("抢旗");

				gamemanager.trackingManager.OnMissionBegin ("抢旗");
			}
			else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Tug_3v3)
			{
				gamemanager.trackingManager.CustomEvent_IntoGamePlay ("拔河");

				gamemanager.trackingManager.OnMissionBegin ("拔河");
			}
			else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2)
			{
				gamemanager.trackingManager.CustomEvent_IntoGamePlay ("斗地主");

				gamemanager.trackingManager.OnMissionBegin ("斗地主");
			}
			else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_2P)
			{
				gamemanager.trackingManager.CustomEvent_IntoGamePlay ("双人Boss");

				gamemanager.trackingManager.OnMissionBegin ("双人Boss");
			}	
			else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_1P)
			{
				gamemanager.trackingManager.CustomEvent_IntoGamePlay ("单人Boss");

				gamemanager.trackingManager.OnMissionBegin ("单人Boss");
			}
			else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_AI)
			{
				gamemanager.trackingManager.CustomEvent_IntoGamePlay ("人机训练");

				gamemanager.trackingManager.OnMissionBegin ("人机训练");

				gamemanager.trackingManager.CustomEvent_AntiFakePlayer_FirstAILevelStart ();
			}
		}

		//强制弹出...
		if (GamePlaySingleton.b_ConnectNetwork)
		{
			// A networked match with no room leaves Awake early, so the camera, summary and PUN
			// manager below are never set up, and the b_forceback flag makes Start and Update
			// return at once.
			if (!PhotonNetwork.inRoom)
			{
				b_forceback = true;

				return;
			}
		}

		//本地场景变量
		cameramain = (CameraHandler_Main)FindObjectOfType(typeof(CameraHandler_Main));
		// Added at runtime; the Finished branch of Update hands this manager to it on every frame.
		gameplayManagerSum = gameObject.AddComponent<GamePlayManagerSummary>();
		b_forceback = false;
		pungameplaymanager = GetComponent<PUNGamePlayManager>();

		//Init Communications...
		{
			// Resets the match clock held in PUNSingleton, so values from an earlier match are not
			// carried over; a total time of 0 turns off CheckingGameTime in Update.
			PUNSingleton.ObtotalTime = this.OtotalGameTime;
			PUNSingleton.ObpassTime = 0f;
			PUNSingleton.ObtimeUpAndGameOver = false;
			// Zero marks a race that has not started; StartRace records the real start time only
			// while it is still 0.
			this.ObstartTime = 0f;
			AIManagerSingleton.AI_PatrolPointZone_Friend = 0;
			AIManagerSingleton.AI_PatrolPointZone_Enemy = 0;
		}

		//初始化技能控制类，如果有
		if (GetComponent<PUNPropsControl>())
		{
			propControlMain = GetComponent<PUNPropsControl>();
		}

		//初始化保险箱控制类
		if (FindObjectOfType(typeof(SceneProp_CaoControl)))
		{
			m_CaoControl = (SceneProp_CaoControl[])FindObjectsOfType(typeof(SceneProp_CaoControl));
			// Each safe gets its position in the found array as its index.
			for (int i = 0; i < m_CaoControl.Length; i++)
			{
				m_CaoControl[i].index = i;
			}
		}

		//初始化NPC藏宝
		if (FindObjectOfType (typeof(NPCCaoPoint))) {
			npcCaoPoints = (NPCCaoPoint[])FindObjectsOfType(typeof(NPCCaoPoint));
		}

		//Finishing Tutorial && Battle
		if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_AI)
		{
			// Finishing the AI cup battle at the first guide step moves the guide straight to
			// Guide4_Upgrade. When RabbitMQ is in use, it also sends a positional flag update in
			// which only two flags are true.
			if (PlayerGuideSingleton.playerGuideStep == NewPlayerGuide.Guide1_GrantHeroTutor)
			{
				PlayerGuideSingleton.playerGuideStep = NewPlayerGuide.Guide4_Upgrade;

				if (ServerSingleton.b_useRabbitMQ)
				{
					gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData (
						null,
						false,
						false,
						false,
						true,

						false,
						false,
						false,
						false,
						false,
						false,
						false,
						false,
						false,
						false,
						false,
						false,
						false,
						false,
						false,
						false,
						true,
						false,
						false
					);
				}
			}
		}
	}

	//角色出生
	void CreatePlayer()
	{
		// Networked spawn: the spawn slot, landlord flag and hero details come from the local
		// player's Photon custom properties, and each missing value falls back to 0 or an empty
		// string. spawnPoints needs more than pid entries.
		if( GamePlaySingleton.b_ConnectNetwork)//local multiple player playing
		{
			//选择开始队伍
			int pid = 0;
			if (PhotonNetwork.player.customProperties["id"] != null)	pid = (int)PhotonNetwork.player.customProperties["id"];
			// Only the player whose id property is 1 is the landlord in the 1v2 mode.
			PUNSingleton.ObJJC1v2_landlord = (pid == 1);

			//斗地主抢地主记一次抢地主次数
			if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2)
			{
				if (ServerSingleton.b_useRabbitMQ)
				{
					// Each landlord match charges the rob-landlord coin once and adds one to the
					// local rob count.
					gamemanager.rabbitmqclientmanager.WritePurchaseInfo_Currency(null, PUNSingleton.robLandlordCoin, 1, GameProductId.GamePlay_2v1.ToString(), PayChannel.Coin);
				}		

				PlayerGameDataSingleton.playergamedata_anti2v1Data.robnum++;		
			}

			int heroIndex = 0;
			if (PhotonNetwork.player.customProperties["hi"] != null)	heroIndex = (int)(PhotonNetwork.player.customProperties["hi"]);
			int headOutlook = 0;
			if (PhotonNetwork.player.customProperties["ho"] != null)	headOutlook = (int)(PhotonNetwork.player.customProperties["ho"]);
			int ilvl = 0;
			if (PhotonNetwork.player.customProperties["hl"] != null)	ilvl = (int)(PhotonNetwork.player.customProperties["hl"]);
			string forGA = string.Empty;
			if (PhotonNetwork.player.customProperties["pn"] != null)	forGA = (string)(PhotonNetwork.player.customProperties["pn"]);
			long userId = 0;
			if (PhotonNetwork.player.customProperties["pid"] != null)	userId = (long)(PhotonNetwork.player.customProperties["pid"]);

			Transform spawnpoint = spawnPoints[pid];

			// PhotonNetwork.Instantiate loads the prefab by name from Resources, so a prefab named
			// ROOT_Hero_ plus the hero id must exist for the chosen hero.
			GameObject obj = PhotonNetwork.Instantiate(
				"ROOT_Hero_" + PUNSingleton.ObtakingHero, 
				spawnpoint.position,
				spawnpoint.rotation,
				0
				);
			// Publishes the current round-trip time as a player property at spawn.
			PhotonNetwork.player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable{{"ping", PhotonNetwork.GetPing()}});

			// The spawned hero carries either a BaseRootManager or a NetworkPlayer, and each has
			// its own way to send the team index and profile to other clients.
			if (obj.GetComponent<BaseRootManager>())
			{
				obj.GetComponent<BaseRootManager>().transmitController.TransmitSyncTeamIndex(pid, forGA, 
					heroIndex, 
					headOutlook,
					ilvl,
					userId);

			}else{
				obj.GetComponent<NetworkPlayer>().TransmitSyncTeamIndex(pid, forGA, 
					heroIndex, 
					headOutlook,
					ilvl);
			}

			if (obj)
			{
				// Maps the spawn id to a team number: pid 0 gives team 1, pid 1 gives team 0 and
				// pid 2 gives team 1.
				int pteam = (pid + 1) % 2;

				pungameplaymanager.TransmitOnCreateCharacter (pteam);
			}

			//召唤AI，如果有
			if (AIManagerSingleton.AI != null && AIManagerSingleton.AI.AIs != null && AIManagerSingleton.AI.AIs.Count > 0)
			{
					aimanager = GetComponent<AIManager_MultiplePlayer>();
					if (!aimanager) aimanager = gameObject.AddComponent<AIManager_MultiplePlayer>();		
					aimanager.Initial (this);
			}
		}
		else//local single player playing
		{
			// Offline spawn: always uses the first spawn point and a local Instantiate, with the
			// hero's stats read from the stored hero attributes.
			Transform spawnpoint = spawnPoints[0];

			GameObject objprefab = PUNSingleton.LoadResource_Hero((int)PUNSingleton.ObtakingHero);
			GameObject playerObj = (GameObject)Instantiate(
				objprefab, 
				spawnpoint.position,
				spawnpoint.rotation
				);

			if (playerObj.GetComponent<BaseRootManager>())
			{
				playerObj.GetComponent<BaseRootManager>().mainController.InitialPlayer_Single(
					playercamp:				PlayerCamp.Friend,
					controltype:			ControlType.Player,
					heroname:			PlayerSingleton.player_ShowingUserName,
					heroid:			(int)PUNSingleton.ObtakingHero,
					herolevel:				(int)PUNSingleton.takingHeroAttribute.ObHeroLevel,
					herooutlookid:		(int)PUNSingleton.ObtakingHeroOutlookId,
					skillbspoint: 		(int)PUNSingleton.takingHeroAttribute.ObSkillBasePoint,
					ms: 				(float)PUNSingleton.takingHeroAttribute.ObMoveSpeed,
					hp: 				(float)PUNSingleton.takingHeroAttribute.ObHP
				);
			}
			else if (playerObj.GetComponent<ROOTPlayerManager>())
			{
				playerObj.GetComponent<ROOTPlayerManager>().Initial_M_Player(
					playercamp:				PlayerCamp.Friend
				);
			}
			
			//设置队伍光环
			PUNSingleton.OblocalPlayerTeamIndex = 1;
			PUNSingleton.ObMasterClientTeamIndex = 1;

			if (pungameplaymanager)
			{
				// Offline play turns off the PUN manager's own per-frame work; its methods are
				// still called directly.
				pungameplaymanager.enabled = false;
			}
		}

		// The level's NPC spawners start with the player's weapons: their levels (from 1) summed, and their number.
		int weaponlevelsum = 0;
		// For example, two weapons at ObLevel 0 and 2 give a sum of (0+1)+(2+1)=4 and a count of
		// 2.
		foreach (TakingWeaponAttribute weapon in PUNSingleton.takingWeaponList)	weaponlevelsum += (int)weapon.ObLevel + 1;
		foreach (NPCSpawnerController npcspawner in FindObjectsOfType<NPCSpawnerController>())	npcspawner.Initial(gamemanager, this, weaponlevelsum, PUNSingleton.takingWeaponList.Count);

		// Hero and weapon rent costs are charged together as one coin purchase. Tracking events
		// follow for a rented hero and for each weapon that is neither unlocked nor the free-claim
		// weapon.
		if ((int)PUNSingleton.sumRentCost_Hero + (int)PUNSingleton.sumRentCost_Weapon > 0)
		{
			gamemanager.rabbitmqclientmanager.WritePurchaseInfo_Currency(null, (int)PUNSingleton.sumRentCost_Hero + (int)PUNSingleton.sumRentCost_Weapon, 1, GameProductId.RentHeroWeapon_.ToString(), PayChannel.Coin);

			if ((int)PUNSingleton.sumRentCost_Hero > 0)
			{
				gamemanager.trackingManager.CustomEvent_RentHero (PUNSingleton.ObtakingHero.ToString ());
			}

			if ((int)PUNSingleton.sumRentCost_Weapon > 0)
			{
				for (int i = 0; i<PUNSingleton.takingWeaponList.Count; i++) {
					int instanceID = gamemanager.WeaponIndex_To_ListIndex((int)PUNSingleton.takingWeaponList[i].ObIndex);
					int instanceArrayIndex = gamemanager.WeaponIndex_To_ArrayListIndex((int)PUNSingleton.takingWeaponList[i].ObIndex);

					// An instanceID of -1 means the weapon index has no entry in
					// gamemanager.weapons, so that weapon is skipped.
					if (instanceID != -1 && !PlayerGameDataSingleton.antiplayergamedata_weapon[instanceArrayIndex].unlckd && gamemanager.weapons[instanceID]._weaponIndex != (int)PlayerGameDataSingleton.antiUserClaimInfo.freeId) {
						gamemanager.trackingManager.CustomEvent_RentWeapon(gamemanager.weapons[instanceID]._weaponIndex.ToString());
					}
				}
			}
		}
	}

	//重载02-开始循环函数---------------------------------------
	void Start()
	{		 
		// Awake found no room, so nothing in this scene is started.
		if (b_forceback)  return;

        //爭奪隊伍...
        if (FindObjectOfType (typeof(UICanvas_JFB)))
		{
			// Sets up the team display only when the scene has this canvas.
			UICanvas_JFB = (UICanvas_JFB)FindObjectOfType(typeof(UICanvas_JFB));
			UICanvas_JFB.InitialTeams ();
		}

		//本地游戏开始倒计时函数
		if (!PUNSingleton.b_WatchBattleMode)
		{
			// Puts Update into PRE_Start, where CheckInPreStart waits for all players to load.
			PUNSingleton.multipleGameStatus =FightingGameStatus.PRE_Start;
			if (GamePlaySingleton.b_ConnectNetwork)
			{
				// A room that already has a status property is left, and the client disconnects
				// before confirming its load; the return also skips setting forcestarttimer.
				if (PhotonNetwork.room.customProperties["status"] != null)
				{
					PhotonNetwork.LeaveRoom();
					PhotonNetwork.Disconnect();
					return;
				}
				pungameplaymanager.TransmitConfirmLoadPlayer();
			}
				
			UI_Main.BeforeGame(true);
		}
		else
		{
			// Watch mode joins the named room instead of taking part, so the status is not set to
			// PRE_Start here.
			PhotonNetwork.JoinRoom(PUNSingleton.WatchBattleRoomName);
		}

		// Gives players 10 seconds to load; after that the master client starts the match even if
		// some clients have not confirmed.
		forcestarttimer = Time.time + 10f;
	}
	//重载03-自定义---------------------------------------
	
	//append in 20150409，每回到游戏时间
	void OnApplicationPause(bool isPause)
	{
		// The protection window in Update ends between 5 and 6 seconds after the race start. If
		// the app was paused across that window, heroes stay JUST_Revived, so resuming more than 5
		// seconds in clears the status here.
		if (!isPause && PUNSingleton.multipleGameStatus == FightingGameStatus.Fighting)
		{
			if ((!GamePlaySingleton.b_ConnectNetwork && (Time.time - ObraceTime) >= 5f)
				|| (GamePlaySingleton.b_ConnectNetwork && (float)(PhotonNetwork.time - ObraceTime) >= 5f))
			{
				foreach (BaseRootManager game_root_child in m_baseRoots)
				{
					if (game_root_child)
					{
						if (game_root_child.playerSpecies == Species.Hero && game_root_child.playerType == PlayerType.Player)
						{
							if (game_root_child.characterstatus == FightingCharacterStatus.JUST_Revived)      game_root_child.characterstatus = FightingCharacterStatus.NORMAL;
						}
					}
				}
			}
		}
	}

	void Update()
	{
		if (b_forceback)  return;

		gameStatus = PUNSingleton.multipleGameStatus;
		// A total time of 0 means the match has no time limit.
		if ((int)PUNSingleton.ObtotalTime != 0)
			CheckingGameTime ();
		
		//游戏开始前的倒计时
		switch (PUNSingleton.multipleGameStatus) {
		case FightingGameStatus.PRE_Start:
			CheckInPreStart();
			break;
		case FightingGameStatus.CountDown:
			// Called on every frame while the status stays in CountDown or Fighting.
			UI_Main.BeforeGame(false);
			if (!syncedTakingWeapon)
			{
				SyncTakingWeapon();
			}

			// The countdown ends when the clock for the current mode reaches the timestamp set by
			// CheckCountdown.
			if ((!GamePlaySingleton.b_ConnectNetwork && Time.time >= (float)ObstartTimestamp)
				|| (GamePlaySingleton.b_ConnectNetwork && (float)PhotonNetwork.time >= (float)ObstartTimestamp))
			{
				StartRace();
			
			}			
			break;
		case FightingGameStatus.Fighting:
			UI_Main.BeforeGame(false);
			
			//游戏开始5秒钟内，不随便复活；5s-6s钟内，清除状态
			if ((!GamePlaySingleton.b_ConnectNetwork && (Time.time - ObraceTime) <= 5f)
				|| (GamePlaySingleton.b_ConnectNetwork && (float)(PhotonNetwork.time - ObraceTime) <= 5f))
			{
				foreach (BaseRootManager game_root_child in m_baseRoots)
				{
					if (game_root_child)
					{
						if (game_root_child.playerSpecies == Species.Hero && game_root_child.playerType == PlayerType.Player)
						{
							if (game_root_child.characterstatus != FightingCharacterStatus.JUST_Revived)            
							{
								game_root_child.characterstatus = FightingCharacterStatus.JUST_Revived;
								game_root_child.effectController.ShowHideSupperVFX (true, 5f);
							}
						}
					}
				}

				if(propControlMain)		propControlMain.InitialAllPropControllers ();

			}
			else if ((!GamePlaySingleton.b_ConnectNetwork && (Time.time - ObraceTime) <= 6f)
				|| (GamePlaySingleton.b_ConnectNetwork && (float)(PhotonNetwork.time - ObraceTime) <= 6f))
			{
				foreach (Actor game_object_child in m_actors)
				{
					if (game_object_child)
					{
						if (game_object_child.playerType == PlayerType.Player)
						{
							if (game_object_child.characterstatus == FightingCharacterStatus.JUST_Revived)  
							{
								game_object_child.characterstatus = FightingCharacterStatus.NORMAL;
							}
						}
					}
				}
				
				foreach (BaseRootManager game_root_child in m_baseRoots)
				{
					if (game_root_child)
					{
						if (game_root_child.playerSpecies == Species.Hero && game_root_child.playerType == PlayerType.Player)
						{
							if (game_root_child.characterstatus == FightingCharacterStatus.JUST_Revived)            
							{
								game_root_child.characterstatus = FightingCharacterStatus.NORMAL;
							}
						}
					}
				}				
			}
			//二次确认是否完成任务
			else if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.PENNON)
			{
				// Shows the whole seconds left, rounded up: with the countdown at 106 and
				// Time.time at 100.3, (int)(5.7+1) gives 6. This uses Time.time in both modes,
				// like Pennon_StartCountDown_WhileAllFlag.
				if (Time.time < this.pennonCountDown && this.pennonCountDown != 0){
					UI_Main.uipanel_message.ShowPennonCountDown((int)(this.pennonCountDown - Time.time + 1));

				}else if(Time.time >= this.pennonCountDown && this.pennonCountDown != 0){
					// The countdown resets to 0 when the match completes, which stops both
					// branches from running again.
					GameReallyComplete();
					this.pennonCountDown = 0;

				}
			}
			else if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.CAREER)
			{
				// In career mode, the match ends as soon as the third flag slot holds 1.
				if (Obm_flagBelong[2] == 1)
					GameReallyComplete();
			}
			break;
		case FightingGameStatus.Finished:
			// Runs on every frame while the status is Finished; the summary component receives
			// this manager each time.
			gameplayManagerSum.GameComplete_ReadyShowSummary (this);
			break;

		case FightingGameStatus.PRE_Overtime:			//离游戏结束Overtime开始前
			// Until the overtime timestamp set by ReadyToOverTime arrives, every character is made
			// SUPER on each frame. When it arrives, the status switches to OVERTIME and the race
			// time restarts from that moment.
			UI_Main.uipanel_message.OverTimePopUp ();
	
			if ((!GamePlaySingleton.b_ConnectNetwork && Time.time >= (float)ObstartTimestamp)
				|| (GamePlaySingleton.b_ConnectNetwork && (float)PhotonNetwork.time >= (float)ObstartTimestamp))
			{
				PUNSingleton.multipleGameStatus = FightingGameStatus.OVERTIME;
				if (GamePlaySingleton.b_ConnectNetwork)
				{
					ObraceTime = (float)PhotonNetwork.time;
				}	
				else
					ObraceTime = Time.time;
			}
			foreach (Actor single_player in this.m_actors)
			{
				single_player.characterstatus = FightingCharacterStatus.SUPER;
			}
			foreach (BaseRootManager game_root_child in m_baseRoots)
			{
				game_root_child.characterstatus = FightingCharacterStatus.SUPER;
			}
			break;
			
		case FightingGameStatus.OVERTIME:				//Overtime开始后
			// Sets every character back to NORMAL on each frame of overtime, which ends the SUPER
			// state left by PRE_Overtime.
			foreach (Actor single_player in this.m_actors)
			{
				single_player.characterstatus = FightingCharacterStatus.NORMAL;
			}
			foreach (BaseRootManager game_root_child in m_baseRoots)
			{
				game_root_child.characterstatus = FightingCharacterStatus.NORMAL;
			}
			break;
		default: break;
		}
	}

#region voilation

	/// <summary>
	/// Deadline for the master client's forced start; 0 means it is unset or has already fired.
	/// </summary>
	private float forcestarttimer;
	/// <summary>
	/// Keeps AllPlayerSettled to one run, even though offline play calls it on every PRE_Start
	/// frame.
	/// </summary>
	private bool b_allplayersettled;
	/// <summary>
	/// Set once the master client has sent the all-settled message, so the message goes out only
	/// once.
	/// </summary>
	private bool b_switcher;

#endregion
	
	//比賽時間控制
	//游戏时间控制
	private void CheckingGameTime()
	{
		// Elapsed time is the current clock minus ObstartTime. With a total of 180 and a start at
		// 50, time runs out once the clock passes 230.
		if (PUNSingleton.multipleGameStatus == FightingGameStatus.Fighting || PUNSingleton.multipleGameStatus == FightingGameStatus.OVERTIME)
		{
			if (GamePlaySingleton.b_ConnectNetwork)
				PUNSingleton.ObpassTime = ((float)PhotonNetwork.time - (float)ObstartTime);
			else
				PUNSingleton.ObpassTime = Time.time - (float)ObstartTime;

			// The pass time is set back to 0 after the check, but the next frame computes it
			// again, so the check repeats until the status leaves Fighting or OVERTIME.
			if ((float)PUNSingleton.ObpassTime > (int)PUNSingleton.ObtotalTime && PUNSingleton.ObpassTime != 0 ) 
			{
				PUNSingleton.ObpassTime = 0f;
				CheckBattleComplete(timeup:true);
			}
		}
	}

	/// <summary>
	/// Moves the transform first, and then whichever root component is present revives at that
	/// position.
	/// </summary>
	public void RespawnPlayer(Transform player, Vector3 pos, Quaternion rot)
	{
		player.position = pos;
		player.rotation = rot;

		//player has already updated positon
		if (player.GetComponent<ROOTPlayerManager>())
		{
			player.GetComponent<ROOTPlayerManager>().Revive_To_InitialPosition();			
		}

		if (player.GetComponent<BaseRootManager>())
		{
			player.GetComponent<BaseRootManager>().mainController.Revive_To_InitialPosition();
		}
	}

	//游戏结束检测
	public void CheckBattleComplete(bool timeup=false)
	{
		// Stores whether the time ran out and then asks, based on allPlayerStatusList, whether
		// overtime is needed. If it is, only the master client sends the overtime message.
		PUNSingleton.ObtimeUpAndGameOver = timeup;
		bool overtime = GamePlaySingleton.b_CheckWhetherNeedOverTime(allPlayerStatusList);//Whethere needs overtime.
		if (overtime) 
		{//Need overtime.
			if (PhotonNetwork.isMasterClient)
			{
				pungameplaymanager.TransmitGameOverTime();
			}
		}
		else 
		{//Not need overtime.
			if (GamePlaySingleton.b_ConnectNetwork)
			{
				//多人Boss
				if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_2P)
				{
					// In the two-player boss mode, the owner of the PUN manager's view sends the
					// result unless it is helping the boss; every other client completes locally.
					if (pungameplaymanager.photonView.isMine && !PUNSingleton.Obb_HelpBoss)
					{
						pungameplaymanager.TransmitGameComplete(PUNSingleton.ObtimeUpAndGameOver);
					}
					else 
					{
						GameReallyComplete ();
					}
				}
				else 
				{
					if (PhotonNetwork.isMasterClient)
					{
						pungameplaymanager.TransmitGameComplete(PUNSingleton.ObtimeUpAndGameOver);
					}
				}
			}
			else if (!GamePlaySingleton.b_ConnectNetwork)
			{
				GameReallyComplete();
			}
		}

	}

	//查打残留状态
	private void CheckInPreStart()
	{
		// Only the master client takes part when networked. Offline play calls AllPlayerSettled on
		// every frame, and its guard flag makes every call after the first do nothing.
		if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.isMasterClient)
		{
			if (Time.time > forcestarttimer && forcestarttimer != 0)
			{
				forcestarttimer = 0f;

				//强制所有线程开始
				if (!b_switcher)
				{
					pungameplaymanager.TransmitAllPlayerSettled();
					b_switcher = true;
				}
			}

			bool preComplete = (ObloadedPlayers == PhotonNetwork.playerList.Length);
			//判断是否所有玩家已经加载完毕
			if (preComplete && !b_switcher)
			{
				// Watch mode lists the room in the lobby with the tv flag and reopens it with a
				// limit of two players, so that a viewer can join the match already in progress.
				if (GamePlaySingleton.b_enableWatchMode)
				{
					PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable{{"tv", "true"}});
					PhotonNetwork.room.SetPropertiesListedInLobby (new string[]{"wd", "wn", "rm", "ty", "gt", "mp", "mn", "tv"});
					PhotonNetwork.room.open = true;
					PhotonNetwork.room.maxPlayers = 2;
					PhotonNetwork.player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable{{"pid", PhotonNetwork.player.ID}});

				}


				pungameplaymanager.TransmitAllPlayerSettled();
				b_switcher = true;
			}
		}
		else if (!GamePlaySingleton.b_ConnectNetwork)
		{
			AllPlayerSettled(Time.time);
		}
	}

	//连线并已经加载完图片，开始倒数几秒钟
	public void AllPlayerSettled(float timer)
	{
		// Runs once: sets up the camera with the given time, picks a master client and spawns the
		// local player.
		if (b_allplayersettled) return;

		UI_Main.BeforeGame(false);
		
		cameramain.Inz (timer);
		pungameplaymanager.GetBetterMasterClient();
		CreatePlayer();
		
		b_allplayersettled = true;
	}
	
	/// <summary>
	/// Starts the countdown: offline play starts 4 seconds from now, and networked play starts 7
	/// seconds after the given timer. Because Update compares against PhotonNetwork.time, a timer
	/// of 1000 starts the race at 1007.
	/// </summary>
	public void CheckCountdown(float timer)
	{
		//翻页活动玩家状态
		PUNSingleton.multipleGameStatus = FightingGameStatus.CountDown;

		//设置游戏起始时间
		if (!GamePlaySingleton.b_ConnectNetwork)
			ObstartTimestamp = Time.time + 4f;
		else
			ObstartTimestamp = timer + 7f;
	}

	//初始化玩家列表
	public void InitialAllPlayerList()
	{
		// The condition checks both b_ConnectNetwork and its negation, so each block below runs on
		// every call and rebuilds its list from a scene search.
		if ((allPlayerList == null) || GamePlaySingleton.b_ConnectNetwork || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_BOSS_2P || !GamePlaySingleton.b_ConnectNetwork)
		{
			allPlayerList = (MulitplePlayerFightingStatus[])FindObjectsOfType(typeof(MulitplePlayerFightingStatus));
			allPlayerStatusList = new MultiplePlayerStatusBase[allPlayerList.Length];
			for (int i = 0; i < allPlayerList.Length; i++)
			{
				allPlayerStatusList[i] = allPlayerList[i].playerstatus;
			}
		}

		if (m_actors == null || GamePlaySingleton.b_ConnectNetwork || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_BOSS_2P || !GamePlaySingleton.b_ConnectNetwork)
		{
			// Clears and refills the existing list, so m_actors must already hold a list.
			m_actors.Clear ();
			Actor[] actors = FindObjectsOfType<Actor>();
			m_actors.AddRange (actors);
		}

		if (m_baseRoots == null || GamePlaySingleton.b_ConnectNetwork || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_BOSS_2P || !GamePlaySingleton.b_ConnectNetwork)  
		{
			m_baseRoots.Clear();

			var items = FindObjectsOfType<BaseRootManager>();
			m_baseRoots.AddRange(items);

			// Replaces the array built from allPlayerList above, so after this call
			// allPlayerStatusList lines up with m_baseRoots.
			allPlayerStatusList = new MultiplePlayerStatusBase[m_baseRoots.Count];
			for (int i = 0; i < m_baseRoots.Count; i++)
			{
				allPlayerStatusList[i] = m_baseRoots[i].playerFightStatus.playerstatus;
			}
		}

		// Survivors are players with no deaths and no self-kills; with status records of (0,0),
		// (1,0) and (0,2), the survivor count is 1.
		if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Escape_ChickenDinner)
		{
			int curNum = 0;
			for (int i=0;i<allPlayerStatusList.Length;i++) {
				if((int)allPlayerStatusList[i].Obm_Deaths == 0 && (int)allPlayerStatusList[i].Obm_SelfKill == 0) {
					curNum++;
				}
			}

			PUNSingleton.esp_SurvivorNum = curNum;
		}
	}

	public void SyncTakingWeapon()
	{
		// Set before the sync so that Update does not start it again on the next frame.
		syncedTakingWeapon = true;

		InitialAllPlayerList();
		RefreshTakingWeapon ();
	}

	public void RefreshTakingWeapon()
	{
		List<TakingWeaponAttribute> syncList = PUNSingleton.takingWeaponList;

		// Escape mode sends a copy of its own weapon list instead of the normal loadout.
		if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Escape_ChickenDinner)
		{
			syncList = new List<TakingWeaponAttribute>(); 
			syncList.AddRange (PUNSingleton.esp_TakingWeaponList);
		}
		
		//初始玩家并传递武器装备
		if (GamePlaySingleton.mainplayerroot)
		{
			if (GamePlaySingleton.b_ConnectNetwork)
			{
				GamePlaySingleton.mainplayerroot.networkActor.Transmit_SyncTakingWeapon (syncList.ToArray(), false);
			}
			else {
				GamePlaySingleton.mainplayerroot.weaponhandler.SpawnWeapon (syncList.ToArray (), gamemanager);

				//初始化Status
				GamePlaySingleton.mainplayerroot.playerFightStatus.InitialTakingWeapon (syncList.ToArray());
			}
		}else{
			if (GamePlaySingleton.b_ConnectNetwork)
				GamePlaySingleton.m_baseRootManager.transmitController.Transmit_SyncTakingWeapon (syncList.ToArray(), false);
			else {
				GamePlaySingleton.m_baseRootManager.weaponController.SpawnWeapon (syncList.ToArray ());

				//初始化Status
				GamePlaySingleton.m_baseRootManager.playerFightStatus.InitialTakingWeapon (syncList.ToArray());
			}
		}

		// Both control panels rebuild their weapon icons after the loadout changes.
		UI_Main.uipanel_controllers_auto.InitialWeaponIcons();
		UI_Main.uipanel_controllers_manu.InitialWeaponIcons();
	}

	/// <summary>
	/// Rebuilds the status array so that its indexes still match m_baseRoots once the new player is
	/// added.
	/// </summary>
	public void AddNewPlayerInScene(BaseRootManager p)
	{
		m_baseRoots.Add (p);

		allPlayerStatusList = new MultiplePlayerStatusBase[m_baseRoots.Count];
		for (int i = 0; i < m_baseRoots.Count; i++)
		{
			allPlayerStatusList[i] = m_baseRoots[i].playerFightStatus.playerstatus;
		}
	}

	public void StartRace()
	{
		// The start time is recorded only on the first call, but the status and ObraceTime are set
		// on every call.
		if ((float)ObstartTime == 0)
		{
			if (GamePlaySingleton.b_ConnectNetwork)
				ObstartTime = (float)PhotonNetwork.time;
			else
				ObstartTime = Time.time;

			if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.isMasterClient && GamePlaySingleton.b_enableWatchMode)
			{
				// In watch mode, the master client stores the start time on the room so that
				// viewers who join later can read it.
				PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable{{"st", (float)ObstartTime}});
			}

			PUNSingleton.latestMoveTime = GameTimeSingleton.GetTimeStamp ();
		}
		
		//统计游戏进行的时长
		PUNSingleton.multipleGameStatus = FightingGameStatus.Fighting;

		if (GamePlaySingleton.b_ConnectNetwork)
			ObraceTime = (float)PhotonNetwork.time;
		else
			ObraceTime = Time.time;
	}

	//游戏结束
	public void GameReallyComplete()
	{
		// Update's Finished branch picks this up on the next frame.
		PUNSingleton.multipleGameStatus = FightingGameStatus.Finished;
	}

	//准备进入加时
	public void ReadyToOverTime()
	{
		PUNSingleton.multipleGameStatus = FightingGameStatus.PRE_Overtime;
		// Always takes the Photon clock, plus 4 seconds of warning before overtime begins.
		ObstartTimestamp = (float)PhotonNetwork.time + 4f;
	}

	//获取各个角色的Status
	public void RefreshAllPlayerStatus()
	{
		// The strong-target lists are replaced with new empty lists on each refresh.
		AIManagerSingleton.AI_StrongTarget_Enemy = new List<Transform>();
		AIManagerSingleton.AI_StrongTarget_Friend = new List<Transform>();

		if ((object)allPlayerList != null)
		{  	

			for (int i = 0; i < allPlayerList.Length; i++)
			{
				allPlayerStatusList[i] = allPlayerList[i].playerstatus;
			}
		}

		if ((object)m_baseRoots != null)
		{
			for (int i = 0; i < m_baseRoots.Count; i++)
			{
				allPlayerStatusList[i] = m_baseRoots[i].playerFightStatus.playerstatus;
			}
		}	
		

		//设置Billboard上的星星个数统计
		int sumKills = 0, sumDeaths=0;
		// Kills and deaths are counted from the friendly side. Friend records add Kills to kills
		// and SelfKill to deaths, while Enemy records add them the other way round. With a friend
		// at 4 and 1 and an enemy at 2 and 3, the totals are kills 7 and deaths 3.
		for (int i = 0; i < allPlayerStatusList.Length; i++)
		{				
			if (allPlayerStatusList[i].m_rootTag == "Friend")
			{
				sumKills += allPlayerStatusList[i].Obm_Kills;
				sumDeaths += allPlayerStatusList[i].Obm_SelfKill;

				// A streak of three or more kills makes a character a strong target. The character
				// comes from m_baseRoots whenever that list exists, so index i has to be valid in
				// it.
				if (allPlayerStatusList[i].Obm_ContinueKills >= 3)
				{
					AIManagerSingleton.AI_StrongTarget_Friend.Add(
						m_baseRoots != null ? m_baseRoots[i].m_CharacterMain : allPlayerList[i].networkplayer.rootActor.m_Character
						);
				}
			}
			else if (allPlayerStatusList[i].m_rootTag == "Enemy")
			{
				sumKills += allPlayerStatusList[i].Obm_SelfKill;
				sumDeaths += allPlayerStatusList[i].Obm_Kills;
				
				if (allPlayerStatusList[i].Obm_ContinueKills >= 3)
				{
					AIManagerSingleton.AI_StrongTarget_Enemy.Add(
						m_baseRoots != null ? m_baseRoots[i].m_CharacterMain : allPlayerList[i].networkplayer.rootActor.m_Character
						);
				}
			}
		}
		if (UI_Main.panel_RENBEVIA.gameObject.activeSelf)
			UI_Main.panel_RENBEVIA.ShowStar (sumKills);

		if (UI_Main.panel_RENBEVIA.gameObject.activeSelf)
			UI_Main.panel_RENBEVIA.ShowScore (sumKills, sumDeaths);

		if (PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Cup_AI)
		{
			if (UICanvas_JFB)
			{
				UICanvas_JFB.RefreshFriend_Kills(sumKills);
				UICanvas_JFB.RefreshEnemy_Kills(sumDeaths);
			}

			// Only the owner of the PUN manager's view moves the AI patrol zones. A lead of more
			// than 3, such as 7 to 3, sends friends forward, and a deficit of more than 3 does the
			// reverse; anything in between keeps the previous zones.
			if (pungameplaymanager.photonView.isMine)
			{
				if (sumKills - sumDeaths > 3)
				{
					AIManagerSingleton.AI_PatrolPointZone_Friend = 1;
					AIManagerSingleton.AI_PatrolPointZone_Enemy = -1;

				}
				else if (sumKills - sumDeaths < -3)
				{
					AIManagerSingleton.AI_PatrolPointZone_Friend = -1;
					AIManagerSingleton.AI_PatrolPointZone_Enemy = 1;

				}
			}

		}
		if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Escape_ChickenDinner)
		{
			int curNum = 0;
			for (int i=0;i<allPlayerStatusList.Length;i++) {
				if((int)allPlayerStatusList[i].Obm_Deaths == 0 && (int)allPlayerStatusList[i].Obm_SelfKill == 0) {
					curNum++;
				}
			}

			PUNSingleton.esp_SurvivorNum = curNum;
		}
	}
	
	//对于抢旗模式进行判定是否胜利
	//pennonCountDown: 对抢旗模式的胜利所有旗子确定后的公布胜利倒计时
	private float pennonCountDown;
	public void IsPennonComplete()
	{
		int bchevictory = 0;
		// Only values of exactly 1 or -1 count; 2, -2 and 0 add nothing. For example, flags of 1,
		// 1 and 2 sum to 2, which does not start the countdown.
		foreach(int i in Obm_flagBelong)
		{
			if (i == 1)
				bchevictory += 1;
			else if (i == -1)
				bchevictory -= 1;
		}

		// A sum of 3 or -3 needs the same side to hold three flags at the value that counts; any
		// other sum cancels a running countdown and resets the message panel.
		if (bchevictory == 3 || bchevictory == -3)
		{
			Pennon_StartCountDown_WhileAllFlag ();
		}else{
			pennonCountDown = 0f;

			UI_Main.uipanel_message.ResetPennonCountDownBool();
		}
	}
	
	//如果所有旗子均为持有状态，显示倒计时
	private void Pennon_StartCountDown_WhileAllFlag()
	{
		// Starts a 6-second countdown only when none is running, so repeated calls do not push the
		// deadline back.
		if (this.pennonCountDown == 0)          this.pennonCountDown = Time.time + 6;
	}

	//===================================Item===================================
	public void TransmitSpawnItem(int itemindex, int spawnIndex)
	{
		// Only passes the request on to the PUN manager.
		pungameplaymanager.TransmitSpawnItem(itemindex, spawnIndex);
	}

	//生成道具。
	public void SpawnItemLocally(ItemBase item)
	{
		// Gives the item the next id and adds it to the item list.
		AddItemInScene(item);
	}

	//保险箱
	public void TransmitCaoTooken(bool turn, int caoindex, int tookenteamid)
	{
		// Only passes the safe's index and team to the PUN manager.
		pungameplaymanager.TransmitCaoTooken(turn, caoindex, tookenteamid);
	}

	public void OnPlayerDisconnectOrLeaveBattle()
	{
        // Only matters when other players are in the room. The master client shortens the
        // background timeout to 3 seconds, and every other client tells the room that it has gone
        // offline.
        if (PhotonNetwork.playerList.Length > 1)
		{
            if (PhotonNetwork.isMasterClient)
			{
                PhotonNetwork.BackgroundTimeout = 3.0f;
			}
            else
			{
                GamePlaySingleton.m_baseRootManager.transmitController.TransmitPlayerConnectStatus(false);
			}
		}
	}

	public void OnPlayerReconnectOrBackToBattle()
	{
        // Announces the return first. When this client is alone in the room, each AI character is
        // then moved to a random point, chosen by picking a random patrol group and then a random
        // point within it.
        GamePlaySingleton.m_baseRootManager.transmitController.TransmitPlayerConnectStatus(true);

		if (PhotonNetwork.playerList.Length == 1)
		{
			for (int i = 0; i < m_actors.Count; i++)
			{
				if (m_actors[i].b_IamAI)
				{
					// Random.Range with integer arguments excludes the upper bound, so the index
					// always falls inside the list.
					int aiindex = UnityEngine.Random.Range(0, this.npcPatrolPointMain.m_PatrolPointList.Count);
					m_actors[i].m_Character.transform.position = this.npcPatrolPointMain.m_PatrolPointList[aiindex][UnityEngine.Random.Range(0, this.npcPatrolPointMain.m_PatrolPointList[aiindex].Length)].transform.position;
				}
			}

			for (int i = 0; i < m_baseRoots.Count; i++)
			{
				if (m_baseRoots[i].b_IamAI)
				{
					int aiindex = UnityEngine.Random.Range(0, this.npcPatrolPointMain.m_PatrolPointList.Count);

					m_baseRoots[i].m_CharacterMain.transform.position = this.npcPatrolPointMain.m_PatrolPointList[aiindex][UnityEngine.Random.Range(0, this.npcPatrolPointMain.m_PatrolPointList[aiindex].Length)].transform.position;
				}
			}
		}
	}
}
