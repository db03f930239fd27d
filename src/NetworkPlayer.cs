/*
 * Links one networked character to Photon. Gameplay events travel as RPCs, and continuous movement
 * and combat state travel through the serialize stream. Each Transmit method calls photonView.RPC
 * with a receiver's name, often only when photonView.isMine. The [PunRPC] receiver applies the
 * change to the Actor and ROOTPlayerManager components that Initial finds. Many receivers ignore
 * messages from the local player because the sender already applied the change itself.
 * OnPhotonSerializeView sends the owner's state and caches it into fields on other clients, where
 * FixedUpdate copies it onto the character each physics step.
 */
using UnityEngine;

/// <summary>
/// Overrides several NetworkActor transmit and sync methods. Each override does its own work first
/// and then calls the base version with the same arguments.
/// </summary>
public class NetworkPlayer : NetworkActor {
	// Script Component
	private ROOTPlayerManager		rootplayermanager;
	// Sync Attribute
	private Vector3					correctPlayerPos;
	/// <summary>
	/// Fields from here through bforceshowup are filled only by the reading branch of
	/// OnPhotonSerializeView. FixedUpdate applies them to characters this client does not own.
	/// </summary>
	private Quaternion			correctPlayerRot;
	private Quaternion			correctPlayerFacingRot;
	/// <summary>
	/// Received as a float. FixedUpdate writes it to both the damage manager HP and the player
	/// status current HP.
	/// </summary>
	private float						hp;
	private bool						binfiring;
	private bool						binreloading;
	private bool						binmoving;
	private bool						binlookingarround;
	private bool						binalerting;
	/// <summary>
	/// Holds the rolling flag. FixedUpdate copies it to b_inRolling, which also picks the catch-up
	/// speed.
	/// </summary>
	private bool						minrolling;
	private bool						biamreallydead;
	private bool						biamundercovered;
	private bool 						bforceshowup;
	/// <summary>
	/// The owner's run speed, taken from humanspeed on the writing side. FixedUpdate forces it onto
	/// the local move speed when they differ.
	/// </summary>
	private float						playerRunSpeed;
	/// <summary>
	/// Found in children by Initial. Read only when writing the stream, so the owner's object needs
	/// this component.
	/// </summary>
	private Apex.Steering.Components.HumanoidSpeedComponent humanspeed;
	/// <summary>
	/// Set by Initial. Every early entry point checks it so the component lookups run once.
	/// </summary>
	private bool 						initial;
	
	/// <summary>
	/// Stays -1 until InitialTeam or InitialAITeam runs. In BOSS mode every character gets team 1.
	/// Otherwise the team is the parity of the spawn index plus one: spawn 0 gives 1, spawn 1 gives
	/// 0, spawn 2 gives 1.
	/// </summary>
	public int TeamIndex = -1;
	
	
	/// <summary>
	/// Guards list and array indexing with values that arrive over the network. A null collection
	/// or a negative index gives false. With Count 3, index 3 is rejected and index 2 is accepted.
	/// </summary>
	private static bool InRange(System.Collections.ICollection items, int index){
		return items != null && index >= 0 && index < items.Count;
	}


	/// <summary>
	/// Looks up the scene's GamePlayManager, the Actor on this transform, the ROOTPlayerManager on
	/// that actor and the speed component in children. Most of the other methods dereference these
	/// without a null check, so this must run first.
	/// </summary>
	private void Initial(){
		gameplaymanager = (GamePlayManager)FindObjectOfType(typeof(GamePlayManager));
		rootActor				= this.transform.GetComponent<Actor> ();
		rootplayermanager		= rootActor.GetComponent<ROOTPlayerManager> ();
		humanspeed = transform.GetComponentInChildren<Apex.Steering.Components.HumanoidSpeedComponent>();
		initial = true;
	}
	
	
	/// <summary>
	/// Works only in watch-battle mode. It looks for the room player whose pid custom property
	/// equals this view's viewID, then rebuilds that player's team, name, hero and weapons from
	/// their other custom properties.
	/// </summary>
	private void Start () {
		if(!initial)Initial();
		if (PUNSingleton.b_WatchBattleMode && GamePlaySingleton.b_enableWatchMode) {
			// Declared outside the loop, so it holds its last value across iterations.
			int pid = 0;
			for (int i = 0; i < PhotonNetwork.playerList.Length; i++) {
				if (PhotonNetwork.playerList[i].customProperties["pid"] != null)
					pid = (int)PhotonNetwork.playerList[i].customProperties["pid"];
				// The first match ends the scan through the break below, so later players with the
				// same pid are never read.
				if (pid == this.photonView.viewID) {
					int myid = 0;
					if (PhotonNetwork.playerList[i].customProperties["id"] != null)
						myid = (int)PhotonNetwork.playerList[i].customProperties["id"];

					int heroid = 0;
					if (PhotonNetwork.playerList[i].customProperties["hi"] != null)
						heroid = (int)PhotonNetwork.playerList[i].customProperties["hi"];

					int herooutlookid = 0;
					if (PhotonNetwork.playerList[i].customProperties["ho"] != null)
						herooutlookid = (int)PhotonNetwork.playerList[i].customProperties["ho"];

					int herolevel = 0;
					if (PhotonNetwork.playerList[i].customProperties["hl"] != null)
						herolevel = (int)PhotonNetwork.playerList[i].customProperties["hl"];
					
					// Left empty when the pn property is absent.
					string playername = string.Empty;
					if (PhotonNetwork.playerList[i].customProperties["pn"] != null)
						playername = (string)PhotonNetwork.playerList[i].customProperties["pn"];
					// Scale and weapons are applied only when the cs property exists. It is parsed
					// through ToString, so any numeric type stored there is accepted as long as
					// its text is an integer.
					if (PhotonNetwork.playerList[i].customProperties["cs"] != null) {
						int cscale = int.Parse(PhotonNetwork.playerList[i].customProperties["cs"].ToString());
						// Three weapon slots read keys wi0, wl0, then wi1, wl1, then wi2, wl2. A
						// missing key leaves that field at the TakingWeaponAttribute default.
						TakingWeaponAttribute[] takingWeapon = new TakingWeaponAttribute[3];
						for (int w = 0; w < takingWeapon.Length; w++) {
							takingWeapon [w] = new TakingWeaponAttribute ();
							if (PhotonNetwork.playerList [i].customProperties ["wi"+w] != null)
								takingWeapon [w].ObIndex = int.Parse (PhotonNetwork.playerList [i].customProperties ["wi"+w].ToString ());
							if (PhotonNetwork.playerList [i].customProperties ["wl"+w] != null)
								takingWeapon [w].ObLevel = int.Parse (PhotonNetwork.playerList [i].customProperties ["wl"+w].ToString ());
						}
						// Multiplies the current scale instead of setting it. A cs of 2 on a scale
						// of 1 gives 2.
						rootActor.m_Character.localScale = rootActor.m_Character.localScale * cscale;
						GetComponentInChildren<CharacterWeaponHandler>().SpawnWeapon(takingWeapon,gameplaymanager.gamemanager);
						GetComponent<MulitplePlayerFightingStatus>().InitialTakingWeapon(takingWeapon);
					}
					// The id property is passed as the spawn point index, which drives the team
					// parity in InitialTeam.
					InitialTeam ( myid, playername, heroid,herooutlookid,herolevel);
					break;
				}
			}
		}
	}


	/// <summary>
	/// Only the owning client records its team in PUNSingleton.OblocalPlayerTeamIndex. Every client
	/// passes its own isMine value and false for the AI flag to Initial_M_Player.
	/// </summary>
	private void InitialTeam(int spawnpointindex, string playername, int heroid, int herooutlookid, int herolevel){
		if(!initial)Initial();
		if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS) {
			TeamIndex = 1;
		} else {
			TeamIndex = (spawnpointindex + 1) % 2;
		}
		if (photonView.isMine) {
			PUNSingleton.OblocalPlayerTeamIndex = TeamIndex;
		}
		rootplayermanager.Initial_M_Player (photonView.isMine, spawnpointindex, playername, heroid, herooutlookid, herolevel, false);
	}
	/// <summary>
	/// Marks the actor as AI and stores its IQ index. It passes false for ownership and true for
	/// AI, and does not touch the local team index.
	/// </summary>
	private void InitialAITeam(int aiIQindex,int spawnpointindex, string playername, int heroid, int herooutlookid, int herolevel){
		if(!initial)Initial();
		if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS) {
			TeamIndex = 1;
		} else {
			TeamIndex = (spawnpointindex + 1) % 2;
		}
		rootActor.b_IamAI = true;
		rootActor.AI_IQ = aiIQindex;
		rootplayermanager.Initial_M_Player (false, spawnpointindex, playername, heroid, herooutlookid, herolevel,true );
	}
	
	
	/// <summary>
	/// Only the owner broadcasts. PhotonTargets.All means the sender runs SyncTeamIndex too, so
	/// every client sets the team through the same path.
	/// </summary>
	public void TransmitSyncTeamIndex(int spawnpointindex, string playername, int heroid, int herooutlookid, int herolevel){
		if (photonView.isMine) {
			photonView.RPC ("SyncTeamIndex", PhotonTargets.All, spawnpointindex, playername, heroid, herooutlookid, herolevel);
		}
	}
	[PunRPC]
	public void SyncTeamIndex(int spawnpointindex , string playername, int heroid, int herooutlookid, int herolevel){
		InitialTeam (spawnpointindex, playername,heroid,herooutlookid,herolevel);
	}
	/// <summary>
	/// Has no ownership check, so whichever client calls it drives the AI setup on all clients.
	/// </summary>
	public void TransmitSyncAITeamIndex(int aiIQindex, int spawnpointindex, string playername, int heroid, int herooutlookid, int herolevel){
		photonView.RPC ("SyncAITeamIndex", PhotonTargets.All, aiIQindex, spawnpointindex, playername, heroid, herooutlookid, herolevel);
	}
	[PunRPC]
	public void SyncAITeamIndex(int aiIQindex,int spawnpointindex , string playername, int heroid, int herooutlookid, int herolevel){
		InitialAITeam (aiIQindex,spawnpointindex, playername,heroid,herooutlookid,herolevel);
	}
	
	
	
	/// <summary>
	/// Goes to all clients. Each receiver passes its own isMine value to ItemHittedLocally, so the
	/// owner and the others can react differently.
	/// </summary>
	public void TransmitHitOnItemProps(int itemid){
		photonView.RPC ("ItemHitted", PhotonTargets.All, itemid);
	}
	[PunRPC]
	public void ItemHitted(int itemid, PhotonMessageInfo info){
		rootActor.ItemHittedLocally (itemid, photonView.isMine);
	}
	
	/// <summary>
	/// The owner broadcasts to All, but the receiver skips the sender's own copy. The sender keeps
	/// whatever timer it already set, and only remote copies take stoptimer.
	/// </summary>
	public void Transmit_SyncGetItemAddHP_Timer(float stoptimer){
		if (photonView.isMine) {
			photonView.RPC ("SyncGetItemAddHP_Timer", PhotonTargets.All, stoptimer);
		}
	}
	[PunRPC]
	private void SyncGetItemAddHP_Timer(float stoptimer, PhotonMessageInfo info){
		if (info.sender != PhotonNetwork.player) {
			rootplayermanager.characterskillresultctl.timer_AddHP = stoptimer;
		}
	}
	
	/// <summary>
	/// Same pattern as the HP timer. Remote copies of this character get the move-speed timer.
	/// </summary>
	public void Transmit_SyncGetItemMoveSpeed_Timer(float stoptimer){
		if (photonView.isMine) {
			photonView.RPC ("SyncGetItemMoveSpeed_Timer", PhotonTargets.All, stoptimer);
		}
	}
	[PunRPC]
	private void SyncGetItemMoveSpeed_Timer(float stoptimer, PhotonMessageInfo info){
		if (info.sender != PhotonNetwork.player) {
			rootplayermanager.characterskillresultctl.timer_MoveSpeedChange = stoptimer;
		}
	}

	/// <summary>
	/// Same pattern again, for the attack-speed timer.
	/// </summary>
	public void Transmit_SyncGetItemAtkSpeed_Timer(float stoptimer){
		if (photonView.isMine) {
			photonView.RPC ("SyncGetItemAtkSpeed_Timer", PhotonTargets.All, stoptimer);
		}
	}
	[PunRPC]
	private void SyncGetItemAtkSpeed_Timer(float stoptimer, PhotonMessageInfo info){
		if (info.sender != PhotonNetwork.player) {
			rootplayermanager.characterskillresultctl.timer_AttackSpeedChange = stoptimer;
		}
	}


	/// <summary>
	/// Sent to Others. The receiver still checks the sender because TransmitKilledToMine sends this
	/// RPC to All.
	/// </summary>
	public void TransmitCharacterStatusChange(int status,float stoptimer){
		photonView.RPC ("CharacterStatusChange", PhotonTargets.Others, status, stoptimer);
	}
	[PunRPC]
	private void CharacterStatusChange(int status, float stoptimer, PhotonMessageInfo info){
		if (info.sender == PhotonNetwork.player) {
			return;
		}
		// The int arrives from a cast of FightingCharacterStatus and is cast back. Both sides must
		// share the same enum order.
		rootActor.characterstatus = (FightingCharacterStatus)status;
		rootplayermanager.characterskillresultctl.timer_SuperStatusChange = stoptimer;
		// The super VFX is turned on for SUPER and off for every other status.
		if (rootActor.characterstatus == FightingCharacterStatus.SUPER) {
			rootplayermanager.charactereffecthandler.ShowHideSupperVFX (true,0f);
		} else {
			rootplayermanager.charactereffecthandler.ShowHideSupperVFX (false,0f);
		}
	}


	/// <summary>
	/// The flags travel as ints because the receiver treats exactly 1 as true and any other value
	/// as false.
	/// </summary>
	public void TransmitCharacterInvisiableChange(int status , int pessivebreakable, int activebreakable)
	{
		photonView.RPC ("CharacterInvisiableChange", PhotonTargets.Others, status,pessivebreakable,activebreakable);
	}
	[PunRPC]
	private void CharacterInvisiableChange(int status, int pessivebreakable, int activebreakable, PhotonMessageInfo info){
		if (info.sender == PhotonNetwork.player) {
			return;
		}
		rootActor.b_Skill_ForceInvisiable = status == 1 ? true : false;
		rootActor.b_Skill_PessiveBreakable = pessivebreakable == 1 ? true : false;
		rootActor.b_Skill_ActiveBreakable = activebreakable==1 ? true : false;
		// Forced invisibility also sets b_HoldFire. Clearing invisibility does not reset
		// b_HoldFire here.
		if (rootActor.b_Skill_ForceInvisiable) {
			rootActor.b_HoldFire = true;
		}
	}





	/// <summary>
	/// Sends this view's viewID along with the delay index. The receiver acts only when the id
	/// matches its own view.
	/// </summary>
	public void TransmitDeployDelayHeroSkill(int delayindex){
		photonView.RPC ("ReceiveDeployDelayHeroSkill", PhotonTargets.All, photonView.viewID, delayindex);
	}

	[PunRPC]
	private void ReceiveDeployDelayHeroSkill(int viewid, int delayindex, PhotonMessageInfo info){
		if (info.sender == PhotonNetwork.player) {
			return;
		}
		if (photonView.viewID == viewid) {
			// Drops indices outside DelayExecuteSkillResultList, for example a list that has not
			// been filled yet on this client.
			if (!InRange (rootplayermanager.characterskillhandler.DelayExecuteSkillResultList, delayindex)) {
				return;
			}
			// Stores the chosen skill as skillResult before DeploySkillLocally runs. The
			// parameterless deploy call works on that stored value.
			rootplayermanager.characterskillhandler.skillResult = rootplayermanager.characterskillhandler.DelayExecuteSkillResultList [delayindex].skillAttribute;
			rootplayermanager.characterskillhandler.DeploySkillLocally ();
		}
	}


	// receive the child event from ROOTPlayerCharacterController,to receive the projectile spawned 
	public void TransmitDeployHeroSkill(int status){
			// Broadcasts to All. The receiver ignores the sender, who is expected to have deployed
			// locally already.
			photonView.RPC ("ReceiveDeployHeroSkill", PhotonTargets.All, photonView.viewID, status);
	}
	/// <summary>
	/// Uses the status overload of DeploySkillLocally, not the skillResult path used by the delayed
	/// and escape variants.
	/// </summary>
	[PunRPC]
	private void ReceiveDeployHeroSkill(int viewid, int status, PhotonMessageInfo info){
		if (info.sender == PhotonNetwork.player) {
			return;
		}
		if (photonView.viewID == viewid) {
			rootplayermanager.characterskillhandler.DeploySkillLocally (status);
		}
	}


	/// <summary>
	/// Same viewID and sender filtering as the deploy RPCs, but this one forwards a pending state
	/// to the skill handler.
	/// </summary>
	public void TransmitPendingDeploySkill(int status){
		photonView.RPC ("PendingDeploySkill", PhotonTargets.All, photonView.viewID, status);
	}
	[PunRPC]
	private void PendingDeploySkill(int viewid, int status, PhotonMessageInfo info){
		if (info.sender == PhotonNetwork.player) {
			return;
		}
		if (photonView.viewID == viewid) {
			rootplayermanager.characterskillhandler.PendingDeploySkill (status);
		}
	}



	/// <summary>
	/// The index selects one of the escape_SkillResult slots that SyncTakingHeroSkill fills.
	/// </summary>
	public void TransmitEscapeDeployHeroSkillGroup(int index){
		photonView.RPC ("EscapeReceiveDeployHeroSkillGroup", PhotonTargets.All, photonView.viewID, index);
	}
	
	[PunRPC]
	private void EscapeReceiveDeployHeroSkillGroup(int viewid, int index, PhotonMessageInfo info){
		if (info.sender == PhotonNetwork.player) {
			return;
		}
		if (photonView.viewID == viewid) {
			// Out-of-range indices are ignored, so a slot that was never filled on this client
			// cannot be indexed.
			if (!InRange (rootplayermanager.characterskillhandler.escape_SkillResult, index)) {
				return;
			}
			rootplayermanager.characterskillhandler.skillResult = rootplayermanager.characterskillhandler.escape_SkillResult [index];
			rootplayermanager.characterskillhandler.DeploySkillLocally ();
		}
	}



	// receive the child event from DamageManager, to synchronize death,kills,deaths to others
	public void TransmitKilledToMine(Transform placement, int killerId, int helperId, int damagetype){
		// && binds tighter than ||. A connected character is handled by its owner, and a
		// disconnected one by the master client, so exactly one client reports each death.
		if (rootActor.b_connected && photonView.isMine
		    || !rootActor.b_connected && PhotonNetwork.isMasterClient) {
			// Debounces deaths to one per 5000 ms of server time. With a last death at 10000 and
			// now 13000, the difference of 3000 causes a return. A stamp of 0 means no death has
			// been recorded yet.
			if (PhotonNetwork.ServerTimestamp - rootActor.lastDeadTimeStamp < 5000 && rootActor.lastDeadTimeStamp != 0) {
				return;
			}
			// A character already in DEAD status is not killed again, even after the time window
			// has passed.
			if (rootplayermanager.characterstatus == FightingCharacterStatus.DEAD) {
				return;
			}
			// The stamp is stored before anything is broadcast, so a second hit in the same frame
			// falls inside the window.
			rootActor.lastDeadTimeStamp = PhotonNetwork.ServerTimestamp;

			// The order is death count, then kill credit, then DEAD status to All. The sender's
			// own status copy is dropped by the sender check in CharacterStatusChange.
			TransmitSyncDeath (placement.position, placement.rotation, killerId, damagetype);
			TransmitSyncKills (killerId, rootplayermanager.playerFightStatus.playerstatus.m_PlayerName,helperId);
			photonView.RPC ("CharacterStatusChange", PhotonTargets.All, (int)FightingCharacterStatus.DEAD, 0f);
		}
	}
	[PunRPC]
	private void KilledToMine(Vector3 pos, Quaternion rot, int killerId, PhotonMessageInfo info){
	}
	/// <summary>
	/// Increments the death count and applies it locally first. It then broadcasts the absolute
	/// count, so receivers overwrite their value instead of adding to it.
	/// </summary>
	public void TransmitSyncDeath(Vector3 pos, Quaternion rot, int killerId,int damagetype){
		rootActor.playerFightStatus.playerstatus.Obm_Deaths++;
		rootplayermanager.CheckDeathsLocally (pos, rot, rootActor.playerFightStatus.playerstatus.Obm_Deaths, damagetype,killerId);
		photonView.RPC ("SyncDeaths", PhotonTargets.All
		                , pos, rot, (int)rootActor.playerFightStatus.playerstatus.Obm_Deaths,killerId, damagetype);
	}
	[PunRPC]
	private void SyncDeaths(Vector3 pos, Quaternion rot, int death, int killerId, int damagetype, PhotonMessageInfo info){
		// Remote clients apply the count only when they consider this character connected. The
		// sender has already applied it.
		if (info.sender != PhotonNetwork.player && rootActor.b_connected) {
			rootActor.playerFightStatus.playerstatus.Obm_Deaths = death;
			rootplayermanager.CheckDeathsLocally (pos, rot, death, damagetype, killerId);
		}
	}
	/// <summary>
	/// Uses the same owner-or-master rule as TransmitKilledToMine. A killerId equal to this
	/// character's own owner id counts as a self kill.
	/// </summary>
	public void TransmitSyncKills(int killerId, string deathname, int helperId){
		if (photonView.isMine && rootActor.b_connected || PhotonNetwork.isMasterClient && !rootActor.b_connected) {
			if (killerId == rootActor.playerFightStatus.playerstatus.Obm_ownerId) {
				rootActor.playerFightStatus.playerstatus.Obm_SelfKill++;
				rootplayermanager.CheckKillsLocally (false, deathname, rootActor.playerFightStatus.playerstatus.m_PlayerName);
				// Self kills are broadcast as an absolute count through this character's own
				// NetworkPlayer view.
				rootplayermanager.networkplayer.photonView.RPC ("SyncSelfKills", PhotonTargets.All
				                                                , (int)rootActor.playerFightStatus.playerstatus.Obm_SelfKill, deathname);
			} else {
				// Skips destroyed entries through Unity's bool conversion. Kill and assist credit
				// only goes to players whose m_rootTag differs from the victim's, so a teammate's
				// kill gives no credit.
				foreach (MulitplePlayerFightingStatus otherPlayer in gameplaymanager.allPlayerList) {
					if (otherPlayer && otherPlayer.playerstatus.Obm_ownerId == killerId 
					    && otherPlayer.playerstatus.m_rootTag!=rootActor.playerFightStatus.playerstatus.m_rootTag) {
						otherPlayer.playerstatus.Obm_Kills++;
						// The RPC goes through the killer's own view, so it lands on the killer's
						// NetworkPlayer on every client.
						otherPlayer.networkplayer.photonView.RPC ("SyncKills", PhotonTargets.All
						                                          , (int)otherPlayer.playerstatus.Obm_Kills, deathname);
					}
					// The helper is checked separately from the killer, so one player can receive
					// both a kill and an assist in the same pass.
					if (otherPlayer && otherPlayer.playerstatus.Obm_ownerId == helperId 
					    && otherPlayer.playerstatus.m_rootTag!=rootActor.playerFightStatus.playerstatus.m_rootTag) {
						otherPlayer.playerstatus.Obm_helps++;
						otherPlayer.networkplayer.photonView.RPC ("TSyncHelps", PhotonTargets.All
						                                          , (int)otherPlayer.playerstatus.Obm_helps);
					}
				}
			}
		}
	}
	[PunRPC]
	public override void SyncKills(int kills,string deathnm, PhotonMessageInfo info){
			rootActor.playerFightStatus.playerstatus.Obm_Kills = kills;
			rootActor.playerFightStatus.playerstatus.Obm_ContinueKills ++;
			if (rootActor.playerFightStatus.playerstatus.Obm_maxContinueKill < rootActor.playerFightStatus.playerstatus.Obm_ContinueKills)
				rootActor.playerFightStatus.playerstatus.Obm_maxContinueKill = rootActor.playerFightStatus.playerstatus.Obm_ContinueKills;
			// The local announcement flag is true only on the owning client whose actor is the
			// main player root.
			rootplayermanager.CheckKillsLocally (photonView.isMine && GamePlaySingleton.mainplayerroot == rootActor, deathnm,rootActor.playerFightStatus.playerstatus.m_PlayerName);
			base.SyncKills(kills,deathnm,info);
	}
	[PunRPC]
	public override void TSyncHelps(int helps, PhotonMessageInfo info){
			rootActor.playerFightStatus.playerstatus.Obm_helps = helps;
			base.TSyncHelps(helps,info);
	}
	[PunRPC]
	public void SyncSelfKills(int kills, string deathnm, PhotonMessageInfo info){
		if (info.sender != PhotonNetwork.player) {
			rootActor.playerFightStatus.playerstatus.Obm_SelfKill = kills;
			rootplayermanager.CheckKillsLocally (false, deathnm, rootActor.playerFightStatus.playerstatus.m_PlayerName);
		}
	}



	// receive the child event from ProjectileController,to synchronize the projectile destory and hit effect
	// and give the damage if networkview is mine
	public void TransmitOnProjectileHit(int projectileid, int damage, int hittedid, int ownerid, int damagetype){
		// The argument order puts hittedid before damage, matching the receiver's parameter order
		// rather than this method's.
		photonView.RPC("OnPorjectileHit", PhotonTargets.Others, projectileid, hittedid, damage, ownerid, damagetype);
	}
	/// <summary>
	/// Every other client destroys the projectile. Damage is dealt only on the client that owns
	/// this view and only when this view is the one that was hit.
	/// </summary>
	[PunRPC]
	private void OnPorjectileHit(int projectileid, int hittedid,int damage, int ownerid, int damagetype){
		DestoryTHEProject(projectileid,ownerid);
		if (photonView.isMine && photonView.viewID == hittedid) {
			rootplayermanager.damagemanager.RemotGetHit_DealDamageOnMine (damage, ownerid, damagetype);
		}
	}





	/// <summary>
	/// The owner rewrites weapon levels in place for the current battle type, so the caller's array
	/// also changes. Landlords in the 1v2 arena get a scale of 1.35. The other arena modes use
	/// their configured level minus one, so J1v1_wl 5 gives level 4.
	/// </summary>
	public override void Transmit_SyncTakingWeapon (TakingWeaponAttribute[] weapon, bool posIdIsOne = false)
	{
		if (photonView.isMine) {
			float cscale = 1f;
			if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2) {
				// Both branches give the 1v2 weapons the same J1v2_1_wl level. Only the landlord
				// branch changes the scale.
				if (posIdIsOne // host player
				    || PUNSingleton.ObJJC1v2_landlord && GamePlaySingleton.mainplayerroot == rootActor) {   // guest player
					cscale = 1.35f;
					for (int w = 0; w < weapon.Length; w++) {
						weapon [w].ObLevel = (int)rootplayermanager.gameplaymanager.gamemanager.battlefieldBase.gamePlayHeroLevel.J1v2_1_wl;
					}
				} else {
					for (int w = 0; w < weapon.Length; w++) {
						weapon [w].ObLevel = (int)rootplayermanager.gameplaymanager.gamemanager.battlefieldBase.gamePlayHeroLevel.J1v2_1_wl;
					}
				}
			} else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Team_2v2) {
				for (int w = 0; w < weapon.Length; w++) {
					weapon [w].ObLevel = (int)rootplayermanager.gameplaymanager.gamemanager.battlefieldBase.gamePlayHeroLevel.J2v2_wl-1;
				}
			} else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_1v1) {
				for (int w = 0; w < weapon.Length; w++) {
					weapon [w].ObLevel = (int)rootplayermanager.gameplaymanager.gamemanager.battlefieldBase.gamePlayHeroLevel.J1v1_wl-1;
				}
			} else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Pennon_3v3) {
				for (int w = 0; w < weapon.Length; w++) {
					weapon [w].ObLevel = (int)rootplayermanager.gameplaymanager.gamemanager.battlefieldBase.gamePlayHeroLevel.Pennon_wl - 1;
				}
			} else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Tug_3v3) {
				for (int w = 0; w < weapon.Length; w++) {
					weapon [w].ObLevel = (int)rootplayermanager.gameplaymanager.gamemanager.battlefieldBase.gamePlayHeroLevel.Tug_wl - 1;
				}
			}
			// Packs exactly three slots. The array must hold at least three entries.
			photonView.RPC ("SyncWeaponTaking", PhotonTargets.All,
			                         (int)weapon [0].ObIndex, (int)weapon [0].ObLevel,
			                         (int)weapon [1].ObIndex, (int)weapon [1].ObLevel,
			                         (int)weapon [2].ObIndex, (int)weapon [2].ObLevel,cscale);
		}
		// The base call runs whether or not this client owns the view.
		base.Transmit_SyncTakingWeapon (weapon,posIdIsOne);
	}
	/// <summary>
	/// Rebuilds the three-slot array from the flat arguments, then spawns the weapons and records
	/// them in the fight status on every client.
	/// </summary>
	[PunRPC]
	public override void SyncWeaponTaking(int w1index, int w1level, int w2index, int w2level, int w3index, int w3level, float charcterscale)
	{
		if(!initial)Initial();
		TakingWeaponAttribute[] weapon = new TakingWeaponAttribute[3]; 
		weapon[0] = new TakingWeaponAttribute();
		weapon[0].ObIndex =  w1index;
		weapon[0].ObLevel =  w1level;
		weapon[1] = new TakingWeaponAttribute();
		weapon[1].ObIndex =  w2index;
		weapon[1].ObLevel =  w2level;
		weapon[2] = new TakingWeaponAttribute();
		weapon[2].ObIndex=  w3index;
		weapon[2].ObLevel =  w3level;
		
		// Multiplies instead of setting. A 1.35 scale on a scale of 1 gives 1.35, but receiving it
		// twice compounds the result.
		rootActor.m_Character.localScale = rootActor.m_Character.localScale * charcterscale;
		
		rootplayermanager.weaponhandler.SpawnWeapon (weapon,gameplaymanager.gamemanager);
		rootplayermanager.playerFightStatus.InitialTakingWeapon (weapon);
		base.SyncWeaponTaking(w1index,w1level,w2index,w2level,w3index,w3level,charcterscale);


	}



	public override void Transmit_SyncTakingHeroSkill (TakingHeroSkillAttribute[] heroskill)
	{
		if (photonView.isMine) {
			// Each skill's Ob_Big flag travels as 1 or 0.
			photonView.RPC ("SyncTakingHeroSkill", PhotonTargets.All,
			                (int)heroskill [0].ObIndex, (int)heroskill [0].ObLevel, (bool)heroskill [0].Ob_Big ? 1 : 0, (int)heroskill [0].ObNum,
			                (int)heroskill [1].ObIndex, (int)heroskill [1].ObLevel, (bool)heroskill [1].Ob_Big ? 1 : 0, (int)heroskill [1].ObNum,
			                (int)heroskill [2].ObIndex, (int)heroskill [2].ObLevel, (bool)heroskill [2].Ob_Big ? 1 : 0, (int)heroskill [2].ObNum);
		}
		base.Transmit_SyncTakingHeroSkill (heroskill);
	}

	[PunRPC]
	public override void SyncTakingHeroSkill (int h1index , int h1level, int h1_big, int h1num, int h2index , int h2level, int h2_big, int h2num, int h3index , int h3level, int h3_big, int h3num)
	{
		// An index of 0 leaves that escape slot unchanged. Otherwise the hero index is mapped to a
		// list position, and its big or normal skill prefab is chosen by the flag.
		if (h1index != 0)
			rootplayermanager.characterskillhandler.escape_SkillResult [0] = h1_big == 1 ? 
				gameplaymanager.gamemanager.characters [gameplaymanager.gamemanager.CharacterIndex_To_ListIndex (h1index)]._characterBase.BigSkillPrefab : gameplaymanager.gamemanager.characters [gameplaymanager.gamemanager.CharacterIndex_To_ListIndex (h1index)]._characterBase.SkillPrefab;
		if (h2index != 0)
			rootplayermanager.characterskillhandler.escape_SkillResult [1] = h2_big == 1 ? 
				gameplaymanager.gamemanager.characters [gameplaymanager.gamemanager.CharacterIndex_To_ListIndex (h2index)]._characterBase.BigSkillPrefab : gameplaymanager.gamemanager.characters [gameplaymanager.gamemanager.CharacterIndex_To_ListIndex (h2index)]._characterBase.SkillPrefab;
		if (h3index != 0)
			rootplayermanager.characterskillhandler.escape_SkillResult [2] = h3_big == 1 ? 
				gameplaymanager.gamemanager.characters [gameplaymanager.gamemanager.CharacterIndex_To_ListIndex (h3index)]._characterBase.BigSkillPrefab : gameplaymanager.gamemanager.characters [gameplaymanager.gamemanager.CharacterIndex_To_ListIndex (h3index)]._characterBase.SkillPrefab;
		
		// Level and num are not used here; they only reach the base implementation.
		base.SyncTakingHeroSkill (h1index, h1level, h1_big, h1num, h2index, h2level, h2_big, h2num, h3index, h3level, h3_big, h3num);
	}







	/// transmit for the Town of death's trap
	public void TransmitRemoveLittleAnimal(int ownerID, int animalId){
		// Sent to All, including the sender, so every client removes the animal the same way.
		photonView.RPC ("RemoveLittleAnimal", PhotonTargets.All, ownerID, animalId);
	}
	[PunRPC]
	public void RemoveLittleAnimal(int ownerID, int animalId, PhotonMessageInfo info){
		// Stops at the first actor whose owner id matches. Only that actor removes the animal.
		for(int aindex = 0 ; aindex < gameplaymanager.m_actors.Count ; aindex++){
			if(gameplaymanager.m_actors[aindex].playerFightStatus.playerstatus.Obm_ownerId == ownerID){
				gameplaymanager.m_actors[aindex].RemoveAnimalInScene(animalId);
				break;
			}
		}
	}


	//  Team Arena 2V2
	public void TransmitRemoveSceneProps(int viewID, int animalId){
		// The viewID argument is matched against Obm_ownerId in the player list, not against a
		// PhotonView id.
		photonView.RPC ("RemoveSceneProps", PhotonTargets.All, viewID, animalId);
	}
	[PunRPC]
	public void RemoveSceneProps(int viewID, int animalId, PhotonMessageInfo info){
		foreach(MulitplePlayerFightingStatus player in gameplaymanager.allPlayerList){
			if(player.playerstatus.Obm_ownerId == viewID){
				player.GetComponent<Actor>().RemoveSceneProp(animalId);
				break;
			}
		}
	}


	// Escort arena
	public void TransmitSyncEscortMaxDistance(float dis){
		// The sender's copy skips the assignment because the sender already holds the value. Every
		// client still refreshes the status display.
		photonView.RPC ("EscrotMaxDistance", PhotonTargets.All, dis);
	}
	[PunRPC]
	public void EscrotMaxDistance(float dis, PhotonMessageInfo info){
		if (info.sender != PhotonNetwork.player) {
			rootActor.playerFightStatus.playerstatus.Obm_maxDistance = dis;
		}
		gameplaymanager.RefreshAllPlayerStatus ();
	}


	public void TransmitSyncPennonFlagBelong(int[] flagbelong){
		photonView.RPC ("PennonFlagBelong", PhotonTargets.All, flagbelong);
	}
	[PunRPC]
	public void PennonFlagBelong(int[] flagbelong, PhotonMessageInfo info){
		// Copies only up to the shorter of the two arrays. Five incoming entries into a
		// three-entry local array copy three, then stop.
		if (info.sender != PhotonNetwork.player && flagbelong != null) {
			for(int i=0;i<flagbelong.Length;i++){
				if (!InRange (gameplaymanager.Obm_flagBelong, i)) {
					break;
				}
				gameplaymanager.Obm_flagBelong[i] = flagbelong[i];
			}
		}
		// The refresh and the completion check run on every client, including the sender.
		gameplaymanager.RefreshAllPlayerStatus ();
		gameplaymanager.IsPennonComplete ();
	}





	public void TransmitSyncLittleAnimals(int photonviewid, Vector3 targetPos, int targetId){
		photonView.RPC ("TransmitSyncLittleAnimal", PhotonTargets.All, photonviewid, targetPos, targetId);
	}
	/// <summary>
	/// Despite its name this is the receiver. It has no sender filter, so the sender spawns the
	/// animal through this path too.
	/// </summary>
	[PunRPC]
	public void TransmitSyncLittleAnimal(int photonviewid, Vector3 targetPos, int targetId, PhotonMessageInfo info){
		rootplayermanager.characterskillhandler.TransmitSpawnLittleAnimalLocally (photonviewid, targetPos, targetId);
	}




	/// <summary>
	/// The four weapon-modifier transmits follow the same owner-only, All-target pattern, and the
	/// abs flag passes straight to the matching Locally method.
	/// </summary>
	public void TransmitChangeFireRate(float newRate, bool abs){
		if (photonView.isMine) {
			photonView.RPC ("ChangeFireRate", PhotonTargets.All, newRate, abs);
		}
	}
	[PunRPC]
	public void ChangeFireRate(float newRate, bool abs){
		rootplayermanager.weaponhandler.weaponcontroller.ChangeFireRateLocally (newRate, abs);
	}


	public void TransmitChangeForce(float newRate, bool abs){

	}

	public void TransmitChangeAmmo(float newammo, bool abs){
		if (photonView.isMine) {
			photonView.RPC ("ChangeAmmo", PhotonTargets.All, newammo, abs);
		}
	}
	[PunRPC]
	public void ChangeAmmo(float newammo, bool abs){
		rootplayermanager.weaponhandler.weaponcontroller.ChangeAmmoLocally (newammo, abs);
	}

	public void TransmitChangeDamage(float newdamage, bool abs){
		if (photonView.isMine) {
			photonView.RPC ("ChangeDamage", PhotonTargets.All, newdamage, abs);
		}
	}
	[PunRPC]
	public void ChangeDamage(float newdamage, bool abs){
		rootplayermanager.weaponhandler.weaponcontroller.ChangeDamageLocally (newdamage, abs);
	}

	public void TransmitChangeReloadTime(float newtime, bool abs){
		if (photonView.isMine) {
			photonView.RPC ("ChangeReloadTime", PhotonTargets.All, newtime, abs);
		}
	}
	[PunRPC]
	public void ChangeReloadTime(float newtime, bool abs){
		rootplayermanager.weaponhandler.weaponcontroller.ChangeReloadTimeLocally (newtime, abs);
	}


	/// <summary>
	/// Only the owner broadcasts. Every client, including the owner, switches weapons inside
	/// SwitchWeapon.
	/// </summary>
	public void TransmitSwitchWeapon(int index){
		if (photonView.isMine) {
			photonView.RPC ("SwitchWeapon", PhotonTargets.All, index);
		}
	}
	[PunRPC]
	private void SwitchWeapon(int index, PhotonMessageInfo info){
		rootplayermanager.weaponhandler.weaponcontroller.SwitchWeaponLocally (index);
	}


	/// <summary>
	/// Has no ownership check. Every client passes the new id to the weapon controller.
	/// </summary>
	public void TransmitSyncWeaponControllerViewId(int viewid){
		photonView.RPC ("SyncWeaponControllerViewId", PhotonTargets.All, viewid);
	}
	[PunRPC]
	private void SyncWeaponControllerViewId(int viewid, PhotonMessageInfo info){
		rootplayermanager.weaponhandler.weaponcontroller.SyncWeaponPhotonViewId(viewid);
	}

	// sync hero status to new comer
	public void OnMasterClientSwitched(){
		// AI characters have no human owner, so ownership of their view moves to the current
		// master client.
		if (rootActor.b_IamAI) {
			 photonView.TransferOwnership (PhotonNetwork.masterClient);
		}
	}
	public override void TransmitPlayerConnectStatus(bool connect){
		// Sets the flag locally before sending. AllBuffered keeps the RPC so clients who join
		// later also receive the connect state.
		rootActor.b_connected = connect;
		photonView.RPC ("SyncPlayerConnectStatus", PhotonTargets.AllBuffered, connect ? 1:0);
	}
	[PunRPC]
	public override void SyncPlayerConnectStatus(int connect){
		// When a connect arrives, the master client answers by broadcasting the full hero status.
		if (connect == 1 && PhotonNetwork.isMasterClient) {
			TransmitHeroStatus();
		}
		rootActor.b_connected = connect == 1 ? true : false;
	}
	/// <summary>
	/// HP is sent as an int, so 37.8 arrives as 37. AllBuffered means late joiners replay this
	/// snapshot.
	/// </summary>
	public void TransmitHeroStatus(){
		photonView.RPC ("SyncHeroStatus", PhotonTargets.AllBuffered, 
			(int)rootplayermanager.damagemanager.ObHP, 
			(int)rootplayermanager.playerFightStatus.playerstatus.Obm_Deaths, 
			(int)rootplayermanager.playerFightStatus.playerstatus.Obm_Kills, 
			(int)rootplayermanager.playerFightStatus.playerstatus.Obm_ContinueKills, 
			(int)rootplayermanager.playerFightStatus.playerstatus.Obm_KillsHP,
			(int)rootplayermanager.characterstatus,
			rootplayermanager.m_Character.transform.position);
	}
	[PunRPC]
	private void SyncHeroStatus(int hp, int death, int kills, int ckill,int killhp, int characterstatus, Vector3 pos){
		if (photonView.isMine) {			//这里必须photonView 是自己的, 不然webplayer 联机会被所有联机者的数据 覆盖
			rootplayermanager.damagemanager.ObHP = (float)hp;
			rootplayermanager.playerFightStatus.playerstatus.Obm_Deaths = death;
			rootplayermanager.playerFightStatus.playerstatus.Obm_Kills = kills;
			rootplayermanager.playerFightStatus.playerstatus.Obm_ContinueKills = ckill;
			rootplayermanager.playerFightStatus.playerstatus.Obm_KillsHP = killhp;
			rootActor.m_Character.position = pos;
			rootActor.characterstatus = (FightingCharacterStatus)characterstatus;
			// A snapshot that says DEAD sends the character back to its initial position alive.
			if (rootActor.characterstatus == FightingCharacterStatus.DEAD) {
				rootplayermanager.Revive_To_InitialPosition ();
			}
		}
	}



	// voice chat 
	public override void TransmitSoundTest(byte[] bytes){
		// Sent to All, so the sender also plays its own recording.
		photonView.RPC ("SyncSoundTest", PhotonTargets.All, bytes);
		base.TransmitSoundTest (bytes);
	}
	[PunRPC]
	public override void SyncSoundTest(byte[] bytes){
		gameplaymanager.UI_Main.PlaySound (bytes);
		base.SyncSoundTest (bytes);
	}




	// transmit the local value for nonnetwork player
	public void FixedUpdate(){
		// Returns only when the manager exists and reports disconnected.
		if (rootplayermanager && !rootplayermanager.b_connected) {
			return;
		}
		// Applies cached stream data only to characters this client does not own, and only when
		// networking is on and the room has more than one player.
		if (!photonView.isMine && GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1) {
			float runspeed = 0;
			 // The catch-up speed is the current move speed, or the roll speed while rolling. The
			 // rolling flag used here is the one applied on the previous step.
			 runspeed = rootplayermanager.basestatusctl.currentMoveSpeed();
			if (rootplayermanager.b_inRolling) {
				runspeed = rootplayermanager.basestatusctl.rollSpeed;
			}
			// Time.deltaTime inside FixedUpdate equals the fixed step. At speed 6 and a 0.02 step,
			// the character moves 0.12 units toward the received position.
			rootActor.m_Character.transform.position = Vector3.MoveTowards(rootActor.m_Character.transform.position, correctPlayerPos, Time.deltaTime * runspeed);
			// A gap of more than 10 units is snapped instead of walked, so a character that
			// teleported does not slide across the map.
			if (Vector3.Distance(rootActor.m_Character.transform.position, correctPlayerPos) > 10f) {
				rootActor.m_Character.transform.position = correctPlayerPos;
			}
			
			// Rotations are snapped directly with no interpolation.
			rootActor.m_Character.transform.rotation 		= correctPlayerRot;
			rootActor.m_FacingMain.transform.rotation 		= correctPlayerFacingRot;
			rootplayermanager.damagemanager.ObHP 							= hp;
			rootplayermanager.playerFightStatus.playerstatus.Obm_CrrtHP 	= hp;
			rootplayermanager.b_inFiring 									= binfiring;
			rootplayermanager.b_inReloading 								= binreloading;
			rootplayermanager.b_inMoving 									= binmoving;
			rootplayermanager.b_inRolling 									= minrolling;
			rootplayermanager.characteranimator.m_InLookingAround 	        = binlookingarround;
			rootplayermanager.characteranimator.m_InAlerting 		        = binalerting;
			rootActor.b_IamReallyDead 										= biamreallydead;
			rootActor.b_IamUnderCovered 									= biamundercovered;
			rootActor.b_forceShowUp 										= bforceshowup;
			// Overrides only when the values differ, so the speed controller is not reset every
			// step.
			if (rootplayermanager.basestatusctl && rootplayermanager.basestatusctl.currentMoveSpeed() != playerRunSpeed) {
				rootplayermanager.basestatusctl.OverrideMoveSpeed (playerRunSpeed,true);
			}
			
		}
	}
	
	
	private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
		// With one or fewer players nothing is written or read. This matches the player-count
		// check in FixedUpdate.
		if (PhotonNetwork.playerList.Length <= 1) {
			return;
		}
		if(!initial)Initial();
		
		// AI characters do not need a target handler. Any other missing component, or a
		// disconnected character, skips serialization on that client.
		if (!rootplayermanager
		    || (!rootplayermanager.b_IamAI && !rootplayermanager.charactertargethandler)
		    || !rootplayermanager.damagemanager
		    || !rootplayermanager.characteranimator || !rootplayermanager.b_connected)
			return;
		
		// Fourteen values are written. Their order and types must match the reading branch
		// exactly, because the stream is read back by position.
		if (stream.isWriting) {
			stream.SendNext (rootActor.m_Character.transform.position);
			stream.SendNext ((rootActor.m_Character.transform.rotation));
			stream.SendNext ((rootActor.m_FacingMain.transform.rotation));
			stream.SendNext ((float)rootplayermanager.damagemanager.ObHP);
			stream.SendNext (humanspeed.runSpeed);
			stream.SendNext (rootplayermanager.b_inFiring);
			stream.SendNext (rootplayermanager.b_inReloading);
			stream.SendNext (rootplayermanager.b_inMoving);
			stream.SendNext (rootplayermanager.b_inRolling);
			stream.SendNext (rootplayermanager.characteranimator.m_InLookingAround);
			stream.SendNext (rootplayermanager.characteranimator.m_InAlerting);
			stream.SendNext (rootActor.b_IamReallyDead);
			stream.SendNext (rootActor.b_IamUnderCovered);
			stream.SendNext (rootActor.b_forceShowUp);
		}
		else{
			// Each cast must match the type written. A mismatched type or order makes these casts
			// fail or assigns values to the wrong fields.
			correctPlayerPos 		= (Vector3)stream.ReceiveNext();
			correctPlayerRot 		= (Quaternion)stream.ReceiveNext();
			correctPlayerFacingRot 	= (Quaternion)stream.ReceiveNext();
			hp 						= (float)stream.ReceiveNext();
			playerRunSpeed			= (float)stream.ReceiveNext();
			binfiring 				= (bool)stream.ReceiveNext();
			binreloading 			= (bool)stream.ReceiveNext();
			binmoving 				= (bool)stream.ReceiveNext();
			minrolling 				= (bool)stream.ReceiveNext();
			binlookingarround 		= (bool)stream.ReceiveNext();
			binalerting 			= (bool)stream.ReceiveNext();
			biamreallydead 			= (bool)stream.ReceiveNext();
			biamundercovered 		= (bool)stream.ReceiveNext();
			bforceshowup 			= (bool)stream.ReceiveNext();
		}
	}
}
