/*
 * Configures and spawns enemy NPCs at this transform from the settings held in spawner, then keeps
 * them respawning and shows them when called for. Initial must run first: it caches the managers,
 * assigns weapon levels and a random outlook, and points the spawn and patrol data at this
 * transform's children. When offline it also spawns one NPC at once. SpawnNPCLocal and the
 * waitForceSpawn coroutine both instantiate the hero prefab, scale its HP and move speed by
 * per-level tables, and hand it to InitialNPCAttributes, which equips it, sets its AI data and
 * leaves it inactive. ShowNPCs later activates the rigs and registers them with the gameplay
 * manager, while Update prunes destroyed rigs and restarts the respawn timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NPCSpawnerController : MonoBehaviour
{
	/// <summary>
	/// Placeholder model that Initial destroys once the spawner is configured.
	/// </summary>
	[SerializeField]
	[Header("----- 游戏开始时，销毁模型替代")]
	public GameObject destoryModel;

	/// <summary>
	/// Effect that plays only while ShowNPCs waits to reveal the NPCs; InitialNPCAttributes and
	/// waitToShowNPCs switch it off.
	/// </summary>
	[SerializeField]
	[Header("----- 出生特效")]
	public GameObject showingVFX;

	/// <summary>
	/// Holds the spawn settings, the AI data, and the runtime lists npcs and npcBaseRoots that the
	/// methods here fill and prune.
	/// </summary>
	public NPCSpawner spawner;

	NPCGamePlayManager npcgameplaymanager;

   CC_GameManager gamemanager;

	GamePlayManager gameplaymanager;

	/// <summary>
	/// Time at which Update resets every spawned NPC to the NORMAL status; zero means no reset is
	/// pending.
	/// </summary>
	private float timer_SuperToNormal = 0f;
    
	/// <summary>
	/// A weaponnum of zero skips the weapon branch, so the integer division below never divides by
	/// zero.
	/// </summary>
	public void Initial(CC_GameManager gmger, GamePlayManager gameplaymanager, int weaponlevelsum, int weaponnum)
	{
		npcgameplaymanager = (NPCGamePlayManager)FindObjectOfType(typeof(NPCGamePlayManager));
        gamemanager = gmger;
		this.gameplaymanager = gameplaymanager;

		if (weaponnum != 0 && spawner.whatNPCCando.NPC_TakingWeapon != null && spawner.whatNPCCando.NPC_TakingWeapon.Length > 0)
		{
			// Weapon levels are stored zero-based, so each of the first weaponnum slots gets the
			// even share minus one, and one random slot takes the remainder. Example:
			// weaponlevelsum 7 and weaponnum 3 give ww 2, so every slot gets level 1 and the
			// picked slot gets 7 - 2*2 - 1 = 2; the one-based levels 2, 2 and 3 add up to 7.
			int ww = weaponlevelsum / weaponnum;

			for (int i = 0; i < spawner.whatNPCCando.NPC_TakingWeapon.Length; i ++)
			{
				// Slots past weaponnum get ObIndex 0 and keep their existing level.
				if(i >= weaponnum)
				{
					spawner.whatNPCCando.NPC_TakingWeapon[i].ObIndex = 0;
				}
				else if(ww > 0){

					spawner.whatNPCCando.NPC_TakingWeapon[i].ObLevel = ww - 1;
				}
				else
				{
					spawner.whatNPCCando.NPC_TakingWeapon[i].ObLevel = 0;
				}
			}

			int pick = Random.Range(0, weaponnum);

			spawner.whatNPCCando.NPC_TakingWeapon[pick].ObLevel = weaponlevelsum - (weaponnum - 1) * ww - 1;

			// Keeps the picked level from going negative; weaponlevelsum 0 would otherwise give
			// -1.
			if(spawner.whatNPCCando.NPC_TakingWeapon[pick].ObLevel < 0) spawner.whatNPCCando.NPC_TakingWeapon[pick].ObLevel = 0;

			// The NPC level follows the taking hero's level only when weapons were assigned here.
			spawner.npc.NPC_CharacterLevel = PUNSingleton.takingHeroAttribute.ObHeroLevel;
		}
        
		// Picks one outlook at random when a list is given; otherwise NPC_OutlookID keeps its
		// preset value.
		if(spawner.npc.NPC_OutlookIDs != null && spawner.npc.NPC_OutlookIDs.Length > 0)
		{
			spawner.npc.NPC_OutlookID = spawner.npc.NPC_OutlookIDs[Random.Range(0, spawner.npc.NPC_OutlookIDs.Length)];
		}

		// The spawn position and the Cao and patrol points all come from this controller's
		// transform, so those points must sit under it.
		spawner.spawn.spawnPoint = transform;

		spawner.whatNPCCando.caoNodes = transform.GetComponentsInChildren<NPCCaoPoint>();

		spawner.whatNPCCando.careerPatrolNodes = transform.GetComponentsInChildren<NPCPatrolPoint>();

		Destroy(destoryModel);

		// When online, nothing is spawned here; only offline play spawns the first NPC
		// immediately.
		if(!GamePlaySingleton.b_ConnectNetwork)
		{
			SpawnNPCLocal();
		}
	}

	void ForceSpawn()
	{
        // The coroutine is started by name, so renaming waitForceSpawn breaks this call without
        // any compile error.
        StartCoroutine("waitForceSpawn");
	}

	/// <summary>
	/// Spawns one extra NPC after forceSpawnDeltaTime and restarts itself until forceNpcCrrtNum
	/// reaches forceNpcMaxNum. Example: with a max of 3, SpawnNPCLocal raises the count to 1, then
	/// two coroutine runs raise it to 2 and 3, giving three NPCs. Unlike SpawnNPCLocal, it does not
	/// consult MaxHistoryNpcNum, NPC_ShowingName or NPC_SkinTexture.
	/// </summary>
	IEnumerator waitForceSpawn()
	{
		yield return new WaitForSeconds(spawner.spawn.forceSpawnDeltaTime);

		spawner.spawn.forceNpcCrrtNum ++;

		GameObject preb = PUNSingleton.LoadResource_Hero(spawner.npc.NPC_CharacterID);

		GameObject spawnnpc = Instantiate(preb, spawner.spawn.spawnPoint.transform.position, spawner.spawn.spawnPoint.transform.rotation);

		int heroIndex = gamemanager.CharacterIndex_To_ListIndex(spawner.npc.NPC_CharacterID);

		float initialHPRate = 1f;

		// Each rate falls back to 1 when its table is missing or has no entry for this level.
		if(npcgameplaymanager.NPC_InitialHPRate != null && npcgameplaymanager.NPC_InitialHPRate.Length > spawner.npc.NPC_CharacterLevel)
		{
			initialHPRate = npcgameplaymanager.NPC_InitialHPRate[spawner.npc.NPC_CharacterLevel];
		}

		float initialSpeedRate = 1f;

		if(npcgameplaymanager.NPC_InitialSpeedRate != null && npcgameplaymanager.NPC_InitialSpeedRate.Length > spawner.npc.NPC_CharacterLevel)
		{
			initialSpeedRate = npcgameplaymanager.NPC_InitialSpeedRate[spawner.npc.NPC_CharacterLevel];
		}

		if(spawnnpc.GetComponent<ROOTPlayerManager>())
		{
			// Example: MoveSpeed 35 with a speed rate of 0.8 gives 35 / 10 * 0.8 = 2.8; HP is
			// scaled only by the HP rate.
			spawnnpc.GetComponent<ROOTPlayerManager>().Initial_M_Player(PlayerCamp.Enemy, StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[heroIndex]._characterBase.FormalName), spawner.npc.NPC_CharacterID, spawner.npc.NPC_CharacterLevel, spawner.npc.NPC_OutlookID, 0, 
			                                                          (float)gamemanager.characters[heroIndex]._characterLevel[spawner.npc.NPC_CharacterLevel].MoveSpeed / 10f * initialSpeedRate, 
			                                                          (float)gamemanager.characters[heroIndex]._characterLevel[spawner.npc.NPC_CharacterLevel].HP * initialHPRate);

			// Update counts only npcBaseRoots for respawning, and only those rigs are activated by
			// waitToShowNPCs; npcs is used only for the status reset in Update.
			spawner.npcs.Add(spawnnpc.transform);
		}

		if(spawnnpc.GetComponent<BaseRootManager>())
		{
            BaseRootManager online_BaseRootManager = spawnnpc.GetComponent<BaseRootManager>();
            online_BaseRootManager.mainController.InitialPlayer_Single(PlayerCamp.Enemy, ControlType.Robot, StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[heroIndex]._characterBase.FormalName), spawner.npc.NPC_CharacterID, spawner.npc.NPC_CharacterLevel, spawner.npc.NPC_OutlookID, 0,
                (float)gamemanager.characters[heroIndex]._characterLevel[spawner.npc.NPC_CharacterLevel].MoveSpeed / 10f * initialSpeedRate, 
                                                                  (float)gamemanager.characters[heroIndex]._characterLevel[spawner.npc.NPC_CharacterLevel].HP * initialHPRate);

            spawner.npcBaseRoots.Add(online_BaseRootManager);
		}

        InitialNPCAttributes(spawnnpc);

		// forceNpcCrrtNum was raised above, so the chain stops once the count reaches
		// forceNpcMaxNum.
		if(spawner.spawn.forceNpcMaxNum > spawner.spawn.forceNpcCrrtNum)
		{
			ForceSpawn();
		}
	}

	/// <summary>
	/// Spawns one NPC if the history cap allows it, arms the respawn timer and starts the
	/// forced-spawn chain.
	/// </summary>
	void SpawnNPCLocal()
	{
        // A MaxHistoryNpcNum of 0 means no cap; otherwise at most that many NPCs are ever spawned
        // here. Example: a cap of 2 allows the first two calls and returns on the third. The
        // counter is raised before instantiating.
        if (spawner.spawn.MaxHistoryNpcNum == 0 || (spawner.spawn.MaxHistoryNpcNum > 0 && spawner.spawn.MaxHistoryNpcNum > spawner.spawn.historyNpcCrrtNum))
		{
			spawner.spawn.historyNpcCrrtNum ++;
		}
		else
		{
			return;
		}

		GameObject preb = PUNSingleton.LoadResource_Hero(spawner.npc.NPC_CharacterID);

		GameObject spawnnpc = Instantiate(preb, spawner.spawn.spawnPoint.transform.position, spawner.spawn.spawnPoint.transform.rotation);

		if(!gamemanager)
		{
			return;
		}

		int heroIndex = gamemanager.CharacterIndex_To_ListIndex(spawner.npc.NPC_CharacterID);

		float initialHPRate = 1f;
		
		if(npcgameplaymanager.NPC_InitialHPRate != null && npcgameplaymanager.NPC_InitialHPRate.Length > spawner.npc.NPC_CharacterLevel)
		{
			initialHPRate = npcgameplaymanager.NPC_InitialHPRate[spawner.npc.NPC_CharacterLevel];
		}
		
		float initialSpeedRate = 1f;
		
		if(npcgameplaymanager.NPC_InitialSpeedRate != null && npcgameplaymanager.NPC_InitialSpeedRate.Length > spawner.npc.NPC_CharacterLevel)
		{
			initialSpeedRate = npcgameplaymanager.NPC_InitialSpeedRate[spawner.npc.NPC_CharacterLevel];
		}

		if(spawnnpc.GetComponent<ROOTPlayerManager>())
		{
			ROOTPlayerManager m_ROOT = spawnnpc.GetComponent<ROOTPlayerManager>();
			// A non-empty NPC_ShowingName replaces the localized formal name.
			m_ROOT.Initial_M_Player(PlayerCamp.Enemy, string.IsNullOrEmpty(spawner.npc.NPC_ShowingName) ? StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[heroIndex]._characterBase.FormalName) : spawner.npc.NPC_ShowingName, spawner.npc.NPC_CharacterID, 

			                        spawner.npc.NPC_CharacterLevel, spawner.npc.NPC_OutlookID, 0,

			                        (float)gamemanager.characters[heroIndex]._characterLevel[spawner.npc.NPC_CharacterLevel].MoveSpeed / 10f * initialSpeedRate,

			                        (float)gamemanager.characters[heroIndex]._characterLevel[spawner.npc.NPC_CharacterLevel].HP * initialHPRate);

			// The skin is overridden only when a texture is set; this rig writes to its skinned
			// mesh material, while the BaseRootManager rig goes through its effect controller.
			if((Texture)spawner.npc.NPC_SkinTexture != (Texture)null)
			{
				m_ROOT.charactereffecthandler.m_Mesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = spawner.npc.NPC_SkinTexture;
			}

			spawner.npcs.Add(spawnnpc.transform);
		}
		
		if(spawnnpc.GetComponent<BaseRootManager>())
		{
            BaseRootManager online_BaseRootManager = spawnnpc.GetComponent<BaseRootManager>();
            
            online_BaseRootManager.mainController.InitialPlayer_Single(PlayerCamp.Enemy, ControlType.Robot, string.IsNullOrEmpty(spawner.npc.NPC_ShowingName) ? StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[heroIndex]._characterBase.FormalName) : spawner.npc.NPC_ShowingName, spawner.npc.NPC_CharacterID,
			                                                          spawner.npc.NPC_CharacterLevel, spawner.npc.NPC_OutlookID, 0,
                                                                      (float)gamemanager.characters[heroIndex]._characterLevel[spawner.npc.NPC_CharacterLevel].MoveSpeed / 10f * initialSpeedRate, 
			                                                          (float)gamemanager.characters[heroIndex]._characterLevel[spawner.npc.NPC_CharacterLevel].HP * initialHPRate);

			if((Texture)spawner.npc.NPC_SkinTexture != (Texture)null)
			{
				online_BaseRootManager.effectController.OverrideMeshTexture(spawner.npc.NPC_SkinTexture);
			}

			spawner.npcBaseRoots.Add(online_BaseRootManager);
		}

		// The respawn timer is armed from this spawn, and Update pushes it forward again when a
		// rig is destroyed.
		if(spawner.spawn.RespawnDeltaTime > 0f)
		{
			spawner.spawn.timer = Time.time + spawner.spawn.RespawnDeltaTime;
		}
		
		// The NPC spawned here counts as the first of the forced batch, which is why the count is
		// raised before it is compared with forceNpcMaxNum.
		if(spawner.spawn.forceSpawnDeltaTime > 0f)
		{
			spawner.spawn.forceNpcCrrtNum ++;
			
			if(spawner.spawn.forceNpcMaxNum > spawner.spawn.forceNpcCrrtNum)
			{
				ForceSpawn();
			}
		}

        InitialNPCAttributes(spawnnpc);
	}

	/// <summary>
	/// Equips the new NPC, fills its AI data from spawner.whatNPCCando and hides it until it is
	/// revealed; both rig types get the same settings through their own components.
	/// </summary>
	void InitialNPCAttributes(GameObject npc)
	{
		if(npc.GetComponent<ROOTPlayerManager>())
		{
			ROOTPlayerManager online_PlayerManager = npc.GetComponent<ROOTPlayerManager>();

			online_PlayerManager.characterstatus = FightingCharacterStatus.NORMAL;

			List<TakingWeaponAttribute> weaponlist = new List<TakingWeaponAttribute>();

			// With weapon switching on, each slot in NPC_TakingWeapon is copied into a new entry;
			// otherwise the NPC carries only NPC_WeaponID at its character level.
			if(spawner.whatNPCCando.b_SwitchWeapon == true && spawner.whatNPCCando.NPC_TakingWeapon != null && spawner.whatNPCCando.NPC_TakingWeapon.Length > 0)
			{
				for(int i = 0; i < spawner.whatNPCCando.NPC_TakingWeapon.Length; i ++)
				{
					weaponlist.Add(new TakingWeaponAttribute(){ObIndex = spawner.whatNPCCando.NPC_TakingWeapon[i].ObIndex, ObLevel = spawner.whatNPCCando.NPC_TakingWeapon[i].ObLevel});
				}
			}
			else
			{
				weaponlist.Add(new TakingWeaponAttribute(){ObIndex = spawner.npc.NPC_WeaponID, ObLevel = spawner.npc.NPC_CharacterLevel});
			}

			online_PlayerManager.GetComponentInChildren<CharacterWeaponHandler>().SpawnWeapon(weaponlist.ToArray(), gameplaymanager.gamemanager);

			online_PlayerManager.GetComponent<MulitplePlayerFightingStatus>().InitialTakingWeapon(weaponlist.ToArray());

			if(spawner.npc.NPC_Scaled == true)
			{
				// Scale grows linearly with level: level 0 gives 0.7, level 5 gives about 1.245,
				// and level 11 gives 1.9.
				online_PlayerManager.m_Character.localScale = Vector3.one * ((float)spawner.npc.NPC_CharacterLevel * 1.2f / 11f + 0.7f);
			}

			if(spawner.whatNPCCando.b_ICanDeploySkill == true)
			{
				// Without scripted skill timers, the first countdown is random between the level's
				// min and max; with them, the sequence restarts at its first entry.
				if(spawner.whatNPCCando.skillCond.timer_deploySkill == null || spawner.whatNPCCando.skillCond.timer_deploySkill.Length == 0)
				{
					spawner.whatNPCCando.timer_deployskill = Random.Range(npcgameplaymanager.NPC_SkillDeployCountDown[spawner.npc.NPC_CharacterLevel].min, npcgameplaymanager.NPC_SkillDeployCountDown[spawner.npc.NPC_CharacterLevel].max);
				}
				else
				{
					spawner.whatNPCCando.crrt_deployskillnum = 0;

					spawner.whatNPCCando.timer_deployskill = spawner.whatNPCCando.skillCond.timer_deploySkill[spawner.whatNPCCando.crrt_deployskillnum];
				}
			}
		
				spawner.whatNPCCando.rate_damage = npcgameplaymanager.NPC_DamageRate[spawner.npc.NPC_CharacterLevel];

				spawner.whatNPCCando.npcLevel = spawner.npc.NPC_CharacterLevel;
			
			// When no patrol routes are set, the NPC uses a single route made of the patrol points
			// under the spawn point.
			if(spawner.whatNPCCando.m_PatrolPointList == null || spawner.whatNPCCando.m_PatrolPointList.Count == 0)
			{
				spawner.whatNPCCando.m_PatrolPointList = new List<NPCPatrolPoint[]>();

				NPCPatrolPoint[] points = new NPCPatrolPoint[1];

				points = spawner.spawn.spawnPoint.GetComponentsInChildren<NPCPatrolPoint>();

				spawner.whatNPCCando.m_PatrolPointList.Add(points);
			}

			online_PlayerManager.npctargethandler.whatICan = spawner.whatNPCCando;

			if(online_PlayerManager.npctargethandler.whatICan.b_IExplore == true)
			{
				online_PlayerManager.charactereffecthandler.ShowHideSelfExploreVFX(true);
			}
		}

        if(npc.GetComponent<BaseRootManager>())
        {
            BaseRootManager online_BaseRootManager = npc.GetComponent<BaseRootManager>();
			
			online_BaseRootManager.characterstatus = FightingCharacterStatus.NORMAL;
			
			List<TakingWeaponAttribute> weaponlist = new List<TakingWeaponAttribute>();
			
			if(spawner.whatNPCCando.b_SwitchWeapon == true && spawner.whatNPCCando.NPC_TakingWeapon != null && spawner.whatNPCCando.NPC_TakingWeapon.Length > 0)
			{
				for(int i = 0; i < spawner.whatNPCCando.NPC_TakingWeapon.Length; i ++)
				{
					weaponlist.Add(new TakingWeaponAttribute(){ObIndex = spawner.whatNPCCando.NPC_TakingWeapon[i].ObIndex, ObLevel = spawner.whatNPCCando.NPC_TakingWeapon[i].ObLevel});
				}
			}
			else
			{
				weaponlist.Add(new TakingWeaponAttribute(){ObIndex = spawner.npc.NPC_WeaponID, ObLevel = spawner.npc.NPC_CharacterLevel});
			}
			
			if(spawner.npc.NPC_Scaled == true)
			{
				online_BaseRootManager.m_CharacterMain.localScale = Vector3.one * ((float)spawner.npc.NPC_CharacterLevel * 1.2f / 11f + 0.7f);
			}
			
			if(spawner.whatNPCCando.b_ICanDeploySkill == true)
			{
				if(spawner.whatNPCCando.skillCond.timer_deploySkill == null || spawner.whatNPCCando.skillCond.timer_deploySkill.Length == 0)
				{
					spawner.whatNPCCando.timer_deployskill = Random.Range(npcgameplaymanager.NPC_SkillDeployCountDown[spawner.npc.NPC_CharacterLevel].min, npcgameplaymanager.NPC_SkillDeployCountDown[spawner.npc.NPC_CharacterLevel].max);
				}
				else
				{
					spawner.whatNPCCando.crrt_deployskillnum = 0;
					
					spawner.whatNPCCando.timer_deployskill = spawner.whatNPCCando.skillCond.timer_deploySkill[spawner.whatNPCCando.crrt_deployskillnum];
				}
			}
			
			spawner.whatNPCCando.rate_damage = npcgameplaymanager.NPC_DamageRate[spawner.npc.NPC_CharacterLevel];
			
			spawner.whatNPCCando.npcLevel = spawner.npc.NPC_CharacterLevel;
			
			if(spawner.whatNPCCando.m_PatrolPointList == null || spawner.whatNPCCando.m_PatrolPointList.Count == 0)
			{
				spawner.whatNPCCando.m_PatrolPointList = new List<NPCPatrolPoint[]>();
				
				NPCPatrolPoint[] points = new NPCPatrolPoint[1];
				
				points = spawner.spawn.spawnPoint.GetComponentsInChildren<NPCPatrolPoint>();
				
				spawner.whatNPCCando.m_PatrolPointList.Add(points);
			}
			
			online_BaseRootManager.targetController.whatICan = spawner.whatNPCCando;

			online_BaseRootManager.weaponController.SpawnWeapon(weaponlist.ToArray());

			online_BaseRootManager.playerFightStatus.InitialTakingWeapon(weaponlist.ToArray());
			
			if(online_BaseRootManager.targetController.whatICan.b_IExplore == true)
			{
				online_BaseRootManager.effectController.ShowHideSelfExploreVFX(true);
			}
        }

		// The NPC stays inactive until waitToShowNPCs activates it, and that happens only for rigs
		// in npcBaseRoots.
		npc.SetActive(false);

		showingVFX.SetActive(false);

		// If the spawner was already revealed, each later spawn is shown after the usual delay.
		if(spawner.b_visiable == true)
		{
			ShowNPCs();
		}
	}

	/// <summary>
	/// Reveals the NPCs after a random delay of 1 to 2 seconds, or with no delay in 1vAI matches;
	/// the VFX plays during the wait.
	/// </summary>
	public void ShowNPCs()
	{
		float waittime = Random.Range(1f, 2f);
		
		if(PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vAI)
		{
			waittime = 0f;
		}
		
		// The coroutine is started by name, so this string must match waitToShowNPCs.
		StartCoroutine("waitToShowNPCs", waittime);
		
		showingVFX.SetActive(true);
	}

	IEnumerator waitToShowNPCs(float delay)
	{
		yield return new WaitForSeconds(delay);

		// Setting b_visiable here makes NPCs spawned later call ShowNPCs themselves from
		// InitialNPCAttributes.
		spawner.b_visiable = true;

		if(spawner.npcBaseRoots != null)
		{
			for(int i = 0; i < spawner.npcBaseRoots.Count; i ++)
			{
				spawner.npcBaseRoots[i].gameObject.SetActive(true);

				spawner.npcBaseRoots[i].targetController.whatICan.b_isVisiable = true;

				// Every rig in the list is activated and registered on each reveal, including rigs
				// that were revealed earlier.
				gameplaymanager.AddNewPlayerInScene(spawner.npcBaseRoots[i]);
			}
		}
		
		showingVFX.SetActive(false);
	}

	void Update()
	{
		// Respawn bookkeeping runs only while the match is in the fighting state.
		if(PUNSingleton.multipleGameStatus == FightingGameStatus.Fighting)
		{
            // A respawn happens only after every tracked rig is gone and the timer has passed, and
            // only offline.
            if (spawner.npcBaseRoots == null || spawner.npcBaseRoots.Count == 0)
			{
				if(spawner.spawn.RespawnDeltaTime > 0f)
				{
					if(Time.time >= spawner.spawn.timer && !GamePlaySingleton.b_ConnectNetwork)
					{
						SpawnNPCLocal();
					}
				}
			}
			else
			{
				for(int i = 0; i < spawner.npcBaseRoots.Count; i ++)
				{
					// Destroyed Unity objects compare equal to null. Each one found pushes the
					// timer to now plus RespawnDeltaTime before the list is pruned, so the delay
					// counts from when the loss is noticed. Example: with RespawnDeltaTime 5 and a
					// rig gone at time 10, the respawn happens at the first Update at or after
					// time 15.
					if(spawner.npcBaseRoots[i] == null && spawner.spawn.RespawnDeltaTime > 0f)
					{
						spawner.spawn.timer = Time.time + spawner.spawn.RespawnDeltaTime;
					}
				}

				spawner.npcBaseRoots.RemoveAll(item => item == null);
			}
		}

		// A zero timer means no status reset is pending.
		if(timer_SuperToNormal != 0f && Time.time > timer_SuperToNormal)
		{
			timer_SuperToNormal = 0f;

			// The two lists are not parallel (dead rigs are dropped from npcBaseRoots), so each is
			// reset within its own count.
			for(int i = 0; i < Mathf.Max(spawner.npcs.Count, spawner.npcBaseRoots.Count); i ++)
			{
				if(i < spawner.npcBaseRoots.Count && spawner.npcBaseRoots[i] != null)
				{
					spawner.npcBaseRoots[i].characterstatus = FightingCharacterStatus.NORMAL;
				}
				if(i < spawner.npcs.Count && spawner.npcs[i] != null && spawner.npcs[i].GetComponent<ROOTPlayerManager>())
				{
					spawner.npcs[i].GetComponent<ROOTPlayerManager>().characterstatus = FightingCharacterStatus.NORMAL;
				}
			}
		}		
	}
}
