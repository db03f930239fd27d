/*
 * Resolves which SkillAttribute a cast uses from an integer status (-1 normal, -2 charge-full, -3
 * delayed, 0 or more an escape-mode slot) and then either queues it or deploys it. Outside escape
 * mode a cast is first gated by the shared skill timer and the charge tier in
 * antichargeFullSkillBase. Deploying applies the attribute changes through a
 * BaseSkillResultController, which is the caster's own or the locked target's. It then spawns any
 * extra prefab (bullet, scene prop or little animal), sets its target and ignore tags from the
 * caster's root tag, and plays FX and audio. Each Transmit method runs the local step first and
 * sends a Photon RPC only when connected with more than one player. Damage dealt feeds the charge
 * tiers, and escape-mode hero skill pickups fill escape_SkillResult.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class BaseSkillController : BaseController
{
    /// <summary>
    /// Inspector-assigned default skill; Start copies it into skillResult_Normal, which is what
    /// status -1 actually reads.
    /// </summary>
    public SkillAttribute skillResult;
    /// <summary>
    /// Indexed directly by any non-negative status; EscapeGP_AddHeroSkill writes slot i to match
    /// entry i of PUNSingleton.esp_TakingHeroSkillList, so this array must be at least as long as
    /// that list.
    /// </summary>
    public SkillAttribute[] escape_SkillResult;

    [SerializeField]
    [Header("---------- 蓄力MAX技能相关信息 -------------------")]
    public AntiHeroChargeFullSkillBase antichargeFullSkillBase;

    public SkillAttribute skillResult_Normal;
    public SkillAttribute skillResult_ChargeFull;
    /// <summary>
    /// Status -3 reads this; TransmitDeployDelaySkill overwrites it from a queued entry just before
    /// deploying, and its health Changeto also scales pending damage in DeploySkillLocally.
    /// </summary>
    public SkillAttribute skillResult_Delay;

    /// <summary>
    /// Set by DeploySkillLocally and read afterwards by the spawn and tag helpers, so they always
    /// work on the most recently deployed skill, including when a delayed spawn fires later.
    /// </summary>
    public SkillAttribute crrtSkillResult;
    /// <summary>
    /// Last damage value passed to ChargingActiveSkillPower; it is stored even when charging itself
    /// is skipped.
    /// </summary>
    public int pendingStatus_damage;

    private void Start()
    {
        // Copied once here, so a later change to skillResult does not reach skillResult_Normal.
        skillResult_Normal = skillResult;
    }

    private void Update()
    {
        Inherit_Update();
    }

    /// <summary>
    /// Entry point for a cast. Outside escape mode it returns while timer_Skill is still at or
    /// after now. For example, with CD 10 and a cast accepted at t=100, the timer becomes 110;
    /// casts at 105 and at exactly 110 return, and the first one accepted is strictly after 110.
    /// </summary>
    public void PreCheck_SkillExcuteCondition(int status)
    {
        // Only a default; every branch below reassigns it. A status below -3 has no branch and
        // would index escape_SkillResult out of range.
        SkillAttribute sRes = skillResult_Normal; //技能触发条件
        if (status == -1)
        {
            sRes = skillResult_Normal;
        }
        else if (status == -2)
        {
            sRes = skillResult_ChargeFull;
        }
        else if (status == -3)
        {
            sRes = skillResult_Delay;
        }
        else
        {
            sRes = escape_SkillResult[status];
        }

        // Escape mode skips the cooldown and all charge-tier bookkeeping, so there every cast goes
        // straight to the queue or deploy step.
        if (PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Escape_ChickenDinner)
        {
            if (baseRootManager.timerManager.timer_Skill >= (GamePlaySingleton.b_ConnectNetwork ? (float)PhotonNetwork.time : Time.time))
                return;
            // A charge-full cast spends everything, damage points and tier both go to 0, so the
            // single-tier decrement below has nothing left to take.
            if (status == -2)
            {
                antichargeFullSkillBase.crrtDamagePoint = 0;
                antichargeFullSkillBase.crrtPointTier = 0;
            }

            // Any other accepted cast spends one tier if there is one (tier 2 becomes 1), but it
            // still proceeds at tier 0.
            if ((int)antichargeFullSkillBase.crrtPointTier > 0)
                antichargeFullSkillBase.crrtPointTier--;

            // The cooldown starts from Photon's shared clock when connected, and from local
            // Time.time otherwise.
            baseRootManager.timerManager.timer_Skill = (GamePlaySingleton.b_ConnectNetwork ? (float)PhotonNetwork.time : Time.time) + antichargeFullSkillBase.CD;
        }

        // Non-immediate skills go through the pending path (immediate FX plus a queued entry);
        // immediate ones deploy now.
        if (!sRes.ExecuteCondition.b_immediately)
            TransmitPendingDeploySkill(status);
        else
            TransmitDeploySkill(status);
            
    }

    /// <summary>
    /// Runs the pending step here before any network send, so the local effects appear without
    /// waiting for the RPC.
    /// </summary>
    public void TransmitPendingDeploySkill(int status)
    {
        PendingDeploySkill(status);

        // The RPC carries the photonView's viewID and the status so receivers can identify the
        // casting character; it is sent only when connected and more than one player is in the
        // room.
        if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
            baseRootManager.networkListener.photonView.RPC("PendingDeploySkill", PhotonTargets.All, baseRootManager.networkListener.photonView.viewID, status);
    }

    /// <summary>
    /// Uses the same status-to-skill mapping as PreCheck_SkillExcuteCondition. It plays the
    /// _immediatelyeffect visuals and sound, then queues a DelaySkillResult that
    /// TransmitDeployDelaySkill later reads back by list index.
    /// </summary>
    public void PendingDeploySkill(int status)
    {
        SkillAttribute sRes = skillResult_Normal; //技能触发条件
        if (status == -1)
        {
            sRes = skillResult_Normal;
        }
        else if (status == -2)
        {
            sRes = skillResult_ChargeFull;
        }
        else if (status == -3)
        {
            sRes = skillResult_Delay;
        }
        else
        {
            sRes = escape_SkillResult[status];
        }

        if (sRes._immediatelyeffect.FollowTargetFX != null && sRes._immediatelyeffect.FollowTargetFX.Length > 0)
        {
            for (int i = 0; i < sRes._immediatelyeffect.FollowTargetFX.Length; i++)
            {
                // Follow effects are parented under the character so they move with it.
                GameObject obj = ObjectPoolSingleton.Instantiate(PoolType._VFX, sRes._immediatelyeffect.FollowTargetFX[i], baseRootManager.m_CharacterMain.position, Quaternion.identity, baseRootManager.m_CharacterMain.transform);
                // Pooled objects are reused, so the scale is reset each time to avoid carrying
                // over a previous scale.
                obj.transform.localScale = Vector3.one;

                ObjectPoolSingleton.DespawnObject(PoolType._VFX, obj, sRes._immediatelyeffect.FXDestoryTime, baseRootManager.m_CharacterMain.transform);
            }
        }

        if (sRes._immediatelyeffect.FX != null && sRes._immediatelyeffect.FX.Length > 0)
        {
            for (int i = 0; i < sRes._immediatelyeffect.FX.Length; i++)
            {
                // Plain effects take the character's position and rotation at spawn time but are
                // not parented, so they stay where the cast happened.
                GameObject obj = ObjectPoolSingleton.Instantiate(PoolType._VFX, sRes._immediatelyeffect.FX[i], baseRootManager.m_CharacterMain.position, baseRootManager.m_CharacterMain.rotation);
                obj.transform.localScale = Vector3.one;

                ObjectPoolSingleton.DespawnObject(PoolType._VFX, obj, sRes._immediatelyeffect.FXDestoryTime, null);
            }
        }

        if (sRes._immediatelyeffect.Audio != null && sRes._immediatelyeffect.Audio.Length > 0)
        {
            // The integer overload of Random.Range excludes the upper bound, so with 3 clips it
            // picks index 0, 1 or 2 uniformly.
            AudioSource.PlayClipAtPoint(sRes._immediatelyeffect.Audio[Random.Range(0, sRes._immediatelyeffect.Audio.Length)], transform.position);
        }

        // The due time reuses the cooldown CD: cast at t=50 with CD 8 gives delayTimer 58. While
        // any queued entry has a non-zero delayTimer, ChargingActiveSkillPower stops accumulating
        // charge.
        baseRootManager.pessiveskillDetector.DelayExecuteSkillResultList.Add(new DelaySkillResult()
        {
            skillAttribute = sRes,
            delayTimer = (GamePlaySingleton.b_ConnectNetwork ? (float)PhotonNetwork.time : Time.time) + antichargeFullSkillBase.CD
        });
    }

    #region  【延時技能部分】

    /// <summary>
    /// Copies the queued entry's attribute into skillResult_Delay before the -3 deploy, because
    /// DeploySkillLocally reads the skill from that field and not from the list.
    /// </summary>
    public void TransmitDeployDelaySkill(int index)
    {
        skillResult_Delay = baseRootManager.pessiveskillDetector.DelayExecuteSkillResultList[index].skillAttribute;
        DeploySkillLocally(-3); 

        if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
        {
            // Only the list index and viewID go over the network, not the skill itself.
            baseRootManager.networkListener.photonView.RPC("ReceiveDeployDelayHeroSkill", PhotonTargets.All, baseRootManager.networkListener.photonView.viewID, index);
        }
    }

    #endregion

    /// <summary>
    /// Status defaults to -1, the normal skill. The RPC name depends on the sign: escape slots (0
    /// or more) use the group RPC, and -1 to -3 use the standard one.
    /// </summary>
    public void TransmitDeploySkill(int status = -1)
    {
        DeploySkillLocally(status);
        if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
        {
            if (status >= 0)
                baseRootManager.networkListener.photonView.RPC("EscapeReceiveDeployHeroSkillGroup", PhotonTargets.All, baseRootManager.networkListener.photonView.viewID, status);
            else
                baseRootManager.networkListener.photonView.RPC("ReceiveDeployHeroSkill", PhotonTargets.All, baseRootManager.networkListener.photonView.viewID, status);
        }            
    }

    /// <summary>
    /// Order is: pick crrtSkillResult, apply attribute changes, spawn the extra prefab (now or
    /// after a delay), then deploy FX and audio.
    /// </summary>
    public void DeploySkillLocally(int status = -1)
    {
        if (status == -1)
        {
            crrtSkillResult = skillResult_Normal;
        }
        else if (status == -2)
        {
            crrtSkillResult = skillResult_ChargeFull;
        }
        else if (status == -3)
        {
            crrtSkillResult = skillResult_Delay;
        }
        else
        {
            crrtSkillResult = escape_SkillResult[status];
        }

        // A SkillAttribute converts to false in Unity when it is null or destroyed, so an unset
        // slot ends the deploy before any effect.
        if (!crrtSkillResult) //在sp模式的時候。非控制角色打技能的時候的處理
            return;

        // Effects land on the caster's own controller unless fireTarget is set, in which case they
        // go to the locked target's root manager; LockingTarget must then be set.
        BaseSkillResultController go = baseRootManager.skillresultController;
        if (crrtSkillResult.ExecuteTarget.fireTarget)
            go = baseRootManager.LockingTarget.root.GetComponent<BaseRootManager>().skillresultController;
            
        if (crrtSkillResult.itemAttribute.b_OnHealth)
        {
            // Triggered, non-immediate skills scale health by damage: pendingStatus_damage 40 with
            // skillResult_Delay's Changeto 2 sends 80. Every other skill sends its own Changeto as
            // is.
            if (crrtSkillResult.TriggerCondition.active && !crrtSkillResult.ExecuteCondition.b_immediately)
            {
                go.DeployResult_onHealth(crrtSkillResult.itemAttribute._Health.ChangetoLastTime, crrtSkillResult.itemAttribute._Health.ChangetoAbsolutely, pendingStatus_damage * skillResult_Delay.itemAttribute._Health.Changeto);
            }
            else
            {
                go.DeployResult_onHealth(crrtSkillResult.itemAttribute._Health.ChangetoLastTime, crrtSkillResult.itemAttribute._Health.ChangetoAbsolutely, crrtSkillResult.itemAttribute._Health.Changeto);
            }
        }

        // Move speed and attack speed changes are skipped when their duration is 0. The health
        // change above has no such check.
        if (crrtSkillResult.itemAttribute.b_OnMoveSpeed && crrtSkillResult.itemAttribute._MoveSpeed.ChangetoLastTime != 0)
        {
            go.DeployResult_onMoveSpeed(crrtSkillResult.itemAttribute._MoveSpeed.ChangetoLastTime, crrtSkillResult.itemAttribute._MoveSpeed.ChangetoAbsolutely, crrtSkillResult.itemAttribute._MoveSpeed.Changeto);
        }

        // Attack speed goes through the same FireRate method used by the weapon block below.
        if (crrtSkillResult.itemAttribute.b_OnAttackSpeed && crrtSkillResult.itemAttribute._AttackSpeed.ChangetoLastTime != 0)
        {
            go.DeployResult_onWeaponAttrChange_FireRate(crrtSkillResult.itemAttribute._AttackSpeed.ChangetoLastTime, crrtSkillResult.itemAttribute._AttackSpeed.ChangetoAbsolutely, crrtSkillResult.itemAttribute._AttackSpeed.Changeto);
        }

        // Super status and invisibility are checked separately, so one skill can apply both with
        // the same LastTime.
        if (crrtSkillResult.itemAttribute.b_OnCharacterStatus)
        {
            if (crrtSkillResult.itemAttribute._characterstatus._characterSuper)
                go.DeployResult_onCharacterStatus(crrtSkillResult.itemAttribute._characterstatus.LastTime, FightingCharacterStatus.SUPER);

            if (crrtSkillResult.itemAttribute._characterstatus._characterInvisiable)
                go.DeployResult_onCharacterInvisiable(crrtSkillResult.itemAttribute._characterstatus.LastTime, crrtSkillResult.itemAttribute._characterstatus.b_pessiveBreakable, crrtSkillResult.itemAttribute._characterstatus.b_activeBreakable);
        }

        if (crrtSkillResult.itemAttribute.b_OnTransformChange_Scale && crrtSkillResult.itemAttribute._ScaleChange.LastTime != 0)
        {
            go.DeployResult_onTransformChange_Scale(crrtSkillResult.itemAttribute._ScaleChange.LastTime, crrtSkillResult.itemAttribute._ScaleChange.ChangetoScale);
        }

        // Within the weapon block, each of the five changes is sent when its absolute flag is set
        // or its value is non-zero. A flagged change with value 0 is still sent, while an
        // unflagged 0 is skipped.
        if (crrtSkillResult.itemAttribute.b_OnWeaponAttribute && crrtSkillResult.itemAttribute._WeaponAttribute.LastTime != 0)
        {
            if (crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_Damage || (float)crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoDamage != 0)
                go.DeployResult_onWeaponAttrChange_Damage(crrtSkillResult.itemAttribute._WeaponAttribute.LastTime, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_Damage, (float)crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoDamage);

            if (crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_Ammo || (float)crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAmmo != 0)
                go.DeployResult_onWeaponAttrChange_Ammo(crrtSkillResult.itemAttribute._WeaponAttribute.LastTime, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_Ammo, (float)crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAmmo);

            if (crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_Force || (float)crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoForce != 0)
                go.DeployResult_onWeaponAttrChange_Force(crrtSkillResult.itemAttribute._WeaponAttribute.LastTime, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_Force, (float)crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoForce);

            if (crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_FireRate || (float)crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoFireRate != 0)
                go.DeployResult_onWeaponAttrChange_FireRate(crrtSkillResult.itemAttribute._WeaponAttribute.LastTime, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_FireRate, (float)crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoFireRate);

            if (crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_ReloadTime || (float)crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoReloadTime != 0)
                go.DeployResult_onWeaponAttrChange_ReloadTime(crrtSkillResult.itemAttribute._WeaponAttribute.LastTime, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_ReloadTime, (float)crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoReloadTime);

        }

        if (crrtSkillResult.itemAttribute.b_OnAntiPlayerStatus)
        {
            go.DeployResult_onAntiPlayerStatus(crrtSkillResult.itemAttribute._AntiPlayerStatus.b_AntiInvisiable, crrtSkillResult.itemAttribute._AntiPlayerStatus.b_ClearAllSkill);
        }

        if (crrtSkillResult._onExtraPrefab)
        {
            // Spawn position priority, lowest to highest: firing target, then locked target, then
            // the caster itself when spawn_OnSelf is set. The same offset is added in every case.
            Vector3 targetPos = baseRootManager.m_FiringTarget.position + crrtSkillResult._extraprefab.offset;
            if (baseRootManager.LockingTarget != null)
                targetPos = baseRootManager.LockingTarget.position + crrtSkillResult._extraprefab.offset;
            if (crrtSkillResult._extraprefab.spawn_OnSelf)
                targetPos = baseRootManager.m_CharacterMain.position + crrtSkillResult._extraprefab.offset;

            // Stays -1 unless the locked target's root carries BaseMultiplePlayerFightingStatus,
            // in which case its Obm_ownerId is used.
            int targetId = -1;
            if (baseRootManager.LockingTarget != null && baseRootManager.LockingTarget.root.GetComponent<BaseMultiplePlayerFightingStatus>())
                targetId = (int)baseRootManager.LockingTarget.root.GetComponent<BaseMultiplePlayerFightingStatus>().playerstatus.Obm_ownerId;


            // The position is fixed now, but the delayed spawn reads crrtSkillResult when it
            // fires, so a deploy in between changes which prefab appears.
            if (crrtSkillResult._extraprefab.Delay > 0)
            {
                StartCoroutine(waitAmomentToSpawn(crrtSkillResult._extraprefab.Delay, targetPos, targetId));
            }
            else
            {
                SpawnExtraPrefabLocally(targetPos, targetId);
            }
               
        }

        if (crrtSkillResult._deployeffect.FX != null && crrtSkillResult._deployeffect.FX.Length > 0)
        {
            for (int i = 0; i < crrtSkillResult._deployeffect.FX.Length; i++)
            {
                // Null entries in the FX array are skipped rather than spawned.
                if (crrtSkillResult._deployeffect.FX[i])
                {
                    GameObject obj;
                    obj = ObjectPoolSingleton.Instantiate(PoolType._VFX, crrtSkillResult._deployeffect.FX[i], baseRootManager.m_CharacterMain.position, Quaternion.identity);
                    // With FXDestoryTime 0 no despawn is scheduled, so the effect stays out until
                    // something else returns it.
                    if (crrtSkillResult._deployeffect.FXDestoryTime != 0)
                    {
                        ObjectPoolSingleton.DespawnObject(PoolType._VFX, obj, crrtSkillResult._deployeffect.FXDestoryTime);
                    }
                }
            }
        }

        if (crrtSkillResult._deployeffect.FollowTargetFX != null && crrtSkillResult._deployeffect.FollowTargetFX.Length > 0)
        {
            for (int i = 0; i < crrtSkillResult._deployeffect.FollowTargetFX.Length; i++)
            {
                Transform parentObj = baseRootManager.m_CharacterMain;
                // Parented under the locked target's character unless the skill targets self, but
                // it is first placed at the caster's position.
                if (!crrtSkillResult.ExecuteTarget.self)
                    parentObj = baseRootManager.LockingTarget.root.GetComponent<BaseRootManager>().m_CharacterMain;
                GameObject obj = ObjectPoolSingleton.Instantiate(PoolType._VFX, crrtSkillResult._deployeffect.FollowTargetFX[i], baseRootManager.m_CharacterMain.position, Quaternion.identity, parentObj);
                // Lifetime is handled by a ScenePropComponent, added if missing, instead of a pool
                // despawn. It is initialised only when FXDestoryTime is non-zero.
                if (!obj.GetComponent<ScenePropComponent>()) obj.AddComponent<ScenePropComponent>();
                if (crrtSkillResult._deployeffect.FXDestoryTime != 0)
                {
                    obj.GetComponent<ScenePropComponent>().Initial(crrtSkillResult._deployeffect.FXDestoryTime);
                }
            }
        }

        if (crrtSkillResult._deployeffect.Audio != null && crrtSkillResult._deployeffect.Audio.Length > 0 && crrtSkillResult._deployeffect.Audio.Length > 0)
        {
            AudioSource.PlayClipAtPoint(crrtSkillResult._deployeffect.Audio[Random.Range(0, crrtSkillResult._deployeffect.Audio.Length)], transform.position);
        }
    }

    /// <summary>
    /// Shakes the camera if an animation name is set, then spawns crrtSkillResult's extra prefab.
    /// Little-animal prefabs are not created here but sent through transmitController; everything
    /// else is pooled as an item and then set up as a bullet and/or scene prop.
    /// </summary>
    public void SpawnExtraPrefabLocally(Vector3 targetPos, int targetId)
    {
        //targetId :: => -1 是自己  => 不是（-1）的都是要透過photon來處理

        #region 播放鏡頭效果
        if (!string.IsNullOrEmpty(crrtSkillResult.camShakeAnimName))
        {
            baseRootManager.gameplaymanager.cameramain.PlayShakeCam(crrtSkillResult.camShakeAnimName, crrtSkillResult.camShakeAnimTime);
        }
        #endregion

        GameObject obj = null;

        if (crrtSkillResult._extraprefab.obj.GetComponent<LittleAnimalTargetHandler>())
        {
            // One sync for the base position, then one more for each duplicatePrefab offset; for
            // example, two offsets produce three animals in total.
            baseRootManager.transmitController.TransmitSyncLittleAnimals(targetPos, targetId); //網路同步
            if (crrtSkillResult._extraprefab.duplicatePrefab != null && crrtSkillResult._extraprefab.duplicatePrefab.Length > 0) //站位多個物件
            {
                foreach (Vector3 pos in crrtSkillResult._extraprefab.duplicatePrefab)
                {
                    baseRootManager.transmitController.TransmitSyncLittleAnimals(targetPos + pos, targetId); //網路同步
                }
            }
        }
        else if (!crrtSkillResult._extraprefab.obj.GetComponent<LittleAnimalTargetHandler>())
        {
            // Default rotation is Quaternion.Euler(0, -1, 0); facingFollow replaces it with the
            // facing transform's rotation.
            Quaternion rot = Quaternion.Euler(Vector3.down);
            if (crrtSkillResult._extraprefab.facingFollow)
                rot = baseRootManager.m_FacingMain.transform.rotation;

            // The remote variant is used only when the root manager's GameObject is tagged "Enemy"
            // and obj_remote is set.
            if (crrtSkillResult._extraprefab.obj_remote != null && baseRootManager.tag == "Enemy")
            {
                obj = ObjectPoolSingleton.Instantiate(PoolType._Item, crrtSkillResult._extraprefab.obj_remote, targetPos, rot);
            }
            else
            {
                obj = ObjectPoolSingleton.Instantiate(PoolType._Item, crrtSkillResult._extraprefab.obj, targetPos, rot);
            }
        }

        // obj is still null after the little-animal branch, so that path ends here with no bullet
        // or scene-prop setup.
        if (!obj)
            return;

        #region 施放出來的物件是子彈的支援
        // Ownership and damageType are set, then the damage, weapon and item bases get their tags
        // from the caster's side. ResetBullet runs last so it starts with the new settings.
        if (obj.GetComponent<BulletBaseManager>())
        {
            BulletBaseManager bullet = obj.GetComponent<BulletBaseManager>();
            bullet.Owner = baseRootManager.gameObject;
            bullet.ownerRootManager = baseRootManager;
            bullet.damageType = 1; //特殊效果
            if (bullet.damageBase)    //傷害計算
            {
                CheckDamageBase(bullet.damageBase);
            }
            if (bullet.weaponBase)    //傷害計算
            {
                CheckWeaponBase(bullet.weaponBase);
            }
            if (bullet.itemBase)    //傷害計算
            {
                CheckItemBase(bullet.itemBase);
            }

            bullet.ResetBullet();
        }
        #endregion

        #region 處理範例觸發生成物件的任務道具
        //處理召喚一個場景物件的支援
        if (obj.GetComponentInChildren<ExtraPrefabBaseHandler>())
        {
            // Runs after the bullet setup, so one spawned object can be both a bullet and a scene
            // prop.
            CheckExtraPrefabBase(obj);
        }
        #endregion
    }

    /// <summary>
    /// Creates one little animal at targetPos. When duplicateObjs is non-empty, a random prefab
    /// from it replaces _extraprefab.obj.
    /// </summary>
    public void TransmitSpawnLittleAnimalLocally(int photonviewid, Vector3 targetPos, int targetId)
    {
        GameObject LittleAnimalPrefab = crrtSkillResult._extraprefab.obj;
        if (crrtSkillResult._extraprefab.duplicateObjs != null && crrtSkillResult._extraprefab.duplicateObjs.Length > 0)
            LittleAnimalPrefab = crrtSkillResult._extraprefab.duplicateObjs[Random.Range(0, crrtSkillResult._extraprefab.duplicateObjs.Length)];

        GameObject obj = ObjectPoolSingleton.Instantiate(PoolType._Animal, LittleAnimalPrefab, targetPos, Quaternion.Euler(Vector3.down));
        // Only chasing animals get a target, are registered with objectsOnBodyController, and,
        // when networked, have their PhotonView given the passed viewID so copies on every peer
        // share the same id.
        if (crrtSkillResult._extraprefab.b_chaseTarget)
        {
            LittleAnimalTargetHandler animal = obj.GetComponent<LittleAnimalTargetHandler>();
            animal.m_Target = baseRootManager.LockingTarget;
            baseRootManager.objectsOnBodyController.AddLittleAnimalInScene(animal);
            if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
            {
                PhotonView animalView = animal.GetComponent<PhotonView>();
                animalView.viewID = photonviewid;
            }
        }

        #region 施放出來的物件是子彈的支援
        if (obj.GetComponent<BulletBaseManager>())
        {
            BulletBaseManager bullet = obj.GetComponent<BulletBaseManager>();
            bullet.Owner = transform.root.gameObject;
            bullet.ownerRootManager = baseRootManager;
            bullet.damageType = 1; //特殊效果
            // Here the side check uses transform.root's tag. Enemy-side casters can swap the
            // bullet's materials via MatOnRemote.
            if (transform.root.tag == "Enemy" && crrtSkillResult._extraprefab.MatOnRemote != null)
                bullet.OverrideMaterials(crrtSkillResult._extraprefab.MatOnRemote);
            if (bullet.damageBase)    //傷害計算
            {
                CheckDamageBase(bullet.damageBase);
            }
            if (bullet.weaponBase)    //傷害計算
            {
                CheckWeaponBase(bullet.weaponBase);
            }
            if (bullet.itemBase)    //傷害計算
            {
                CheckItemBase(bullet.itemBase);
            }
            bullet.ResetBullet();
        }
        #endregion
    }

    /// <summary>
    /// _onEnemy aims at the caster's opposing side and _onFriend at the caster's own side. For an
    /// "Enemy" caster with _onEnemy and IgnoreTag ["Wall"], TargetTag becomes ["Friend"] and
    /// IgnoreTag ["Wall","Enemy"]. Casters tagged neither "Enemy" nor "Friend" keep their existing
    /// tags.
    /// </summary>
    private void CheckDamageBase(DamageBase damage)
    {
        if (transform.root.tag == "Enemy")
        {
            if (crrtSkillResult._extraprefab._onEnemy)
            {
                damage.TargetTag = new string[] { "Friend" };
                if (crrtSkillResult._extraprefab.IgnoreTag != null)
                {
                    // One extra slot: the configured ignore tags are copied in order and the
                    // caster's own side tag is appended last.
                    damage.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
                    for (int i = 0; i < damage.IgnoreTag.Length; i++)
                    {
                        if (i < crrtSkillResult._extraprefab.IgnoreTag.Length)
                        {
                            damage.IgnoreTag[i] = crrtSkillResult._extraprefab.IgnoreTag[i];
                        }
                        else
                        {
                            damage.IgnoreTag[i] = "Enemy";
                        }
                    }
                }
                else
                {
                    damage.IgnoreTag = new string[] { "Enemy" };
                }

                // With both flags set, TargetTag stays the opposing side and IgnoreTag is cleared
                // to null.
                if (crrtSkillResult._extraprefab._onFriend)
                {
                    damage.IgnoreTag = null;
                }
            }
            else if (crrtSkillResult._extraprefab._onFriend)
            {
                // _onFriend alone targets the caster's own side ("Enemy" for an Enemy caster) and
                // appends the opposing tag to the ignore list.
                damage.TargetTag = new string[] { "Enemy" };
                if (crrtSkillResult._extraprefab.IgnoreTag != null)
                {
                    damage.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
                    for (int i = 0; i < damage.IgnoreTag.Length; i++)
                    {
                        if (i < crrtSkillResult._extraprefab.IgnoreTag.Length)
                        {
                            damage.IgnoreTag[i] = crrtSkillResult._extraprefab.IgnoreTag[i];
                        }
                        else
                        {
                            damage.IgnoreTag[i] = "Friend";
                        }
                    }
                }
                else
                {
                    damage.IgnoreTag = new string[] { "Friend" };
                }
            }
        }
        else if (transform.root.tag == "Friend")
        {
            if (crrtSkillResult._extraprefab._onEnemy)
            {
                damage.TargetTag = new string[] { "Enemy" };
                if (crrtSkillResult._extraprefab.IgnoreTag != null)
                {
                    damage.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
                    for (int i = 0; i < damage.IgnoreTag.Length; i++)
                    {
                        if (i < crrtSkillResult._extraprefab.IgnoreTag.Length)
                        {
                            damage.IgnoreTag[i] = crrtSkillResult._extraprefab.IgnoreTag[i];
                        }
                        else
                        {
                            damage.IgnoreTag[i] = "Friend";
                        }
                    }
                }
                else
                {
                    damage.IgnoreTag = new string[] { "Friend" };
                }

                if (crrtSkillResult._extraprefab._onFriend)
                {
                    damage.IgnoreTag = null;
                }
            }
            else if (crrtSkillResult._extraprefab._onFriend)
            {
                damage.TargetTag = new string[] { "Friend" };
                if (crrtSkillResult._extraprefab.IgnoreTag != null)
                {
                    damage.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
                    for (int i = 0; i < damage.IgnoreTag.Length; i++)
                    {
                        if (i < crrtSkillResult._extraprefab.IgnoreTag.Length)
                        {
                            damage.IgnoreTag[i] = crrtSkillResult._extraprefab.IgnoreTag[i];
                        }
                        else
                        {
                            damage.IgnoreTag[i] = "Enemy";
                        }
                    }
                }
                else
                {
                    damage.IgnoreTag = new string[] { "Enemy" };
                }
            }
        }

        // Runs whatever the root tag, including when no tags were changed.
        damage.ResetBullet();
    }

    /// <summary>
    /// The item is spawned before its TargetTag is set. Only TargetTag is touched here, and because
    /// of the else-if, _onEnemy wins when both flags are set.
    /// </summary>
    private void CheckItemBase(ItemBase item)
    {
        baseRootManager.gameplaymanager.SpawnItemLocally(item);
        if (transform.root.tag == "Enemy")
        {
            if (crrtSkillResult._extraprefab._onEnemy)
            {
                item.TargetTag = new string[] { "Friend" };
            }
            else if (crrtSkillResult._extraprefab._onFriend)
            {
                item.TargetTag = new string[] { "Enemy" };
            }
        }
        else if (transform.root.tag == "Friend")
        {
            if (crrtSkillResult._extraprefab._onEnemy)
            {
                item.TargetTag = new string[] { "Enemy" };
            }
            else if (crrtSkillResult._extraprefab._onFriend)
            {
                item.TargetTag = new string[] { "Friend" };
            }
        }
    }

    /// <summary>
    /// Same side and tag rules as CheckDamageBase, but no reset is called on the weapon here.
    /// </summary>
    private void CheckWeaponBase(WeaponBase weapon)
    {
        if (transform.root.tag == "Enemy")
        {
            if (crrtSkillResult._extraprefab._onEnemy)
            {
                weapon.TargetTag = new string[] { "Friend" };
                if (crrtSkillResult._extraprefab.IgnoreTag != null)
                {
                    weapon.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
                    for (int i = 0; i < weapon.IgnoreTag.Length; i++)
                    {
                        if (i < crrtSkillResult._extraprefab.IgnoreTag.Length)
                        {
                            weapon.IgnoreTag[i] = crrtSkillResult._extraprefab.IgnoreTag[i];
                        }
                        else
                        {
                            weapon.IgnoreTag[i] = "Enemy";
                        }
                    }
                }
                else
                {
                    weapon.IgnoreTag = new string[] { "Enemy" };
                }

                if (crrtSkillResult._extraprefab._onFriend)
                {
                    weapon.IgnoreTag = null;
                }
            }
            else if (crrtSkillResult._extraprefab._onFriend)
            {
                weapon.TargetTag = new string[] { "Enemy" };
                if (crrtSkillResult._extraprefab.IgnoreTag != null)
                {
                    weapon.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
                    for (int i = 0; i < weapon.IgnoreTag.Length; i++)
                    {
                        if (i < crrtSkillResult._extraprefab.IgnoreTag.Length)
                        {
                            weapon.IgnoreTag[i] = crrtSkillResult._extraprefab.IgnoreTag[i];
                        }
                        else
                        {
                            weapon.IgnoreTag[i] = "Friend";
                        }
                    }
                }
                else
                {
                    weapon.IgnoreTag = new string[] { "Friend" };
                }
            }
        }
        else if (transform.root.tag == "Friend")
        {
            if (crrtSkillResult._extraprefab._onEnemy)
            {
                weapon.TargetTag = new string[] { "Enemy" };
                if (crrtSkillResult._extraprefab.IgnoreTag != null)
                {
                    weapon.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
                    for (int i = 0; i < weapon.IgnoreTag.Length; i++)
                    {
                        if (i < crrtSkillResult._extraprefab.IgnoreTag.Length)
                        {
                            weapon.IgnoreTag[i] = crrtSkillResult._extraprefab.IgnoreTag[i];
                        }
                        else
                        {
                            weapon.IgnoreTag[i] = "Friend";
                        }
                    }
                }
                else
                {
                    weapon.IgnoreTag = new string[] { "Friend" };
                }

                if (crrtSkillResult._extraprefab._onFriend)
                {
                    weapon.IgnoreTag = null;
                }
            }
            else if (crrtSkillResult._extraprefab._onFriend)
            {
                weapon.TargetTag = new string[] { "Friend" };
                if (crrtSkillResult._extraprefab.IgnoreTag != null)
                {
                    weapon.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
                    for (int i = 0; i < weapon.IgnoreTag.Length; i++)
                    {
                        if (i < crrtSkillResult._extraprefab.IgnoreTag.Length)
                        {
                            weapon.IgnoreTag[i] = crrtSkillResult._extraprefab.IgnoreTag[i];
                        }
                        else
                        {
                            weapon.IgnoreTag[i] = "Enemy";
                        }
                    }
                }
                else
                {
                    weapon.IgnoreTag = new string[] { "Enemy" };
                }
            }
        }
    }

    private void CheckExtraPrefabBase(GameObject obj)
    {
        // Makes sure the spawned root has a ScenePropComponent. With b_chaseTarget it is parented
        // under the caster's character so it follows it.
        if (!obj.GetComponent<ScenePropComponent>()) obj.AddComponent<ScenePropComponent>();
        if (crrtSkillResult._extraprefab.b_chaseTarget)
        {
            obj.transform.parent = baseRootManager.m_CharacterMain;
        }

        // Every handler in the hierarchy, inactive ones excluded by default, gets the caster's
        // root as owner and is registered with objectsOnBodyController.
        ExtraPrefabBaseHandler[] extraprefabs = obj.GetComponentsInChildren<ExtraPrefabBaseHandler>();
        foreach (ExtraPrefabBaseHandler sceneprop in extraprefabs)
        {
            sceneprop.owner = transform.root.gameObject;
            baseRootManager.objectsOnBodyController.AddSceneProps(sceneprop);
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the delay stretches or stops with Time.timeScale.
    /// </summary>
    IEnumerator waitAmomentToSpawn(float delay, Vector3 targetPos, int targetId = -1)
    {
        yield return new WaitForSeconds(delay);

        SpawnExtraPrefabLocally(targetPos, targetId);
    }

    #region 【蓄力技能部分】
    /// <summary>
    /// The same damage feeds both the active charge tiers and the passive-skill check.
    /// </summary>
    public void ChargingSkillPower(int damage)
    {
        ChargingActiveSkillPower(damage);

        baseRootManager.pessiveskillDetector.CheckPessiveSkill_DamageOther(damage);
    }

    /// <summary>
    /// Returns without charging if any queued delayed skill still has a non-zero delayTimer, or if
    /// basePoint is 0 (which also keeps the divisions below from hitting zero). Nothing accumulates
    /// once the tier reaches maxLevel.
    /// </summary>
    public void ChargingActiveSkillPower(int damage)
    {
        pendingStatus_damage = damage;

        bool calculateCondition = true;
        for (int i = 0; i < baseRootManager.pessiveskillDetector.DelayExecuteSkillResultList.Count; i++)
        {
            if (baseRootManager.pessiveskillDetector.DelayExecuteSkillResultList[i].delayTimer != 0)
            {
                calculateCondition = false;
                return;
            }
        }

        if ((int)antichargeFullSkillBase.basePoint == 0 || !calculateCondition)
            return;
        if ((int)antichargeFullSkillBase.crrtPointTier < (int)antichargeFullSkillBase.maxLevel)
        {
            antichargeFullSkillBase.crrtDamagePoint += damage;
            if ((int)antichargeFullSkillBase.crrtDamagePoint >= (int)antichargeFullSkillBase.basePoint)
            {
                // Extra tiers are points divided by basePoint and the remainder is kept: basePoint
                // 100, stored 80, damage 150 gives 230, so +2 tiers and 30 points left.
                antichargeFullSkillBase.crrtPointTier += (int)antichargeFullSkillBase.crrtDamagePoint / (int)antichargeFullSkillBase.basePoint;
                antichargeFullSkillBase.crrtDamagePoint = (int)antichargeFullSkillBase.crrtDamagePoint % (int)antichargeFullSkillBase.basePoint;
            }
            // Clamp: tier 1, maxLevel 3, gain 5 gives 6, so the tier is set to 3 and the leftover
            // points are dropped.
            if ((int)antichargeFullSkillBase.crrtPointTier >= (int)antichargeFullSkillBase.maxLevel)
            {
                antichargeFullSkillBase.crrtPointTier = antichargeFullSkillBase.maxLevel;
                antichargeFullSkillBase.crrtDamagePoint = 0;
            }
        }
    }
    #endregion

    #region 逃離戰場專用
    /// <summary>
    /// Adds hsnum to an existing slot with the same non-zero ObIndex and Ob_Big, or else fills the
    /// first slot whose ObIndex is 0. It returns false only when there is neither a match nor a
    /// free slot. On success it rebuilds escape_SkillResult[i], refreshes both UI panels and syncs
    /// the whole list.
    /// </summary>
    public bool EscapeGP_AddHeroSkill(int hsindex = 0, int hslevel = 0, int hsnum = 0,bool big = false)
    {
        int i = -1;
        bool test = false;
        for (int j = 0; j < PUNSingleton.esp_TakingHeroSkillList.Length; j++)
        {
            // hsindex 0 never matches an existing slot, so a random pickup always takes a free
            // slot.
            if (hsindex != 0 && PUNSingleton.esp_TakingHeroSkillList[j].ObIndex == hsindex && PUNSingleton.esp_TakingHeroSkillList[j].Ob_Big == big)
            {
                // Merging only adds to ObNum; ObLevel of the existing slot is left as it was.
                PUNSingleton.esp_TakingHeroSkillList[j].ObNum += hsnum;
                i = j;
                test = true;
                break;
            }
        }
        if (!test)
        {
            for (int j = 0; j < PUNSingleton.esp_TakingHeroSkillList.Length; j++)
            {
                if (PUNSingleton.esp_TakingHeroSkillList[j].ObIndex == 0)
                {
                    i = j;
                    test = true;
                    break;
                }
            }
            if (i != -1)
            {
                // hsindex 0 picks a random character; the integer Random.Range excludes Count, so
                // every list index is possible.
                PUNSingleton.esp_TakingHeroSkillList[i].ObIndex = (hsindex == 0? baseRootManager.gameplaymanager.gamemanager.characters[UnityEngine.Random.Range(0,baseRootManager.gameplaymanager.gamemanager.characters.Count)]._characterIndex : hsindex);
                PUNSingleton.esp_TakingHeroSkillList[i].ObLevel = hslevel;
                PUNSingleton.esp_TakingHeroSkillList[i].Ob_Big = big;
                PUNSingleton.esp_TakingHeroSkillList[i].ObNum = hsnum;
                
            }
        }
        if (test)
        {
            // ObIndex is a character index and is converted to a list position before lookup.
            // Ob_Big chooses BigSkillPrefab over SkillPrefab.
            escape_SkillResult[i] = PUNSingleton.esp_TakingHeroSkillList[i].Ob_Big? baseRootManager.gameplaymanager.gamemanager.characters[baseRootManager.gameplaymanager.gamemanager.CharacterIndex_To_ListIndex(PUNSingleton.esp_TakingHeroSkillList[i].ObIndex)]._characterBase.BigSkillPrefab : baseRootManager.gameplaymanager.gamemanager.characters[baseRootManager.gameplaymanager.gamemanager.CharacterIndex_To_ListIndex(PUNSingleton.esp_TakingHeroSkillList[i].ObIndex)]._characterBase.SkillPrefab;

            baseRootManager.gameplaymanager.UI_Main.uipanel_controllers_auto.EscapeGP_RefreshHeroSkill();
            baseRootManager.gameplaymanager.UI_Main.uipanel_controllers_manu.EscapeGP_RefreshHeroSkill();

            // The entire slot list is sent, not just the changed slot.
            baseRootManager.transmitController.Transmit_SyncTakingHeroSkill(PUNSingleton.esp_TakingHeroSkillList);

            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region [Boss 技能系統專用]

    /// <summary>
    /// The Boss hooks below do nothing in this class; calling them has an effect only where a
    /// subclass overrides them.
    /// </summary>
    public virtual void Boss_SelectSkillGroup(FightingCharacterStatus status)
    {
    }

    public virtual void Boss_GetSyncSkillGroupLocally(int crazyState, int attackgroupindex, int distanceindex)
    {
    }

    public virtual void Boss_RemoveCurrentSkillLocally()
    {
    }

    public virtual void Boss_ResetCurrentSkillStatusLocally(int crrtskillindex)
    {
    }

    public virtual void Boss_SetCurrentSkillLocally(int crrtskillindex)
    {
    }

    public virtual void Boss_DeploySkill_StartLocally()
    {
    }

    #endregion
}
