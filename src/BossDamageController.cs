/*
 * Tracks the boss's HP and turns incoming damage into hit effects, target locking and a kill
 * report. Several entry points change ObHP: HPChange for signed deltas,
 * RemotGetHit_DealDamageOnMine for hits relayed from another client, and the oil-bucket, ownerless
 * and bullet damage methods. Each one mirrors ObHP into playerstatus.Obm_CrrtHP so the two values
 * stay equal. When HP reaches zero or below, the method calls
 * TransmitGetKilled_FromAllKindOfApplyDamage. That method spawns the death effect and sends a
 * boss-killed message instead of respawning. The spring-healing, stop-healing and respawn
 * overrides are empty, so those base behaviours do nothing for a boss.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BossDamageController : BaseDamageController
{
    public override void AddHPInSpring(float speed, float distance, Transform flag)
    {

    }
    public override void StopHPAdd()
    {

    }
    public override void Respawn()
    {

    }
    public override void Dead()
    {
        // The "Dead" clip goes through Anim_Special, which plays it directly on the animator. The
        // effect is spawned at the body's position before base.Dead runs.
        baseRootManager.animatorController.Anim_Special("Dead");
        if (Effect)
            GameObject.Instantiate(Effect, baseRootManager.m_CharacterMain.transform.position, this.transform.rotation);
        base.Dead();
    }

    public override void HPChange(float delta)
    {
        // Positive delta heals and negative delta damages. For example, with initial HP 1000 and
        // current HP 950, a delta of +100 gives 1050, which is clamped back to 1000.
        ObHP += delta;

        if (ObHP <= 0)
        {
            // A kill is reported only when a network listener exists or the battle is casual
            // training. The killer id passed is the boss's own owner id.
            if (baseRootManager.networkListener || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Training)
            {
                this.TransmitGetKilled_FromAllKindOfApplyDamage((int)baseRootManager.playerFightStatus.playerstatus.Obm_ownerId);
            }
        }
        else if (ObHP > ObInitialHP)
        {
            ObHP = ObInitialHP;
        }
        if (baseRootManager)
        {
            baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
        }
    }

    /// <summary>
    /// Unlike the local damage methods, this one does not check SUPER/JUST_Revived; only ObHP &gt;
    /// 0 gates the subtraction.
    /// </summary>
    public override void RemotGetHit_DealDamageOnMine(int damage, int bulletownerId, int damagetype)
    {
        if (baseRootManager && baseRootManager.pessiveskillDetector)
        {
            baseRootManager.pessiveskillDetector.CheckPessiveSkill_Damage();
        }

        if (ObHP > 0f)
        {
            ObHP -= damage;
            if (baseRootManager)
            {
                baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
                // GetHitVFX receives HP before the hit (ObHP + damage) and the starting HP. For
                // example, going from 800 to 700 out of 1000 passes 800 and 1000.
                baseRootManager.effectController.GetHitVFX(true, ObHP + damage, ObInitialHP);
            }
            if (GamePlaySingleton.m_baseRootManager == baseRootManager) GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true);
            if (baseRootManager && baseRootManager.b_IamUnderCovered)
            {
                if (!baseRootManager.b_Skill_ForceInvisiable)
                {
                    baseRootManager.statusController.PlayerForceShowUp(true);
                }
            }
            if (HitSound.Length > 0)
                AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], transform.position);
            //TargetController
            if (baseRootManager && baseRootManager.targetController)
            {
                // An AI boss retargets only onto an attacker who is under cover. A non-AI boss
                // locks onto its attacker only when it has no target yet and is able to fire.
                if (baseRootManager.b_IamAI)
                {
                    foreach (BaseRootManager brm in baseRootManager.gameplaymanager.m_baseRoots)
                    {
                        if (brm.playerFightStatus.playerstatus.Obm_ownerId == bulletownerId)
                        {
                            if (brm.b_IamUnderCovered)
                            {
                                baseRootManager.LockingTarget = brm.m_CharacterMain;
                            }
                            break;
                        }
                    }
                }
                else
                {
                    if (baseRootManager.LockingTarget == null)
                    {
                        if (baseRootManager.targetController.whatICan.b_ICanFire)
                        {
                            foreach (BaseRootManager brm in baseRootManager.gameplaymanager.m_baseRoots)
                            {
                                if (brm.playerFightStatus.playerstatus.Obm_ownerId == bulletownerId)
                                {
                                    baseRootManager.LockingTarget = brm.m_CharacterMain;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Runs even when ObHP was already zero or below and no damage was applied. The attacker is
        // still recorded in that case.
        baseRootManager.targetController.RefreshWhoAttackMe(bulletownerId, damage);
        if (ObHP <= 0f)
        {
            // Can repeat on later hits. The DEAD check at the top of
            // TransmitGetKilled_FromAllKindOfApplyDamage is the only thing that stops a second
            // report.
            TransmitGetKilled_FromAllKindOfApplyDamage((int)bulletownerId, damagetype);
        }
    }

    public override void ApplyDamage_ByOilBucket(int damage, GameObject owner, int damagetype)
    {
        #region 无敌系统
        // Invincible states (SUPER, JUST_Revived) drop the hit before any HP, VFX or passive-skill
        // work.
        if (baseRootManager.characterstatus == FightingCharacterStatus.SUPER || baseRootManager.characterstatus == FightingCharacterStatus.JUST_Revived)
        {
            return;
        }
        #endregion

        if (baseRootManager && baseRootManager.pessiveskillDetector)
        {
            baseRootManager.pessiveskillDetector.CheckPessiveSkill_Damage();
        }

        ObHP -= damage;

        if (baseRootManager)
        {
            baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
            baseRootManager.effectController.GetHitVFX(true, ObHP + damage, ObInitialHP);
        }
        if (GamePlaySingleton.m_baseRootManager == baseRootManager) GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true);
        // Stays -1 when there is no owner or the owner has no BaseRootManager, so the kill is then
        // reported without a killer.
        int id = -1;
        if (owner && owner.GetComponent<BaseRootManager>())
        {
            id = (int)owner.GetComponent<BaseRootManager>().playerFightStatus.playerstatus.Obm_ownerId;
        }
        if (ObHP <= 0)
        {
            // Iamdying is raised before the kill report so other code can see the boss is going
            // down.
            baseRootManager.Iamdying = true;
            TransmitGetKilled_FromAllKindOfApplyDamage((owner == null) ? -1 : id, damagetype);
        }
    }

    public override void ApplyForceDamageWithoutOwnerID(int damage)
    {
        #region 无敌系统
        if (baseRootManager.characterstatus == FightingCharacterStatus.SUPER || baseRootManager.characterstatus == FightingCharacterStatus.JUST_Revived)
        {
            return;
        }
        #endregion

        if (baseRootManager && baseRootManager.pessiveskillDetector)
        {
            baseRootManager.pessiveskillDetector.CheckPessiveSkill_Damage();
        }

        // The damage is applied with no attacker, so a resulting kill is reported with killer id
        // -1 and the default damage type.
        ObHP -= damage;
        if (baseRootManager)
        {
            baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
        }
        if (baseRootManager)
        {
            baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
            baseRootManager.effectController.GetHitVFX(true, ObHP + damage, ObInitialHP);
        }
        if (GamePlaySingleton.m_baseRootManager == baseRootManager) GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true);
        if (ObHP <= 0)
        {
            baseRootManager.Iamdying = true;
            TransmitGetKilled_FromAllKindOfApplyDamage(-1);
        }
    }

    //在Bullet中使用的攻击方法
    public override void ApplyDamage_ByBullet(int damage, int projectileId, int hittedId, int ownerid, int damagetype)
    {
        if (baseRootManager && baseRootManager.pessiveskillDetector)
        {
            baseRootManager.pessiveskillDetector.CheckPessiveSkill_Damage();
        }
        // With more than one player connected, ObHP is not reduced here. The hit is only sent
        // through the network listener, and HP stays unchanged in this call.
        if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
        {
            if (ObHP > 0f)
            {
                #region 无敌系统
                if (baseRootManager.characterstatus != FightingCharacterStatus.SUPER && baseRootManager.characterstatus != FightingCharacterStatus.JUST_Revived)
                {
                    if (baseRootManager.networkListener)
                    {
                        baseRootManager.networkListener.TransmitOnProjectileHit(projectileId, hittedId, damage, ownerid, damagetype);
                    }
                    if (GamePlaySingleton.m_baseRootManager == baseRootManager) GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true);
                }
                #endregion
                // This sits outside the invincibility check, so the hit sound plays in the
                // networked branch even while the boss is SUPER or JUST_Revived.
                if (HitSound.Length > 0)
                    AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], transform.position);
            }
            // This checks the existing ObHP, which this branch never lowers. It fires only if HP
            // was already zero or below before the hit.
            if (ObHP <= 0)
            {
                baseRootManager.Iamdying = true;
                TransmitGetKilled_FromAllKindOfApplyDamage(ownerid, damagetype);
            }
        }
        else
        {
            // Single-player or lone-client path: the damage, VFX, reveal-from-cover and target
            // locking all run locally.
            if (ObHP > 0f)
            {
                #region 无敌系统
                if (baseRootManager.characterstatus != FightingCharacterStatus.SUPER && baseRootManager.characterstatus != FightingCharacterStatus.JUST_Revived)
                {
                    if (HitSound.Length > 0)
                        AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], transform.position);
                    ObHP -= damage;
                    if (baseRootManager)
                    {
                        baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
                        baseRootManager.effectController.GetHitVFX(true, ObHP + damage, ObInitialHP);
                    }
                    if (GamePlaySingleton.m_baseRootManager == baseRootManager) GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true);
                    #region 攻击后解除隐身
                    if (baseRootManager)
                    {
                        if (baseRootManager.b_IamUnderCovered)
                        {
                            if (!baseRootManager.b_Skill_ForceInvisiable)
                            {
                                baseRootManager.statusController.PlayerForceShowUp(true);
                            }
                        }

                    }
                    #endregion
                    #region 锁定被攻击的目标
                    if (baseRootManager && baseRootManager.targetController)
                    {
                        if (baseRootManager.b_IamAI)
                        {
                            foreach (BaseRootManager brm in baseRootManager.gameplaymanager.m_baseRoots)
                            {
                                if (brm.playerFightStatus.playerstatus.Obm_ownerId == ownerid)
                                {
                                    if (brm.b_IamUnderCovered)
                                    {
                                        baseRootManager.LockingTarget = brm.m_CharacterMain;
                                    }
                                    break;
                                }
                            }

                        }
                        else
                        {
                            if (baseRootManager.LockingTarget == null)
                            {
                                if (baseRootManager.targetController.whatICan.b_ICanFire)
                                {
                                    foreach (BaseRootManager brm in baseRootManager.gameplaymanager.m_baseRoots)
                                    {
                                        if (brm && brm.playerFightStatus.playerstatus.Obm_ownerId == ownerid)
                                        {
                                            baseRootManager.LockingTarget = brm.m_CharacterMain;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
                #endregion
                // Outside the invincibility check, so an attacker is recorded even when the hit
                // dealt no damage.
                baseRootManager.targetController.RefreshWhoAttackMe(ownerid, damage);
            }
            if (ObHP <= 0)
            {
                baseRootManager.Iamdying = true;
                TransmitGetKilled_FromAllKindOfApplyDamage(ownerid, damagetype);
            }
        }
    }

    public override void TransmitGetKilled_FromAllKindOfApplyDamage(int killerId, int damagetype=-1)
    {
        // Makes repeated calls harmless once the boss is marked DEAD. Without this, a second hit
        // could spawn a second effect and send a second kill.
        if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD)
        {
            return;
        }
        if (baseRootManager && baseRootManager.pessiveskillDetector)
        {
            baseRootManager.pessiveskillDetector.CheckPessiveSkill_Death();
        }
        if (Effect)
            GameObject.Instantiate(Effect, baseRootManager.m_CharacterMain.transform.position, this.transform.rotation);
        // The boss is not respawned here. The kill is sent with killerId, which is -1 when there
        // is no known killer.
        baseRootManager.transmitController.TransmitBossKilled(killerId);
    }
}
