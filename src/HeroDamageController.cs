/*
 * Tracks and changes a hero's hit points (ObHP, capped at ObInitialHP) and mirrors each change
 * into playerstatus.Obm_CrrtHP. Bullets, oil buckets, forced damage and remote hits subtract HP,
 * play hit effects and may lock the attacker as a target. Any path that takes HP to zero calls
 * TransmitGetKilled_FromAllKindOfApplyDamage, which branches on whether a network session is
 * active and on whether the hero is an NPC or a single player. Inherit_Update refreshes the HP
 * display and adds HP over time while b_inSpring is set. AddHPInSpring sets the shared fields
 * addSpeed, springDistance and crrtFlag, and StopHPAdd clears them.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class HeroDamageController : BaseDamageController
{
    /// <summary>
    /// Healing rate in HP per second, applied in Inherit_Update through Time.deltaTime.
    /// </summary>
    private float addSpeed;
    /// <summary>
    /// Largest distance from crrtFlag at which healing continues; beyond it Inherit_Update calls
    /// StopHPAdd.
    /// </summary>
    private float springDistance;

    /// <summary>
    /// Transform of the healing spot last entered; null means no distance check runs.
    /// </summary>
    private Transform crrtFlag;

    /// <summary>
    /// Offline death handling for a single player: credits the kill, shows the kill banner, then
    /// hands the death to the status controller. The DEAD check stops a second call from counting
    /// the same death twice.
    /// </summary>
    private void Killed_OnSingle(Vector3 pos, Quaternion rot, int killerId, int damagetype)
    {
        if (!GamePlaySingleton.b_ConnectNetwork)
        {
            if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD)
            {
                return;
            }
            baseRootManager.playerFightStatus.playerstatus.Obm_Deaths++;
            baseRootManager.characterstatus = FightingCharacterStatus.DEAD;
            // Searches m_baseRoots for the root whose Obm_ownerId equals killerId. If killerId
            // matches no root, no kill is credited and no banner is shown, but the death is still
            // processed.
            foreach (BaseRootManager baseRoot in baseRootManager.gameplaymanager.m_baseRoots)
            {
                if (baseRoot && baseRoot.playerFightStatus.playerstatus.Obm_ownerId == killerId)
                {
                    baseRoot.playerFightStatus.playerstatus.Obm_Kills++;

                    baseRootManager.gameplaymanager.UI_Main.uipanel_BattleStatus.ShowBattleStatus(
                        baseRoot.playerFightStatus.playerstatus.m_PlayerName,
                        PlayerSingleton.player_ShowingUserName);
                    break;
                }
            }
            // Packs spawn position, rotation, the updated death count, damage type and killer id
            // in this order. The count is read after the increment above, so the first death sends
            // 1.
            baseRootManager.statusController.CheckDeathsLocally(new object[] { pos, rot, (int)baseRootManager.playerFightStatus.playerstatus.Obm_Deaths, damagetype, killerId });
        }//if (!GamePlaySingleton.b_ConnectNetwork)
    }

    /// <summary>
    /// Display updates run before this call's healing, so they show the value from the end of the
    /// previous call.
    /// </summary>
    public override void Inherit_Update()
    {
        if (baseRootManager && baseRootManager.effectController)
        {
            baseRootManager.effectController.ShowHPStatus(ObHP);
            baseRootManager.effectController.ShowHideHealingVFX(b_inSpring);

            // Leaving the healing radius ends healing before any HP is added in this call.
            if (crrtFlag != null)
                if (Vector3.Distance(baseRootManager.m_CharacterMain.position, crrtFlag.position) > springDistance)
                {
                    StopHPAdd();
                }

            // The clamp runs before healing, so one call can overshoot ObInitialHP by a single
            // addSpeed * deltaTime step. The next call pulls it back and turns healing off.
            if (ObHP>=ObInitialHP)
            {
                ObHP = ObInitialHP;
                b_inSpring = false;
            }

            if (b_inSpring)
            {
                if (ObHP<= ObInitialHP)
                {
                    ObHP += addSpeed * Time.deltaTime;
                    if (baseRootManager)
                    {
                        baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
                    }
                }//if (ObHP<= ObInitialHP)
            }//if (b_inSpring)

            if (GamePlaySingleton.m_baseRootManager == baseRootManager)
            {
                // The low-HP overlay is shown only for the locally controlled hero, at 30% of max
                // HP or less. For example, with ObInitialHP 200 it appears at 60 HP or below.
                GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_LowHP(ObHP <= (ObInitialHP * 0.3f), 0f);
            }

        }
    }


    /// <summary>
    /// Starts healing at a spring. NPCs that cannot go back to spring are ignored. At full HP
    /// nothing is stored, so no flag or distance is kept.
    /// </summary>
    public override void AddHPInSpring(float speed, float distance, Transform flag)
    {

        if (baseRootManager && baseRootManager.playerType == PlayerType.NPC)
        {
            if (!baseRootManager.targetController.whatICan.b_ICanBackToSpring)
            {
                return;
            }
        }//if (baseRootManager&& baseRootManager.playerType == PlayerType.NPC)


       
        if (ObHP >=ObInitialHP)
        {
            return;
        }

        if (baseRootManager.playerType == PlayerType.NPC)
        {
            // NPC healing scales with level as (npcLevel+1)/10. For example, speed 10 at npcLevel
            // 4 gives 10 * 5/10 = 5 HP per second, and npcLevel 9 gives the full speed.
            addSpeed = speed*((baseRootManager.targetController.whatICan.npcLevel+1)/10.0f);
        }
        else
        {
            addSpeed = speed;
        }

        b_inSpring = true;
        springDistance = distance;
        crrtFlag = flag;
    }

    /// <summary>
    /// Clears the flag so the distance check in Inherit_Update stops, and ends healing.
    /// </summary>
    public override void StopHPAdd()
    {
        crrtFlag = null;
        if (b_inSpring)
        {
            b_inSpring = false;
        }
    }

    /// <summary>
    /// Restores ObHP only; Obm_CrrtHP and the healing fields are left as they are.
    /// </summary>
    public override void Respawn()
    {
        ObHP = ObInitialHP;
    }
    /// <summary>
    /// The death animation plays only for PLAYER_ON_SINGLE. The death effect spawns at the
    /// character body before the base class handles the rest.
    /// </summary>
    public override void Dead()
    {
        
        if (baseRootManager.playerType == PlayerType.PLAYER_ON_SINGLE)
        {
            baseRootManager.animatorController.PlaySpecialAnim("Dead");
        }

        if (Effect)
        {
            Instantiate(Effect, baseRootManager.m_CharacterMain.transform.position, transform.rotation);
        }

        base.Dead();
    }

    /// <summary>
    /// Adds delta, which may be negative, to ObHP. Above max it is clamped; for example, max 100,
    /// HP 90 and delta +25 gives 115, stored as 100.
    /// </summary>
    public override void HPChange(float delta)
    {
        ObHP = ObHP + delta;
        if (ObHP <= 0)
        {


            // At zero HP a death is reported only when a network listener exists or the battle is
            // Casual_Training. The hero's own owner id is passed as the killer.
            if (baseRootManager.networkListener || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Training)
            {
                TransmitGetKilled_FromAllKindOfApplyDamage(baseRootManager.playerFightStatus.playerstatus.Obm_ownerId);
            }
        }//if (ObHP <= 0)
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
    /// Applies damage reported for this hero from elsewhere. HP is reduced only while it is above
    /// zero, and no SUPER or JUST_Revived check is made here.
    /// </summary>
    public override void RemotGetHit_DealDamageOnMine(int damage, int bulletownerId, int damagetype)
    {
        if (baseRootManager && baseRootManager.pessiveskillDetector)
        {
            baseRootManager.pessiveskillDetector.CheckPessiveSkill_Damage();
        }

        if (ObHP > 0)
        {
            ObHP = ObHP - damage;
            if (baseRootManager)
            {
                baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
                // Passes the HP before the hit (ObHP + damage), the HP after, and the max. For
                // example, 100 HP hit for 30 sends 100 and 200 and leaves 70 stored.
                baseRootManager.effectController.GetHitVFX(true, ObHP+damage, ObInitialHP);
            }
            if (GamePlaySingleton.m_baseRootManager == baseRootManager)
            {
                GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
            }

            // A hit reveals a hidden hero unless the hiding comes from the forced-invisibility
            // skill.
            if (baseRootManager && baseRootManager.b_IamUnderCovered && !baseRootManager.b_Skill_ForceInvisiable)
            {
                baseRootManager.statusController.PlayerForceShowUp(true);
            }

            if (HitSound.Length > 0)
            {
                AudioSource.PlayClipAtPoint(HitSound[UnityEngine.Random.Range(0, HitSound.Length)], transform.position);
            }

            if (baseRootManager && baseRootManager.targetController)
            {
                // An AI locks onto the shooter only when the shooter is under cover, and it
                // replaces any current target. A non-AI locks onto the shooter only when it has no
                // target and may fire.
                if (baseRootManager.b_IamAI)
                {
                    foreach (var player in baseRootManager.gameplaymanager.allPlayerList)
                    {
                        if (player.playerstatus.Obm_ownerId == bulletownerId)
                        {
                            BaseRootManager targetPlayerRoot = player.GetComponent<BaseRootManager>();
                            if (targetPlayerRoot.b_IamUnderCovered)
                            {
                                baseRootManager.LockingTarget = targetPlayerRoot.m_CharacterMain;
                            }
                            break;
                        }
                    }
                }
                else if (baseRootManager.LockingTarget == null && baseRootManager.targetController.whatICan.b_ICanFire)
                {
                    foreach (var player in baseRootManager.gameplaymanager.allPlayerList)
                    {
                        if (player.playerstatus.Obm_ownerId == bulletownerId)
                        {
                            baseRootManager.LockingTarget = player.GetComponent<BaseRootManager>().m_CharacterMain;
                            break;
                        }
                    }
                }//if (baseRootManager.LockingTarget ==null)
            }//if (baseRootManager&& baseRootManager.targetController)
        }//if (ObHP >0)

        // Attacker damage is recorded on every call, even when HP was already zero. Those records
        // later pick the assist credit in TransmitGetKilled_FromAllKindOfApplyDamage.
        baseRootManager.targetController.RefreshWhoAttackMe(bulletownerId, damage);
        // This check sits outside the HP > 0 block, so a hit on a hero already at zero reports the
        // death again.
        if (ObHP <= 0)
        {
            TransmitGetKilled_FromAllKindOfApplyDamage(bulletownerId, damagetype);
        }
    }


    /// <summary>
    /// SUPER and JUST_Revived states ignore the hit completely. Otherwise damage applies even when
    /// HP is already at or below zero.
    /// </summary>
    public override void ApplyDamage_ByOilBucket(int damage, GameObject owner, int damagetype)
    {
        if (baseRootManager.characterstatus == FightingCharacterStatus.SUPER
            || baseRootManager.characterstatus == FightingCharacterStatus.JUST_Revived)
        {
            return;
        }

        if (baseRootManager && baseRootManager.pessiveskillDetector)
        {
            baseRootManager.pessiveskillDetector.CheckPessiveSkill_Damage();
        }

        ObHP = ObHP - damage;

        if (baseRootManager)
        {
            baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
            baseRootManager.effectController.GetHitVFX(true, ObHP+damage,ObInitialHP);
        }
        if (GamePlaySingleton.m_baseRootManager == baseRootManager)
        {
            GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true,0.1f);
        }
        // The killer id stays -1 when the owner is null or has no BaseRootManager.
        int ownerId = -1;
        if (owner && owner.GetComponent<BaseRootManager>())
        {
            ownerId = (int)owner.GetComponent<BaseRootManager>().playerFightStatus.playerstatus.Obm_ownerId;
        }

        if (ObHP <= 0)
        {
            // Iamdying is set before the death is reported.
            baseRootManager.Iamdying = true;
            TransmitGetKilled_FromAllKindOfApplyDamage(owner == null ? -1 : ownerId, damagetype);
        }
    }


    /// <summary>
    /// Damage with no attacker: the same immunity rules as the oil bucket apply, and a resulting
    /// death is reported with killer -1 and damage type -1.
    /// </summary>
    public override void ApplyForceDamageWithoutOwnerID(int damage)
    {
        if (
            baseRootManager.characterstatus == FightingCharacterStatus.SUPER
            || baseRootManager.characterstatus == FightingCharacterStatus.JUST_Revived
            )
        {
            return;
        }

        if (baseRootManager && baseRootManager.pessiveskillDetector)
        {
            baseRootManager.pessiveskillDetector.CheckPessiveSkill_Damage();
        }

        ObHP = ObHP - damage;

        if (baseRootManager)
        {
            baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
        }

        if (baseRootManager)
        {
            baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
            baseRootManager.effectController.GetHitVFX(true, ObHP + damage, ObInitialHP);
        }

        if (GamePlaySingleton.m_baseRootManager == baseRootManager)
        {
            GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
        }

        if (ObHP <= 0)
        {
            baseRootManager.Iamdying = true;
            TransmitGetKilled_FromAllKindOfApplyDamage(-1, -1);
        }
    }


    public override void ApplyDamage_ByBullet(int damage, int projectileId, int hittedId, int ownerid, int damagetype)
    {
        if (baseRootManager && baseRootManager.pessiveskillDetector)
        {
            baseRootManager.pessiveskillDetector.CheckPessiveSkill_Damage();
        }

        // The networked branch runs only when connected and more than one player is in the room. A
        // connected player alone in a room takes the offline branch.
        if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length>1)
        {
            if (ObHP > 0)
            {
                if (baseRootManager.characterstatus != FightingCharacterStatus.SUPER
                    && baseRootManager.characterstatus != FightingCharacterStatus.JUST_Revived
                    && baseRootManager.networkListener
                    )
                {
                    // The hit is broadcast to other clients with the same arguments before HP is
                    // reduced locally. This happens only when the hero is not immune and has a
                    // network listener.
                    baseRootManager.networkListener.photonView.RPC("OnPorjectileHit", PhotonTargets.Others, projectileId, hittedId, damage,ownerid, damagetype);

                    ObHP = ObHP - damage;

                    if (baseRootManager)
                    {
                        baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
                        baseRootManager.effectController.GetHitVFX(true, ObHP+damage, ObInitialHP);
                    }

                    if (GamePlaySingleton.m_baseRootManager == baseRootManager)
                    {
                        GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
                    }

                    if (baseRootManager && baseRootManager.b_IamUnderCovered && !baseRootManager.b_Skill_ForceInvisiable)
                    {
                        baseRootManager.statusController.PlayerForceShowUp(true);
                    }
                }//if (baseRootManager.characterstatus!= FightingCharacterStatus.SUPER)
                // In the networked branch the hit sound and target locking run even when the hero
                // is immune, as long as HP is above zero.
                if (HitSound.Length > 0)
                {
                    AudioSource.PlayClipAtPoint(HitSound[UnityEngine.Random.Range(0, HitSound.Length)], transform.position);
                }

                if (baseRootManager && baseRootManager.targetController)
                {
                    if (baseRootManager.b_IamAI)
                    {
                        foreach (var player in baseRootManager.gameplaymanager.allPlayerList)
                        {
                            if (player.playerstatus.Obm_ownerId == ownerid)
                            {
                                BaseRootManager targetPlayerRoot = player.GetComponent<BaseRootManager>();
                                if (targetPlayerRoot.b_IamUnderCovered)
                                {
                                    baseRootManager.LockingTarget = targetPlayerRoot.m_CharacterMain;
                                }
                                break;
                            }
                        }
                     }
                     else if (baseRootManager.LockingTarget == null && baseRootManager.targetController.whatICan.b_ICanFire)
                     {
                        foreach (var player in baseRootManager.gameplaymanager.allPlayerList)
                        {
                            if (player.playerstatus.Obm_ownerId == ownerid)
                            {
                                baseRootManager.LockingTarget = player.GetComponent<BaseRootManager>().m_CharacterMain;
                                break;
                            }
                        }
                      }//if (baseRootManager.LockingTarget ==null)
                }//if (baseRootManager&& baseRootManager.targetController)
            }//if (ObHP >0)

            // In the networked branch attacker damage is recorded on every call, whatever the HP
            // or immune state.
            baseRootManager.targetController.RefreshWhoAttackMe(ownerid, damage);

            if (ObHP <= 0)
            {
                baseRootManager.Iamdying = true;
                TransmitGetKilled_FromAllKindOfApplyDamage(ownerid, damagetype);
            }
        }//if (GamePlaySingleton.b_ConnectNetwork)
        else
        {
            // Offline, the sound, damage, effects and target locking all require that the hero is
            // not immune. Attacker damage is recorded whenever HP was above zero on entry.
            if (ObHP > 0)
            {
                if (baseRootManager.characterstatus != FightingCharacterStatus.SUPER
                    && baseRootManager.characterstatus != FightingCharacterStatus.JUST_Revived
                    )
                {
                    if (HitSound.Length > 0)
                    {
                        AudioSource.PlayClipAtPoint(HitSound[UnityEngine.Random.Range(0, HitSound.Length)], transform.position);
                    }

                    ObHP = ObHP - damage;

                    if (baseRootManager)
                    {
                        baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
                        baseRootManager.effectController.GetHitVFX(true, ObHP+damage, ObInitialHP);
                    }

                    if (GamePlaySingleton.m_baseRootManager == baseRootManager)
                    {
                        GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
                    }

                    if (baseRootManager && baseRootManager.b_IamUnderCovered && !baseRootManager.b_Skill_ForceInvisiable)
                    {
                        baseRootManager.statusController.PlayerForceShowUp(true);
                    }

                    if (baseRootManager && baseRootManager.targetController)
                    {
                        if (baseRootManager.b_IamAI)
                        {
                          foreach (var player in baseRootManager.gameplaymanager.allPlayerList)
                          {
                            if (player.playerstatus.Obm_ownerId == ownerid)
                            {
                                BaseRootManager targetPlayerRoot = player.GetComponent<BaseRootManager>();
                                if (targetPlayerRoot.b_IamUnderCovered)
                                {
                                    baseRootManager.LockingTarget = targetPlayerRoot.m_CharacterMain;
                                }
                                break;
                            }
                        }
                        }
                        else if (baseRootManager.LockingTarget == null && baseRootManager.targetController.whatICan.b_ICanFire)
                        {
                            foreach (var player in baseRootManager.gameplaymanager.allPlayerList)
                            {
                                // Only this loop skips destroyed entries in allPlayerList.
                                if (player && player.playerstatus.Obm_ownerId == ownerid)
                                {
                                    baseRootManager.LockingTarget = player.GetComponent<BaseRootManager>().m_CharacterMain;
                                    break;
                                }
                            }
                        }//if (baseRootManager.LockingTarget ==null)
                    }//if (baseRootManager&& baseRootManager.targetController)
                }//if (baseRootManager.characterstatus !=)

                baseRootManager.targetController.RefreshWhoAttackMe(ownerid, damage);
            }//if (ObHP >0)

            if (ObHP <= 0)
            {
                baseRootManager.Iamdying = true;
                TransmitGetKilled_FromAllKindOfApplyDamage(ownerid, damagetype);
            }
        }//else
    }

/// <summary>
/// Single entry point for a death. It first lets passive skills react to the death, then branches
/// on network state and player type; other player types do nothing more.
/// </summary>
public override void TransmitGetKilled_FromAllKindOfApplyDamage(int killerId, int damagetype = -1)
    {
        if (baseRootManager && baseRootManager.pessiveskillDetector)
        {
            baseRootManager.pessiveskillDetector.CheckPessiveSkill_Death();
        }

        if (GamePlaySingleton.b_ConnectNetwork)
        {
            if (baseRootManager.playerType == PlayerType.NPC)
            {
                // An NPC is marked really dead, its body and both target objects are hidden at
                // once, and its root is destroyed after one second.
                baseRootManager.b_IamReallyDead = true;
                baseRootManager.m_CharacterMain.gameObject.SetActive(false);
                baseRootManager.m_FiringTarget.gameObject.SetActive(false);
                baseRootManager.m_MovingTarget.gameObject.SetActive(false);
                Destroy(baseRootManager.gameObject, 1);
            }//if (baseRootManager.playerType == PlayerType.NPC)
            else if (baseRootManager.playerType == PlayerType.PLAYER_ON_SINGLE)
            {
                // The attacker who did the most damage gets assist credit unless that is the
                // killer. For example, killer 3 and top attacker 3 gives lastKiller -1. The
                // attacker list is cleared afterwards so the next life starts fresh.
                int lastKiller = baseRootManager.targetController.WhoAttackedMeMost();
                if (killerId == lastKiller)
                {
                    lastKiller = -1;
                }
                baseRootManager.transmitController.TransmitKilledToMine(spawnPlacement.transform,killerId, lastKiller,damagetype);
                baseRootManager.targetController.whoAtkMe.Clear();
            }
        }//if (GamePlaySingleton.b_ConnectNetwork)
        else if (baseRootManager.playerType == PlayerType.NPC)
        {
            // The DEAD check keeps an offline NPC from being credited or destroyed twice when
            // several hits report its death.
            if (baseRootManager.characterstatus!= FightingCharacterStatus.DEAD)
            {
                if (Effect)
                {
                    Instantiate(Effect, baseRootManager.m_CharacterMain.transform.position, transform.rotation);
                }

                baseRootManager.characterstatus = FightingCharacterStatus.DEAD;
                if (baseRootManager.gameplaymanager)
                {
                    foreach (var player in baseRootManager.gameplaymanager.allPlayerList)
                    {
                        if (player != null && player.playerstatus.Obm_ownerId == killerId)
                        {
                            BaseRootManager BRM = player.GetComponent<BaseRootManager>();
                            BRM.playerFightStatus.playerstatus.Obm_Kills++;
                            // Kills of NPCs go to the killer's own listener along with its new
                            // kill total.
                            BRM.statusListener.Get_Kill_a_Npc((int)BRM.playerFightStatus.playerstatus.Obm_Kills);
                            baseRootManager.gameplaymanager.UI_Main.uipanel_BattleStatus.ShowBattleStatus(player.playerstatus.m_PlayerName,
                                baseRootManager.playerFightStatus.playerstatus.m_PlayerName);
                            break;
                        }
                    }
                }

                baseRootManager.b_IamReallyDead = true;
                baseRootManager.m_CharacterMain.gameObject.SetActive(false);
                baseRootManager.m_FiringTarget.gameObject.SetActive(false);
                baseRootManager.m_MovingTarget.gameObject.SetActive(false);
                Destroy(baseRootManager.gameObject, 1);

                // In 1 vs AI matches the scene's AIManager_NewPlayerProtecter, found with
                // FindObjectOfType, is told that the AI died.
                if (PUNSingleton.selectedGamePlay.multiPlayerType== MultiplePlayerType._1vAI)
                {
                    AIManager_NewPlayerProtecter aiProtecter = (AIManager_NewPlayerProtecter)FindObjectOfType(typeof(AIManager_NewPlayerProtecter));
                    aiProtecter.AIDead();
                }
            }//if (baseRootManager.characterstatus!= FightingCharacterStatus.DEAD)
        }//if (baseRootManager.playerType == PlayerType.NPC)
        else if (baseRootManager.playerType == PlayerType.PLAYER_ON_SINGLE)
        {
            // An offline player plays the death animation, and the respawn spot's position and
            // rotation go to Killed_OnSingle.
            baseRootManager.animatorController.PlaySpecialAnim("Dead");
            Killed_OnSingle(spawnPlacement.transform.position, spawnPlacement.transform.rotation, killerId, damagetype);
        }
    }
}
