/*
 * Relays one character's state across a Photon room in two ways. RPCs carry one-off events: team
 * and camp setup, weapon loadout, hero skills, status timers, kills and deaths, boss skill flow
 * and projectile hits. For most of these, the RPC looks up the character's BaseRootManager and
 * forwards the values to one of its controllers. OnPhotonSerializeView streams the owner's
 * transform, HP and action flags into the public sync fields on every other client, and
 * FixedUpdate then copies those fields onto the non-owned character each physics step.
 * InitialRootManager must run before any RPC or stream arrives, since almost every member
 * dereferences baseRootManager, and streaming and FixedUpdate do nothing until
 * baseRootManager.b_connected is true.
 */
using UnityEngine;

public class BaseNetworkListener : Photon.PunBehaviour
{
    #region public var
    [HideInInspector]
    public BaseRootManager baseRootManager;

    //sync params
    public Vector3 correctPlayerPos;
    /// <summary>
    /// These sync fields hold the last values read from the stream on a non-owned copy. FixedUpdate
    /// applies them, so they lag one serialize tick behind the owner.
    /// </summary>
    public Quaternion correctPlayerRot;
    public Quaternion correctPlayerFacingRot;
    /// <summary>
    /// Received as a float and written into both damageController.ObHP and playerstatus.Obm_CrrtHP
    /// each FixedUpdate.
    /// </summary>
    public float hp;
    public bool binfiring;
    public bool binreloading;
    public bool binmoving;
    public bool binlookingarround;
    public bool binalerting;
    /// <summary>
    /// Received rolling flag. FixedUpdate tests baseRootManager.b_inRolling for the RollSpeed
    /// choice before it copies this value, so the speed switch follows one physics step behind.
    /// </summary>
    public bool minrolling;
    public bool biamreallydead;
    public bool biamundercovered;
    public bool bforceshowup;
    /// <summary>
    /// The owner's currentMoveSpeed at write time; FixedUpdate overrides the local move speed
    /// whenever the two differ.
    /// </summary>
    public float playerRunSpeed;

    /// <summary>
    /// Starts at -1 until SyncTeamIndex or SyncAITeamIndex assigns it; the camp checks treat -1 as
    /// enemy.
    /// </summary>
    public int teamIndex = -1;
    public int TeamIndex
    {
        get { return teamIndex; }
        set { teamIndex = value; }
    }
    #endregion

    #region public functions

    /// <summary>
    /// Must be called before the first RPC or serialize callback reaches this component.
    /// </summary>
    public void InitialRootManager(BaseRootManager baseRootManager)
    {
        this.baseRootManager = baseRootManager;
    }

    [PunRPC]
    public void SyncTeamIndex(int spawnpointindex, string playername, int heroid, int herooutlookid, int herolevel, long playeruid) //4v4
    {
        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS) //hit boss
        {
            TeamIndex = 1;
        }
        else
        {
            TeamIndex = (spawnpointindex + 1) % 2;
        }

        // Only the owning client records its own team globally. That stored value is what the
        // final else-if compares against when remote characters run this RPC.
        if (photonView.isMine)
            PUNSingleton.OblocalPlayerTeamIndex = TeamIndex;

        // Each character defaults to Friend and the root tag "Friend", and is overwritten below
        // only when a branch marks it Enemy.
        PlayerCamp initialcamp = PlayerCamp.Friend;
        (transform.root).tag = "Friend";

        baseRootManager.b_IamAI = false;
        // The branches are checked in order. The owner is always Friend, and everyone is Friend in
        // BOSS mode. In ESCAPE mode every other human is Enemy. Otherwise the camp is Enemy when
        // the team differs from the local team or is still -1.
        if (photonView.isMine)
        {
            initialcamp = PlayerCamp.Friend;
        }
        else if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS) //hit boss
        {
            initialcamp = PlayerCamp.Friend;
        }
        else if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.ESCAPE)
        {
            initialcamp = PlayerCamp.Enemy;
            (transform.root).tag = "Enemy";
        }
        else if (TeamIndex != PUNSingleton.OblocalPlayerTeamIndex || TeamIndex == -1)
        {
            initialcamp = PlayerCamp.Enemy;
            (transform.root).tag = "Enemy";
        }

        // The owner gets User control and every other client's copy gets Remote, so one character
        // runs as User on exactly one machine.
        baseRootManager.mainController.InitialPlayer_Online(initialcamp,
            photonView.isMine ? ControlType.User : ControlType.Remote, spawnpointindex, playername, heroid, herooutlookid, herolevel, playeruid);
    }

    [PunRPC]
    public void SyncAITeamIndex(int aiIQindex, int spawnpointindex, string playername, int heroid, int herooutlookid, int herolevel) //4v4
    {
        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS) //hit boss
        {
            TeamIndex = 1;
        }
        else
        {
            TeamIndex = (spawnpointindex + 1) % 2;
        }

        baseRootManager.b_IamAI = true;
        baseRootManager.AI_IQ = aiIQindex;

        PlayerCamp initialcamp = PlayerCamp.Friend;
        (transform.root).tag = "Friend";
        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS) //hit boss
        {
            initialcamp = PlayerCamp.Friend;
        }
        else if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.ESCAPE)
        {
            initialcamp = PlayerCamp.Enemy;
            (transform.root).tag = "Enemy";
        }
        else if (TeamIndex != PUNSingleton.OblocalPlayerTeamIndex || TeamIndex == -1)
        {
            initialcamp = PlayerCamp.Enemy;
            (transform.root).tag = "Enemy";
        }

        // Robots are always initialised with Robot control and a player uid of 0.
        baseRootManager.mainController.InitialPlayer_Online(initialcamp, ControlType.Robot, spawnpointindex, playername, heroid, herooutlookid, herolevel, 0);
    }


    [PunRPC]
    public void RemoveSceneProps(int viewID, int animalId, PhotonMessageInfo info) //robot and people
    {
        foreach (BaseRootManager tempbaseroot in baseRootManager.gameplaymanager.m_baseRoots)
        {
            if (tempbaseroot.playerFightStatus.playerstatus.Obm_ownerId == viewID)
            {
                tempbaseroot.objectsOnBodyController.RemoveSceneProp(animalId);
                break;
            }
        }
    }

    [PunRPC]
    public void SyncWeaponTaking(int w1index, int w1level, int w2index, int w2level, int w3index, int w3level, float charcterscale) //robot and people
    {
        TakingWeaponAttribute[] mytakingweapon = new TakingWeaponAttribute[3];
        mytakingweapon[0] = new TakingWeaponAttribute();
        mytakingweapon[0].ObIndex = w1index;
        mytakingweapon[0].ObLevel = w1level;
        mytakingweapon[1] = new TakingWeaponAttribute();
        mytakingweapon[1].ObIndex = w2index;
        mytakingweapon[1].ObLevel = w2level;
        mytakingweapon[2] = new TakingWeaponAttribute();
        mytakingweapon[2].ObIndex = w3index;
        mytakingweapon[2].ObLevel = w3level;
        // The scale is stored and applied to m_CharacterMain before the weapons are spawned. The
        // same array then goes to both the weapon controller and the fight status, so both see one
        // loadout.
        baseRootManager.mainController.initialScale = charcterscale;
        baseRootManager.m_CharacterMain.localScale = Vector3.one * baseRootManager.mainController.initialScale;
        baseRootManager.weaponController.SpawnWeapon(mytakingweapon);
        baseRootManager.playerFightStatus.InitialTakingWeapon(mytakingweapon);
    }

    [PunRPC]
    public void SyncWeaponControllerViewId(int viewid, PhotonMessageInfo info)
    {
        baseRootManager.weaponController.m_weaponcontrollerGrp.SyncWeaponPhotonViewId(viewid);
    }

    [PunRPC]
    public void SwitchWeapon(int index, PhotonMessageInfo info)
    {
        baseRootManager.weaponController.m_weaponcontrollerGrp.SwitchWeaponLocally(index);
    }

    [PunRPC]
    public void SyncTakingHeroSkill(
        int h1index, int h1level, int h1_big, int h1num,
        int h2index, int h2level, int h2_big, int h2num,
        int h3index, int h3level, int h3_big, int h3num
        )
    {
        if (h1index != 0)
        {
            // A _big value of 1 picks the hero's BigSkillPrefab and any other value picks
            // SkillPrefab. The hero index is first mapped to a list position with
            // CharacterIndex_To_ListIndex.
            baseRootManager.skillController.escape_SkillResult[0] = (h1_big == 1 ? //check big or small skill selection
                baseRootManager.gameplaymanager.gamemanager.
                characters[baseRootManager.gameplaymanager.gamemanager.CharacterIndex_To_ListIndex(h1index)]._characterBase.BigSkillPrefab :
                baseRootManager.gameplaymanager.gamemanager.
                characters[baseRootManager.gameplaymanager.gamemanager.CharacterIndex_To_ListIndex(h1index)]._characterBase.SkillPrefab);
                
        }
        if (h2index != 0)
        {
            baseRootManager.skillController.escape_SkillResult[1] = (h2_big == 1 ? //check big or small skill selection
                baseRootManager.gameplaymanager.gamemanager.
                characters[baseRootManager.gameplaymanager.gamemanager.CharacterIndex_To_ListIndex(h2index)]._characterBase.BigSkillPrefab :
                baseRootManager.gameplaymanager.gamemanager.
                characters[baseRootManager.gameplaymanager.gamemanager.CharacterIndex_To_ListIndex(h2index)]._characterBase.SkillPrefab);
        }
        if (h3index != 0)
        {
            baseRootManager.skillController.escape_SkillResult[2] = (h3_big == 1 ? //check big or small skill selection
                baseRootManager.gameplaymanager.gamemanager.
                characters[baseRootManager.gameplaymanager.gamemanager.CharacterIndex_To_ListIndex(h3index)]._characterBase.BigSkillPrefab :
                baseRootManager.gameplaymanager.gamemanager.
                characters[baseRootManager.gameplaymanager.gamemanager.CharacterIndex_To_ListIndex(h3index)]._characterBase.SkillPrefab);
        }
    }

    [PunRPC]
    public void PendingDeploySkill(int viewid, int status, PhotonMessageInfo info)
    {
        if (info.sender == PhotonNetwork.player)
            return;
        if (photonView.viewID == viewid)
        {
            baseRootManager.skillController.PendingDeploySkill(status);
        }
    }

    [PunRPC]
    public void EscapeReceiveDeployHeroSkillGroup(int viewid, int index, PhotonMessageInfo info)
    {
        if (info.sender == PhotonNetwork.player)
            return;
        
        if (photonView.viewID == viewid)
        {
            baseRootManager.skillController.DeploySkillLocally(index);
        }
    }

    [PunRPC]
    public void ItemHitted(int itemid, PhotonMessageInfo info)
    {
        baseRootManager.objectsOnBodyController.ItemHittedLocally(itemid, photonView.isMine);
    }

    [PunRPC]
    public void SyncGetItemAddHP_Timer(float stoptimer, PhotonMessageInfo info)
    {
        if (info.sender != PhotonNetwork.player)
            baseRootManager.skillresultController.timer_AddHP = stoptimer;
    }

    [PunRPC]
    public void SyncGetItemMoveSpeed_Timer(float stoptimer, PhotonMessageInfo info)
    {
        if (info.sender != PhotonNetwork.player)
            baseRootManager.skillresultController.timer_MoveSpeedChange = stoptimer;
    }

    [PunRPC]
    public void CharacterStatusChange(int status, float stoptimer, PhotonMessageInfo info)
    {
        if (info.sender != PhotonNetwork.player)
        {
            baseRootManager.characterstatus = (FightingCharacterStatus)status;
            baseRootManager.skillresultController.timer_SuperStatusChange = stoptimer;
            if (baseRootManager.characterstatus == FightingCharacterStatus.SUPER)
                baseRootManager.effectController.ShowHideSupperVFX(true, (float)PhotonNetwork.time-stoptimer);
            else
                baseRootManager.effectController.ShowHideSupperVFX(false, 0);
        }
    }
    [PunRPC]
    public void CharacterTransformChange(float stoptimer, Vector3 scale, PhotonMessageInfo info)
    {
            baseRootManager.m_CharacterMain.transform.localScale = scale;
            baseRootManager.skillresultController.timer_TransformChange_Scale = stoptimer;
    }
    [PunRPC]
    public void CharacterInvisiableChange(int status, int pessivebreakable, int activebreakable, PhotonMessageInfo info)
    {
        if (info.sender != PhotonNetwork.player)
        {
            baseRootManager.b_Skill_ForceInvisiable = status == 1 ? true : false;
            baseRootManager.b_Skill_PessiveBreakable = pessivebreakable == 1 ? true : false;
            baseRootManager.b_Skill_ActiveBreakable = activebreakable == 1 ? true : false;
            if (baseRootManager.b_Skill_ForceInvisiable)
            {
                baseRootManager.b_HoldFire = true;
            }
        }
    }

    [PunRPC]
    public void SyncDeaths(Vector3 pos, Quaternion rot, int death, int killerId, int damagetype, PhotonMessageInfo info)
    {
        if (info.sender != PhotonNetwork.player && baseRootManager.b_connected)
        {
            baseRootManager.playerFightStatus.playerstatus.Obm_Deaths = death;
            baseRootManager.statusController.CheckDeathsLocally(new object[] { pos, rot, death, damagetype, killerId });
            
        }
    }

    [PunRPC]
    public void SyncKills(int kills, string deathnm, PhotonMessageInfo info)
    {
        baseRootManager.playerFightStatus.playerstatus.Obm_Kills = kills;
        baseRootManager.playerFightStatus.playerstatus.Obm_ContinueKills++;
        if (baseRootManager.playerFightStatus.playerstatus.Obm_maxContinueKill < baseRootManager.playerFightStatus.playerstatus.Obm_ContinueKills)
            baseRootManager.playerFightStatus.playerstatus.Obm_maxContinueKill = baseRootManager.playerFightStatus.playerstatus.Obm_ContinueKills;
        // The first argument is true only on the owning client when this root is the one held in
        // GamePlaySingleton.
        baseRootManager.statusController.CheckKillsLocally(photonView.isMine && GamePlaySingleton.m_baseRootManager == baseRootManager, deathnm, baseRootManager.playerFightStatus.playerstatus.m_PlayerName);
    }
    [PunRPC]
    public void TSyncHelps(int helps, PhotonMessageInfo info)
    {
        baseRootManager.playerFightStatus.playerstatus.Obm_helps = helps;
    }

    [PunRPC]
    public void SyncSelfKills(int kills, string deathnm, PhotonMessageInfo info)
    {
        if (info.sender != PhotonNetwork.player)
        {
            baseRootManager.playerFightStatus.playerstatus.Obm_SelfKill = kills;
            baseRootManager.statusController.CheckKillsLocally(false, deathnm, baseRootManager.playerFightStatus.playerstatus.m_PlayerName);
        }
    }

    [PunRPC]
    public void TransmitSyncLittleAnimal(int photonviewid, Vector3 targetPos, int targetId, PhotonMessageInfo info)
    {
        baseRootManager.skillController.TransmitSpawnLittleAnimalLocally(photonviewid, targetPos, targetId);
    }

    [PunRPC]
    public void ReceiveDeployDelayHeroSkill(int viewid,int delayindex, PhotonMessageInfo info)
    {
        if (info.sender == PhotonNetwork.player)
            return;

        if (photonView.viewID == viewid)
        {
            baseRootManager.skillController.skillResult_Delay = baseRootManager.pessiveskillDetector.DelayExecuteSkillResultList[delayindex].skillAttribute;
            baseRootManager.skillController.DeploySkillLocally(-3); //delay index is fixed as -3
        }
    }

	[PunRPC]
    public void ReceiveDeployHeroSkill(int viewid, int status, PhotonMessageInfo info) //robot and people
    {
        if (info.sender == PhotonNetwork.player)
            return;

        if (photonView.viewID == viewid)
        {
            baseRootManager.skillController.DeploySkillLocally(status);
        }
    }



    [PunRPC]
    public void RemoveLittleAnimal(int ownerID, int animalId, PhotonMessageInfo info)
    {
        for (int i = 0; i < baseRootManager.gameplaymanager.m_baseRoots.Count; i++)
        {
            if (baseRootManager.gameplaymanager.m_baseRoots[i].playerFightStatus.playerstatus.Obm_ownerId == ownerID)
            {
                baseRootManager.gameplaymanager.m_baseRoots[i].objectsOnBodyController.RemoveAnimalInScene(animalId);
                break;
            }
        }
    }

    [PunRPC]
    public void EscrotMaxDistance(float dis, PhotonMessageInfo info)
    {
        if (info.sender != PhotonNetwork.player)
            baseRootManager.playerFightStatus.playerstatus.Obm_maxDistance = dis;
        baseRootManager.gameplaymanager.RefreshAllPlayerStatus();
    }
    [PunRPC]
    public void PennonFlagBelong(int[] flagbelong, PhotonMessageInfo info)
    {
        if (info.sender != PhotonNetwork.player)
            for (int i = 0; i < flagbelong.Length; i++)
                baseRootManager.gameplaymanager.Obm_flagBelong[i] = flagbelong[i];
        baseRootManager.gameplaymanager.RefreshAllPlayerStatus();
        baseRootManager.gameplaymanager.IsPennonComplete();
    }
    [PunRPC]
    public void InitialWeaponPhotonViewId(int photonviewid, int weaponindex)
    {
        baseRootManager.weaponController.InitialWeaponPhotonViewIDLocally(photonviewid, weaponindex);
    }
    [PunRPC]
    public void SyncBossDeath(int killerId, PhotonMessageInfo info)
    {
        baseRootManager.statusController.CheckDeathsLocally(new object[] { killerId });
    }
    [PunRPC]
    public void PlaySpecialAnim(string name)
    {
        baseRootManager.animatorController.PlaySpeAnimLocally(name);
    }
    [PunRPC]
    public void SyncSkillGroup(int crazyState, int attackgroupindex, int distanceindex)
    {
        baseRootManager.skillController.Boss_GetSyncSkillGroupLocally(crazyState, attackgroupindex, distanceindex);
    }

    [PunRPC]
    public void ChangeWeaponForce(float newRate, bool abs, float stoptimer)
    {
        baseRootManager.skillresultController.timer_WeaponAttChange_Force = stoptimer;
        baseRootManager.weaponController.m_weaponcontrollerGrp.ChangeForceLocally(newRate, abs);
    }
    [PunRPC]
    public void ChangeWeaponAmmo(float newRate, bool abs, float stoptimer)
    {
        baseRootManager.skillresultController.timer_WeaponAttChange_Ammo = stoptimer;
        baseRootManager.weaponController.m_weaponcontrollerGrp.ChangeAmmoLocally(newRate, abs);
    }
    [PunRPC]
    public void ChangeWeaponFireRate(float newRate, bool abs, float stoptimer)
    {
        baseRootManager.skillresultController.timer_WeaponAttChange_FireRate = stoptimer;
        baseRootManager.weaponController.m_weaponcontrollerGrp.ChangeFireRateLocally(newRate, abs);
    }
    [PunRPC]
    public void ChangeWeaponListFireRate(float newRate, bool abs)
    {
        for (int i = 0; i < baseRootManager.weaponController.m_weaponControllerGrpList.Length; i++)
        {
            baseRootManager.weaponController.m_weaponControllerGrpList[i].ChangeFireRateLocally(newRate, abs);
        }
    }
    [PunRPC]
    public void ChangeWeaponDamage(float newRate, bool abs, float stoptimer)
    {
        baseRootManager.skillresultController.timer_WeaponAttChange_Damage = stoptimer;
        baseRootManager.weaponController.m_weaponcontrollerGrp.ChangeDamageLocally(newRate, abs);
    }
    [PunRPC]
    public void ChangeWeaponReloadTime(float newRate, bool abs, float stoptimer)
    {
        baseRootManager.skillresultController.timer_WeaponAttChange_ReloadTime = stoptimer;
        baseRootManager.weaponController.m_weaponcontrollerGrp.ChangeReloadTimeLocally(newRate, abs);
    }

    [PunRPC]
    public void OnPorjectileHit(int projectileid, int hittedid, int damage, int ownerid, int damagetype) //non-boss for KO/escape
    {
        baseRootManager.objectsOnBodyController.DestoryTHEProject(projectileid, ownerid); //view id

        if (photonView.isMine && photonView.viewID == hittedid)
        {
            baseRootManager.damageController.RemotGetHit_DealDamageOnMine(damage, ownerid, damagetype);
        }
    }
    public void TransmitOnProjectileHit(int projectileid, int hittedid, int damage, int ownerid, int damagetype)
    {
        photonView.RPC("OnPorjectileHitBoss",PhotonTargets.All,
               projectileid, hittedid, damage, ownerid, damagetype);
    }

    [PunRPC]
    public void OnPorjectileHitBoss(int projectileid, int hittedid, int damage, int ownerid, int damagetype, PhotonMessageInfo info)//boss only
    {
        if (photonView.viewID == hittedid) //get hit
        {
            baseRootManager.damageController.RemotGetHit_DealDamageOnMine(damage, ownerid, damagetype);
            baseRootManager.targetController.RefreshWhoAttackMe(ownerid, damage);
        }

        baseRootManager.objectsOnBodyController.DestoryTHEProject(projectileid, ownerid);
    }
    [PunRPC]
    public void DeployBossSkill_Start()
    {
        baseRootManager.skillController.Boss_DeploySkill_StartLocally();
    }
    [PunRPC]
    public void RemoveBossCurrentSkill()
    {
        baseRootManager.skillController.Boss_RemoveCurrentSkillLocally();
    }
    [PunRPC]
    public void ResetBossCurrentSkillStatus(int crrtskillindex)
    {
        baseRootManager.skillController.Boss_ResetCurrentSkillStatusLocally(crrtskillindex);
    }
    [PunRPC]
    public void SetBossCurrentSkill(int skillindex)
    {
        baseRootManager.skillController.Boss_SetCurrentSkillLocally(skillindex);
    }
    [PunRPC]
    public void BossAwake()
    {
        baseRootManager.statusController.AwakeLocally();
    }
    [PunRPC]
    public void SyncWhoAttackMe(int bulletownerid, int damage)
    {
        baseRootManager.targetController.CheckWhoAttackMeLocally(bulletownerid, damage);
    }
    [PunRPC]
    public void SyncAttackTarget(int ownerid)
    {
        if (ownerid == -1)
        {
            baseRootManager.AttakTargetRoot = null;
            return;
        }
        for (int i = 0; i < baseRootManager.gameplaymanager.m_baseRoots.Count; i++) //non-boss only
        {
            if (baseRootManager.gameplaymanager.m_baseRoots[i].playerFightStatus.playerstatus.Obm_ownerId == ownerid
                && baseRootManager.gameplaymanager.m_baseRoots[i].playerFightStatus.playerstatus.m_rootTag != "Enemy")
            {
                baseRootManager.AttakTargetRoot = baseRootManager.gameplaymanager.m_baseRoots[i];
            }
        }
    }
    [PunRPC]
    public void SyncPlayerConnectStatus(int connect)
    {
        if (connect == 1 && PhotonNetwork.isMasterClient) //connected, MASTER CLIENT TURN ONLY
        {
            photonView.RPC("SyncHeroStatus", PhotonTargets.AllBuffered,
                (int)baseRootManager.damageController.ObHP,
               (int)baseRootManager.playerFightStatus.playerstatus.Obm_Deaths,
               (int)baseRootManager.playerFightStatus.playerstatus.Obm_Kills,
               (int)baseRootManager.playerFightStatus.playerstatus.Obm_ContinueKills,
               (int)baseRootManager.playerFightStatus.playerstatus.Obm_KillsHP,
               (int)baseRootManager.characterstatus,
               baseRootManager.m_CharacterMain.transform.position);
        }
        baseRootManager.b_connected = connect==1;
    }
    [PunRPC]
    void SyncHeroStatus(int hp, int death, int kills, int ckill, int killhp, int characterstatus, Vector3 pos)
    {
        if (photonView.isMine)
        {
            baseRootManager.damageController.ObHP = hp;
            baseRootManager.playerFightStatus.playerstatus.Obm_Deaths = death;
            baseRootManager.playerFightStatus.playerstatus.Obm_Kills = kills;
            baseRootManager.playerFightStatus.playerstatus.Obm_ContinueKills = ckill;
            baseRootManager.playerFightStatus.playerstatus.Obm_KillsHP = killhp;
            baseRootManager.m_CharacterMain.position = pos;
            baseRootManager.characterstatus = (FightingCharacterStatus)characterstatus;
            if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD)
            {
                baseRootManager.mainController.Revive_To_InitialPosition();
            }

        }
    }

    #endregion

	/// <summary>
	/// Drives non-owned copies from the streamed values. A null root passes the first guard, but a
	/// connected root is required for the rest to run.
	/// </summary>
	public void FixedUpdate () {


        if (baseRootManager && !baseRootManager.b_connected)
            return;

        // Runs only for characters owned elsewhere, while networking is on and more than one
        // player is in the room.
        if (!photonView.isMine && GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
        {
            float movespeed = 0;
            movespeed = baseRootManager.movementController.currentMoveSpeed();
            if (baseRootManager.b_inRolling)
            {
                movespeed = baseRootManager.movementController.RollSpeed;
            }

            // Moves toward the streamed position at the current move speed. For example, a speed
            // of 6 with a 0.02 fixed step advances 0.12 per step, and a gap larger than 10 units
            // snaps straight to the target.
            baseRootManager.m_CharacterMain.transform.position = Vector3.MoveTowards(baseRootManager.m_CharacterMain.transform.position, correctPlayerPos, Time.deltaTime * movespeed);
            if (Vector3.Distance(baseRootManager.m_CharacterMain.transform.position, correctPlayerPos) > 10)
                baseRootManager.m_CharacterMain.transform.position = correctPlayerPos;
            baseRootManager.m_CharacterMain.transform.rotation = correctPlayerRot;
            baseRootManager.m_FacingMain.transform.rotation = correctPlayerFacingRot;
            baseRootManager.damageController.ObHP = hp;
            baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = hp;
            baseRootManager.b_inFiring = binfiring;
            baseRootManager.b_inReloading = binreloading;
            baseRootManager.b_inMoving = binmoving;
            baseRootManager.b_inRolling = minrolling;
            baseRootManager.animatorController.m_InLookingAround = binlookingarround;
            baseRootManager.animatorController.m_InAlerting = binalerting;
            baseRootManager.b_IamReallyDead = biamreallydead;
            baseRootManager.b_IamUnderCovered = biamundercovered;
            baseRootManager.b_forceShowUp = bforceshowup;


            // Keeps the local move speed matched to the owner's streamed speed, so the next
            // MoveTowards uses the same pace.
            if (baseRootManager.movementController && baseRootManager.movementController.currentMoveSpeed() != playerRunSpeed)
            {
                baseRootManager.movementController.OverrideMoveSpeed(playerRunSpeed, true);
            }
        }

	}


    /// <summary>
    /// The owner writes fourteen values, and readers must read them in the same order and with the
    /// same types. HP is sent as a float and the fifth value is the move speed.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (PhotonNetwork.playerList.Length <= 1)
            return; //no need such sync if there is only 1 player. Good for load test.
        // By operator precedence, a human root is skipped without a targetController, an AI root
        // is not, and any root is skipped without a damage or animator controller or while not
        // connected.
        if (!baseRootManager ||
            (!baseRootManager.b_IamAI && !baseRootManager.targetController ||
            !baseRootManager.damageController || !baseRootManager.animatorController || !baseRootManager.b_connected)
            )
        {
            return;
        }

        if (stream.isWriting)
        {
            stream.SendNext(baseRootManager.m_CharacterMain.transform.position);
            stream.SendNext(baseRootManager.m_CharacterMain.transform.rotation);
            stream.SendNext(baseRootManager.m_FacingMain.transform.rotation);
            stream.SendNext((float)baseRootManager.damageController.ObHP);
            stream.SendNext(baseRootManager.movementController.currentMoveSpeed());
            stream.SendNext(baseRootManager.b_inFiring);
            stream.SendNext(baseRootManager.b_inReloading);
            stream.SendNext(baseRootManager.b_inMoving);
            stream.SendNext(baseRootManager.b_inRolling);
            stream.SendNext(baseRootManager.animatorController.m_InLookingAround);
            stream.SendNext(baseRootManager.animatorController.m_InAlerting);
            stream.SendNext(baseRootManager.b_IamReallyDead);
            stream.SendNext(baseRootManager.b_IamUnderCovered);
            stream.SendNext(baseRootManager.b_forceShowUp);
        }
        else
        {
            correctPlayerPos = (Vector3)stream.ReceiveNext();
            correctPlayerRot = (Quaternion)stream.ReceiveNext();
            correctPlayerFacingRot = (Quaternion)stream.ReceiveNext();
            hp = (float)stream.ReceiveNext();
           
            // The fifth streamed value is the owner's currentMoveSpeed, stored here as the run
            // speed.
            playerRunSpeed = (float)stream.ReceiveNext();
            binfiring = (bool)stream.ReceiveNext();
            binreloading = (bool)stream.ReceiveNext();
            binmoving = (bool)stream.ReceiveNext();
            minrolling = (bool)stream.ReceiveNext();
            binlookingarround = (bool)stream.ReceiveNext();
            binalerting = (bool)stream.ReceiveNext();
            biamreallydead = (bool)stream.ReceiveNext();
            biamundercovered = (bool)stream.ReceiveNext();
            bforceshowup = (bool)stream.ReceiveNext();
        }
    }

}
