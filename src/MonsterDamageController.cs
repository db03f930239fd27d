/*
 * This keeps a monster's HP, applies damage from bullets, oil buckets, forced hits and remote
 * hits, and reports death. Each damage path lowers ObHP and mirrors it into the player status. It
 * also triggers hit effects and a screen flash for the local player, may reveal a hidden monster,
 * and may lock onto the attacker. When HP reaches zero it calls
 * TransmitGetKilled_FromAllKindOfApplyDamage, which sends the kill over the network when
 * connected, or otherwise settles death, kill credit and the battle banner locally.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterDamageController : BaseDamageController {
    /// <summary>
    /// Pushes the current HP to the effect controller every frame, so the HP display follows any
    /// change made here.
    /// </summary>
    public override void	Inherit_Update()
	{
		if(base.baseRootManager)
		{
			if(base.baseRootManager.effectController)
			{
                base.baseRootManager.effectController.ShowHPStatus((float)(base.ObHP));
			}
		}
	}


    /// <summary>
    /// Spring healing, stopping it and respawning are no-ops for monsters.
    /// </summary>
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
        // The death animation and effect play before base.Dead runs.
        base.baseRootManager.animatorController.Anim_Special("Dead");
        if (Effect)
        {
            GameObject.Instantiate(Effect, baseRootManager.m_CharacterMain.transform.position, this.transform.rotation);
        }
        base.Dead();
    }

	public override void HPChange(float delta)
	{
        // A positive delta heals and a negative one damages. HP is clamped to ObInitialHP on the
        // way up, and at or below zero the character's own owner id is sent as the killer.
        ObHP += delta;
        if ((float)ObHP <= 0)
        {
            // Only characters with a network listener, or any character in Casual_Training, report
            // the kill here.
            if ((baseRootManager.networkListener || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Training))
                //规避单机杀死自己
            {
                TransmitGetKilled_FromAllKindOfApplyDamage((int)baseRootManager.playerFightStatus.playerstatus.Obm_ownerId);
            }
        }
        else if (ObHP > ObInitialHP)
        {
            ObHP = ObInitialHP;
        }

        if (baseRootManager)
        {
            // Mirrors ObHP into the player status after every change, including a clamp.
            baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
        }
	}
	
	// 自己本地
	public override void RemotGetHit_DealDamageOnMine(int damage,int bulletownerId, int damagetype)
	{
        // Passive-skill damage checks run even when HP is already at zero.
        if (baseRootManager && baseRootManager.pessiveskillDetector)
        {
            baseRootManager.pessiveskillDetector.CheckPessiveSkill_Damage();
        }

        // Damage, effects and targeting apply only while HP is above zero.
        if ((float)ObHP > 0)
        {
            ObHP -= damage;

            if (baseRootManager)
            {
                baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
                // GetHitVFX receives the HP before this hit (ObHP + damage) and the maximum. For
                // example, 300 left after a 200-point hit passes 500.
                baseRootManager.effectController.GetHitVFX(true, (float)ObHP + damage, (float)ObInitialHP);
            }

            // Only the locally controlled character gets the 0.1 hit flash on screen.
            if (GamePlaySingleton.m_baseRootManager == baseRootManager)
            {
                GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
            }

            //如果是隐身的时候攻击自己，触发一次现身
            if (baseRootManager && baseRootManager.b_IamUnderCovered && !baseRootManager.b_Skill_ForceInvisiable)
            {
                // A hidden character that is hit is forced to show up, unless its invisibility
                // comes from a skill.
                baseRootManager.statusController.PlayerForceShowUp(true);
            }


            if (HitSound.Length > 0)
            {
                AudioSource.PlayClipAtPoint(HitSound[UnityEngine.Random.Range(0, HitSound.Length)], this.transform.position);
            }

            //检查目标
            if (baseRootManager && baseRootManager.targetController)
            {
                // An AI switches its lock to the shooter only when the shooter is itself hidden.
                // The loop stops at the first owner id match either way.
                if (baseRootManager.b_IamAI)
                {
                    foreach (BaseRootManager tRoot in baseRootManager.gameplaymanager.m_baseRoots)
                    {
                        if (tRoot.playerFightStatus.playerstatus.Obm_ownerId == bulletownerId)
                        {
                            if (tRoot.b_IamUnderCovered)
                            {
                                baseRootManager.LockingTarget = tRoot.m_CharacterMain;
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // A non-AI character locks onto the shooter only if nothing is locked yet and
                    // it is able to fire.
                    if (baseRootManager.LockingTarget == null && baseRootManager.targetController.whatICan.b_ICanFire)
                    {
                        foreach (BaseRootManager tRoot in baseRootManager.gameplaymanager.m_baseRoots)
                        {
                            if (tRoot.playerFightStatus.playerstatus.Obm_ownerId == bulletownerId)
                            {
                                baseRootManager.LockingTarget = tRoot.m_CharacterMain;
                                break;
                            }
                        }
                    }
                }
            }
        }




        // This runs outside the HP check, so the attacker list is updated even for hits that
        // arrive after death.
        baseRootManager.targetController.RefreshWhoAttackMe(bulletownerId,damage);

        //Dead

        if ((float)ObHP <= 0)
		{
            // Offline, TransmitGetKilled returns early once the status is DEAD, so repeated calls
            // there add no second death.
            TransmitGetKilled_FromAllKindOfApplyDamage(bulletownerId,damagetype);
		}
	}

    /// <summary>
    /// Oil-bucket damage has no HP &gt; 0 check. Only the SUPER and JUST_Revived states block it.
    /// </summary>
    public override void ApplyDamage_ByOilBucket(int damage, GameObject owner,int damagetype)
    {
        // if player can not be damaged
        if (baseRootManager.characterstatus == FightingCharacterStatus.SUPER || baseRootManager.characterstatus == FightingCharacterStatus.JUST_Revived)
        {
            return;
        }

        //检查被动技能 - 受伤
        if (baseRootManager && baseRootManager.pessiveskillDetector)
        {
            baseRootManager.pessiveskillDetector.CheckPessiveSkill_Damage();
        }

        // local deal with damage
        ObHP -= damage;

        //更新消息
        if (baseRootManager)
        {
            baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
            baseRootManager.effectController.GetHitVFX(true, (float)ObHP + damage, (float)ObInitialHP);
        }

        if (GamePlaySingleton.m_baseRootManager == baseRootManager)
        {
            GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
        }


        int ownerID = -1;
        // The killer id is the owner's owner id when the owner has a BaseRootManager, otherwise
        // -1.
        if (owner && owner.GetComponent<BaseRootManager>())
        {
            ownerID = owner.GetComponent<BaseRootManager>().playerFightStatus.playerstatus.Obm_ownerId;
        }

        if ((float)ObHP <= 0f)
        {
            // Iamdying is set before the kill is reported.
            baseRootManager.Iamdying = true;
            TransmitGetKilled_FromAllKindOfApplyDamage((owner==null)?-1:ownerID,damagetype);
        }
    }

    /// <summary>
    /// Works like the oil-bucket path but has no attacker. The kill is reported with killer id -1
    /// and the default damage type.
    /// </summary>
    public override void ApplyForceDamageWithoutOwnerID(int damage)
    {
        // local deal with damage
        if (baseRootManager.characterstatus == FightingCharacterStatus.SUPER || baseRootManager.characterstatus == FightingCharacterStatus.JUST_Revived)
        {
            return;
        }

        //检查被动技能 - 受伤
        if (baseRootManager && baseRootManager.pessiveskillDetector)
        {
            baseRootManager.pessiveskillDetector.CheckPessiveSkill_Damage();
        }

        ObHP -= damage;

        //更新消息
        if (baseRootManager)
        {
            baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
        }

        //更新消息
        if (baseRootManager)
        {
            baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
            baseRootManager.effectController.GetHitVFX(true, (float)ObHP + damage, (float)ObInitialHP);
        }

        if (GamePlaySingleton.m_baseRootManager == baseRootManager)
        {
            GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
        }

        if ((float)ObHP <= 0f)
        {
            baseRootManager.Iamdying = true;
            TransmitGetKilled_FromAllKindOfApplyDamage(-1);
        }
    }

	public override void ApplyDamage_ByBullet(int damage,int projectileId,int hittedId,int ownerid, int damagetype)
	{
		// check network first
		if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
		{
			// local deal with damage
			if ((float)ObHP > 0) {
				// if player can not be damaged
				if (baseRootManager.characterstatus == FightingCharacterStatus.SUPER || baseRootManager.characterstatus == FightingCharacterStatus.JUST_Revived)
				{

				}
				else
				{
					if (baseRootManager.networkListener)
					{
						// The hit is sent to the other clients before HP is lowered here. Without
						// a network listener neither happens, though the sound and targeting below
						// still run.
						baseRootManager.networkListener.photonView.RPC("OnPorjectileHit",PhotonTargets.Others,projectileId,hittedId,damage,ownerid,damagetype);
						ObHP -= damage;
						//更新消息
						if (baseRootManager)
						{
							baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
							baseRootManager.effectController.GetHitVFX(true, (float)ObHP + damage, (float)ObInitialHP);
						}
						
						if (GamePlaySingleton.m_baseRootManager == baseRootManager)
						{
							GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
						}
						
						//如果是隐身的时候攻击自己，触发一次现身
						if (baseRootManager.b_IamUnderCovered && !baseRootManager.b_Skill_ForceInvisiable)
						{
							baseRootManager.statusController.PlayerForceShowUp(true);
						}
					}
					
					if (HitSound.Length > 0)
					{
						AudioSource.PlayClipAtPoint(HitSound[UnityEngine.Random.Range(0,HitSound.Length)], this.transform.position);
					}
					
					if (baseRootManager && baseRootManager.targetController)
					{
						if (baseRootManager.b_IamAI)
						{
							foreach (BaseRootManager tRoot in baseRootManager.gameplaymanager.m_baseRoots)
							{
								if (tRoot.playerFightStatus.playerstatus.Obm_ownerId == ownerid)
								{
									if (tRoot.b_IamUnderCovered)
									{
										baseRootManager.LockingTarget = tRoot.m_CharacterMain;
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
									foreach (BaseRootManager tRoot in baseRootManager.gameplaymanager.m_baseRoots)
									{
										if (tRoot.playerFightStatus.playerstatus.Obm_ownerId == ownerid)
										{
											baseRootManager.LockingTarget = tRoot.m_CharacterMain;
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			
			// In the networked branch, the attacker list update and the death check run even when
			// the hit was blocked or HP was already zero.
			baseRootManager.targetController.RefreshWhoAttackMe(ownerid,damage);
			//Dead
			if ((float)ObHP <= 0) {
				baseRootManager.Iamdying = true;
				TransmitGetKilled_FromAllKindOfApplyDamage(ownerid,damagetype);
			}
		}
		else
		{
			// local deal with damage
			if ((float)ObHP > 0) {
				// if player can not be damaged
				if (baseRootManager.characterstatus == FightingCharacterStatus.SUPER || baseRootManager.characterstatus == FightingCharacterStatus.JUST_Revived)
				{
					
				}
				else
				{
					// Offline, the hit sound plays before HP changes.
					if (HitSound.Length > 0)
					{
						AudioSource.PlayClipAtPoint(HitSound[UnityEngine.Random.Range(0,HitSound.Length)], this.transform.position);
					}
					

					ObHP -= damage;
					//更新消息
					if (baseRootManager)
					{
						baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
						baseRootManager.effectController.GetHitVFX(true, (float)ObHP + damage, (float)ObInitialHP);
					}
					
					if (GamePlaySingleton.m_baseRootManager == baseRootManager)
					{
						GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
					}

					
					//如果是隐身的时候攻击自己，触发一次现身
					if (baseRootManager && baseRootManager.b_IamUnderCovered && !baseRootManager.b_Skill_ForceInvisiable)
					{
						baseRootManager.statusController.PlayerForceShowUp(true);
					}

					if (baseRootManager && baseRootManager.targetController)
					{
						if (baseRootManager.b_IamAI)
						{
							foreach (BaseRootManager tRoot in baseRootManager.gameplaymanager.m_baseRoots)
							{
								if (tRoot.playerFightStatus.playerstatus.Obm_ownerId == ownerid)
								{
									if (tRoot.b_IamUnderCovered)
									{
										baseRootManager.LockingTarget = tRoot.m_CharacterMain;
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
									foreach (BaseRootManager tRoot in baseRootManager.gameplaymanager.m_baseRoots)
									{
                                        if (tRoot && tRoot.playerFightStatus.playerstatus.Obm_ownerId == ownerid)
										{
											baseRootManager.LockingTarget = tRoot.m_CharacterMain;
											break;
										}
									}
								}
							}
						}
					}
				}
				
				// Offline, the attacker list updates only while HP was above zero, unlike the
				// networked branch.
				baseRootManager.targetController.RefreshWhoAttackMe(ownerid,damage);
			}
			
			//Dead
			if ((float)ObHP <= 0) {
				// The death check runs whether or not this hit did damage.
				baseRootManager.Iamdying = true;
				TransmitGetKilled_FromAllKindOfApplyDamage(ownerid,damagetype);
			}
		}
	}

	public override void TransmitGetKilled_FromAllKindOfApplyDamage(int killerId, int damagetype = -1)
	{
		if (GamePlaySingleton.b_ConnectNetwork)
		{
			// Networked: death handling is handed to the transmit controller, along with the spawn
			// placement, killer id and damage type.
			baseRootManager.transmitController.TransmitKilledToMine(this.spawnPlacement.transform,killerId,-1,damagetype);
		}
		else
		{
			// Prevents counting a second death for a character that is already dead.
			if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD)
			{
				return;
			}

            // add death counting
            baseRootManager.animatorController.Anim_Death();

			baseRootManager.playerFightStatus.playerstatus.Obm_Deaths++;
			baseRootManager.characterstatus = FightingCharacterStatus.DEAD;
			// add kill to dealer
			foreach (BaseRootManager tRoot in baseRootManager.gameplaymanager.m_baseRoots)
			{
                // Credits the first root whose owner id matches the killer and shows a banner with
                // the killer's and victim's names. Killer id -1, or no match, credits nobody, and
                // local death handling runs afterwards either way.
                if (tRoot && tRoot.playerFightStatus.playerstatus.Obm_ownerId == killerId)
				{
					tRoot.playerFightStatus.playerstatus.Obm_Kills++;
					baseRootManager.gameplaymanager.UI_Main.uipanel_BattleStatus.ShowBattleStatus(tRoot.playerFightStatus.playerstatus.m_PlayerName,baseRootManager.playerFightStatus.playerstatus.m_PlayerName);
					break;
				}
			}

            // death logic
            baseRootManager.statusController.CheckDeathsLocally(new object[] { 
                this.baseRootManager.m_CharacterMain.transform.position, this.baseRootManager.m_CharacterMain.transform.rotation,
                (int)baseRootManager.playerFightStatus.playerstatus.Obm_Deaths,(int)damagetype, killerId});
		}

	}
}
