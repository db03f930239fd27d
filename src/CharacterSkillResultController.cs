/*
 * Applies and later reverts the timed effects a skill item has on the character it hits: healing
 * over time, move and attack speed, a super status, invisibility, a transform change and five
 * weapon attributes. GetHitBySkill reads the item's attribute flags and, on the sending side,
 * calls a DeployResult method for each effect. Each of those stores an absolute expiry in its
 * timer field and pushes the change to the root player manager or the weapon controller. Update
 * polls the timers each frame and, once one passes, runs the matching FinishCountDown method and
 * zeroes the timer. Timers run on PhotonNetwork.time when networked and on Time.time offline, and
 * a timer of 0 means no effect is pending.
 */
using UnityEngine;

public class CharacterSkillResultController : MonoBehaviour {

    private ROOTPlayerManager rootplayermanager;
    private CharacterDamageController damagemanager;
    /// <summary>
    /// Each timer holds the absolute time an effect ends, or 0 when none is pending; for example a
    /// 5 second effect deployed at network time 100 stores 105, and Update ends it on the first
    /// frame the clock reaches 105.
    /// </summary>
    public float timer_AddHP;
    public float timer_MoveSpeedChange;
    public float timer_AttackSpeedChange;
    public float timer_SuperStatusChange;
    /// <summary>
    /// The remaining timers use the same encoding as the public ones above.
    /// </summary>
    float timer_InvisiableStatusChange;
    float timer_TransformChange;
    float timer_WeaponAttChange_Damage;
    float timer_WeaponAttChange_Ammo;
    float timer_WeaponAttChange_Force;
    float timer_WeaponAttChange_FireRate;
    float timer_WeaponAttChange_ReloadTime;

    /// <summary>
    /// HP added per second while timer_AddHP runs; it is fixed when the effect is deployed and
    /// scaled by Time.deltaTime in Update.
    /// </summary>
    float delta_AddHP;
    /// <summary>
    /// Move speed restored when the speed change expires; it is taken from InitialMoveSpeed only
    /// when no speed change is active, so a second hit during one keeps the first value.
    /// </summary>
    float initialMoveSpeed;
    /// <summary>
    /// Fire rate sent as an absolute value when the attack speed change expires;
    /// DeployResult_onAttackSpeed sets it to 0.
    /// </summary>
    float initialAttackSpeed;
    /// <summary>
    /// Each flag is set when this controller deploys that weapon attribute change, and lets the
    /// matching finish method send its revert only once.
    /// </summary>
    bool b_onWeapon_Damage;
    bool b_onWeapon_Ammo;
    bool b_onWeapon_Force;
    bool b_onWeapon_FireRate;
    bool b_onWeapon_ReloadTime;

    /// <summary>
    /// Finds the damage controller on this object or a child and the player manager on the
    /// hierarchy root; Update and the DeployResult methods dereference them, so both must exist.
    /// </summary>
    void Start () {
        damagemanager = transform.GetComponentInChildren<CharacterDamageController>();
        rootplayermanager = transform.root.GetComponent<ROOTPlayerManager>();
	}

    /// <summary>
    /// Polls each effect timer once per frame; a death caused by draining HP returns before the
    /// other timers are checked in that frame.
    /// </summary>
    void Update() {
        // Add HP
        if (timer_AddHP != 0) {
            // Healing runs only while the timer is still ahead of the clock, and when networked
            // only on the copy that owns the photon view; other copies skip the heal but still
            // clear the timer in the else branch once it expires.
            if ((timer_AddHP >= PhotonNetwork.time && GamePlaySingleton.b_ConnectNetwork && rootplayermanager.networkActor.photonView.isMine) || (timer_AddHP >= Time.time && !GamePlaySingleton.b_ConnectNetwork)) {
                // Example: a delta_AddHP of 10 at 60 frames per second adds about 0.17 HP per
                // frame, roughly 10 HP per second; a negative delta drains HP instead.
                damagemanager.ObHP += delta_AddHP * Time.deltaTime;
                // Mirrors the new HP into the fight status so both hold the same value.
                rootplayermanager.playerFightStatus.playerstatus.Obm_CrrtHP = damagemanager.ObHP;
                
                // 當血量為0, 強制取消報血
                if (damagemanager.ObHP <= 0) {
                    // The kill is sent with -1 as its argument, and the timer is cleared so the
                    // drain does not run again on later frames.
                    damagemanager.TransmitGetKilled_FromAllKindOfApplyDamage(-1);
                    timer_AddHP = 0;
                    return;
                }
            }
            else if ((timer_AddHP < PhotonNetwork.time && GamePlaySingleton.b_ConnectNetwork) || (timer_AddHP < Time.time && !GamePlaySingleton.b_ConnectNetwork)) {
                // Clears an expired heal on every copy, owner or not, so the timer stops being
                // checked.
                timer_AddHP = 0;
            }
        }

        // Move Speed Change
        if ((timer_MoveSpeedChange <= PhotonNetwork.time && timer_MoveSpeedChange != 0 && GamePlaySingleton.b_ConnectNetwork) || (timer_MoveSpeedChange <= Time.time && timer_MoveSpeedChange != 0 && !GamePlaySingleton.b_ConnectNetwork)) {
            // Each block fires once per effect: the nonzero check keeps idle timers out, and
            // zeroing the timer right after the finish call stops it from running again next
            // frame.
            FinishCountDownForMoveSpeedChange();
            timer_MoveSpeedChange = 0;
        }

        // Attack Speed Change
        if ((timer_AttackSpeedChange <= PhotonNetwork.time && timer_AttackSpeedChange != 0 && GamePlaySingleton.b_ConnectNetwork) || (timer_AttackSpeedChange <= Time.time && timer_AttackSpeedChange != 0 && !GamePlaySingleton.b_ConnectNetwork)) {
            FinishCountDownForAttackSpeedChange();
            timer_AttackSpeedChange = 0;
        }

        // Super Status Change
        if ((timer_SuperStatusChange <= PhotonNetwork.time && timer_SuperStatusChange != 0 && GamePlaySingleton.b_ConnectNetwork) || (timer_SuperStatusChange <= Time.time && timer_SuperStatusChange != 0 && !GamePlaySingleton.b_ConnectNetwork)) {
            FinishCountDownForSuperStatusChange();
            timer_SuperStatusChange = 0;
        }

        // Invisible Status Change
        if ((timer_InvisiableStatusChange <= PhotonNetwork.time && timer_InvisiableStatusChange != 0 && GamePlaySingleton.b_ConnectNetwork) || (timer_InvisiableStatusChange <= Time.time && timer_InvisiableStatusChange != 0 && !GamePlaySingleton.b_ConnectNetwork)) {
            FinishCountDownForInvisiableStatusChange();
            timer_InvisiableStatusChange = 0;
        }

        // Transform Status Change
        if ((timer_TransformChange <= PhotonNetwork.time && timer_TransformChange != 0 && GamePlaySingleton.b_ConnectNetwork) || (timer_TransformChange <= Time.time && timer_TransformChange != 0 && !GamePlaySingleton.b_ConnectNetwork)) {
            FinishCountDownForTransformChange();
            timer_TransformChange = 0;
        }

        // WeaponAtt of dMG Change
        if ((timer_WeaponAttChange_Damage <= PhotonNetwork.time && timer_WeaponAttChange_Damage != 0 && GamePlaySingleton.b_ConnectNetwork) || (timer_WeaponAttChange_Damage <= Time.time && timer_WeaponAttChange_Damage != 0 && !GamePlaySingleton.b_ConnectNetwork)) {
            FinishCountDownForWeaponAttChange_Damage();
            timer_WeaponAttChange_Damage = 0;
        }

        // WeaponAtt of Ammo Change
        if ((timer_WeaponAttChange_Ammo <= PhotonNetwork.time && timer_WeaponAttChange_Ammo != 0 && GamePlaySingleton.b_ConnectNetwork) || (timer_WeaponAttChange_Ammo <= Time.time && timer_WeaponAttChange_Ammo != 0 && !GamePlaySingleton.b_ConnectNetwork)) {
            FinishCountDownForWeaponAttChange_Ammo();
            timer_WeaponAttChange_Ammo = 0;
        }

        // WeaponAtt of Force Change
        if ((timer_WeaponAttChange_Force <= PhotonNetwork.time && timer_WeaponAttChange_Force != 0 && GamePlaySingleton.b_ConnectNetwork) || (timer_WeaponAttChange_Force <= Time.time && timer_WeaponAttChange_Force != 0 && !GamePlaySingleton.b_ConnectNetwork)) {
            FinishCountDownForWeaponAttChange_Force();
            timer_WeaponAttChange_Force = 0;
        }

        // WeaponAtt of FireRate Change
        if ((timer_WeaponAttChange_FireRate <= PhotonNetwork.time && timer_WeaponAttChange_FireRate != 0 && GamePlaySingleton.b_ConnectNetwork) || (timer_WeaponAttChange_FireRate <= Time.time && timer_WeaponAttChange_FireRate != 0 && !GamePlaySingleton.b_ConnectNetwork)) {
            FinishCountDownForWeaponAttChange_FireRate();
            timer_WeaponAttChange_FireRate = 0;
        }

        // WeaponAtt of Reload Change
        if ((timer_WeaponAttChange_ReloadTime <= PhotonNetwork.time && timer_WeaponAttChange_ReloadTime != 0 && GamePlaySingleton.b_ConnectNetwork) || (timer_WeaponAttChange_ReloadTime <= Time.time && timer_WeaponAttChange_ReloadTime != 0 && !GamePlaySingleton.b_ConnectNetwork)) {
            FinishCountDownForWeaponAttChange_ReloadTime();
            timer_WeaponAttChange_ReloadTime = 0;
        }
    }

    /// <summary>
    /// Zeroes every timer so that Update runs no finish handler for them afterwards; only
    /// invisibility is ended here directly, and the other effects are not reverted by this method.
    /// </summary>
    public void ResetAllTimer() {
        timer_AddHP = 0;
        timer_AttackSpeedChange = 0;
        timer_MoveSpeedChange = 0;
        timer_SuperStatusChange = 0;
        timer_InvisiableStatusChange = 0;
        FinishCountDownForInvisiableStatusChange();
        timer_TransformChange = 0;
        timer_WeaponAttChange_Damage = 0;
        timer_WeaponAttChange_Ammo = 0;
        timer_WeaponAttChange_Force = 0;
        timer_WeaponAttChange_FireRate = 0;
        timer_WeaponAttChange_ReloadTime = 0;
    }

    // 當被 Skill 打中, 此 Script 管理那些效果被 Skill打到了
    public void GetHitBySkill(ItemBase item, bool senderIsMe) {
        // Returns at once when the item is missing or destroyed, since Unity's bool conversion
        // treats a destroyed object as false.
        if (!item) { return; }

        // Longest duration among this item's effects, used below as the despawn delay of the
        // follow effects; for example, health lasting 3 and move speed lasting 5 gives 5.
        float maxLastTime = 0f;

        // 加HP
        if (item.attributebase.b_OnHealth) {
            // Only the side where senderIsMe is true applies the effect, so a hit seen on several
            // clients is deployed once. Unlike the other effects, health has no nonzero duration
            // check, so a duration of 0 heals or hurts at once.
            if (senderIsMe && item != null ) { DeployResult_onHealth(item.attributebase._Health.ChangetoLastTime, item.attributebase._Health.ChangetoAbsolutely, item.attributebase._Health.Changeto); }

            if (item.attributebase._Health.ChangetoLastTime > maxLastTime) {
                maxLastTime = item.attributebase._Health.ChangetoLastTime;
            }
        }

        // 變動 MoveSpeed
        if (item.attributebase.b_OnMoveSpeed && item.attributebase._MoveSpeed.ChangetoLastTime != 0) {
            // Speed, attack speed, super status, transform and weapon effects need a nonzero
            // duration to be deployed at all.
            if (senderIsMe && item != null) { DeployResult_onMoveSpeed(item.attributebase._MoveSpeed.ChangetoLastTime, item.attributebase._MoveSpeed.ChangetoAbsolutely, item.attributebase._MoveSpeed.Changeto); }

            if (item.attributebase._MoveSpeed.ChangetoLastTime > maxLastTime) {
                maxLastTime = item.attributebase._MoveSpeed.ChangetoLastTime;
            }
        }

        // 變動 AttackSpeed
        if (item.attributebase.b_OnAttackSpeed && item.attributebase._AttackSpeed.ChangetoLastTime != 0) {
            if (senderIsMe && item != null) { DeployResult_onAttackSpeed(item.attributebase._AttackSpeed.ChangetoLastTime, item.attributebase._AttackSpeed.ChangetoAbsolutely, item.attributebase._AttackSpeed.Changeto); }

            if (item.attributebase._AttackSpeed.ChangetoLastTime > maxLastTime) {
                maxLastTime = item.attributebase._AttackSpeed.ChangetoLastTime;
            }
        }

        // 變動角色狀態
        if (item.attributebase.b_OnCharacterStatus && item.attributebase._characterstatus._characterSuper && item.attributebase._characterstatus.LastTime != 0) {
            if (senderIsMe && item != null) {
                // The super status block is entered only when the item's super flag is already
                // set, and in this block maxLastTime grows only on the sending side.
                item.attributebase._characterstatus._characterSuper = true;
                DeployResult_onCharacterStatus(item.attributebase._characterstatus.LastTime, FightingCharacterStatus.SUPER);
                if (item.attributebase._characterstatus.LastTime > maxLastTime) {
                    maxLastTime = item.attributebase._characterstatus.LastTime;
                }
            }
        }

        // 變身
        if (item.attributebase.b_OnTransformChange && item.attributebase._TransformChange.LastTime != 0) {
            if (senderIsMe && item != null) { DeployResult_onTransformChange(item.attributebase._TransformChange.LastTime, item.attributebase._TransformChange.ChangetoPos, item.attributebase._TransformChange.ChangetoRot, item.attributebase._TransformChange.ChangetoScale); }
            if (item.attributebase._TransformChange.LastTime > maxLastTime) {
                maxLastTime = item.attributebase._TransformChange.LastTime;
            }
        }

        // 變動武器屬性
        if (item.attributebase.b_OnWeaponAttribute && item.attributebase._WeaponAttribute.LastTime != 0) {
            if (senderIsMe && item != null) {
                // Each attribute is deployed only when it is an absolute change or a nonzero
                // relative one, so a relative 0 is skipped; all five share the one LastTime.
                if (item.attributebase._WeaponAttribute.ChangetoAbsolutely_Damage || item.attributebase._WeaponAttribute.ChangetoDamage != 0) { 
                    DeployResult_onWeaponAttrChange_Damage(item.attributebase._WeaponAttribute.LastTime, item.attributebase._WeaponAttribute.ChangetoAbsolutely_Damage, item.attributebase._WeaponAttribute.ChangetoDamage);
                }
                if (item.attributebase._WeaponAttribute.ChangetoAbsolutely_Ammo || item.attributebase._WeaponAttribute.ChangetoAmmo != 0) { 
                    DeployResult_onWeaponAttrChange_Ammo(item.attributebase._WeaponAttribute.LastTime, item.attributebase._WeaponAttribute.ChangetoAbsolutely_Ammo, item.attributebase._WeaponAttribute.ChangetoAmmo); 
                }
                if (item.attributebase._WeaponAttribute.ChangetoAbsolutely_Force || item.attributebase._WeaponAttribute.ChangetoForce != 0) { 
                    DeployResult_onWeaponAttrChange_Force(item.attributebase._WeaponAttribute.LastTime, item.attributebase._WeaponAttribute.ChangetoAbsolutely_Force, item.attributebase._WeaponAttribute.ChangetoForce); 
                }
                if (item.attributebase._WeaponAttribute.ChangetoAbsolutely_FireRate || item.attributebase._WeaponAttribute.ChangetoFireRate != 0) { 
                    DeployResult_onWeaponAttrChange_FireRate(item.attributebase._WeaponAttribute.LastTime, item.attributebase._WeaponAttribute.ChangetoAbsolutely_FireRate, item.attributebase._WeaponAttribute.ChangetoFireRate); 
                }
                if (item.attributebase._WeaponAttribute.ChangetoAbsolutely_ReloadTime || item.attributebase._WeaponAttribute.ChangetoReloadTime != 0) { 
                    DeployResult_onWeaponAttrChange_ReloadTime(item.attributebase._WeaponAttribute.LastTime, item.attributebase._WeaponAttribute.ChangetoAbsolutely_ReloadTime, item.attributebase._WeaponAttribute.ChangetoReloadTime); 
                }
            }
            if (item.attributebase._WeaponAttribute.LastTime > maxLastTime) {
                maxLastTime = item.attributebase._WeaponAttribute.LastTime;
            }
        }

        // Anti Attrribute
        if (item.attributebase.b_OnAntiPlayerStatus) {
            if (senderIsMe && item != null) { 
                DeployResult_onAntiPlayerStatus(item.attributebase._AntiPlayerStatus.b_AntiInvisiable, item.attributebase._AntiPlayerStatus.b_ClearAllSkill);
            }


        }

        // @@@@ 判斷效果 - 被技能打到會出現效果
        if (item.HitFX != null && item.HitFX.Length > 0) {
            for (int i = 0; i < item.HitFX.Length; i++) {
                // Hit effects spawn at the item's position, unparented and with no despawn delay
                // set here.
                ObjectPoolSingleton.Instantiate(PoolType._Item, item.HitFX[i], item.transform.position, Quaternion.identity, null);
            }
        }
        // @@@@ 判斷效果 - 被技能打到後出現跟隨的效果
        if (item.FollowHitterFX != null && item.FollowHitterFX.Length > 0) {
            for (int i = 0; i < item.FollowHitterFX.Length; i++) {
                // Follow effects spawn on the character and are parented to it so they move with
                // it.
                GameObject g = ObjectPoolSingleton.Instantiate(PoolType._Item, item.FollowHitterFX[i], rootplayermanager.m_Character.transform.position, Quaternion.identity, null);
                g.transform.parent = rootplayermanager.m_Character.transform; 
                // The ScenePropComponent marks the effect so FinishCountDownForMoveSpeedChange can
                // find and despawn it.
                if (!g.gameObject.GetComponent<ScenePropComponent>()) { g.gameObject.AddComponent<ScenePropComponent>(); }
                // Despawns after maxLastTime; when every effect had a zero duration, that delay is
                // 0.
                ObjectPoolSingleton.DespawnObject(PoolType._Item, g, maxLastTime);
            }
        }

        // @@@@ 命中後道具消失
        if (item && item.destoryOnHit) {
            // Despawning the item comes last because the steps above still read its transform and
            // effect arrays.
            ObjectPoolSingleton.DespawnObject(PoolType._Item, item.gameObject, 0);
        }
    }

    /// <summary>
    /// A time of 0 applies the change once; otherwise it starts a heal over time. With abs false
    /// the change is a fraction of current HP, so ObHP 200 and change 0.05 give 10.
    /// </summary>
    public void DeployResult_onHealth(float time, bool abs, float change) { 
		if (time == 0) {
			// 立即反應
			if (abs) {
				damagemanager.HPChange(change);
			} else {
				damagemanager.HPChange((float)damagemanager.ObHP * change);
			}
		} else {

            if (GamePlaySingleton.b_ConnectNetwork) {
                // PhotonNetwork.time is a double and is narrowed to float here, as in every
                // networked timer in this class.
                timer_AddHP = (float)PhotonNetwork.time + time;
                rootplayermanager.Transmit_SyncGetItemAddHP_Timer(timer_AddHP);
            }
            else {
                timer_AddHP = Time.time + time;
            }

			// 在一段時間後生效
			if (abs) {
				delta_AddHP = change;
			} else {
				// The relative rate comes from HP at deployment and does not follow later HP
				// changes; for example, ObHP 200 and change -0.1 drain 20 HP per second.
				delta_AddHP = (float)damagemanager.ObHP * change;
			}
		}
    }

    /// <summary>
    /// Starts or restarts a move speed change; a later hit replaces the expiry, so the effect ends
    /// at the newest deadline rather than adding up.
    /// </summary>
    public void DeployResult_onMoveSpeed(float time, bool abs, float change) {

        if (rootplayermanager.playerType == PlayerType.Player) {
          
			// Only the first change in a run records the speed to restore to.
			if (timer_MoveSpeedChange == 0) {
				initialMoveSpeed = rootplayermanager.basestatusctl.InitialMoveSpeed;

			} else {
				// 如果目前速度比現在速度還要低,  // 如果減速和移動速度和現在的一樣, 不會受感染
                if (rootplayermanager.basestatusctl.currentMoveSpeed() < rootplayermanager.basestatusctl.InitialMoveSpeed && change > rootplayermanager.basestatusctl.InitialMoveSpeed) {
					return; // 直接返還, 相當於不作用
				}
			}
			
        } else if (rootplayermanager.playerType == PlayerType.NPC) {
            if (timer_MoveSpeedChange == 0) {
                initialMoveSpeed = rootplayermanager.basestatusctl.InitialMoveSpeed;
            }
        }

        if (GamePlaySingleton.b_ConnectNetwork) {
            timer_MoveSpeedChange = (float)PhotonNetwork.time + time;
            rootplayermanager.Transmit_SyncGetItemMoveSpeed_Timer(timer_MoveSpeedChange);
        }
        else {
            timer_MoveSpeedChange = Time.time + time;
        }
        

        // The override is applied after the timer is set; for player types other than Player and
        // NPC, initialMoveSpeed keeps its earlier value.
        rootplayermanager.basestatusctl.OverrideMoveSpeed(change, abs);
	}

    public void DeployResult_onAttackSpeed(float time, bool abs, float change) { 
        // Clears the restore value, then sends the change through the weapon controller's fire
        // rate together with the expiry, so the controller gets the same deadline.
        initialAttackSpeed = 0;

        if (GamePlaySingleton.b_ConnectNetwork) {
            timer_AttackSpeedChange = (float)PhotonNetwork.time + time;
            rootplayermanager.Transmit_SyncGetItemAtkSpeed_Timer(timer_AttackSpeedChange);
        }
        else {
            timer_AttackSpeedChange = Time.time + time;
        }


        rootplayermanager.weaponhandler.weaponcontroller.TransmitChangeFireRate(change, abs, timer_AttackSpeedChange);
    }

    public void DeployResult_onCharacterStatus(float time, FightingCharacterStatus status) {
        // Sets the status and shows its effect on the copy that runs this at once; the timer is
        // set only for a nonzero time, so a time of 0 leaves any earlier deadline in place.
        rootplayermanager.characterstatus = status;
        rootplayermanager.charactereffecthandler.ShowHideSupperVFX(true);
        // Only the local main player or an AI broadcasts. Other copies set the timer without
        // broadcasting.
        if (GamePlaySingleton.b_ConnectNetwork && (GamePlaySingleton.mainplayerroot.transform == this.transform.root || rootplayermanager.b_IamAI)) {
            if (time != 0) { timer_SuperStatusChange = (float)PhotonNetwork.time + time; }
            rootplayermanager.TransmitCharacterStatusChange((int)status, timer_SuperStatusChange);
        }
        else {
            // Copies that do not broadcast still time the status on the same clock as the
            // broadcaster, so their expiry matches.
            if (time != 0) { timer_SuperStatusChange = GamePlaySingleton.b_ConnectNetwork ? (float)PhotonNetwork.time + time : Time.time + time; }
        }
    }

    public void DeployResult_onTransformChange(float time, Vector3 pos, Vector3 rot, Vector3 scale) {
        // Records the expiry of the transform change, only for a nonzero time.
        if (GamePlaySingleton.b_ConnectNetwork) {
            if (time != 0) { timer_TransformChange = (float)PhotonNetwork.time + time; }
        }
        else {
            if (time != 0) { timer_TransformChange = Time.time + time; }
        }
    }

    public void DeployResult_onWeaponAttrChange_Damage(float time, bool abs, float damage) {
        // The five weapon attribute methods follow one pattern: set the expiry for a nonzero time,
        // mark the attribute as changed by this controller, then forward the value, mode and
        // expiry to the weapon controller. With a time of 0 the timer keeps its previous value,
        // and that value is what gets forwarded.
        if (GamePlaySingleton.b_ConnectNetwork) {
            if (time != 0) { timer_WeaponAttChange_Damage = (float)PhotonNetwork.time + time; }
        }
        else {
            if (time != 0) { timer_WeaponAttChange_Damage = Time.time + time; }
        }

        b_onWeapon_Damage = true;
        rootplayermanager.weaponhandler.weaponcontroller.TransmitChangeDamage(damage, abs, timer_WeaponAttChange_Damage);
    }
    public void DeployResult_onWeaponAttrChange_Ammo(float time, bool abs, float ammo) {
        if (GamePlaySingleton.b_ConnectNetwork) {
            if (time != 0) { timer_WeaponAttChange_Ammo = (float)PhotonNetwork.time + time; }
        }
        else {
            if (time != 0) { timer_WeaponAttChange_Ammo = Time.time + time; }
        }

        b_onWeapon_Ammo = true;
        rootplayermanager.weaponhandler.weaponcontroller.TransmitChangeAmmo(ammo, abs, timer_WeaponAttChange_Ammo);
    }
    public void DeployResult_onWeaponAttrChange_Force(float time, bool abs, float force) {
        if (GamePlaySingleton.b_ConnectNetwork) {
            if (time != 0) { timer_WeaponAttChange_Force = (float)PhotonNetwork.time + time; }
        }
        else {
            if (time != 0) { timer_WeaponAttChange_Force = Time.time + time; }
        }

        b_onWeapon_Force = true;
        rootplayermanager.weaponhandler.weaponcontroller.TransmitChangeForceShoot(force, abs, timer_WeaponAttChange_Force);
    }
    public void DeployResult_onWeaponAttrChange_FireRate(float time, bool abs, float firerate) {
        if (GamePlaySingleton.b_ConnectNetwork) {
            if (time != 0) { timer_WeaponAttChange_FireRate = (float)PhotonNetwork.time + time; }
        }
        else {
            if (time != 0) { timer_WeaponAttChange_FireRate = Time.time + time; }
        }

        b_onWeapon_FireRate = true;
        rootplayermanager.weaponhandler.weaponcontroller.TransmitChangeFireRate(firerate, abs, timer_WeaponAttChange_FireRate);
    }
    public void DeployResult_onWeaponAttrChange_ReloadTime(float time, bool abs, float reloattime) {
        if (GamePlaySingleton.b_ConnectNetwork) {
            if (time != 0) { timer_WeaponAttChange_ReloadTime = (float)PhotonNetwork.time + time; }
        }
        else {
            if (time != 0) { timer_WeaponAttChange_ReloadTime = Time.time + time; }
        }

        b_onWeapon_ReloadTime = true;
        rootplayermanager.weaponhandler.weaponcontroller.TransmitChangeReloadTime(reloattime, abs, timer_WeaponAttChange_ReloadTime);
    }

    public void DeployResult_onAntiPlayerStatus(bool antiInvisiable, bool clearall) {
        
    }

    public void DeployResult_onCharacterInvisiable(float time, bool pessivebreakable, bool activebreakable) {
        // Forces invisibility and holds fire while it lasts, saving the two breakable flags on the
        // root manager. The owner or an AI broadcasts state 1 with the flags as 1 or 0, and every
        // copy times the status on the same clock.
        rootplayermanager.b_Skill_ForceInvisiable = true;
        rootplayermanager.b_Skill_PessiveBreakable = pessivebreakable;
        rootplayermanager.b_Skill_ActiveBreakable = activebreakable;

        if (rootplayermanager.b_Skill_ForceInvisiable) { rootplayermanager.b_HoldFire = true; }

        if (GamePlaySingleton.b_ConnectNetwork && (GamePlaySingleton.mainplayerroot.transform == this.transform.root || rootplayermanager.b_IamAI)) {
            rootplayermanager.TransmitCharacterInvisiableChange(1, pessivebreakable ? 1 : 0, activebreakable ? 1 : 0);
            if (time != 0) { timer_InvisiableStatusChange = (float)PhotonNetwork.time + time; }
        } else {
            if (time != 0) { timer_InvisiableStatusChange = GamePlaySingleton.b_ConnectNetwork ? (float)PhotonNetwork.time + time : Time.time + time; }
        }
    }

    void FinishCountDownForMoveSpeedChange() {
        // Returns on copies that do not own the photon view, so only the owner restores the speed;
        // the restore is absolute and uses the value captured when the change began.
        if (GamePlaySingleton.b_ConnectNetwork && rootplayermanager.networkActor && !rootplayermanager.networkActor.photonView.isMine) { return; }

        rootplayermanager.basestatusctl.OverrideMoveSpeed(initialMoveSpeed, true);

        // Remove FX, 確認是否有跟隨角色身上有移除狀態的FX
        if (this.transform.GetComponentInChildren<ScenePropComponent>()) {
            ScenePropComponent[] g = this.transform.GetComponentsInChildren<ScenePropComponent>();
            for (int i = 0; i < g.Length; i++) {
                if (g[i]) {
                    ObjectPoolSingleton.DespawnObject(PoolType._Item, g[i].gameObject);
                }
            }
        }

        // The dizzy overlay belongs to the local screen, so it is hidden only when this character
        // is the local main player.
        if (GamePlaySingleton.mainplayerroot.transform == transform.root) { rootplayermanager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_Dizzy(false); }
    }

    void FinishCountDownForAttackSpeedChange() {
        // Owner only, as in the move speed finish; sends initialAttackSpeed as an absolute fire
        // rate.
        if (GamePlaySingleton.b_ConnectNetwork && rootplayermanager.networkActor && !rootplayermanager.networkActor.photonView.isMine) { return; }
        rootplayermanager.weaponhandler.weaponcontroller.TransmitChangeFireRate(initialAttackSpeed, true);
    }

    void FinishCountDownForSuperStatusChange() { 
        // Runs on every copy to reset the status and hide its effect, but only the local main
        // player or an AI broadcasts the return to NORMAL, with an expiry of 0.
        rootplayermanager.characterstatus = FightingCharacterStatus.NORMAL;
        rootplayermanager.charactereffecthandler.ShowHideSupperVFX(false);
        if (GamePlaySingleton.b_ConnectNetwork) {
            if (GamePlaySingleton.mainplayerroot.transform == this.transform.root || rootplayermanager.b_IamAI) {
                rootplayermanager.TransmitCharacterStatusChange((int)FightingCharacterStatus.NORMAL, 0);
            }
        }
    }

    void FinishCountDownForInvisiableStatusChange() {
        // Clears forced invisibility and hold fire on every copy, and ResetAllTimer also calls it
        // directly. The owner or an AI broadcasts InvisiableStatus.NORMAL with both breakable
        // flags as 0.
        rootplayermanager.b_Skill_ForceInvisiable = false;
        rootplayermanager.b_HoldFire = false;
        if (GamePlaySingleton.b_ConnectNetwork) {
            if (GamePlaySingleton.mainplayerroot.transform == this.transform.root || rootplayermanager.b_IamAI) {
                rootplayermanager.TransmitCharacterInvisiableChange((int)InvisiableStatus.NORMAL, 0, 0);
            }
        }
    }

    void FinishCountDownForTransformChange() {
        if (GamePlaySingleton.b_ConnectNetwork) {
            if (GamePlaySingleton.mainplayerroot.transform != this.transform.root && rootplayermanager.b_IamAI) {
            }
        }
    }

    void FinishCountDownForWeaponAttChange_Damage() {
        // Each weapon finish method reverts only when its flag shows this controller applied the
        // change, then clears the flag so a second expiry sends nothing. Damage, ammo, force and
        // reload time revert with 0 in relative mode.
        if (b_onWeapon_Damage) {
            rootplayermanager.weaponhandler.weaponcontroller.TransmitChangeDamage(0, false);
            b_onWeapon_Damage = false;
        }
    }
    void FinishCountDownForWeaponAttChange_Ammo() {
        if (b_onWeapon_Ammo) {
            rootplayermanager.weaponhandler.weaponcontroller.TransmitChangeAmmo(0, false);
            b_onWeapon_Ammo = false;
        }
    }
    void FinishCountDownForWeaponAttChange_Force() {
        if (b_onWeapon_Force) {
            rootplayermanager.weaponhandler.weaponcontroller.TransmitChangeForceShoot(0, false);
            b_onWeapon_Force = false;
        }
    }
    void FinishCountDownForWeaponAttChange_FireRate() {
        if (b_onWeapon_FireRate) {
            // Fire rate reverts with 0 in absolute mode, unlike the other four attributes.
            rootplayermanager.weaponhandler.weaponcontroller.TransmitChangeFireRate(0, true);
            b_onWeapon_FireRate = false;
        }
    }
    void FinishCountDownForWeaponAttChange_ReloadTime() {
        if (b_onWeapon_ReloadTime) {
            rootplayermanager.weaponhandler.weaponcontroller.TransmitChangeReloadTime(0, false);
            b_onWeapon_ReloadTime = false;
        }
    }

}
