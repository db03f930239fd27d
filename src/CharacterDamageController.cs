/*
 * Tracks one character's health, applies damage from remote hits, bullets, oil buckets and
 * ownerless sources, refills health near a spring point, and hands off death handling. Start
 * caches the managers found on the root Actor and snapshots the spawn pose. Update drives the HP
 * bar, spring regeneration and the low-HP overlay. Each damage path lowers ObHP, copies it into
 * the fight status Obm_CrrtHP, plays hit feedback and may retarget an NPC at the attacker; most
 * paths also total damage per attacker in whoAtkMe. When HP reaches zero they call
 * TransmitGetKilled_FromAllKindOfApplyDamage, which branches on
 * GamePlaySingleton.b_ConnectNetwork: online it hands off to the managers, offline it handles
 * effects, kill counts and removal itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharacterDamageController : MonoBehaviour {

	/// <summary>
	/// One clip is picked at random for each hit; an empty array plays no sound because every use
	/// checks Length first.
	/// </summary>
	public AudioClip[] HitSound;
	/// <summary>
	/// Spawned at the character's position by Dead and by the offline death path.
	/// </summary>
	public GameObject Effect;
	/// <summary>
	/// Spawned only for NPC deaths, in Dead and in the offline death path.
	/// </summary>
	public GameObject doll;
    /// <summary>
    /// Running damage total per attacker owner id, filled by CheckWhoAttackMe, read by
    /// WhoAttackedMeMost, and cleared after an online MyCharacter death is reported.
    /// </summary>
    public List<WhoAttackMe> whoAtkMe; 

	/// <summary>
	/// Holds this object's position and rotation as they were in Start; death handling passes it on
	/// as the respawn pose.
	/// </summary>
	private GameObject spawnPlacement;
	
	public bool destroyParent;
	/// <summary>
	/// Maximum HP: it caps healing in Update and HPChange and is the denominator of the HP
	/// percentage, so it should be set, in the inspector or through InitialHP, before Update runs.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat ObInitialHP;
    /// <summary>
    /// Current HP. Damage subtracts without clamping, so it can go negative: 20 HP hit for 50
    /// becomes -30.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat ObHP = 100f;
	
	/// <summary>
	/// Filled once in Start; because of the else-if there, at most one of networkplayer and
	/// networkboss is set.
	/// </summary>
	private NetworkPlayer networkplayer;
    private NetworkBoss networkboss;
	private Actor actor;
	private ROOTPlayerManager rootplayermanager;
    private ROOTBossManager rootbossmanager;

    /// <summary>
    /// Spring regeneration state, written by AddHPInSpring and cleared by StopHPAdd or once HP is
    /// full.
    /// </summary>
    public bool b_inSpring;
    private float addSpeed;
    private float springDistance;
    private Transform crrtFlag;

	void Start () {
		
		// Every other manager is looked up on this root Actor, so the controller has to sit under
		// a hierarchy whose root has an Actor.
		actor = transform.root.GetComponent<Actor>();
        if (actor.GetComponent<ROOTPlayerManager>())
            rootplayermanager = actor.GetComponent<ROOTPlayerManager>();
        if (actor.GetComponent<ROOTBossManager>())
            rootbossmanager = actor.GetComponent<ROOTBossManager>();
        if (actor.GetComponent<NetworkPlayer>()){
			networkplayer = actor.GetComponent<NetworkPlayer>();
        } else if (actor.GetComponent<NetworkBoss>()) {
            networkboss = actor.GetComponent<NetworkBoss>();
        }

        // A new scene object is created only to keep a copy of the starting transform; later
        // movement of this object does not change it.
        spawnPlacement = new GameObject();
        spawnPlacement.transform.position = transform.position;
        spawnPlacement.transform.rotation = transform.rotation;

        // A boss publishes its starting HP to its fight status right away, since Update writes
        // nothing for bosses.
        if (rootbossmanager)
            rootbossmanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
	}

	
	/// <summary>
	/// Takes the current HP as the maximum; with the default ObHP of 100 the maximum becomes 100.
	/// </summary>
	public void InitialHP(){
		ObInitialHP = ObHP;
	}

    /// <summary>
    /// Sets the maximum and refills current HP to it in one step.
    /// </summary>
    public void InitialHP(float hp)
    {
        ObInitialHP = hp;
        ObHP = ObInitialHP;
    }
	
	void Update () {
        
	    // Everything in Update runs only for player managers with an effect handler, so bosses get
	    // no spring regeneration or HP display here.
	    if(rootplayermanager != null && rootplayermanager.charactereffecthandler) {
            // The bar receives a percentage: 45 HP of 150 gives 30.
            rootplayermanager.charactereffecthandler.ShowHPStatus((ObHP * 1f / ObInitialHP) * 100f);
            rootplayermanager.charactereffecthandler.ShowHideHealingVFX(b_inSpring);

            // Walking farther than springDistance from the flag ends regeneration; a null flag
            // skips the check.
            if(crrtFlag != null && Vector3.Distance(rootplayermanager.m_Character.position, crrtFlag.position) > springDistance) {
                StopHPAdd();
            }

            // The clamp runs before the add below, so one frame can overshoot: max 100, HP 99.5,
            // addSpeed 20 and deltaTime 0.05 give 100.5, clamped on the next frame.
            if (ObHP >= ObInitialHP) {
                ObHP = ObInitialHP;
                b_inSpring = false;
            }

            if (b_inSpring && ObHP <= ObInitialHP) {
                // addSpeed is HP per second, scaled by the frame time.
                ObHP += addSpeed * Time.deltaTime;
                if (rootbossmanager)
                    rootbossmanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
                if (rootplayermanager) {
                    rootplayermanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
                }
            }

            if (GamePlaySingleton.mainplayerroot == rootplayermanager) {
                // The overlay is only for the local main player and shows at 30 percent or less:
                // with a maximum of 200 it turns on at 60 HP.
                GamePlaySingleton.mainplayerroot.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_LowHP(ObHP <= ObInitialHP * 0.3f, 0f);
            }
        }
	}

    /// <summary>
    /// Starts spring healing. NPCs without the return-to-spring ability, and characters already at
    /// full HP, are ignored and keep their earlier state.
    /// </summary>
    public void AddHPInSpring(float speed, float distance, Transform flag) {
        if (rootplayermanager != null && rootplayermanager.playerType == PlayerType.NPC && !rootplayermanager.npctargethandler.whatICan.b_ICanBackToSpring) {
            return;
        }

        if (ObHP >= ObInitialHP) {
            return;
        }

        if (rootplayermanager != null && rootplayermanager.playerType == PlayerType.NPC) {
            // NPCs heal at a rate scaled by level: speed 10 at level 4 gives 10 * 5 / 10 = 5 HP
            // per second, and level 9 gets the full speed.
            addSpeed = speed * ((rootplayermanager.npctargethandler.whatICan.npcLevel + 1) / 10f);
        } else {
            addSpeed = speed;
        }

        // A repeated call replaces speed, radius and flag with the new values.
        b_inSpring = true;
        springDistance = distance;
        crrtFlag = flag;
    }

    public void StopHPAdd() {
        // Clearing the flag also stops the distance check in Update.
        crrtFlag = null;
        if (b_inSpring)
            b_inSpring = false;
    }

	/// <summary>
	/// Plays only the visual side of death for the actor's type; HP and status are not touched
	/// here.
	/// </summary>
	public void Dead() {

        if (actor.playerType == PlayerType.NPC) {
            if (doll)
                Instantiate(doll, actor.m_Character.transform.position, transform.rotation);

        } else if (actor.playerType == PlayerType.MyCharacter) {
			rootplayermanager.characteranimator.PlaySpecialAnim("Dead");

		} else if (actor.playerType == PlayerType.Boss) {
            rootbossmanager.bossanimatorhandler.Anim_Special("Dead");
        }

        if (Effect) {
            Instantiate(Effect, actor.m_Character.transform.position, transform.rotation);
        }

    }

    /// <summary>
    /// Only ObHP is refilled; Obm_CrrtHP keeps its old value until a later path writes it.
    /// </summary>
    public void Respawn() {

        ObHP = ObInitialHP;

    }

	/// <summary>
	/// Signed change: positive values heal and are capped at ObInitialHP, and a result of zero or
	/// less sends a kill report.
	/// </summary>
	public void HPChange(float delta){
		
		ObHP += delta;
		
		if((float)ObHP <= 0){
            // In casual training the player path runs even without a NetworkPlayer, and the
            // character's own owner id is passed as the killer id.
            if (networkplayer || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Training) {
                TransmitGetKilled_FromAllKindOfApplyDamage((int)rootplayermanager.playerFightStatus.playerstatus.Obm_ownerId);
            } else if (networkboss) {
                TransmitGetKilled_FromAllKindOfApplyDamage(networkboss.photonView.viewID);
            }

		} else if(ObHP > ObInitialHP) {
			ObHP = ObInitialHP;
		}
        if (rootbossmanager)
            rootbossmanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
        if (rootplayermanager)
            rootplayermanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
		
	}

    /// <summary>
    /// Applies damage reported for this character from elsewhere; unlike the other damage paths it
    /// does not skip SUPER or JUST_Revived characters.
    /// </summary>
    public void RemotGetHit_DealDamageOnMine(int damage, int bulletownerId, int damagetype) {

        if (rootplayermanager && rootplayermanager.characterskillhandler) {
            rootplayermanager.characterskillhandler.CheckPessiveSkill_Damage();
        }

        // Capturing aliveness before subtracting makes the kill report fire only on the
        // alive-to-dead step: 10 HP hit for 25 reports once, and later hits at -15 do not.
        bool wasAlive = ObHP > 0;
        if (ObHP > 0) {
            ObHP -= damage;
            if (rootbossmanager)
                rootbossmanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
            if (rootplayermanager) {
                rootplayermanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;

                // The effect handler gets the HP from before the hit (ObHP + damage) together with
                // the maximum.
                rootplayermanager.charactereffecthandler.GetHitVFX(true, ObHP + damage, ObInitialHP);
            }
            if (GamePlaySingleton.mainplayerroot == actor) {
                GamePlaySingleton.mainplayerroot.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
            }

            // A hit reveals a character that is under cover.
            if (rootplayermanager && rootplayermanager.b_IamUnderCovered) {
                rootplayermanager.basestatusctl.PlayerForceShowUp(true);
            }

            if (HitSound.Length > 0) {
                AudioSource.PlayClipAtPoint(HitSound[UnityEngine.Random.Range(0, HitSound.Length)], transform.position);
            }

            if (rootplayermanager && rootplayermanager.npctargethandler) {
                // An AI only switches target to the attacker when that attacker is under cover;
                // the loop stops at the first player with a matching owner id.
                if (rootplayermanager.b_IamAI) {
                    rootplayermanager.npctargethandler.b_IamGettingHit = true;
                    foreach (var item in actor.gameplaymanager.allPlayerList) {
                        if ((int)item.playerstatus.Obm_ownerId == bulletownerId) {
                            Actor attack = item.GetComponent<Actor>();
                            if (attack.b_IamUnderCovered) {
                                rootplayermanager.m_LockingTarget = attack.m_Character;
                            }
                            break;
                        }
                    }
                } else if (rootplayermanager.m_LockingTarget == null && rootplayermanager.npctargethandler.whatICan.b_ICanFire) {
                    // A non-AI NPC that can fire and has no target locks onto whoever hit it.
                    rootplayermanager.npctargethandler.b_IamGettingHit = true;
                    foreach (var item in actor.gameplaymanager.allPlayerList) {
                        if ((int)item.playerstatus.Obm_ownerId == bulletownerId) {
                            rootplayermanager.m_LockingTarget = item.GetComponent<Actor>().m_Character;
                            break;
                        }
                    }
                }
            }
        }

        // The tally runs even when the character was already dead, so hits after death still count
        // toward the most-damage lookup.
        CheckWhoAttackMe(bulletownerId, damage);

        if (wasAlive && ObHP <= 0) {
            TransmitGetKilled_FromAllKindOfApplyDamage(bulletownerId, damagetype);
        } 

    }

    /// <summary>
    /// Damage with no attacker: it is not added to whoAtkMe, and the kill is reported with -1 for
    /// both killer and damage type.
    /// </summary>
    public void ApplyForceDamageWithoutOwnerID(int damage) {
        if (actor.characterstatus == FightingCharacterStatus.SUPER || actor.characterstatus == FightingCharacterStatus.JUST_Revived)
            return;

        if (rootplayermanager && rootplayermanager.characterskillhandler) {
            rootplayermanager.characterskillhandler.CheckPessiveSkill_Damage();
        }

        ObHP -= damage;
        if (rootbossmanager)
            rootbossmanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
        if (rootplayermanager) {
            rootplayermanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
            rootplayermanager.charactereffecthandler.GetHitVFX(true, ObHP + damage, ObInitialHP);
        }

        if (GamePlaySingleton.mainplayerroot == actor) {
            GamePlaySingleton.mainplayerroot.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
        }

        if (ObHP <= 0) {
            // The dying flag is set before the report, so code reached through the report can
            // already see it.
            actor.Iamdying = true;
            TransmitGetKilled_FromAllKindOfApplyDamage(-1, -1);
        }
    }

    /// <summary>
    /// The attacker id comes from the owner's BaseRootManager; a missing owner or manager leaves it
    /// at -1. This path is also not added to whoAtkMe.
    /// </summary>
    public void ApplyDamage_ByOilBucket(int damage, GameObject owner, int damagetype) {

        if (actor.characterstatus == FightingCharacterStatus.SUPER || actor.characterstatus == FightingCharacterStatus.JUST_Revived)
            return;

        if (rootplayermanager && rootplayermanager.characterskillhandler) {
            rootplayermanager.characterskillhandler.CheckPessiveSkill_Damage();
        }

        ObHP -= damage;
        if (rootbossmanager)
            rootbossmanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
        if (rootplayermanager) {
            rootplayermanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
            rootplayermanager.charactereffecthandler.GetHitVFX(true, ObHP + damage, ObInitialHP);
        }

        if (GamePlaySingleton.mainplayerroot == actor) {
            GamePlaySingleton.mainplayerroot.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
        }

        int ownerID = -1;
        if (owner && owner.GetComponent<BaseRootManager>())
            ownerID = (int)owner.GetComponent<BaseRootManager>().playerFightStatus.playerstatus.Obm_ownerId;

        if (ObHP <= 0) {
            actor.Iamdying = true;
            TransmitGetKilled_FromAllKindOfApplyDamage(owner == null ? -1 : ownerID, damagetype);
        }
    }

    public void ApplyDamage_ByBullet(int damage, int projectileId, int hittedId, int ownerid, int damagetype) {
        if (rootplayermanager && rootplayermanager.characterskillhandler) {
            rootplayermanager.characterskillhandler.CheckPessiveSkill_Damage();
        }

        // The networked branch is used only when connected and at least one other Photon player is
        // in the room.
        if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1) {
            bool wasAlive = ObHP > 0;
            if (ObHP > 0) {
                // SUPER and JUST_Revived characters skip the damage here, but the hit sound and
                // retargeting below still run for them.
                if (actor.characterstatus != FightingCharacterStatus.SUPER && actor.characterstatus != FightingCharacterStatus.JUST_Revived) {
                    // A player sends the hit over the network and also lowers its own HP at once;
                    // a boss only sends it, so its local HP is not changed on this path.
                    if (networkplayer) {
                        networkplayer.TransmitOnProjectileHit(projectileId, damage, hittedId, ownerid, damagetype);

                        ObHP -= damage;
                        if (rootbossmanager)
                            rootbossmanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
                        if (rootplayermanager) {
                            rootplayermanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;

                            rootplayermanager.charactereffecthandler.GetHitVFX(true, ObHP + damage, ObInitialHP);
                        }
                        if (GamePlaySingleton.mainplayerroot == actor) {
                            GamePlaySingleton.mainplayerroot.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
                        }

                        if (rootplayermanager.b_IamUnderCovered) {
                            rootplayermanager.basestatusctl.PlayerForceShowUp(true);
                        }

                    } else if (networkboss) {
                        networkboss.TransmitOnProjectileHit(projectileId, damage, hittedId, ownerid);
                    }
                }

                if (HitSound.Length > 0) {
                    AudioSource.PlayClipAtPoint(HitSound[UnityEngine.Random.Range(0, HitSound.Length)], transform.position);
                }

                if (rootplayermanager && rootplayermanager.npctargethandler) {
                    if (rootplayermanager.b_IamAI) {
                        rootplayermanager.npctargethandler.b_IamGettingHit = true;
                        foreach (var item in actor.gameplaymanager.allPlayerList) {
                            if ((int)item.playerstatus.Obm_ownerId == ownerid) {
                                Actor attack = item.GetComponent<Actor>();
                                if (attack.b_IamUnderCovered) {
                                    rootplayermanager.m_LockingTarget = attack.m_Character;
                                }
                                break;
                            }
                        }
                    } else if (rootplayermanager.m_LockingTarget == null && rootplayermanager.npctargethandler.whatICan.b_ICanFire) {
                        rootplayermanager.npctargethandler.b_IamGettingHit = true;
                        foreach (var item in actor.gameplaymanager.allPlayerList) {
                            if ((int)item.playerstatus.Obm_ownerId == ownerid) {
                                rootplayermanager.m_LockingTarget = item.GetComponent<Actor>().m_Character;
                                break;
                            }
                        }
                    }
                }
            }


            // The attacker is tallied even when the hit was blocked by status or the target was
            // already dead.
            CheckWhoAttackMe(ownerid, damage);

            if (wasAlive && ObHP <= 0) {
                actor.Iamdying = true;
                TransmitGetKilled_FromAllKindOfApplyDamage(ownerid, damagetype);
            }
        } else {
            bool wasAlive = ObHP > 0;
            // Solo or offline: sound, damage and feedback all need the character to be alive and
            // not protected.
            if (ObHP > 0 && actor.characterstatus != FightingCharacterStatus.SUPER && actor.characterstatus != FightingCharacterStatus.JUST_Revived) {
                if (HitSound.Length > 0) {
                    AudioSource.PlayClipAtPoint(HitSound[UnityEngine.Random.Range(0, HitSound.Length)], transform.position);
                }

                ObHP -= damage;
                if (rootbossmanager)
                    rootbossmanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;
                if (rootplayermanager) {
                    rootplayermanager.playerFightStatus.playerstatus.Obm_CrrtHP = ObHP;

                    rootplayermanager.charactereffecthandler.GetHitVFX(true, ObHP + damage, ObInitialHP);
                }
                if (GamePlaySingleton.mainplayerroot == actor) {
                    GamePlaySingleton.mainplayerroot.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_GetHit(true, 0.1f);
                }

                if (rootplayermanager && rootplayermanager.b_IamUnderCovered) {
                    rootplayermanager.basestatusctl.PlayerForceShowUp(true);
                } else if (rootbossmanager) {
                    // Bosses also feed the hit to their own target handler, which is how they pick
                    // whom to chase.
                    rootbossmanager.bosstargethandler.RefreshWhoAttackMe(ownerid, damage);
                }

                if (rootplayermanager && rootplayermanager.npctargethandler) {
                    if (rootplayermanager.b_IamAI) {
                        rootplayermanager.npctargethandler.b_IamGettingHit = true;
                        foreach (var item in actor.gameplaymanager.allPlayerList) {
                            if ((int)item.playerstatus.Obm_ownerId == ownerid) {
                                Actor attack = item.GetComponent<Actor>();
                                if (attack.b_IamUnderCovered) {
                                    rootplayermanager.m_LockingTarget = attack.m_Character;
                                }
                                break;
                            }
                        }
                    }else if (rootplayermanager.m_LockingTarget == null && rootplayermanager.npctargethandler.whatICan.b_ICanFire) {
                        rootplayermanager.npctargethandler.b_IamGettingHit = true;
                        foreach (var item in actor.gameplaymanager.allPlayerList) {
                            if (item != null && (int)item.playerstatus.Obm_ownerId == ownerid) {
                                rootplayermanager.m_LockingTarget = item.GetComponent<Actor>().m_Character;
                                break;
                            }
                        }
                    }
                }


            }

            CheckWhoAttackMe(ownerid, damage);

            if (wasAlive && ObHP <= 0) {
                actor.Iamdying = true;
                TransmitGetKilled_FromAllKindOfApplyDamage(ownerid, damagetype);
            }
        }
    }

    /// <summary>
    /// A killerId of -1 means no known attacker; damagetype is -1 unless the caller passes one.
    /// </summary>
    public void TransmitGetKilled_FromAllKindOfApplyDamage(int killerId, int damagetype = -1) {

        if (rootplayermanager && rootplayermanager.characterskillhandler) {
            rootplayermanager.characterskillhandler.CheckPessiveSkill_Death();
        }

        // Online, the managers take over death handling; offline, the else branch below does the
        // work itself.
        if (GamePlaySingleton.b_ConnectNetwork) {
            if (actor.playerType == PlayerType.NPC) {
                actor.b_IamReallyDead = true;
                actor.m_Character.gameObject.SetActive(false);
                actor.m_FiringTarget.gameObject.SetActive(false);
                actor.m_MovingTarget.gameObject.SetActive(false);
                // Parts are hidden at once and the whole actor is destroyed after a one-second
                // delay.
                Destroy(actor.gameObject, 1f);

            } else if (actor.playerType == PlayerType.MyCharacter) {

                // The top damage dealer is reported as the assist unless it is the killer: with
                // totals 7:60 and 3:40, killer 3 gives assist 7, and killer 7 gives -1.
                int atkMeMostId = WhoAttackedMeMost();
                if (killerId == atkMeMostId)
                    atkMeMostId = -1;

                rootplayermanager.TransmitKilledToMine(spawnPlacement.transform, killerId, atkMeMostId, damagetype);
                // Clearing after the report gives the next life an empty tally.
                whoAtkMe.Clear();

            } else if (actor.playerType == PlayerType.Boss) {
                transform.root.GetComponent<ROOTBossManager>().TransmitBossKilled(killerId);
            }
        } else {
            if (Effect) {
                Instantiate(Effect, actor.m_Character.transform.position, transform.rotation);
            }

            if (actor.playerType == PlayerType.NPC) {
                // The DEAD check makes the offline NPC death run only once, even if several hits
                // arrive after HP reaches zero.
                if (actor.characterstatus != FightingCharacterStatus.DEAD) {
                    actor.characterstatus = FightingCharacterStatus.DEAD;
                    
                    if (doll)
                        Instantiate(doll, actor.m_Character.transform.position, transform.rotation);
                    
                    if (actor.gameplaymanager) {
                        // The first player whose owner id matches the killer gets the kill added
                        // and synced, and the battle status banner names both sides.
                        foreach (var item in actor.gameplaymanager.allPlayerList) {
                            if(item != null && (int)item.playerstatus.Obm_ownerId == killerId) {
                                ROOTPlayerManager killer = item.GetComponent<ROOTPlayerManager>();
                                killer.playerFightStatus.playerstatus.Obm_Kills++;
                                killer.SynKillsNPC((int)killer.playerFightStatus.playerstatus.Obm_Kills);
                                rootplayermanager.gameplaymanager.UI_Main.uipanel_BattleStatus.ShowBattleStatus(item.playerstatus.m_PlayerName, actor.playerFightStatus.playerstatus.m_PlayerName);
                                break;
                            }
                        }
                        
                    }

                    actor.b_IamReallyDead = true;
                    actor.m_Character.gameObject.SetActive(false);
                    actor.m_FiringTarget.gameObject.SetActive(false);
                    actor.m_MovingTarget.gameObject.SetActive(false);
                    Destroy(actor.gameObject, 1f);
                    
                    // In one-versus-AI games the scene's AI manager is told that an AI has died.
                    if(PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vAI) {
                        AIManager_NewPlayerProtecter aiMgr = (AIManager_NewPlayerProtecter)FindObjectOfType(typeof(AIManager_NewPlayerProtecter));
                        aiMgr.AIDead();
                    }
                }


            } else if (actor.playerType == PlayerType.MyCharacter) {
                rootplayermanager.characteranimator.PlaySpecialAnim("Dead");

                // Offline, the local player respawns at the pose saved in Start.
                rootplayermanager.TransmitKilledLocally(spawnPlacement.transform.position, spawnPlacement.transform.rotation, killerId);

            } else if (actor.playerType == PlayerType.Boss) {
                transform.root.GetComponent<ROOTBossManager>().TransmitBossKilled(killerId);
            }

        }

    }

    /// <summary>
    /// Adds the damage to every entry with this owner id, or appends a new entry if none matches:
    /// 5:30 hit by 5 for 20 becomes 5:50, and then a hit by 9 for 10 adds 9:10.
    /// </summary>
    private void CheckWhoAttackMe(int bulletownerid, int damage) {
        if (whoAtkMe == null)
            whoAtkMe = new List<WhoAttackMe>();

        bool exist = false;
        if (whoAtkMe != null) {
            for (int i = 0; i < whoAtkMe.Count; i++) {
                if (whoAtkMe[i].ownerId == bulletownerid) {
                    whoAtkMe[i].damageHP += damage;
                    exist = true;
                }
            }
            if (exist == false) {
                whoAtkMe.Add(new WhoAttackMe { ownerId = bulletownerid, damageHP = damage});
            }
        }
    }

    /// <summary>
    /// Returns the owner id with the largest total, or -1 when the list is empty or no total is
    /// above zero.
    /// </summary>
    private int WhoAttackedMeMost() {
        int most = 0;
        int id = -1;
        if(whoAtkMe != null) {
            for (int i = 0; i < whoAtkMe.Count; i++) {
                // Strictly greater, so ties go to the earlier entry: totals 7:60 and 3:60 return
                // 7.
                if (whoAtkMe[i].damageHP > most) {
                    most = whoAtkMe[i].damageHP;
                    id = whoAtkMe[i].ownerId;
                }
            }
        }
        return id;
    }
}
