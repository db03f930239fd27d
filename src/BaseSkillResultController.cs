/*
 * Applies timed skill and item effects to one character: health over time, move speed,
 * invincibility, invisibility, scale and five weapon attributes. GetHitBySkill reads an item's
 * attribute set and passes each enabled effect to a DeployResult method. That method applies the
 * change and stores an absolute expiry time. Update compares each expiry against
 * PhotonNetwork.time when networked, or Time.time offline, and calls the matching FinishCountDown
 * method to revert the effect. A timer value of 0 means no effect is pending, and when networked
 * the local player's character and AI characters also transmit most changes.
 */
using UnityEngine;

public class BaseSkillResultController : BaseController {

	/// <summary>
	/// Each timer_ field holds the absolute clock time at which its effect ends, on
	/// PhotonNetwork.time or Time.time as chosen by the method that set it; Update writes 0 back
	/// once the effect has expired.
	/// </summary>
	public float timer_AddHP;
	public float timer_MoveSpeedChange;
	public float timer_SuperStatusChange;
	public float timer_InvisiableStatusChange;
	public float timer_TransformChange_Scale;
	public float timer_WeaponAttChange_Damage;
	public float timer_WeaponAttChange_Ammo;
	public float timer_WeaponAttChange_Force;
	public float timer_WeaponAttChange_FireRate;
	public float timer_WeaponAttChange_ReloadTime;

	/// <summary>
	/// HP change per second that Update applies while timer_AddHP runs; it is fixed at deploy time,
	/// so a relative change uses the HP at that moment, not the HP of each frame.
	/// </summary>
	private float delta_AddHP;
    int HPLosing_KillerId = -1;	// 计算满血状态下的delta损失血量计算是谁造成的

	/// <summary>
	/// Speed to restore when the move-speed timer expires; it is captured only when no move-speed
	/// change is active.
	/// </summary>
	private float initialMoveSpeed;
	private float initialAttackSpeed;
	
	/// <summary>
	/// Each flag is set when a weapon attribute change is sent, so the matching FinishCountDown
	/// method reverts it once and does nothing when no change was applied, which ResetAllTimer
	/// relies on.
	/// </summary>
	private bool b_onWeapon_Damage;
	private bool b_onWeapon_Ammo;
	private bool b_onWeapon_Force;
	private bool b_onWeapon_FireRate;
	private bool b_onWeapon_ReloadTime;

    void Update()
    {
        // While the character is dead, no timer is processed, so nothing expires or reverts until
        // the status changes.
        if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD)
            return;
		// Health over time runs only while the timer is set and not yet past, and when networked
		// only on the client whose photonView.isMine; with delta_AddHP of -5 at 50 frames per
		// second, each frame changes HP by -0.1.
		if (timer_AddHP != 0 && (timer_AddHP >= PhotonNetwork.time && GamePlaySingleton.b_ConnectNetwork && baseRootManager.networkListener.photonView.isMine || timer_AddHP >= Time.time && !GamePlaySingleton.b_ConnectNetwork))
        {
            baseRootManager.damageController.ObHP += delta_AddHP * Time.deltaTime;
            baseRootManager.playerFightStatus.playerstatus.Obm_CrrtHP = baseRootManager.damageController.ObHP;
			// HP reaching zero during a drain counts as a kill credited to HPLosing_KillerId (-1
			// when no owner was known); the killer id and timer are cleared and the frame ends, so
			// the expiry checks below wait for the next frame.
			if (baseRootManager.damageController.ObHP <= 0) {
                baseRootManager.damageController.TransmitGetKilled_FromAllKindOfApplyDamage(HPLosing_KillerId, 1);
                HPLosing_KillerId = -1;
                timer_AddHP = 0;
                return;
			}
		} else if (timer_AddHP < PhotonNetwork.time && GamePlaySingleton.b_ConnectNetwork || timer_AddHP < Time.time && !GamePlaySingleton.b_ConnectNetwork)
			timer_AddHP = 0;

		// Each remaining effect expires when its timer is nonzero and at or before the current
		// clock; the revert runs first, then the timer is zeroed so the revert fires only once.
		if (timer_MoveSpeedChange <= PhotonNetwork.time && timer_MoveSpeedChange != 0 && GamePlaySingleton.b_ConnectNetwork || timer_MoveSpeedChange <= Time.time && timer_MoveSpeedChange != 0 && !GamePlaySingleton.b_ConnectNetwork) {
			FinishCountDownForMoveSpeedChange();
			timer_MoveSpeedChange = 0;
		}
		if (timer_SuperStatusChange <= PhotonNetwork.time && timer_SuperStatusChange != 0 && GamePlaySingleton.b_ConnectNetwork || timer_SuperStatusChange <= Time.time && timer_SuperStatusChange != 0 && !GamePlaySingleton.b_ConnectNetwork) {
			FinishCountDownForSuperStatusChange();
			timer_SuperStatusChange = 0;
		}
		if (timer_InvisiableStatusChange <= PhotonNetwork.time && timer_InvisiableStatusChange != 0 && GamePlaySingleton.b_ConnectNetwork || timer_InvisiableStatusChange <= Time.time && timer_InvisiableStatusChange != 0 && !GamePlaySingleton.b_ConnectNetwork) {
			FinishCountDownForInvisiableStatusChange();
			timer_InvisiableStatusChange = 0;
		}
		if (timer_TransformChange_Scale <= PhotonNetwork.time && timer_TransformChange_Scale != 0 && GamePlaySingleton.b_ConnectNetwork || timer_TransformChange_Scale <= Time.time && timer_TransformChange_Scale != 0 && !GamePlaySingleton.b_ConnectNetwork) {
			FinishCountDownForTransformChange_Scale();
			timer_TransformChange_Scale = 0;
		}
		if (timer_WeaponAttChange_Damage <= PhotonNetwork.time && timer_WeaponAttChange_Damage != 0 && GamePlaySingleton.b_ConnectNetwork || timer_WeaponAttChange_Damage <= Time.time && timer_WeaponAttChange_Damage != 0 && !GamePlaySingleton.b_ConnectNetwork) {
			FinishCountDownForWeaponAttChange_Damage();
			timer_WeaponAttChange_Damage = 0;
		}
		if (timer_WeaponAttChange_Ammo <= PhotonNetwork.time && timer_WeaponAttChange_Ammo != 0 && GamePlaySingleton.b_ConnectNetwork || timer_WeaponAttChange_Ammo <= Time.time && timer_WeaponAttChange_Ammo != 0 && !GamePlaySingleton.b_ConnectNetwork) {
			FinishCountDownForWeaponAttChange_Ammo();
			timer_WeaponAttChange_Ammo = 0;
		}
		if (timer_WeaponAttChange_Force <= PhotonNetwork.time && timer_WeaponAttChange_Force != 0 && GamePlaySingleton.b_ConnectNetwork || timer_WeaponAttChange_Force <= Time.time && timer_WeaponAttChange_Force != 0 && !GamePlaySingleton.b_ConnectNetwork) {
			FinishCountDownForWeaponAttChange_Force();
			timer_WeaponAttChange_Force = 0;
		}
		if (timer_WeaponAttChange_FireRate <= PhotonNetwork.time && timer_WeaponAttChange_FireRate != 0 && GamePlaySingleton.b_ConnectNetwork || timer_WeaponAttChange_FireRate <= Time.time && timer_WeaponAttChange_FireRate != 0 && !GamePlaySingleton.b_ConnectNetwork) {
			FinishCountDownForWeaponAttChange_FireRate();
			timer_WeaponAttChange_FireRate = 0;
		}
		if (timer_WeaponAttChange_ReloadTime <= PhotonNetwork.time && timer_WeaponAttChange_ReloadTime != 0 && GamePlaySingleton.b_ConnectNetwork || timer_WeaponAttChange_ReloadTime <= Time.time && timer_WeaponAttChange_ReloadTime != 0 && !GamePlaySingleton.b_ConnectNetwork) {
			FinishCountDownForWeaponAttChange_ReloadTime();
			timer_WeaponAttChange_ReloadTime = 0;
		}
    }

    /// <summary>
    /// Zeroes every timer; invisibility, scale and weapon-attribute effects are also reverted at
    /// once (weapon ones only where their flag shows a change was sent), while move speed, super
    /// status and health over time are only stopped by zeroing their timers, leaving their current
    /// values in place.
    /// </summary>
    public void ResetAllTimer() {
		timer_AddHP = 0;
		timer_MoveSpeedChange = 0;
		timer_SuperStatusChange = 0;
		timer_InvisiableStatusChange = 0;
		FinishCountDownForInvisiableStatusChange();
		timer_TransformChange_Scale = 0;
		FinishCountDownForTransformChange_Scale();
		timer_WeaponAttChange_Damage = 0;
		timer_WeaponAttChange_Ammo = 0;
		timer_WeaponAttChange_Force = 0;
		timer_WeaponAttChange_FireRate = 0;
		timer_WeaponAttChange_ReloadTime = 0;
		FinishCountDownForWeaponAttChange_Damage();
		FinishCountDownForWeaponAttChange_Ammo();
		FinishCountDownForWeaponAttChange_Force();
		FinishCountDownForWeaponAttChange_FireRate();
		FinishCountDownForWeaponAttChange_ReloadTime();
	}


	/// <summary>
	/// Applies the effects enabled on item only when senderIsMe is true, but spawns the hit FX
	/// either way. _lastActionTime ends as the longest duration among the enabled effects and sets
	/// how long follow-hitter FX live; for example, health lasting 3 and move speed lasting 5 give
	/// 5.
	/// </summary>
	public void GetHitBySkill(ItemBase item, bool senderIsMe)
	{
		// Unity's bool conversion also treats a destroyed item as missing.
		if (!item)
			return;

		float _lastActionTime = 0;
		// Health
		if (item.attributebase.b_OnHealth) {
			// The drain is credited to the owner id of the player who owns the item's manager, or
			// to -1 when the item has no manager.
			if (senderIsMe && item != null)
				DeployResult_onHealth(item.attributebase._Health.ChangetoLastTime, item.attributebase._Health.ChangetoAbsolutely, item.attributebase._Health.Changeto, item.m_baseManager != null ? (int)item.m_baseManager.ownerRootManager.playerFightStatus.playerstatus.Obm_ownerId : -1);
			if (item.attributebase._Health.ChangetoLastTime > _lastActionTime)
				_lastActionTime = item.attributebase._Health.ChangetoLastTime;
		}
		// move
		if (item.attributebase.b_OnMoveSpeed && item.attributebase._MoveSpeed.ChangetoLastTime != 0) {
			if (senderIsMe && item != null)
				DeployResult_onMoveSpeed(item.attributebase._MoveSpeed.ChangetoLastTime, item.attributebase._MoveSpeed.ChangetoAbsolutely, item.attributebase._MoveSpeed.Changeto);
			if (item.attributebase._MoveSpeed.ChangetoLastTime > _lastActionTime)
				_lastActionTime = item.attributebase._MoveSpeed.ChangetoLastTime;
		}
		// attack
		if (item.attributebase.b_OnAttackSpeed && item.attributebase._AttackSpeed.ChangetoLastTime != 0) {
			if (senderIsMe && item != null) {
				DeployResult_onWeaponAttrChange_FireRate(item.attributebase._AttackSpeed.ChangetoLastTime, item.attributebase._AttackSpeed.ChangetoAbsolutely, item.attributebase._AttackSpeed.Changeto);
			}
			if (item.attributebase._AttackSpeed.ChangetoLastTime > _lastActionTime)
				_lastActionTime = item.attributebase._AttackSpeed.ChangetoLastTime;
		}
		// invincible
		if (item.attributebase.b_OnCharacterStatus && item.attributebase._characterstatus._characterSuper && item.attributebase._characterstatus.LastTime != 0 && senderIsMe && item != null) {
			item.attributebase._characterstatus._characterSuper = true;
			DeployResult_onCharacterStatus(item.attributebase._characterstatus.LastTime, FightingCharacterStatus.SUPER);
			if (item.attributebase._characterstatus.LastTime > _lastActionTime)
				_lastActionTime = item.attributebase._characterstatus.LastTime;
		}
		// transcale
		if (item.attributebase.b_OnTransformChange_Scale && item.attributebase._ScaleChange.LastTime != 0) {
			if (senderIsMe && item != null)
				DeployResult_onTransformChange_Scale(item.attributebase._ScaleChange.LastTime, item.attributebase._ScaleChange.ChangetoScale);
			if (item.attributebase._ScaleChange.LastTime > _lastActionTime)
				_lastActionTime = item.attributebase._ScaleChange.LastTime;
		}
		// weapon attributes
		if (item.attributebase.b_OnWeaponAttribute && item.attributebase._WeaponAttribute.LastTime != 0) {
			if (senderIsMe && item != null) {
				if (item.attributebase._WeaponAttribute.ChangetoAbsolutely_Damage || item.attributebase._WeaponAttribute.ChangetoDamage != 0)
					DeployResult_onWeaponAttrChange_Damage(item.attributebase._WeaponAttribute.LastTime, item.attributebase._WeaponAttribute.ChangetoAbsolutely_Damage, item.attributebase._WeaponAttribute.ChangetoDamage);
				if (item.attributebase._WeaponAttribute.ChangetoAbsolutely_Ammo || item.attributebase._WeaponAttribute.ChangetoAmmo != 0)
					DeployResult_onWeaponAttrChange_Ammo(item.attributebase._WeaponAttribute.LastTime, item.attributebase._WeaponAttribute.ChangetoAbsolutely_Ammo, item.attributebase._WeaponAttribute.ChangetoAmmo);
				if (item.attributebase._WeaponAttribute.ChangetoAbsolutely_Force || item.attributebase._WeaponAttribute.ChangetoForce != 0)
					DeployResult_onWeaponAttrChange_Force(item.attributebase._WeaponAttribute.LastTime, item.attributebase._WeaponAttribute.ChangetoAbsolutely_Force, item.attributebase._WeaponAttribute.ChangetoForce);
				if (item.attributebase._WeaponAttribute.ChangetoAbsolutely_FireRate || item.attributebase._WeaponAttribute.ChangetoFireRate != 0)
					DeployResult_onWeaponAttrChange_FireRate(item.attributebase._WeaponAttribute.LastTime, item.attributebase._WeaponAttribute.ChangetoAbsolutely_FireRate, item.attributebase._WeaponAttribute.ChangetoFireRate);
				if (item.attributebase._WeaponAttribute.ChangetoAbsolutely_ReloadTime || item.attributebase._WeaponAttribute.ChangetoReloadTime != 0)
					DeployResult_onWeaponAttrChange_ReloadTime(item.attributebase._WeaponAttribute.LastTime, item.attributebase._WeaponAttribute.ChangetoAbsolutely_ReloadTime, item.attributebase._WeaponAttribute.ChangetoReloadTime);
			}
			if (item.attributebase._WeaponAttribute.LastTime > _lastActionTime)
				_lastActionTime = item.attributebase._WeaponAttribute.LastTime;
		}
		// AntiPlayer
		if (item.attributebase.b_OnAntiPlayerStatus && senderIsMe && item != null) {
			DeployResult_onAntiPlayerStatus(item.attributebase._AntiPlayerStatus.b_AntiInvisiable, item.attributebase._AntiPlayerStatus.b_ClearAllSkill);
		}
		// hiteffect
		if (item.HitFX != null && item.HitFX.Length != 0) {
			for (int i=0;i<item.HitFX.Length;i++) {
				// Hit FX appear at the item's position and have no parent.
				ObjectPoolSingleton.Instantiate(PoolType._VFX, item.HitFX[i], item.transform.position, Quaternion.identity, null);
			}
		}
		//FollowHitterFX
		if (item.FollowHitterFX != null && item.FollowHitterFX.Length != 0) {
			for (int i=0;i<item.FollowHitterFX.Length;i++) {
				// Follow-hitter FX are parented to the character, and the pooled object gets a
				// ScenePropComponent if it lacks one, initialized with _lastActionTime.
				GameObject fx = ObjectPoolSingleton.Instantiate(PoolType._VFX, item.FollowHitterFX[i], baseRootManager.m_CharacterMain.transform.position, Quaternion.identity, baseRootManager.m_CharacterMain.transform);
				if (!fx.gameObject.GetComponent<ScenePropComponent>()) fx.gameObject.AddComponent<ScenePropComponent>();
				fx.GetComponent<ScenePropComponent>().Initial(_lastActionTime);
			}
		}
		// Checked again with Unity's bool conversion before the item goes back to the item pool.
		if (item && item.destoryOnHit)
			ObjectPoolSingleton.DespawnObject(PoolType._Item, item.gameObject);
	}

	/// <summary>
	/// Stores ownerid as the killer for a drain. With time 0 the change is immediate: abs passes
	/// change to HPChange as is, otherwise it passes ObHP * change, so ObHP 80 and change 0.1 give
	/// HPChange(8). With a duration, Update applies delta_AddHP per second until expiry; change
	/// -0.05 at ObHP 100 gives -5 per second, or -20 over 4 seconds.
	/// </summary>
	public void DeployResult_onHealth(float time, bool abs, float change, int ownerid = -1) {
        HPLosing_KillerId = ownerid;
		if (time == 0) {
			if (abs)
				baseRootManager.damageController.HPChange(change);
			else
				baseRootManager.damageController.HPChange(baseRootManager.damageController.ObHP * change);
		} else {
			if (GamePlaySingleton.b_ConnectNetwork) {
				timer_AddHP = (float)PhotonNetwork.time + time;
				baseRootManager.transmitController.Transmit_SyncGetItemAddHP_Timer(timer_AddHP);
			}
			else
				timer_AddHP = Time.time + time;
			if (abs)
				delta_AddHP = change;
			else
				delta_AddHP = baseRootManager.damageController.ObHP * change;
		}
	}

	/// <summary>
	/// For a Player, the restore speed is captured only when no change is active; while already
	/// below its initial speed, a change above the initial speed is ignored (initial 5, current 3,
	/// change 8 returns early). NPCs only capture the speed. Each accepted call replaces the
	/// expiry, so durations do not stack.
	/// </summary>
	public void DeployResult_onMoveSpeed(float time, bool abs, float change) {
		if (baseRootManager.playerType == PlayerType.Player) {
			if (timer_MoveSpeedChange == 0) {
				initialMoveSpeed = baseRootManager.movementController.InitialMoveSpeed;
			}
			else if (baseRootManager.movementController.currentMoveSpeed() < baseRootManager.movementController.InitialMoveSpeed && change> baseRootManager.movementController.InitialMoveSpeed) {
				return;
			}
		} else if (baseRootManager.playerType == PlayerType.NPC) {
			if (timer_MoveSpeedChange == 0) {
				initialMoveSpeed = baseRootManager.movementController.InitialMoveSpeed;
			}
		}
		if (GamePlaySingleton.b_ConnectNetwork) {
			timer_MoveSpeedChange = (float)PhotonNetwork.time + time;
			baseRootManager.transmitController.Transmit_SyncGetItemMoveSpeed_Timer(timer_MoveSpeedChange);
		}
		else
			timer_MoveSpeedChange = Time.time + time;
		
		baseRootManager.movementController.OverrideMoveSpeed(change, abs);
	}

	/// <summary>
	/// The status and super VFX are set on every client that receives the call, and a DEAD status
	/// stops here. The local player's character or an AI transmits the status with its expiry, and
	/// a time of 0 leaves the previous expiry to be sent as is.
	/// </summary>
	public void DeployResult_onCharacterStatus(float time, FightingCharacterStatus status) {
		baseRootManager.characterstatus = status;
		baseRootManager.effectController.ShowHideSupperVFX(true, time);
		if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD) {
			return;
		}
		if (GamePlaySingleton.b_ConnectNetwork && (GamePlaySingleton.m_baseRootManager == baseRootManager || baseRootManager.b_IamAI)) {
			if (time != 0)
				timer_SuperStatusChange = (float)PhotonNetwork.time + time;
			baseRootManager.transmitController.TransmitCharacterStatusChange((int)status, timer_SuperStatusChange);
		} else {
			if (time != 0)
				timer_SuperStatusChange = GamePlaySingleton.b_ConnectNetwork ? (float)PhotonNetwork.time + time : Time.time + time;
		}
	}

	/// <summary>
	/// For the networked local player's character or an owned AI, only the expiry and scale are
	/// transmitted and the local scale is not assigned here; otherwise the scale is applied
	/// directly. A time of 0 keeps the previous expiry.
	/// </summary>
	public void DeployResult_onTransformChange_Scale(float time, Vector3 scale) {
		if (GamePlaySingleton.b_ConnectNetwork && (GamePlaySingleton.m_baseRootManager == baseRootManager || (baseRootManager.b_IamAI && baseRootManager.networkListener.photonView.isMine))) {
			if (time != 0)
				timer_TransformChange_Scale = (float)PhotonNetwork.time + time;
			baseRootManager.transmitController.TransmitCharacterTranformChange_Scale(timer_TransformChange_Scale, scale);
		} else {
			if (time != 0)
				timer_TransformChange_Scale = Time.time + time;
            baseRootManager.m_CharacterMain.localScale = scale;
		}
	}

	/// <summary>
	/// Sets the expiry (kept when time is 0) and marks damage as changed so
	/// FinishCountDownForWeaponAttChange_Damage reverts it; the weapon group receives the value,
	/// the absolute flag and the expiry, and the four methods below follow the same pattern.
	/// </summary>
	public void DeployResult_onWeaponAttrChange_Damage(float time, bool abs, float damage) {
		if (GamePlaySingleton.b_ConnectNetwork && (GamePlaySingleton.m_baseRootManager == baseRootManager || (baseRootManager.b_IamAI && baseRootManager.networkListener.photonView.isMine))) {
			if (time != 0)
				timer_WeaponAttChange_Damage = (float)PhotonNetwork.time + time;
		} else {
			if (time != 0)
				timer_WeaponAttChange_Damage = Time.time + time;
		}
		b_onWeapon_Damage = true;
		baseRootManager.weaponController.m_weaponcontrollerGrp.TransmitChangeDamage(damage, abs, timer_WeaponAttChange_Damage);
	}

	public void DeployResult_onWeaponAttrChange_Ammo(float time, bool abs, float ammo) {
		if (GamePlaySingleton.b_ConnectNetwork && (GamePlaySingleton.m_baseRootManager == baseRootManager || (baseRootManager.b_IamAI && baseRootManager.networkListener.photonView.isMine))) {
			if (time != 0)
				timer_WeaponAttChange_Ammo = (float)PhotonNetwork.time + time;
		} else {
			if (time != 0)
				timer_WeaponAttChange_Ammo = Time.time + time;
		}
		b_onWeapon_Ammo = true;
		baseRootManager.weaponController.m_weaponcontrollerGrp.TransmitChangeAmmo(ammo, abs, timer_WeaponAttChange_Ammo);
	}

	public void DeployResult_onWeaponAttrChange_Force(float time, bool abs, float force) {
		if (GamePlaySingleton.b_ConnectNetwork && (GamePlaySingleton.m_baseRootManager == baseRootManager || (baseRootManager.b_IamAI && baseRootManager.networkListener.photonView.isMine))) {
			if (time != 0)
				timer_WeaponAttChange_Force = (float)PhotonNetwork.time + time;
		} else {
			if (time != 0)
				timer_WeaponAttChange_Force = Time.time + time;
		}
		b_onWeapon_Force = true;
		baseRootManager.weaponController.m_weaponcontrollerGrp.TransmitChangeForceShoot(force, abs, timer_WeaponAttChange_Force);
	}

	/// <summary>
	/// GetHitBySkill also calls this for attack speed, so that effect and the weapon fire-rate
	/// change share one timer, and the later call sets the expiry.
	/// </summary>
	public void DeployResult_onWeaponAttrChange_FireRate(float time, bool abs, float firerate) {
		if (GamePlaySingleton.b_ConnectNetwork && (GamePlaySingleton.m_baseRootManager == baseRootManager || (baseRootManager.b_IamAI && baseRootManager.networkListener.photonView.isMine))) {
			if (time != 0)
				timer_WeaponAttChange_FireRate = (float)PhotonNetwork.time + time;
		} else {
			if (time != 0)
				timer_WeaponAttChange_FireRate = Time.time + time;
		}
		b_onWeapon_FireRate = true;
		baseRootManager.weaponController.m_weaponcontrollerGrp.TransmitChangeFireRate(firerate, abs, timer_WeaponAttChange_FireRate);
	}

	public void DeployResult_onWeaponAttrChange_ReloadTime(float time, bool abs, float reloattime) {
		if (GamePlaySingleton.b_ConnectNetwork && (GamePlaySingleton.m_baseRootManager == baseRootManager || (baseRootManager.b_IamAI && baseRootManager.networkListener.photonView.isMine))) {
			if (time != 0)
				timer_WeaponAttChange_ReloadTime = (float)PhotonNetwork.time + time;
		} else {
			if (time != 0)
				timer_WeaponAttChange_ReloadTime = Time.time + time;
		}
		b_onWeapon_ReloadTime = true;
		baseRootManager.weaponController.m_weaponcontrollerGrp.TransmitChangeReloadTime(reloattime, abs, timer_WeaponAttChange_ReloadTime);
	}

	public void DeployResult_onAntiPlayerStatus(bool antiInvisiable, bool clearall) {
	}

	/// <summary>
	/// Invisibility also sets b_HoldFire, so the character holds fire while it lasts. The local
	/// player's character or an AI transmits the state with both breakable flags as 1 or 0, and a
	/// time of 0 keeps the previous expiry.
	/// </summary>
	public void DeployResult_onCharacterInvisiable(float time, bool pessivebreakable, bool activebreakable) {
		baseRootManager.b_Skill_ForceInvisiable = true;
		baseRootManager.b_Skill_PessiveBreakable = pessivebreakable;
		baseRootManager.b_Skill_ActiveBreakable = activebreakable;
		if (baseRootManager.b_Skill_ForceInvisiable)
			baseRootManager.b_HoldFire = true;
		if (GamePlaySingleton.b_ConnectNetwork && (GamePlaySingleton.m_baseRootManager == baseRootManager || baseRootManager.b_IamAI)) {
			baseRootManager.transmitController.TransmitCharacterInvisiableChange(1, pessivebreakable ? 1 : 0, activebreakable ? 1 : 0);
			if (time != 0)
				timer_InvisiableStatusChange = (float)PhotonNetwork.time + time;
		} else {
			if (time != 0)
				timer_InvisiableStatusChange = GamePlaySingleton.b_ConnectNetwork ? (float)PhotonNetwork.time + time : Time.time + time;
		}
    }

	private void FinishCountDownForMoveSpeedChange()
    {
		// On a networked copy owned by another client nothing is reverted; a missing
		// networkListener converts to false and does not cause the skip.
		if (GamePlaySingleton.b_ConnectNetwork && baseRootManager.networkListener && !baseRootManager.networkListener.photonView.isMine)
			return;
        // Restores the captured speed as an absolute value, undoing relative and absolute changes
        // alike.
        baseRootManager.movementController.OverrideMoveSpeed(initialMoveSpeed, true);

        // Every ScenePropComponent object found under this transform goes back to the VFX pool,
        // whatever effect spawned it.
        if (transform.GetComponentInChildren<ScenePropComponent>())
        {
            ScenePropComponent[] comps = transform.GetComponentsInChildren<ScenePropComponent>();
            for (int i = 0; i < comps.Length; i++)
            {
                if (comps[i])
                    ObjectPoolSingleton.DespawnObject(PoolType._VFX, comps[i].gameObject);
            }
        }
        // The dizzy overlay is UI, so only the local player's character hides it.
        if (GamePlaySingleton.m_baseRootManager == baseRootManager)
            baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_Dizzy(false, 0f);
	}

	private void FinishCountDownForSuperStatusChange()
	{
		// A character that died during the effect stays DEAD instead of being reset to NORMAL.
		if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD) {
			return;
		}
		baseRootManager.characterstatus = FightingCharacterStatus.NORMAL;
		baseRootManager.effectController.ShowHideSupperVFX(false, 0);
		// Sends NORMAL with a 0 expiry so other clients clear the status too.
		if (GamePlaySingleton.b_ConnectNetwork && (GamePlaySingleton.m_baseRootManager == baseRootManager || baseRootManager.b_IamAI)) {
			baseRootManager.transmitController.TransmitCharacterStatusChange((int)FightingCharacterStatus.NORMAL, 0);
		}
	}

	private void FinishCountDownForInvisiableStatusChange()
	{
		// Same guard as for super status, so death is not undone by ending invisibility.
		if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD) {
			return;
		}
		baseRootManager.b_Skill_ForceInvisiable = false;
		baseRootManager.b_HoldFire = false;
		if (GamePlaySingleton.b_ConnectNetwork && (GamePlaySingleton.m_baseRootManager == baseRootManager || baseRootManager.b_IamAI)) {
			baseRootManager.transmitController.TransmitCharacterInvisiableChange(0, 0, 0);
		}
	}

	private void FinishCountDownForTransformChange_Scale()
	{
		// Restores a uniform scale from initialScale (1.2 gives (1.2, 1.2, 1.2)) on every client,
		// without the ownership check used when the scale was deployed.
		baseRootManager.m_CharacterMain.transform.localScale = Vector3.one * baseRootManager.mainController.initialScale;
		if (GamePlaySingleton.b_ConnectNetwork && (GamePlaySingleton.m_baseRootManager == baseRootManager || baseRootManager.b_IamAI)) {
			baseRootManager.transmitController.TransmitCharacterTranformChange_Scale(0, Vector3.one * baseRootManager.mainController.initialScale);
		}
	}

	private void FinishCountDownForWeaponAttChange_Damage()
	{
		// Sends the revert with value 0 and expiry 0, then clears the flag so a second expiry or
		// reset does nothing.
		if (b_onWeapon_Damage) {
			baseRootManager.weaponController.m_weaponcontrollerGrp.TransmitChangeDamage(0, false, 0);
			b_onWeapon_Damage = false;
		}
	}

	private void FinishCountDownForWeaponAttChange_Ammo()
	{
		if (b_onWeapon_Ammo) {
			baseRootManager.weaponController.m_weaponcontrollerGrp.TransmitChangeAmmo(0, false, 0);
			b_onWeapon_Ammo = false;
		}
	}

	private void FinishCountDownForWeaponAttChange_Force()
	{
		if (b_onWeapon_Force) {
			baseRootManager.weaponController.m_weaponcontrollerGrp.TransmitChangeForceShoot(0, false, 0);
			b_onWeapon_Force = false;
		}
	}

	private void FinishCountDownForWeaponAttChange_FireRate()
	{
		if (b_onWeapon_FireRate) {
			baseRootManager.weaponController.m_weaponcontrollerGrp.TransmitChangeFireRate(0, true, 0);
			b_onWeapon_FireRate = false;
		}
	}

	private void FinishCountDownForWeaponAttChange_ReloadTime()
	{
		if (b_onWeapon_ReloadTime) {
			baseRootManager.weaponController.m_weaponcontrollerGrp.TransmitChangeReloadTime(0, false, 0);
			b_onWeapon_ReloadTime = false;
		}
	}
}
