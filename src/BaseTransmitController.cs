using UnityEngine;

/// <summary>
/// Sender of a BaseRootManager fighter's network messages, the sibling of NetworkPlayer's
/// Transmit* methods. Every message goes through the root's PhotonView (networkListener) to the
/// [PunRPC] receiver of the same name in BaseNetworkListener. Callers send only when connected,
/// except TransmitSyncLittleAnimals, TransmitSyncPennonFlagBelong and TransmitBossKilled, which
/// do the work locally when there is nobody to send to.
/// </summary>
public class BaseTransmitController : BaseController {

	PhotonView photonView {
		get { return baseRootManager.networkListener.photonView; }
	}

	public void TransmitSyncTeamIndex (int spawnpointindex, string playername, int heroid, int herooutlookid, int herolevel, long playeruid) {
		if (photonView.isMine) {
			photonView.RPC ("SyncTeamIndex", PhotonTargets.All, spawnpointindex, playername, heroid, herooutlookid, herolevel, playeruid);
		}
	}

	/// <summary>
	/// Only the master client sends a pickup, so it is reported once.
	/// </summary>
	public void TransmitHitOnItemProps (int itemid) {
		if (PhotonNetwork.isMasterClient) {
			photonView.RPC ("ItemHitted", PhotonTargets.All, itemid);
		}
	}

	/// <summary>
	/// Sends the weapons of the three slots; in the arena modes their levels are first set to the
	/// mode's weapon level, and the landlord of 1v2 is drawn 1.35 times as large.
	/// </summary>
	public void Transmit_SyncTakingWeapon (TakingWeaponAttribute[] weapon, bool posIdIsOne = false) {
		if (!photonView.isMine) {
			return;
		}
		float cscale = 1f;
		GamePlayHeroLevelBase herolevel = baseRootManager.gameplaymanager.gamemanager.battlefieldBase.gamePlayHeroLevel;
		int level = -1;
		if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2) {
			if (posIdIsOne || PUNSingleton.ObJJC1v2_landlord && GamePlaySingleton.m_baseRootManager == baseRootManager) {
				cscale = 1.35f;
			}
			level = (int)herolevel.J1v2_1_wl;
		} else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Team_2v2) {
			level = (int)herolevel.J2v2_wl - 1;
		} else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_1v1) {
			level = (int)herolevel.J1v1_wl - 1;
		} else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Pennon_3v3) {
			level = (int)herolevel.Pennon_wl - 1;
		} else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Tug_3v3) {
			level = (int)herolevel.Tug_wl - 1;
		}
		if (level != -1) {
			for (int w = 0; w < weapon.Length; w++) {
				weapon [w].ObLevel = level;
			}
		}
		photonView.RPC ("SyncWeaponTaking", PhotonTargets.All,
			(int)weapon [0].ObIndex, (int)weapon [0].ObLevel,
			(int)weapon [1].ObIndex, (int)weapon [1].ObLevel,
			(int)weapon [2].ObIndex, (int)weapon [2].ObLevel, cscale);
	}

	public void Transmit_SyncTakingHeroSkill (TakingHeroSkillAttribute[] heroskill) {
		if (GamePlaySingleton.b_ConnectNetwork && photonView.isMine) {
			photonView.RPC ("SyncTakingHeroSkill", PhotonTargets.All,
				(int)heroskill [0].ObIndex, (int)heroskill [0].ObLevel, (bool)heroskill [0].Ob_Big ? 1 : 0, (int)heroskill [0].ObNum,
				(int)heroskill [1].ObIndex, (int)heroskill [1].ObLevel, (bool)heroskill [1].Ob_Big ? 1 : 0, (int)heroskill [1].ObNum,
				(int)heroskill [2].ObIndex, (int)heroskill [2].ObLevel, (bool)heroskill [2].Ob_Big ? 1 : 0, (int)heroskill [2].ObNum);
		}
	}

	public void Transmit_SyncGetItemAddHP_Timer (float stoptimer) {
		if (photonView.isMine) {
			photonView.RPC ("SyncGetItemAddHP_Timer", PhotonTargets.All, stoptimer);
		}
	}

	public void Transmit_SyncGetItemMoveSpeed_Timer (float stoptimer) {
		if (photonView.isMine) {
			photonView.RPC ("SyncGetItemMoveSpeed_Timer", PhotonTargets.All, stoptimer);
		}
	}

	public void TransmitCharacterStatusChange (int status, float stoptimer) {
		photonView.RPC ("CharacterStatusChange", PhotonTargets.Others, status, stoptimer);
	}

	/// <summary>
	/// Goes to every client, this one included: the receiver is what applies the scale.
	/// </summary>
	public void TransmitCharacterTranformChange_Scale (float stoptimer, Vector3 scale) {
		photonView.RPC ("CharacterTransformChange", PhotonTargets.All, stoptimer, scale);
	}

	public void TransmitCharacterInvisiableChange (int status, int pessivebreakable, int activebreakable) {
		photonView.RPC ("CharacterInvisiableChange", PhotonTargets.Others, status, pessivebreakable, activebreakable);
	}

	/// <summary>
	/// Reports this fighter's death once: by its owner while connected, else by the master. A second
	/// report within 5 seconds, or while already DEAD, is dropped. The death, the kill (or self-kill)
	/// and the assist are counted here and sent to everyone, then the DEAD status.
	/// </summary>
	public void TransmitKilledToMine (Transform placement, int killerId, int helperId, int damagetype) {
		if (baseRootManager.b_connected && photonView.isMine || !baseRootManager.b_connected && PhotonNetwork.isMasterClient) {
			if (PhotonNetwork.ServerTimestamp - baseRootManager.LastDeadTimestamp < 5000 && baseRootManager.LastDeadTimestamp != 0) {
				return;
			}
			if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD) {
				return;
			}
			baseRootManager.LastDeadTimestamp = PhotonNetwork.ServerTimestamp;

			TransmitSyncDeath (placement.position, placement.rotation, killerId, damagetype);
			TransmitSyncKills (killerId, baseRootManager.playerFightStatus.playerstatus.m_PlayerName, helperId);
			photonView.RPC ("CharacterStatusChange", PhotonTargets.All, (int)FightingCharacterStatus.DEAD, 0f);
		}
	}

	void TransmitSyncDeath (Vector3 pos, Quaternion rot, int killerId, int damagetype) {
		MultiplePlayerStatusBase status = baseRootManager.playerFightStatus.playerstatus;
		status.Obm_Deaths++;
		baseRootManager.statusController.CheckDeathsLocally (new object[] { pos, rot, (int)status.Obm_Deaths, damagetype, killerId });
		photonView.RPC ("SyncDeaths", PhotonTargets.All, pos, rot, (int)status.Obm_Deaths, killerId, damagetype);
	}

	void TransmitSyncKills (int killerId, string deathname, int helperId) {
		MultiplePlayerStatusBase status = baseRootManager.playerFightStatus.playerstatus;
		if (killerId == status.Obm_ownerId) {
			status.Obm_SelfKill++;
			baseRootManager.statusController.CheckKillsLocally (false, deathname, status.m_PlayerName);
			photonView.RPC ("SyncSelfKills", PhotonTargets.All, (int)status.Obm_SelfKill, deathname);
			return;
		}
		foreach (BaseRootManager other in baseRootManager.gameplaymanager.m_baseRoots) {
			if (!other) {
				continue;
			}
			MultiplePlayerStatusBase otherstatus = other.playerFightStatus.playerstatus;
			if (otherstatus.Obm_ownerId == killerId && otherstatus.m_rootTag != status.m_rootTag) {
				otherstatus.Obm_Kills++;
				other.networkListener.photonView.RPC ("SyncKills", PhotonTargets.All, (int)otherstatus.Obm_Kills, deathname);
			}
			if (otherstatus.Obm_ownerId == helperId && otherstatus.m_rootTag != status.m_rootTag) {
				otherstatus.Obm_helps++;
				other.networkListener.photonView.RPC ("TSyncHelps", PhotonTargets.All, (int)otherstatus.Obm_helps);
			}
		}
	}

	/// <summary>
	/// With other players in the room, the local player's fighter (or the owner of an AI) takes a
	/// view id for the animal and sends the spawn to everyone; other copies send nothing. Otherwise
	/// the animal spawns here with view id -1.
	/// </summary>
	public void TransmitSyncLittleAnimals (Vector3 targetPos, int targetId) {
		if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1) {
			if (GamePlaySingleton.m_baseRootManager == baseRootManager || baseRootManager.b_IamAI && photonView.isMine) {
				int id = PhotonNetwork.AllocateViewID ();
				photonView.RPC ("TransmitSyncLittleAnimal", PhotonTargets.All, id, targetPos, targetId);
			}
		} else {
			baseRootManager.skillController.TransmitSpawnLittleAnimalLocally (-1, targetPos, targetId);
		}
	}

	public void TransmitRemoveLittleAnimal (int ownerID, int animalId) {
		photonView.RPC ("RemoveLittleAnimal", PhotonTargets.All, ownerID, animalId);
	}

	public void TransmitRemoveSceneProps (int viewID, int prefabId) {
		photonView.RPC ("RemoveSceneProps", PhotonTargets.All, viewID, prefabId);
	}

	/// <summary>
	/// Takes the flags' sides here, then sends them when others are in the room.
	/// </summary>
	public void TransmitSyncPennonFlagBelong (int[] flagbelong) {
		for (int i = 0; i < flagbelong.Length; i++) {
			baseRootManager.gameplaymanager.Obm_flagBelong [i] = flagbelong [i];
		}
		baseRootManager.gameplaymanager.RefreshAllPlayerStatus ();
		baseRootManager.gameplaymanager.IsPennonComplete ();

		if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1) {
			photonView.RPC ("PennonFlagBelong", PhotonTargets.All, flagbelong);
		}
	}

	/// <summary>
	/// Escort mode: keeps the distance this fighter has pushed the cart in its figures, then sends
	/// it when others are in the room, else refreshes the status panels here.
	/// </summary>
	public void TransmitSyncEscortMaxDistance (float dis) {
		baseRootManager.playerFightStatus.playerstatus.Obm_maxDistance = dis;
		if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1) {
			photonView.RPC ("EscrotMaxDistance", PhotonTargets.All, dis);
		} else {
			baseRootManager.gameplaymanager.RefreshAllPlayerStatus ();
		}
	}

	public void TransmitSyncWeaponControllerViewId (int viewid) {
		photonView.RPC ("SyncWeaponControllerViewId", PhotonTargets.All, viewid);
	}

	public void TransmitSwitchWeapon (int index) {
		if (photonView.isMine) {
			photonView.RPC ("SwitchWeapon", PhotonTargets.All, index);
		}
	}

	public void TransmitChangeWeaponFireRate (float newRate, bool abs, float stoptimer) {
		if (photonView.isMine) {
			photonView.RPC ("ChangeWeaponFireRate", PhotonTargets.All, newRate, abs, stoptimer);
		}
	}

	public void TransmitChangeWeaponForce (float newforce, bool abs, float stoptimer) {
		if (photonView.isMine) {
			photonView.RPC ("ChangeWeaponForce", PhotonTargets.All, newforce, abs, stoptimer);
		}
	}

	public void TransmitChangeWeaponAmmo (float newammo, bool abs, float stoptimer) {
		if (photonView.isMine) {
			photonView.RPC ("ChangeWeaponAmmo", PhotonTargets.All, newammo, abs, stoptimer);
		}
	}

	public void TransmitChangeWeaponDamage (float newdamage, bool abs, float stoptimer) {
		if (photonView.isMine) {
			photonView.RPC ("ChangeWeaponDamage", PhotonTargets.All, newdamage, abs, stoptimer);
		}
	}

	public void TransmitChangeWeaponReloadTime (float newtime, bool abs, float stoptimer) {
		if (photonView.isMine) {
			photonView.RPC ("ChangeWeaponReloadTime", PhotonTargets.All, newtime, abs, stoptimer);
		}
	}

	/// <summary>
	/// The master gives the boss's launcher group a scene view id, the same on every client.
	/// </summary>
	public void TransmitInitialWeaponPhotonViewId (int weaponindex) {
		int id = PhotonNetwork.AllocateSceneViewID ();
		photonView.RPC ("InitialWeaponPhotonViewId", PhotonTargets.All, id, weaponindex);
	}

	public void TransmitPlayerConnectStatus (bool connect) {
		baseRootManager.b_connected = connect;
		photonView.RPC ("SyncPlayerConnectStatus", PhotonTargets.AllBuffered, connect ? 1 : 0);
	}

	#region boss (sent by the master client)
	public void TransmitPlaySpecialAnim (string name) {
		photonView.RPC ("PlaySpecialAnim", PhotonTargets.All, name);
	}

	/// <summary>
	/// Online only the master reports the boss's death, so it is counted once; offline it is
	/// applied here.
	/// </summary>
	public void TransmitBossKilled (int killerId) {
		if (GamePlaySingleton.b_ConnectNetwork) {
			if (PhotonNetwork.isMasterClient) {
				photonView.RPC ("SyncBossDeath", PhotonTargets.All, killerId);
			}
		} else {
			baseRootManager.statusController.CheckDeathsLocally (new object[] { killerId });
		}
	}

	public void TransmitSyncSkillGroup (int crazyState, int attackgroupindex, int distanceindex) {
		photonView.RPC ("SyncSkillGroup", PhotonTargets.All, crazyState, attackgroupindex, distanceindex);
	}

	public void TransmitRemoveBossCurrentSkill () {
		photonView.RPC ("RemoveBossCurrentSkill", PhotonTargets.All);
	}

	public void TransmitResetBossCurrentSkillStatus (int crrtskillindex) {
		photonView.RPC ("ResetBossCurrentSkillStatus", PhotonTargets.All, crrtskillindex);
	}

	public void TransmitSetBossCurrentSkill (int skillindex) {
		photonView.RPC ("SetBossCurrentSkill", PhotonTargets.All, skillindex);
	}

	public void TransmitDeployBossSkill_Start () {
		photonView.RPC ("DeployBossSkill_Start", PhotonTargets.All);
	}

	public void TransmitBossAwake () {
		photonView.RPC ("BossAwake", PhotonTargets.All);
	}

	public void TransmitSyncAttackTarget (int ownerid) {
		photonView.RPC ("SyncAttackTarget", PhotonTargets.All, ownerid);
	}
	#endregion
}
