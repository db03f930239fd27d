/*
 * Drives one fighting character by gathering its child controllers, setting it up as the local
 * hero, a plain NPC, a networked player or AI, or a monster, and handling its death, respawn and
 * short protection after reviving. Update gathers components on the first frame. Offline, it ends
 * the match for the main player by spawning a cinematic, and it clears revive protection once the
 * stored time passes. The Initial_M_Player overloads and Initial_Monster choose the character
 * type, camp and tag, remove unneeded components through ComponentsSwitch, then hand off to the
 * private Initial, which fills the shared fight status and builds the HUD and visuals. Offline
 * deaths flow through TransmitKilledLocally and CheckDeathsLocally, which update counters and UI
 * and then use coroutines to schedule respawn, scene reload or battle completion; many Transmit
 * methods simply forward to NetworkPlayer.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;

public class ROOTPlayerManager : Actor 
{
	[HideInInspector] public CharacterDamageController damagemanager;
	/// <summary>
	/// Assigned by ComponentsSwitch after the unwanted status controllers are destroyed, so the
	/// lookup only sees the one that remains.
	/// </summary>
	[HideInInspector] public BaseStateController basestatusctl;
	[HideInInspector] public NPCStatusController npcstatusctl;
	[HideInInspector] public NPCTargetHandler npctargethandler;
	[HideInInspector] public NetworkPlayer networkplayer;
	[HideInInspector] public CharacterEffectHandler charactereffecthandler;
	[HideInInspector] public CharacterTargetHandler charactertargethandler;
	[HideInInspector] public CharacterAnimatorController characteranimator;
	[HideInInspector] public CharacterSkillHandler characterskillhandler;
	[HideInInspector] public CharacterSkillResultController characterskillresultctl;
	[HideInInspector] public CharacterWeaponHandler weaponhandler;

	/// <summary>
	/// Latches the offline end-of-match handling so the cinematic is spawned at most once.
	/// </summary>
	private bool b_gameFinished;
	/// <summary>
	/// Set at the start of InitialComponents so the lookups run once, whether Update or an
	/// initializer triggers them first.
	/// </summary>
	private bool b_initialcomponents;

	/// <summary>
	/// Absolute time at which revive protection ends, on PhotonNetwork.time when networked and
	/// Time.time offline; zero means nothing is pending. Example: reviving offline at Time.time 40
	/// stores 43, and the first Update after 43 sets NORMAL and clears it.
	/// </summary>
	public float revivedSuperTime;
	/// <summary>
	/// Scratch copy of the base move speed, used while reviving.
	/// </summary>
	private float tempInitialSpeed;

	private void Update()
	{
		// An initializer may already have gathered the components, in which case this is skipped.
		if(!b_initialcomponents)
		{
			InitialComponents();
		}

		// Offline only, the main player's object reacts once to a Finished match by spawning the
		// cinematic at the character and hiding MasterControllers. It returns early, so the revive
		// check below is skipped on that frame even when no cinematic prefab is set.
		if(!GamePlaySingleton.b_ConnectNetwork)
		{
			if(PUNSingleton.multipleGameStatus == FightingGameStatus.Finished && !b_gameFinished)
			{
				if(GamePlaySingleton.mainplayerroot.transform == transform)
				{
					b_gameFinished = true;

					if(heroCinematicPrefab != null)
					{
						GameObject go = GameObject.Instantiate(heroCinematicPrefab, m_Character.transform.position, Quaternion.identity) as GameObject;
						go.GetComponent<HeroCinematicHandler>().Initial((int)playerFightStatus.playerstatus.Obm_heroId);
						transform.Find("MasterControllers").gameObject.SetActive(false);
					}

					return;
				}
			}
		}

		// The expiry is compared against the same clock that Revive_To_InitialPosition used to set
		// it; the non-zero guard keeps a cleared timer from forcing NORMAL status every frame.
		if(GamePlaySingleton.b_ConnectNetwork && (float)PhotonNetwork.time > revivedSuperTime && revivedSuperTime != 0f ||
		   !GamePlaySingleton.b_ConnectNetwork && Time.time > revivedSuperTime && revivedSuperTime != 0f)
		{
			characterstatus = FightingCharacterStatus.NORMAL;
			revivedSuperTime = 0f;
		}
	}

	/// <summary>
	/// Puts a weapon into the first empty slot (index 0) of the shared taking-weapon list; a
	/// wpindex of 0 picks a random weapon from the game manager's list. Example: slot indexes [5,
	/// 0, 0] with wpindex 0 fill slot 1 with a random weapon index at level wplevel. Returns false
	/// and changes nothing when every slot is taken.
	/// </summary>
	public bool EscapeGP_AddWeapon(int wpindex = 0, int wplevel = 0)
	{
		int tempIndex = -1;
		for(int i = 0; i < PUNSingleton.esp_TakingWeaponList.Length; i++)
		{
			if((int)PUNSingleton.esp_TakingWeaponList[i].ObIndex == 0)
			{
				tempIndex = i;
				break;
			}
		}

		if(tempIndex != -1)
		{
			PUNSingleton.esp_TakingWeaponList[tempIndex].ObIndex = wpindex == 0 ? gameplaymanager.gamemanager.weapons[Random.Range(0, gameplaymanager.gamemanager.weapons.Count)]._weaponIndex : wpindex;
			PUNSingleton.esp_TakingWeaponList[tempIndex].ObLevel = wplevel;

			// The display is refreshed only after both index and level are written.
			gameplaymanager.RefreshTakingWeapon();

			return true;
		}

		return false;
	}

	/// <summary>
	/// Adds hsnum charges of a hero skill. A slot with the same index and big flag has its count
	/// raised; otherwise the first empty slot gets the skill, and an hsindex of 0 picks a random
	/// character. On success the slot's skill prefab is cached in escape_SkillResult under the same
	/// index, both controller panels refresh, and the whole list is sent over the network. Returns
	/// false only when no slot matched and none was free.
	/// </summary>
	public bool EscapeGP_AddHeroSkill(int hsindex = 0, int hslevel = 0, int hsnum = 0, bool big = false)
	{
		int tempIndex = -1;
		bool alreadyhave = false;

		for(int i = 0; i < PUNSingleton.esp_TakingHeroSkillList.Length; i++)
		{
			// The match uses hsindex exactly as passed, so an hsindex of 0 can match an empty slot
			// whose big flag equals big.
			if((int)PUNSingleton.esp_TakingHeroSkillList[i].ObIndex == hsindex && (bool)PUNSingleton.esp_TakingHeroSkillList[i].Ob_Big == big)
			{
				PUNSingleton.esp_TakingHeroSkillList[i].ObNum += hsnum;

				tempIndex = i;
				alreadyhave = true;
				break;
			}
		}

		if(!alreadyhave)
		{
			for(int i = 0; i < PUNSingleton.esp_TakingHeroSkillList.Length; i++)
			{
				if((int)PUNSingleton.esp_TakingHeroSkillList[i].ObIndex == 0)
				{
					tempIndex = i;
					// alreadyhave is reused here to mean "slot found", so the shared success block
					// below runs for both new and existing entries.
					alreadyhave = true;
					break;
				}
			}

			if(tempIndex != -1)
			{
				PUNSingleton.esp_TakingHeroSkillList[tempIndex].ObIndex = hsindex == 0 ? gameplaymanager.gamemanager.characters[Random.Range(0, gameplaymanager.gamemanager.characters.Count)]._characterIndex : hsindex;
				PUNSingleton.esp_TakingHeroSkillList[tempIndex].ObLevel = hslevel;
				PUNSingleton.esp_TakingHeroSkillList[tempIndex].Ob_Big = big;
				PUNSingleton.esp_TakingHeroSkillList[tempIndex].ObNum = hsnum;
			}
		}

		if(alreadyhave)
		{
            // The stored character index is converted to a list position, and then either
            // BigSkillPrefab or SkillPrefab is taken, depending on the slot's big flag.
            characterskillhandler.escape_SkillResult[tempIndex] = (bool)PUNSingleton.esp_TakingHeroSkillList[tempIndex].Ob_Big ? gameplaymanager.gamemanager.characters[gameplaymanager.gamemanager.CharacterIndex_To_ListIndex((int)PUNSingleton.esp_TakingHeroSkillList[tempIndex].ObIndex)]._characterBase.BigSkillPrefab : gameplaymanager.gamemanager.characters[gameplaymanager.gamemanager.CharacterIndex_To_ListIndex((int)PUNSingleton.esp_TakingHeroSkillList[tempIndex].ObIndex)]._characterBase.SkillPrefab;

			gameplaymanager.UI_Main.uipanel_controllers_auto.EscapeGP_RefreshHeroSkill();
			gameplaymanager.UI_Main.uipanel_controllers_manu.EscapeGP_RefreshHeroSkill();

			networkActor.Transmit_SyncTakingHeroSkill(PUNSingleton.esp_TakingHeroSkillList);

			return true;
		}

		return false;
	}

	/// <summary>
	/// Collects references from this object and its children. The flag is set before the lookups so
	/// that later callers skip them.
	/// </summary>
	private void InitialComponents()
	{
		b_initialcomponents = true;

		//NOTE: do not have all scripts on this object itself, you should check/control carefully to avoid doubled work!!!

		gameplaymanager = (GamePlayManager)FindObjectOfType(typeof(GamePlayManager));
		playerFightStatus = GetComponent<MulitplePlayerFightingStatus>();

		charactereffecthandler = GetComponentInChildren<CharacterEffectHandler>();
		charactertargethandler = GetComponentInChildren<CharacterTargetHandler>();
		characteranimator = GetComponentInChildren<CharacterAnimatorController>();
		characterskillhandler = GetComponentInChildren<CharacterSkillHandler>();
		characterskillresultctl = GetComponentInChildren<CharacterSkillResultController>();
		npcstatusctl = GetComponentInChildren<NPCStatusController>();
		npctargethandler = GetComponentInChildren<NPCTargetHandler>();
		weaponhandler = transform.GetComponentInChildren<CharacterWeaponHandler>();

		// An already-assigned networkActor is kept.
		if(!networkActor) networkActor = GetComponent<NetworkActor>();
		networkplayer = GetComponent<NetworkPlayer>();
	}

	/// <summary>
	/// Destroys the components that belong to the other kind of character, so only one target
	/// handler and one status controller remain. NPC/AI objects lose the character target handler
	/// and CharacterStatusController; player objects lose the NPC target handler,
	/// NPCSkillResultHandler and NPCStatusController. DestroyImmediate acts at once, so the
	/// BaseStateController lookup afterwards finds only what survived.
	/// </summary>
	private void ComponentsSwitch(bool isNPC)
	{
		if(isNPC)
		{
			DestroyImmediate(charactertargethandler, true);
			DestroyImmediate(GetComponentInChildren<CharacterStatusController>(), true);
		}
		else
		{
			DestroyImmediate(npctargethandler, true);
			DestroyImmediate(GetComponentInChildren<NPCSkillResultHandler>(), true);
			DestroyImmediate(GetComponentInChildren<NPCStatusController>(), true);
		}

		//public access comonent checked in GM
		basestatusctl = GetComponentInChildren<BaseStateController>();
	}

	/// <summary>
	/// Sets up the local player's hero. It must register this object as mainplayerroot before
	/// calling Initial, because Initial chooses the green HUD by comparing against mainplayerroot.
	/// </summary>
	public void Initial_M_Player(PlayerCamp playercamp)
	{
		if(!b_initialcomponents) InitialComponents();

		networkplayer.enabled = false;
		playerType = PlayerType.Hero;
		playerCamp = playercamp;
		ComponentsSwitch(false);

		transform.root.tag = "Friend";
		GamePlaySingleton.mainplayerroot = this;

		// Hero data comes from the shared selected-hero attribute; when that is null, Initial is
		// skipped entirely and only the HP reset below runs.
		if(PUNSingleton.takingHeroAttribute != null)
		{
			Initial(PlayerSingleton.player_ShowingUserName,(int)PUNSingleton.ObtakingHero,(int)PUNSingleton.ObtakingHeroOutlookId,(int)PUNSingleton.takingHeroAttribute.ObHeroLevel,(int)(float)PUNSingleton.takingHeroAttribute.ObSkillBasePoint,(float)PUNSingleton.takingHeroAttribute.ObMoveSpeed,(float)PUNSingleton.takingHeroAttribute.ObHP);
		}

		damagemanager.InitialHP();
	}

	/// <summary>
	/// Sets up a non-networked NPC. Only the Enemy and Middle camps get a tag and a call to
	/// Initial; any other camp only gets its components switched and HP reset.
	/// </summary>
	public void Initial_M_Player(PlayerCamp playercamp, string heroname, int heroid, int herolevel, int herooutlookid, int skillbspoint, float ms, float hp)
	{
		if(!b_initialcomponents) InitialComponents();

		networkplayer.enabled = false;
		playerType = PlayerType.NPC;
		playerCamp = playercamp;
		ComponentsSwitch(true);

		if(playercamp == PlayerCamp.Enemy)
		{
			transform.root.tag = "Enemy";

			// Initial expects outlook before level, the reverse of this overload's parameter
			// order.
			Initial(heroname, heroid, herooutlookid, herolevel, skillbspoint, ms, hp);
		}
		else if(playercamp == PlayerCamp.Middle)
		{
			transform.root.tag = "Middle";

			Initial(heroname, heroid, herooutlookid, herolevel, skillbspoint, ms, hp);
		}

		damagemanager.InitialHP();
	}

	/// <summary>
	/// Sets up a networked hero or AI. It switches components by isAI, picks camp and tag by game
	/// mode and ownership, reads move speed and HP from the character's level table, scales AI HP
	/// in Cup_3v3 matches, and then passes everything to Initial with the spawn point.
	/// </summary>
	public void Initial_M_Player(bool isMine, int spawnpointindex, string playername, int heroid, int herooutlookid, int herolevel, bool isAI)
	{
		if(!b_initialcomponents) InitialComponents();

		networkplayer = GetComponent<NetworkPlayer>();
		playerType = PlayerType.Hero;
		ComponentsSwitch(isAI);

		//decide camp
		if(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS)
		{
			// The ESCAPE check that follows is a separate if/else, so a BOSS game also runs the
			// general branch below, which can replace this tag and camp based on team.
			transform.root.tag = "Friend";
			playerCamp = PlayerCamp.Friend;
			if(isMine && !isAI)
			{
				GamePlaySingleton.mainplayerroot = this;
			}
		}

		if(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.ESCAPE)
		{
			if(isMine && !isAI)
			{
				transform.root.tag = "Friend";
				playerCamp = PlayerCamp.Friend;
				GamePlaySingleton.mainplayerroot = this;
			}
			else
			{
				transform.root.tag = "Enemy";
				playerCamp = PlayerCamp.Enemy;
			}
		}
		else
		{
			if(isMine && !isAI)
			{
				transform.root.tag = "Friend";
				playerCamp = PlayerCamp.Friend;
				GamePlaySingleton.mainplayerroot = this;
			}
			else if(networkplayer.TeamIndex == (int)PUNSingleton.OblocalPlayerTeamIndex && networkplayer.TeamIndex != -1)
			{
				transform.root.tag = "Friend";
				playerCamp = PlayerCamp.Friend;
			}
			else
			{
				transform.root.tag = "Enemy";
				playerCamp = PlayerCamp.Enemy;
			}
		}

		//move on to main init process
		int listindex = gameplaymanager.gamemanager.CharacterIndex_To_ListIndex(heroid);
		// herolevel indexes the level table directly, and the table's move speed is divided by
		// ten, e.g. 45 becomes 4.5.
		float heroms = (float)gameplaymanager.gamemanager.characters[listindex]._characterLevel[herolevel].MoveSpeed / 10f;
		float herohp = (float)gameplaymanager.gamemanager.characters[listindex]._characterLevel[herolevel].HP;

		if(isAI && PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
		{
			// Example with a shared base of 0.6: progress 2 scales HP by 0.6 and progress 5 by
			// 0.8. At 6 or more, the AI_IQ entry's decrease_hp plus 0.1 per hero level is used,
			// clamped to 0–1.3; for example, 0.9 at level 3 gives 1.2.
			if(AchievementSingleton.achievement.achievements[1].progress.crrt < 3) //HonorPointRecord_TotalWin
			{
				herohp = herohp * gameplaymanager.gamemanager.aiManager.IQManager.shared_hpDecreaseBase;
			}
			else if(AchievementSingleton.achievement.achievements[1].progress.crrt < 6) //HonorPointRecord_TotalWin
			{
				herohp = herohp * (gameplaymanager.gamemanager.aiManager.IQManager.shared_hpDecreaseBase + 0.1f * ((int)AchievementSingleton.achievement.achievements[1].progress.crrt - 3));
			}
			else
			{
				float progressiveIQ = gameplaymanager.gamemanager.aiManager.IQManager.AI[AI_IQ].decrease_hp + 0.1f * herolevel;
				progressiveIQ = Mathf.Clamp(progressiveIQ, 0f, 1.3f);
				herohp = herohp * progressiveIQ;
			}
		}

		// The skill base point also comes from the same level entry.
		Initial(playername, heroid, herooutlookid, herolevel, (int)gameplaymanager.gamemanager.characters[listindex]._characterLevel[herolevel].SkillBasePoint, heroms, herohp, spawnpointindex);
	}

	/// <summary>
	/// Monsters get the Hero type, so they keep player components and get the five-second shield in
	/// Initial. The MESH_Monster_ prefix replaces the player default passed to InitialOutlook. Camp
	/// and tag are not set here.
	/// </summary>
	public void Initial_Monster(string monstername, int monsterid, int monsteroutlookid, int monsterlevel, int monsterbasepoint, float monstermovespeed, float monsterhp, int spawnpointindex)
	{
		if(!b_initialcomponents) InitialComponents();

		networkplayer = GetComponent<NetworkPlayer>();
		playerType = PlayerType.Hero;
		ComponentsSwitch(false);

		Initial(monstername, monsterid, monsteroutlookid, monsterlevel, monsterbasepoint, monstermovespeed, monsterhp, spawnpointindex, "MESH_Monster_");
	}

	/// <summary>
	/// Shared setup: resets status to NOT_Start, writes identity and initial HP into the fight
	/// status, calls Inz, then configures each controller that exists. The null checks matter
	/// because ComponentsSwitch may have removed some of them.
	/// </summary>
	private void Initial(string playername, int heroid, int herooutlookid, int herolevel, int basepoint, float heroms, float herohp, int spawnpointindex = 0, string preName = "MESH_Player_")
	{
		characterstatus = FightingCharacterStatus.NOT_Start;

		//default initial spawn position, set by gameplaymanager after checking
		playerFightStatus.playerstatus.m_posid = spawnpointindex;

		playerFightStatus.playerstatus.Obm_heroId = heroid;

		playerFightStatus.playerstatus.Obm_heroOutlookID = herooutlookid;

		playerFightStatus.playerstatus.Obm_heroLevel = herolevel;

		playerFightStatus.playerstatus.m_PlayerName = playername;

		playerFightStatus.playerstatus.Obm_InitialHP = herohp;

		// b_IamAI is read here rather than set, so it needs its value before any initializer runs.
		playerFightStatus.playerstatus.m_IamAI = b_IamAI;
		
		// Inz runs only after every status field above is written.
		playerFightStatus.Inz();

		if(damagemanager)
		{
			damagemanager.InitialHP(herohp);
		}

		if(basestatusctl)
		{
			basestatusctl.OverrideInitialInitialMoveSpeed(heroms, true);
		}

		if(characterskillhandler)
		{
			characterskillhandler.antichargeFullSkillBase.basePoint = basepoint;
		}

		if(npctargethandler && b_IamAI)
		{
			// AI behaviour comes from the first AI definition; its patrol points and nodes are
			// then replaced with the scene data held by GamePlayManager.
			npctargethandler.whatICan = AIManagerSingleton.AI.AIs[0].AIDoes;
			
			npctargethandler.whatICan.m_PatrolPointList = new List<NPCPatrolPoint[]>();
			npctargethandler.whatICan.m_PatrolPointList = gameplaymanager.npcPatrolPointMain.m_PatrolPointList;
			
			npctargethandler.whatICan.caoNodes = gameplaymanager.npcCaoPoints;
		}

		if(charactereffecthandler)
		{
			charactereffecthandler.InitialCharacterHUD(playerFightStatus.playerstatus.m_PlayerName, (int)playerFightStatus.playerstatus.Obm_heroLevel);

			charactereffecthandler.InitialCharacterTargetMesh();

			charactereffecthandler.InitialShadowColor();

			charactereffecthandler.InitialOutlook(heroid, herooutlookid, preName);

			// HUD colour by camp: red for enemies, green when this is the main player's own root,
			// blue for other friends, yellow for middle.
			if(playerCamp == PlayerCamp.Enemy)
			{
				charactereffecthandler.InitialHUD(Color.red);
			}
			else if(playerCamp == PlayerCamp.Friend)
			{
				m_Character.gameObject.layer = 16;
				if(GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.transform == transform.root)
				{
					charactereffecthandler.InitialHUD(Color.green);
				}
				else
				{
					charactereffecthandler.InitialHUD(Color.blue);
				}
			}
			else if(playerCamp == PlayerCamp.Middle)
			{
				charactereffecthandler.InitialHUD(Color.yellow);
			}

			// If a scene object named Rain is found, enemy HUDs are darkened and friend VFX are
			// turned on.
			if(GameObject.Find("Rain"))
			{
				if(playerCamp == PlayerCamp.Enemy)
				{
					charactereffecthandler.DarkAllHUD();
				}

				if(playerCamp == PlayerCamp.Friend)
				{
					charactereffecthandler.InitialAllFriendVFX(m_Character);
				}
			}

			//initial shield if hero
			if(playerType == PlayerType.Hero)
			{
				charactereffecthandler.ShowHideSupperVFX(true, 5.0f);
			}
		}
	}

	/// <summary>
	/// Refreshes player status, shows the kill popup for the given count, and plays the kill
	/// reaction.
	/// </summary>
	public void SynKillsNPC(int kills)
	{
		gameplaymanager.RefreshAllPlayerStatus();
		gameplaymanager.UI_Main.uipanel_message.CheckShowKillsPopup(kills);
		charactereffecthandler.LaughAfterKillSomeone();
	}

	/// <summary>
	/// Moves the character's child transforms back to the root's origin and clears the dying and
	/// death visuals. It restores base move speed and opens a three-second protection window on the
	/// clock Update checks. It then resets fire rate and skill timers, refills HP, sets
	/// JUST_Revived, and reactivates the main controller that delayToHideMesh disabled.
	/// </summary>
	public void Revive_To_InitialPosition()
	{
		m_Character.localPosition = Vector3.zero;
		m_MovingTarget.localPosition = Vector3.zero;
		m_FiringTarget.localPosition = Vector3.zero;
		m_FacingMain.localRotation = Quaternion.identity;
		m_Turret.localRotation = Quaternion.identity;

		Iamdying = false;
		
		characteranimator.ResetAsDead();
		charactereffecthandler.ResetAsJustDead();
		// The life counter is shown from the current death count.
		charactereffecthandler.RefreshHUD_3v3LifeNum((int)playerFightStatus.playerstatus.Obm_Deaths);

		// Re-applying the initial speed discards any speed changes made before the death.
		tempInitialSpeed = basestatusctl.InitialMoveSpeed;
		basestatusctl.OverrideMoveSpeed(tempInitialSpeed, true);

		if(GamePlaySingleton.b_ConnectNetwork)
		{
			revivedSuperTime = (float)PhotonNetwork.time + 3f;
		}
		else
		{
			revivedSuperTime = Time.time + 3f;
		}

		weaponhandler.weaponcontroller.TransmitChangeFireRate(0f, true);

		characterskillresultctl.ResetAllTimer();

		//revive hp
		damagemanager.Respawn();

		//reset character status
		characterstatus = FightingCharacterStatus.JUST_Revived;
		b_IamUnderCovered = false;
		b_forceShowUp = false;

        //initial shield if hero
        charactereffecthandler.ShowHideSupperVFX(true, 3f);

		if(m_MainController)
		{
			m_MainController.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Only the master client reports item hits.
	/// </summary>
	public void TransmitHitOnItemProps(int itemid)
	{
		if(PhotonNetwork.isMasterClient)
		{
			networkplayer.TransmitHitOnItemProps(itemid);
		}
	}

	/// <summary>
	/// This and the following wrappers pass their arguments unchanged to NetworkPlayer, which
	/// InitialComponents or the networked initializers fetch.
	/// </summary>
	public void Transmit_SyncGetItemAddHP_Timer(float stoptimer)
	{
		networkplayer.Transmit_SyncGetItemAddHP_Timer(stoptimer);
	}

	public void Transmit_SyncGetItemMoveSpeed_Timer(float stoptimer)
	{
		networkplayer.Transmit_SyncGetItemMoveSpeed_Timer(stoptimer);
	}

	public void Transmit_SyncGetItemAtkSpeed_Timer(float stoptimer)
	{
		networkplayer.Transmit_SyncGetItemAtkSpeed_Timer(stoptimer);
	}

	public void TransmitCharacterStatusChange(int status, float stoptimer)
	{
		networkplayer.TransmitCharacterStatusChange(status, stoptimer);
	}

	public void TransmitCharacterInvisiableChange(int status, int pessivebreakable, int activebrakable)
	{
		networkplayer.TransmitCharacterInvisiableChange(status, pessivebreakable, activebrakable);
	}

	//transmit to mine
	public void TransmitKilledToMine(Transform placement, int killerId, int helperId, int damagetype)
	{
		networkplayer.TransmitKilledToMine(placement, killerId, helperId, damagetype);
	}

	//local
	public void TransmitKilledLocally(Vector3 pos, Quaternion rot, int killerId)
	{
		// Offline-only death handling, skipped when already DEAD so a second hit cannot count
		// twice. It adds a death, credits the killer, then branches by mode: a Career BigBoss
		// level ends the game and may reload the scene; other Career levels respawn after three
		// seconds, and in 1vAI also run CheckDeathsLocally; solo BOSS runs CheckDeathsLocally;
		// Training respawns. damagemanager.Dead runs in every offline case.
		if(!GamePlaySingleton.b_ConnectNetwork)
		{
			if(characterstatus == FightingCharacterStatus.DEAD) return;

			playerFightStatus.playerstatus.Obm_Deaths++;
			characterstatus = FightingCharacterStatus.DEAD;

			//NOTE: this is just a way to get killer name because off-line don't need to sync it
			foreach(MulitplePlayerFightingStatus pfs in gameplaymanager.allPlayerList)
			{
				// The first status with a matching owner id gets the kill; the victim shown is
				// always the local user name.
				if(pfs && (int)pfs.playerstatus.Obm_ownerId == killerId)
				{
					pfs.playerstatus.Obm_Kills ++;

					gameplaymanager.UI_Main.uipanel_BattleStatus.ShowBattleStatus(pfs.playerstatus.m_PlayerName, PlayerSingleton.player_ShowingUserName);

					break;
				}
			}

			if(PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Career)
			{
				GameMaster_CareerLevel careerlevel = (GameMaster_CareerLevel)FindObjectOfType(typeof(GameMaster_CareerLevel));
				if(careerlevel.levelType == CareerLevelType.BigBoss)
				{
					GamePlaySingleton.mainplayerroot.b_IamReallyDead = true;
					gameplaymanager.GameReallyComplete();

					// Only career level indexes up to 103 reload the scene, after two seconds.
					if(PUNSingleton.crrtSelectCareerLevelIndex <= 103)
					{
						StartCoroutine("delayToResstartCrrtLevel");
					}
				}
				else
				{
					StartCoroutine(delayToRespawn(pos, rot));

					if(PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vAI)
					{
						// damagetype -1 skips the main-player block in CheckDeathsLocally, which
						// needs damagetype >= 0, and killerId defaults to -1.
						CheckDeathsLocally(pos, rot, (int)playerFightStatus.playerstatus.Obm_Deaths, -1);
					}
				}
			}
			else if(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS && PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1P)
			{
				CheckDeathsLocally(pos, rot, (int)playerFightStatus.playerstatus.Obm_Deaths, -1);
			}
			else if(PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Training)
			{
				//reborn for player in training game
				StartCoroutine(delayToRespawn(pos, rot));
			}

			damagemanager.Dead();
		}
	}

	/// <summary>
	/// Waits two seconds, then reloads the selected map, falling back to the active scene's name
	/// when none is stored.
	/// </summary>
	IEnumerator delayToResstartCrrtLevel()
	{
		yield return new WaitForSeconds(2f);

		if(string.IsNullOrEmpty(PUNSingleton.selectedMapName))
		{
			PUNSingleton.selectedMapName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		}

		UnityEngine.SceneManagement.SceneManager.LoadScene(PUNSingleton.selectedMapName);
	}

	/// <summary>
	/// Handles a death: marks DEAD, looks up the killer among the other players, shows messages and
	/// resets the kill streak. It then chooses by mode between respawn, elimination and battle
	/// completion, and finally schedules hiding the mesh and calls Dead. Returns false only when
	/// the BOSS death limit ends the battle, a path that skips hiding the mesh and Dead.
	/// </summary>
	public bool CheckDeathsLocally(Vector3 pos, Quaternion rot, int death, int damagetype, int killerId = -1)
	{
		Iamdying = false;
		characterstatus = FightingCharacterStatus.DEAD;
		charactereffecthandler.RefreshHUD_3v3LifeNum((int)playerFightStatus.playerstatus.Obm_Deaths);

		string killername = string.Empty;
		int heroid = 0;
		int dttype = 0;
		
		//NOTE: this is just a way to get killer name because off-line don't need to sync it
		foreach(MulitplePlayerFightingStatus pfs in gameplaymanager.allPlayerList)
		{
			// Skipping our own status means a self-kill leaves killername empty.
			if((int)pfs.playerstatus.Obm_ownerId == killerId && pfs != playerFightStatus)
			{
				killername = pfs.playerstatus.m_PlayerName;
				heroid = (int)pfs.playerstatus.Obm_heroId;
				dttype = damagetype;

				break;
			}
		}
		
		if(!string.IsNullOrEmpty(killername))
		{
			gameplaymanager.UI_Main.uipanel_message.CheckShowKillsGloble(playerFightStatus.playerstatus.m_PlayerName, killername, playerFightStatus.playerstatus.Obm_ContinueKills);
		}
		
		//only control the char who is mine; damagetype >= 0 because NPC's damagetype is -1s
		if(playerType == PlayerType.Hero && GamePlaySingleton.mainplayerroot.transform == transform && damagetype >= 0)
		{
			if(playerFightStatus.playerstatus.Obm_ownerId == killerId)
			{
				gameplaymanager.UI_Main.uipanel_message.CheckPlayerSelfKill();
			}

			// dttype stays 0 when no killer matched, so this message needs a found killer with a
			// non-zero hero id and damage type.
			if(heroid != 0 && dttype != 0 && !string.IsNullOrEmpty(killername))
			{
				gameplaymanager.UI_Main.uipanel_message.CheckPlayerKilledStatus(killername, heroid, dttype);
				playerFightStatus.playerstatus.m_LastKilledBy = killername;

				//coins for killstreak
				if(playerFightStatus.playerstatus.Obm_ContinueKills >= 3 && killername == GamePlaySingleton.mainplayerroot.playerFightStatus.playerstatus.m_PlayerName)
				{
					charactereffecthandler.PopCoins_WhenKilled();
				}
			}

			basestatusctl.PlayerForceShowUp(false);
			gameplaymanager.UI_Main.uipanel_vfx.ResetAll();
		}
		else if(playerType == PlayerType.NPC || b_IamAI)
		{
			basestatusctl.PlayerForceShowUp(false);
		}

		// The streak is reset before the refresh, so the UI and streak effect show 0.
		playerFightStatus.playerstatus.Obm_ContinueKills = 0;
		gameplaymanager.RefreshAllPlayerStatus();
		charactereffecthandler.Check_ContinueKills((int)playerFightStatus.playerstatus.Obm_ContinueKills);
		
		bool respawning = false;
		if(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS)
		{
			GameMaster_CoorperateLevel coorperatelevel = (GameMaster_CoorperateLevel)FindObjectOfType(typeof(GameMaster_CoorperateLevel));
			// Example with a limit of 3: the third death marks this player really dead, and if the
			// stored death count is also 3, the battle completes and false is returned. Below the
			// limit the player respawns; a passed count at the limit with a lower stored count
			// neither respawns nor completes.
			if(death >= (int)coorperatelevel.ObmaxPlayerDeath)
			{
				b_IamReallyDead = true;

				if((int)playerFightStatus.playerstatus.Obm_Deaths >= (int)coorperatelevel.ObmaxPlayerDeath)
				{
					gameplaymanager.CheckBattleComplete(false);
					return false;
				}
			}
			else
			{
				StartCoroutine(delayToRespawn(pos, rot));
				respawning = true;
			}
		}
		else if(PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vAI)
		{
			// In 1vAI, nothing respawns here; an AIManager_NewPlayerProtecter in the scene, if
			// any, is told the main player died.
			if(FindObjectOfType(typeof(AIManager_NewPlayerProtecter)))
			{
				AIManager_NewPlayerProtecter aikiller = (AIManager_NewPlayerProtecter)FindObjectOfType(typeof(AIManager_NewPlayerProtecter));
				aikiller.MainPlayerDead();
			}
		}
		else if(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.ESCAPE)
		{
			// ESCAPE completes the battle when the main player dies or only one survivor is left.
			if(GamePlaySingleton.mainplayerroot.transform == transform || PUNSingleton.esp_SurvivorNum == 1)
			{
				gameplaymanager.CheckBattleComplete(false);
			}
		}
		else
		{
			//generall cases
			respawning = true;
			StartCoroutine(delayToRespawn(pos, rot));
		}

		//monitor effect
		if(respawning && GamePlaySingleton.mainplayerroot.transform == transform)
		{
			gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_Dead(true, 3f);
		}

		StartCoroutine("delayToHideMesh");

		damagemanager.Dead();

		return true;
	}

	/// <summary>
	/// Waits three seconds, then asks gameplaymanager to respawn the root at the given position and
	/// rotation.
	/// </summary>
	IEnumerator delayToRespawn(Vector3 pos, Quaternion rot)
	{
		yield return new WaitForSeconds(3f);
		gameplaymanager.RespawnPlayer(transform.root,pos,rot);
	}

	/// <summary>
	/// After one second, disables the main controller and moves the object five units down;
	/// Revive_To_InitialPosition reactivates the controller.
	/// </summary>
	IEnumerator delayToHideMesh()
	{
		yield return new WaitForSeconds(1f);

		if(m_MainController)
		{
			m_MainController.gameObject.SetActive(false);
			transform.position = transform.position + Vector3.down * 5f;
		}
	}

	//SHOW SINGLE KILL AND CHECK VICTORY
	public void CheckKillsLocally(bool showContinueKill, string deathnm, string killernm)
	{
		if(showContinueKill)
		{
			gameplaymanager.UI_Main.uipanel_message.CheckShowKillsPopup((int)playerFightStatus.playerstatus.Obm_ContinueKills);

			if(deathnm == playerFightStatus.playerstatus.m_LastKilledBy)
			{
				gameplaymanager.UI_Main.uipanel_message.CheckPlayerRevengeStatus(deathnm);

				playerFightStatus.playerstatus.m_LastKilledBy = string.Empty;
			}
		}

		//always show this
		gameplaymanager.UI_Main.uipanel_BattleStatus.ShowBattleStatus(killernm, deathnm);

		gameplaymanager.RefreshAllPlayerStatus();

		//always update this
		charactereffecthandler.Check_ContinueKills((int)playerFightStatus.playerstatus.Obm_ContinueKills);
		
		int checkRENBEVIANum = GamePlaySingleton.CheckRENBEVIAState(gameplaymanager.allPlayerStatusList);
		if(checkRENBEVIANum == 100)
		{
			gameplaymanager.CheckBattleComplete(false);
		}
		else
		{
			charactereffecthandler.LaughAfterKillSomeone();
			
			if(checkRENBEVIANum == 11)
			{
				gameplaymanager.UI_Main.uipanel_vfx.Show_MatchPoint_Friend();
				gameplaymanager.UI_Main.uipanel_vfx.Show_MatchPoint_Enemy();
			}
			else if(checkRENBEVIANum == 1)
			{
				gameplaymanager.UI_Main.uipanel_vfx.Show_MatchPoint_Friend();
			}
			else if(checkRENBEVIANum == -1)
			{
				gameplaymanager.UI_Main.uipanel_vfx.Show_MatchPoint_Enemy();
			}
		}
	}

	/// <summary>
	/// Online with other players, only the main player or this client's AI allocates a view id and
	/// sends it; other instances do nothing. Offline or alone, the animal spawns locally with id
	/// -1.
	/// </summary>
	public void TransmitSyncLittleAnimals(Vector3 targetPos, int targetId) //HERO ONLY
	{
		//so far, sync for little animals only works when it's online game with other players
		if(GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
		{
			if(GamePlaySingleton.mainplayerroot.transform == transform.root || b_IamAI && networkplayer.photonView.isMine) //only player main or AI's master could transmit
			{
				int id = PhotonNetwork.AllocateViewID();
				networkplayer.TransmitSyncLittleAnimals(id, targetPos, targetId);
			}
		}
		else
		{
			characterskillhandler.TransmitSpawnLittleAnimalLocally(-1,targetPos,targetId);
		}
	}

	public void TransmitChangeFireRate(float newRate, bool abs)
	{
		networkplayer.TransmitChangeFireRate(newRate,abs);
	}

	public void TransmitChangeForce(float newRate, bool abs)
	{
		networkplayer.TransmitChangeForce(newRate,abs);
	}

	public void TransmitChangeAmmo(float newRate, bool abs)
	{
		networkplayer.TransmitChangeAmmo(newRate,abs);
	}

	public void TransmitChangeDamage(float newRate, bool abs)
	{
		networkplayer.TransmitChangeDamage(newRate,abs);
	}

	public void TransmitChangeReloadTime(float newRate, bool abs)
	{
		networkplayer.TransmitChangeReloadTime(newRate,abs);
	}

	public void TransmitSwitchWeapon(int index)
	{
		networkplayer.TransmitSwitchWeapon(index);
	}

	/// <summary>
	/// This and the other overrides run their own controller first and then the Actor base version.
	/// </summary>
	public override void Roll()
	{
		basestatusctl.Roll();
		base.Roll();
	}
	
	public override void ShowHideSupperVFX(bool show, float destorytime = 0f)
	{
		charactereffecthandler.ShowHideSupperVFX(show, destorytime);
		base.ShowHideSupperVFX(show, destorytime);
	}

	/// <summary>
	/// The same damage value both charges skill power and drives the passive damage check.
	/// </summary>
	public override void ChargingSkillPower(int damage)
	{
		characterskillhandler.ChargingSkillPower(damage);
		
		characterskillhandler.CheckPessiveSkill_DamageOther(damage);
		base.ChargingSkillPower(damage);
	}

	public override void GetHitBySkill(ItemBase item, bool senderIsMe)
	{
		characterskillresultctl.GetHitBySkill(item, senderIsMe);
		base.GetHitBySkill(item, senderIsMe);
	}

	public override void TransmitRemoveLittleAnimal(int ownerID, int animalId)
	{
		networkplayer.TransmitRemoveLittleAnimal(ownerID, animalId);
		
		base.TransmitRemoveLittleAnimal(ownerID, animalId);
	}

	/// <summary>
	/// Stores the distance in our own status; online with others it goes to peers, otherwise the UI
	/// refreshes directly.
	/// </summary>
	public override void TransmitSyncEscortMaxDistance(float dis)
	{
		playerFightStatus.playerstatus.Obm_maxDistance = dis;

		if(GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
		{
			networkplayer.TransmitSyncEscortMaxDistance(dis);
		}
		else
		{
			gameplaymanager.RefreshAllPlayerStatus();
		}

		base.TransmitSyncEscortMaxDistance(dis);
	}

	/// <summary>
	/// Copies flag owners element by element into gameplaymanager's array, which must be at least
	/// as long. It then refreshes the UI and checks pennon completion, and sends the flags to peers
	/// only when online with others.
	/// </summary>
	public override void TransmitSyncPennonFlagBelong(int[] flagbelong)
	{
		for(int i = 0; i < flagbelong.Length; i++)
		{
			gameplaymanager.Obm_flagBelong[i] = flagbelong[i];
		}

		gameplaymanager.RefreshAllPlayerStatus();
		gameplaymanager.IsPennonComplete();

		if(GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
		{
			networkplayer.TransmitSyncPennonFlagBelong(flagbelong);
		}

		base.TransmitSyncPennonFlagBelong(flagbelong);
	}

	/// <summary>
	/// Same local copy and refresh, without the completion check or network send.
	/// </summary>
	public override void TransmitCareerFlagBelongsLocally(int[] flagbelong)
	{
		for(int i = 0; i < flagbelong.Length; i++)
		{
			gameplaymanager.Obm_flagBelong[i] = flagbelong[i];
		}

		gameplaymanager.RefreshAllPlayerStatus();

		base.TransmitCareerFlagBelongsLocally(flagbelong);
	}
}
