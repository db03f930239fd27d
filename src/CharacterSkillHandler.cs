/*
 * Casts a character's skills, picked by a status code: -1 for the normal skill, -2 for the
 * charge-full skill, and 0 to 2 for one of the three escape slots. PreCheck_SkillExcuteCondition
 * applies a cooldown, then either deploys the skill at once or queues it as a DelaySkillResult.
 * The passive checks later deploy queued entries when their trigger fires. DeploySkillLocally
 * writes the chosen attribute into crrtSkillResult, then applies its stat effects, spawns its
 * extra prefab, plays its FX and plays its audio. The spawn and tag helpers read crrtSkillResult,
 * so they act on the skill deployed most recently. Each action runs locally first and is then
 * forwarded through NetworkPlayer when more than one player is in the room.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CharacterSkillHandler : MonoBehaviour
{
	/// <summary>
	/// Skill used for status -1; TransmitDeployDelaySkill also overwrites it with a queued entry's
	/// attribute, and later normal casts keep using that attribute.
	/// </summary>
	public SkillAttribute skillResult;
	/// <summary>
	/// Skills used for statuses 0 and up; Start replaces this with a new three-slot array, so only
	/// indices 0 to 2 exist and any value assigned in the Inspector is discarded.
	/// </summary>
	public SkillAttribute[] escape_SkillResult;

	[SerializeField]
	[Header("---------- 蓄力MAX技能相关信息 -------------------")]
	public AntiHeroChargeFullSkillBase antichargeFullSkillBase;
	/// <summary>
	/// Skill used for status -2.
	/// </summary>
	public SkillAttribute skillResult_ChargeFull;
	/// <summary>
	/// Absolute time after which the next cast passes the cooldown gate; it is compared with
	/// PhotonNetwork.time when connected and with Time.time otherwise.
	/// </summary>
	public float timer;

	/// <summary>
	/// Attribute picked by the latest DeploySkillLocally call; SpawnExtraPrefabLocally,
	/// TransmitSpawnLittleAnimalLocally and the Check helpers all read it.
	/// </summary>
	public SkillAttribute crrtSkillResult;

	/// <summary>
	/// Queued skills waiting for a passive trigger; an entry with delayTimer 0 is treated as
	/// expired.
	/// </summary>
	public List<DelaySkillResult> DelayExecuteSkillResultList;

	/// <summary>
	/// Damage last passed to ChargingSkillPower; it becomes the health change for triggered,
	/// non-immediate skills.
	/// </summary>
	public int pendingStatus_damage;

	NetworkPlayer networkplayer;
	ROOTPlayerManager rootplayermanager;
	CharacterSkillResultController m_skillresulthandler;

	void Start ()
	{
		// Both components are looked up on the root object; without a ROOTPlayerManager there, the
		// next line throws.
		networkplayer = transform.root.GetComponent<NetworkPlayer> ();
		rootplayermanager = transform.root.GetComponent<ROOTPlayerManager> ();
		m_skillresulthandler = rootplayermanager.characterskillresultctl;

		escape_SkillResult = new SkillAttribute[3];

		DelayExecuteSkillResultList = new List<DelaySkillResult> ();
	}
	
	void Update ()
	{
		// Removes at most one expired entry per frame and returns straight away, so the foreach
		// never continues over the list it just changed. Example: an entry with delayTimer 12.5 is
		// dropped on the first frame where the clock reads more than 12.5.
		if (DelayExecuteSkillResultList != null) {
			if (DelayExecuteSkillResultList.Count > 0) {
				foreach (var item in DelayExecuteSkillResultList) {
					// Uses the same clock that PendingDeploySkill used when it stamped the entry.
					if (GamePlaySingleton.b_ConnectNetwork) {
						if (PhotonNetwork.time > item.delayTimer && item.delayTimer != 0) {
							if (PhotonNetwork.time > item.delayTimer && item.delayTimer != 0) {
								item.delayTimer = 0;
								DelayExecuteSkillResultList.Remove (item);
								return;
							}
						}
					} else {
						if (Time.time > item.delayTimer && item.delayTimer != 0) {
							if (Time.time > item.delayTimer && item.delayTimer != 0) {
								item.delayTimer = 0;
								DelayExecuteSkillResultList.Remove (item);
								return;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// For each queued entry whose trigger is active and whose execute condition includes death,
	/// marks it in state and deploys it by its list index; the entry stays in the list until Update
	/// expires it.
	/// </summary>
	public void CheckPessiveSkill_Death ()
	{
		if (DelayExecuteSkillResultList != null) {
			for (int i = 0; i < DelayExecuteSkillResultList.Count; i++) {
				if (DelayExecuteSkillResultList [i].skillAttribute.TriggerCondition.active) {
					if (DelayExecuteSkillResultList [i].skillAttribute.ExecuteCondition.b_onDeath) {
						DelayExecuteSkillResultList [i].b_inState = true;
						TransmitDeployDelaySkill (i);
					}
				}
			}
		}
	}

	/// <summary>
	/// Same scan as the death check, but selects entries that are flagged for b_onDamaged.
	/// </summary>
	public void CheckPessiveSkill_DamageOther (int damage)
	{
		if (DelayExecuteSkillResultList != null) {
			for (int i = 0; i < DelayExecuteSkillResultList.Count; i++) {
				if (DelayExecuteSkillResultList [i].skillAttribute.TriggerCondition.active) {
					if (DelayExecuteSkillResultList [i].skillAttribute.ExecuteCondition.b_onDamaged) {
						DelayExecuteSkillResultList [i].b_inState = true;
						TransmitDeployDelaySkill (i);
					}
				}
			}
		}
	}

	/// <summary>
	/// Same scan, but selects entries that are flagged for movement.
	/// </summary>
	public void CheckPessiveSkill_OnMove ()
	{
		if (DelayExecuteSkillResultList != null) {
			for (int i = 0; i < DelayExecuteSkillResultList.Count; i++) {
				if (DelayExecuteSkillResultList [i].skillAttribute.TriggerCondition.active) {
					if (DelayExecuteSkillResultList [i].skillAttribute.ExecuteCondition.b_onMove) {
						DelayExecuteSkillResultList [i].b_inState = true;
						TransmitDeployDelaySkill (i);
					}
				}
			}
		}
	}

	/// <summary>
	/// Same scan, but selects entries that are flagged for firing.
	/// </summary>
	public void CheckPessiveSkill_OnFire ()
	{
		if (DelayExecuteSkillResultList != null) {
			for (int i = 0; i < DelayExecuteSkillResultList.Count; i++) {
				if (DelayExecuteSkillResultList [i].skillAttribute.TriggerCondition.active) {
					if (DelayExecuteSkillResultList [i].skillAttribute.ExecuteCondition.b_onFire) {
						DelayExecuteSkillResultList [i].b_inState = true;
						TransmitDeployDelaySkill (i);
					}
				}
			}
		}
	}

	/// <summary>
	/// Taking damage ends a passive-breakable forced invisibility and allows firing again;
	/// otherwise nothing changes.
	/// </summary>
	public void CheckPessiveSkill_Damage ()
	{
		if (rootplayermanager.b_Skill_PessiveBreakable) {
			if (rootplayermanager.b_Skill_ForceInvisiable) {
				rootplayermanager.b_Skill_ForceInvisiable = false;
				rootplayermanager.b_HoldFire = false;
			}
		}
	}

	//检查技能释放条件
	public void PreCheck_SkillExcuteCondition (int status)
	{
		// Maps the status code to a skill; a status below -2 or above 2 indexes outside the
		// three-slot escape array and throws.
		SkillAttribute result = skillResult;
		if (status == -1) {
			result = skillResult;
		} else if (status == -2) {
			result = skillResult_ChargeFull;
		} else {
			result = escape_SkillResult [status];
		}

		// The Escape_ChickenDinner battle type skips the cooldown gate entirely; in every other
		// mode a cast made before timer passes returns without doing anything.
		if (PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Escape_ChickenDinner) {
			if (GamePlaySingleton.b_ConnectNetwork) {
				// A charge-full cast clears the charge points and tier, and any other cast lowers
				// the tier by one if it is above zero. The cooldown then restarts from now: with
				// CD 5 at time 100, the next cast passes after 105.
				if (timer < PhotonNetwork.time) {
					if (status == -2) {
						antichargeFullSkillBase.crrtDamagePoint = 0;
						antichargeFullSkillBase.crrtPointTier = 0;
					}
					if (antichargeFullSkillBase.crrtPointTier > 0) {
						antichargeFullSkillBase.crrtPointTier -= 1;
					}
					// PhotonNetwork.time is a double, so it is narrowed to float to fit timer.
					timer = (float)PhotonNetwork.time + (float)antichargeFullSkillBase.CD;
				} else {
					return;
				}
			} else {
				if (timer < Time.time) {
					if (status == -2) {
						antichargeFullSkillBase.crrtDamagePoint = 0;
						antichargeFullSkillBase.crrtPointTier = 0;
					}
					if (antichargeFullSkillBase.crrtPointTier > 0) {
						antichargeFullSkillBase.crrtPointTier -= 1;
					}
					timer = Time.time + (float)antichargeFullSkillBase.CD;
				} else {
					return;
				}
			}
		}

		// Skills not flagged b_immediately are queued, and wait for a passive check to fire them.
		if (!result.ExecuteCondition.b_immediately) {
			TransmitPendingDeploySkill (status);
		} else {
			TransmitDeploySkill (status);
		}
	}

	//延迟等待释放技能
	public void TransmitPendingDeploySkill (int status)
	{
		// Queues locally first, then sends the same status to the other peers only when connected
		// and not alone in the room.
		PendingDeploySkill (status);
		if (GamePlaySingleton.b_ConnectNetwork) {
			if (PhotonNetwork.playerList.Length > 1) {
				networkplayer.TransmitPendingDeploySkill (status);
			}
		}
	}

	//延迟等待释放技能
	public void PendingDeploySkill (int status)
	{
		// Uses the same status mapping as PreCheck_SkillExcuteCondition.
		SkillAttribute result = skillResult;
		if (status == -1) {
			result = skillResult;
		} else if (status == -2) {
			result = skillResult_ChargeFull;
		} else {
			result = escape_SkillResult [status];
		}

		// The entry expires CD seconds after queueing, using the charge-full skill's CD. Example:
		// queued at time 40 with CD 8, Update drops it once the clock passes 48.
		DelayExecuteSkillResultList.Add (new DelaySkillResult{

			skillAttribute = result,
			delayTimer = (GamePlaySingleton.b_ConnectNetwork ? (float)PhotonNetwork.time : Time.time) + (float)antichargeFullSkillBase.CD

		});
	}

	//准备释放技能
	public void TransmitDeployDelaySkill (int index)
	{
		// Copies the queued attribute into skillResult so that DeploySkillLocally(-1) deploys it;
		// the index, not the attribute, is what peers receive.
		skillResult = DelayExecuteSkillResultList [index].skillAttribute;
		DeploySkillLocally (-1);
		if (GamePlaySingleton.b_ConnectNetwork) {
			if (PhotonNetwork.playerList.Length > 1) {
				networkplayer.TransmitDeployDelayHeroSkill (index);
			}
		}
	}

	//准备释放技能
	public void TransmitDeploySkill (int status = -1)
	{
		// Deploys locally before sending; escape-slot statuses (0 and up) use a separate network
		// call from the -1 and -2 statuses.
		DeploySkillLocally (status);

		//同步动作准备
		if (GamePlaySingleton.b_ConnectNetwork) {
			if (PhotonNetwork.playerList.Length > 1) {
				if (status >= 0) {
					networkplayer.TransmitEscapeDeployHeroSkillGroup (status);
				} else {
					networkplayer.TransmitDeployHeroSkill (status);
				}
			}
		}
	}
	
	//成功却发释放
	public void DeploySkillLocally (int status = -1)
	{
		// Same status mapping; the Unity null check below stops a missing or destroyed attribute
		// before any effect is applied.
		if (status == -1) {
			crrtSkillResult = skillResult;
		} else if (status == -2) {
			crrtSkillResult = skillResult_ChargeFull;
		} else {
			crrtSkillResult = escape_SkillResult [status];
		}
        
		if (!crrtSkillResult) {
			return;
		}

		// Effects go to this player's own result controller, unless the skill targets the fire
		// target; in that case they go to the locked target's controller, which needs
		// m_LockingTarget to be set.
		CharacterSkillResultController m_exetarget = rootplayermanager.characterskillresultctl;

		if (crrtSkillResult.ExecuteTarget.fireTarget)
		{
			m_exetarget = rootplayermanager.m_LockingTarget.root.GetComponent<ROOTPlayerManager> ().characterskillresultctl;
		}

		// Triggered, non-immediate skills heal or damage by the recorded pendingStatus_damage; all
		// other skills use the configured Changeto amount.
		if (crrtSkillResult.itemAttribute.b_OnHealth) {
			if(crrtSkillResult.TriggerCondition.active && !crrtSkillResult.ExecuteCondition.b_immediately)
			{
				m_exetarget.DeployResult_onHealth (crrtSkillResult.itemAttribute._Health.ChangetoLastTime, crrtSkillResult.itemAttribute._Health.ChangetoAbsolutely , pendingStatus_damage);
			}
			else
			{
				m_exetarget.DeployResult_onHealth (crrtSkillResult.itemAttribute._Health.ChangetoLastTime, crrtSkillResult.itemAttribute._Health.ChangetoAbsolutely , crrtSkillResult.itemAttribute._Health.Changeto);
			}


		}
		// Speed, transform and weapon changes are only sent when their duration is nonzero.
		if (crrtSkillResult.itemAttribute.b_OnMoveSpeed) {
			if (crrtSkillResult.itemAttribute._MoveSpeed.ChangetoLastTime != 0) {
                
				m_exetarget.DeployResult_onMoveSpeed (crrtSkillResult.itemAttribute._MoveSpeed.ChangetoLastTime, crrtSkillResult.itemAttribute._MoveSpeed.ChangetoAbsolutely, crrtSkillResult.itemAttribute._MoveSpeed.Changeto);
			}
		}
		if (crrtSkillResult.itemAttribute.b_OnAttackSpeed) {
			if (crrtSkillResult.itemAttribute._AttackSpeed.ChangetoLastTime != 0) {
                
				m_exetarget.DeployResult_onAttackSpeed (crrtSkillResult.itemAttribute._AttackSpeed.ChangetoLastTime, crrtSkillResult.itemAttribute._AttackSpeed.ChangetoAbsolutely, crrtSkillResult.itemAttribute._AttackSpeed.Changeto);
			}
		}
		// The super state and invisibility are checked separately, so one skill can grant both.
		if (crrtSkillResult.itemAttribute.b_OnCharacterStatus) {
			if (crrtSkillResult.itemAttribute._characterstatus._characterSuper) {
                
				m_exetarget.DeployResult_onCharacterStatus (crrtSkillResult.itemAttribute._characterstatus.LastTime, FightingCharacterStatus.SUPER);
			}
			if (crrtSkillResult.itemAttribute._characterstatus._characterInvisiable) {
                
				m_exetarget.DeployResult_onCharacterInvisiable (crrtSkillResult.itemAttribute._characterstatus.LastTime, crrtSkillResult.itemAttribute._characterstatus.b_pessiveBreakable, crrtSkillResult.itemAttribute._characterstatus.b_activeBreakable);
			}
		}
		if (crrtSkillResult.itemAttribute.b_OnTransformChange) {
			if (crrtSkillResult.itemAttribute._TransformChange.LastTime != 0) {
                
				m_exetarget.DeployResult_onTransformChange (crrtSkillResult.itemAttribute._TransformChange.LastTime, crrtSkillResult.itemAttribute._TransformChange.ChangetoPos, crrtSkillResult.itemAttribute._TransformChange.ChangetoRot, crrtSkillResult.itemAttribute._TransformChange.ChangetoScale);
			}
		}
		if (crrtSkillResult.itemAttribute.b_OnWeaponAttribute) {
			if (crrtSkillResult.itemAttribute._WeaponAttribute.LastTime != 0) {
				// Each weapon stat is sent when its absolute flag is set or its change is nonzero,
				// so an absolute change to 0 is still applied, while a relative change of 0 is
				// skipped.
				if (crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_Damage || crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoDamage != 0) {
					m_exetarget.DeployResult_onWeaponAttrChange_Damage (crrtSkillResult.itemAttribute._WeaponAttribute.LastTime, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_Damage, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoDamage);
				}
				if (crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_Ammo || crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAmmo != 0) {
					m_exetarget.DeployResult_onWeaponAttrChange_Ammo (crrtSkillResult.itemAttribute._WeaponAttribute.LastTime, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_Ammo, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAmmo);
				}
				if (crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_Force || crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoForce != 0) {
					m_exetarget.DeployResult_onWeaponAttrChange_Force (crrtSkillResult.itemAttribute._WeaponAttribute.LastTime, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_Force, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoForce);
				}
				if (crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_FireRate || crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoFireRate != 0) {
					m_exetarget.DeployResult_onWeaponAttrChange_FireRate (crrtSkillResult.itemAttribute._WeaponAttribute.LastTime, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_FireRate, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoFireRate);
				}
				if (crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_ReloadTime || crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoReloadTime != 0) {
					m_exetarget.DeployResult_onWeaponAttrChange_ReloadTime (crrtSkillResult.itemAttribute._WeaponAttribute.LastTime, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoAbsolutely_ReloadTime, crrtSkillResult.itemAttribute._WeaponAttribute.ChangetoReloadTime);
				}
			}
		}

		if (crrtSkillResult.itemAttribute.b_OnAntiPlayerStatus) {
            
			m_exetarget.DeployResult_onAntiPlayerStatus (crrtSkillResult.itemAttribute._AntiPlayerStatus.b_AntiInvisiable, crrtSkillResult.itemAttribute._AntiPlayerStatus.b_ClearAllSkill);
		}

		// Spawn position priority: on-self beats the locked target, which beats the firing target;
		// the configured offset is added in every case.
		if (crrtSkillResult._onExtraPrefab) {
			Vector3 spawnpointPos = rootplayermanager.m_FiringTarget.position + crrtSkillResult._extraprefab.offset;
			if (rootplayermanager.m_LockingTarget != null) {
				spawnpointPos = rootplayermanager.m_LockingTarget.position + crrtSkillResult._extraprefab.offset;
			}
			if (crrtSkillResult._extraprefab.spawn_OnSelf) {
				spawnpointPos = rootplayermanager.m_Character.position + crrtSkillResult._extraprefab.offset;
			}

			// Stays -1 unless the locked target's root carries a MulitplePlayerFightingStatus, in
			// which case that status supplies the owner id.
			int targetId = -1;
			if (rootplayermanager.m_LockingTarget != null && rootplayermanager.m_LockingTarget.root.GetComponent<MulitplePlayerFightingStatus> ()) {
				targetId = rootplayermanager.m_LockingTarget.root.GetComponent<MulitplePlayerFightingStatus> ().playerstatus.Obm_ownerId;
			}
			// A positive delay spawns through a coroutine; the position and target id are fixed
			// here, at deploy time.
			if (crrtSkillResult._extraprefab.Delay > 0) {
				StartCoroutine (waitAmomentToSpawn (crrtSkillResult._extraprefab.Delay, spawnpointPos, targetId));
			} else {
				SpawnExtraPrefabLocally (spawnpointPos, targetId);
			}

		}
		// Null FX entries are skipped. An FXDestoryTime of 0 leaves the effect in the scene.
		if (crrtSkillResult._deployeffect.FX != null && crrtSkillResult._deployeffect.FX.Length > 0) {
			for (int i = 0; i < crrtSkillResult._deployeffect.FX.Length; i++) {
				if (crrtSkillResult._deployeffect.FX [i]) {
				
					GameObject fxPrefab = Instantiate (crrtSkillResult._deployeffect.FX [i], rootplayermanager.m_Character.position, Quaternion.identity) as GameObject;
					if (crrtSkillResult._deployeffect.FXDestoryTime != 0) {
						Destroy (fxPrefab, crrtSkillResult._deployeffect.FXDestoryTime);
					}
				}
			}
		}

		// Follow effects are parented to this character when the skill targets self, and to the
		// locked target's character otherwise; each is tagged as a scene prop if it is not already
		// one.
		if (crrtSkillResult._deployeffect.FollowTargetFX != null && crrtSkillResult._deployeffect.FollowTargetFX.Length > 0) {
			for (int i = 0; i < crrtSkillResult._deployeffect.FollowTargetFX.Length; i++) {
				GameObject fxPrefab = Instantiate (crrtSkillResult._deployeffect.FollowTargetFX [i], rootplayermanager.m_Character.position, Quaternion.identity) as GameObject;
				if (crrtSkillResult.ExecuteTarget.self) {
					fxPrefab.transform.parent = rootplayermanager.m_Character;
				} else {
					fxPrefab.transform.parent = rootplayermanager.m_LockingTarget.root.GetComponent<ROOTPlayerManager> ().m_Character;
				}

				if (!fxPrefab.GetComponent<ScenePropComponent> ()) {
					fxPrefab.AddComponent<ScenePropComponent> ();
				}
				if (crrtSkillResult._deployeffect.FXDestoryTime != 0) {
					Destroy (fxPrefab, crrtSkillResult._deployeffect.FXDestoryTime);
				}
			}
		}

		if (crrtSkillResult._deployeffect.Audio != null && crrtSkillResult._deployeffect.Audio.Length > 0 && crrtSkillResult._deployeffect.Audio.Length > 0) {
			// Random.Range with int arguments excludes the upper bound, so any clip index from 0
			// to Length-1 can be picked.
			AudioSource.PlayClipAtPoint (crrtSkillResult._deployeffect.Audio [UnityEngine.Random.Range (0, crrtSkillResult._deployeffect.Audio.Length)], transform.position);
		}
	}

	public void SpawnExtraPrefabLocally (Vector3 targetPos, int targetId)
	{
		// Shakes the main camera when the skill names a shake animation.
		if (!string.IsNullOrEmpty (crrtSkillResult.camShakeAnimName)) {
			rootplayermanager.gameplaymanager.cameramain.PlayShakeCam (crrtSkillResult.camShakeAnimName, crrtSkillResult.camShakeAnimTime);
		}

		GameObject spawnPrefab = null;
		// Little-animal prefabs are not instantiated here. They are sent through
		// TransmitSyncLittleAnimals, once at the target and once more for each duplicate offset,
		// so spawnPrefab stays null and the method returns below.
		if (crrtSkillResult._extraprefab.obj.GetComponent<LittleAnimalTargetHandler> ()) {
			rootplayermanager.TransmitSyncLittleAnimals (targetPos, targetId);

			if (crrtSkillResult._extraprefab.duplicatePrefab != null && crrtSkillResult._extraprefab.duplicatePrefab.Length != 0) {
				foreach (var item in crrtSkillResult._extraprefab.duplicatePrefab) {
					rootplayermanager.TransmitSyncLittleAnimals (targetPos + item, targetId);
				}
			}
		} else {
			if (!crrtSkillResult._extraprefab.obj.GetComponent<LittleAnimalTargetHandler> ()) {
				// The default rotation is Quaternion.Euler(Vector3.down); facingFollow copies the
				// facing transform's rotation instead.
				Quaternion targetRotation = Quaternion.Euler (Vector3.down);
				if (crrtSkillResult._extraprefab.facingFollow) {
					targetRotation = rootplayermanager.m_FacingMain.transform.rotation;
				}
				// Roots tagged Enemy use the remote variant of the prefab when one is set.
				if (crrtSkillResult._extraprefab.obj_remote != null && transform.root.tag == "Enemy") {
					spawnPrefab = Instantiate (crrtSkillResult._extraprefab.obj_remote, targetPos, targetRotation);
				} else {
					spawnPrefab = Instantiate (crrtSkillResult._extraprefab.obj, targetPos, targetRotation);
				}
			}
		}

		if (!spawnPrefab) {
			return;
		}

		// Sets the owner and the damage type, lets the Check helpers write the target and ignore
		// tags, and only then calls ResetBullet, so the bullet starts with the final tags.
		if (spawnPrefab.GetComponent<BulletBaseManager> ()) {
			BulletBaseManager baseManager = spawnPrefab.GetComponent<BulletBaseManager> ();		
			baseManager.Owner = transform.root.gameObject;
			baseManager.ownerActor = rootplayermanager.GetComponent<Actor> ();

			baseManager.damageType = 1;

			if (baseManager.damageBase) {
				CheckDamageBase (baseManager.damageBase);
			}
			if (baseManager.weaponBase) {
				CheckWeaponBase (baseManager.weaponBase);
			}
			if (baseManager.itemBase) {
				CheckItemBase (baseManager.itemBase);
			}

			baseManager.ResetBullet ();
		}
		// Registration runs when any child holds an ExtraPrefabBaseHandler, not only when the root
		// object does.
		if (spawnPrefab.GetComponentInChildren<ExtraPrefabBaseHandler> ()) {
			CheckExtraPrefabBase (spawnPrefab);
		}
		
	}

	/// <summary>
	/// Spawns one little animal, choosing at random from duplicateObjs when that list is non-empty.
	/// It gives the animal the given PhotonView id in networked multi-player play, so that every
	/// client refers to the same view.
	/// </summary>
	public void TransmitSpawnLittleAnimalLocally (int photonviewid, Vector3 targetPos, int targetId)
	{
		GameObject selectedPrefab = crrtSkillResult._extraprefab.obj;

		if (crrtSkillResult._extraprefab.duplicateObjs != null && crrtSkillResult._extraprefab.duplicateObjs.Length > 0) {
			selectedPrefab = crrtSkillResult._extraprefab.duplicateObjs [UnityEngine.Random.Range (0, crrtSkillResult._extraprefab.duplicateObjs.Length)];
		}

		GameObject spawnPrefab = Instantiate (selectedPrefab, targetPos, Quaternion.Euler (Vector3.down)) as GameObject;

		if (crrtSkillResult._extraprefab.b_chaseTarget) {		
			// When b_chaseTarget is set, the prefab is expected to carry a
			// LittleAnimalTargetHandler; the animal chases the locked target and is registered
			// with the player manager.
			LittleAnimalTargetHandler baseManager = spawnPrefab.GetComponent<LittleAnimalTargetHandler> ();

			baseManager.m_Target = rootplayermanager.m_LockingTarget;

			rootplayermanager.AddLittleAnimalInScene (baseManager);

			if (GamePlaySingleton.b_ConnectNetwork) {
				if (PhotonNetwork.playerList.Length > 1) {
					PhotonView setingphotonview = baseManager.GetComponent<PhotonView> ();
					setingphotonview.viewID = photonviewid;
				}
			}
		}

		if (spawnPrefab.GetComponent<BulletBaseManager> ()) {
			BulletBaseManager baseManager = spawnPrefab.GetComponent<BulletBaseManager> ();		
			baseManager.Owner = transform.root.gameObject;
			baseManager.ownerActor = rootplayermanager.GetComponent<Actor> ();

			baseManager.damageType = 1;

			// Enemy-side copies get the remote materials when they are configured.
			if (transform.root.tag == "Enemy") {
				if (crrtSkillResult._extraprefab.MatOnRemote != null) {
					baseManager.OverrideMaterials (crrtSkillResult._extraprefab.MatOnRemote);
				}
			}

			if (baseManager.damageBase) {
				CheckDamageBase (baseManager.damageBase);
			}
			if (baseManager.weaponBase) {
				CheckWeaponBase (baseManager.weaponBase);
			}
			if (baseManager.itemBase) {
				CheckItemBase (baseManager.itemBase);
			}

			baseManager.ResetBullet ();
		}
	}

	/// <summary>
	/// Sets the damage's target and ignore tags relative to this root's side: _onEnemy aims at the
	/// opposing tag and _onFriend at this root's own tag. Example: an Enemy root with _onEnemy and
	/// IgnoreTag {"Prop"} gets TargetTag {"Friend"} and IgnoreTag {"Prop","Enemy"}. Roots with any
	/// other tag keep their tags, but ResetBullet still runs.
	/// </summary>
	void CheckDamageBase (DamageBase damage)
	{
		if (transform.root.tag == "Enemy") {
			if (crrtSkillResult._extraprefab._onEnemy) {
				damage.TargetTag = new string[]{ "Friend" };
				if (crrtSkillResult._extraprefab.IgnoreTag != null) {
					// The array has one extra slot, and the loop fills that last slot with the
					// root's own side.
					damage.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
					for (int i = 0; i < damage.IgnoreTag.Length; i++) {
						if (i < crrtSkillResult._extraprefab.IgnoreTag.Length) {
							damage.IgnoreTag [i] = crrtSkillResult._extraprefab.IgnoreTag [i];
						} else {
							damage.IgnoreTag [i] = "Enemy";
						}
					}
				} else {
					damage.IgnoreTag = new string[]{ "Enemy" };
				}
				// When _onFriend is set as well as _onEnemy, the ignore list is cleared, so no tag
				// is ignored.
				if (crrtSkillResult._extraprefab._onFriend) {
					damage.IgnoreTag = null;
				}
			} else if (crrtSkillResult._extraprefab._onFriend) {
				damage.TargetTag = new string[]{ "Enemy" };
				if (crrtSkillResult._extraprefab.IgnoreTag != null) {
					damage.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
					for (int i = 0; i < damage.IgnoreTag.Length; i++) {
						if (i < crrtSkillResult._extraprefab.IgnoreTag.Length) {
							damage.IgnoreTag [i] = crrtSkillResult._extraprefab.IgnoreTag [i];
						} else {
							damage.IgnoreTag [i] = "Friend";
						}
					}
				} else {
					damage.IgnoreTag = new string[]{ "Friend" };
				}
			}
		} else if (transform.root.tag == "Friend") {
			if (crrtSkillResult._extraprefab._onEnemy) {
				damage.TargetTag = new string[]{ "Enemy" };
				if (crrtSkillResult._extraprefab.IgnoreTag != null) {
					damage.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
					for (int i = 0; i < damage.IgnoreTag.Length; i++) {
						if (i < crrtSkillResult._extraprefab.IgnoreTag.Length) {
							damage.IgnoreTag [i] = crrtSkillResult._extraprefab.IgnoreTag [i];
						} else {
							damage.IgnoreTag [i] = "Friend";
						}
					}
				} else {
					damage.IgnoreTag = new string[]{ "Friend" };
				}
				if (crrtSkillResult._extraprefab._onFriend) {
					damage.IgnoreTag = null;
				}
			} else if (crrtSkillResult._extraprefab._onFriend) {
				damage.TargetTag = new string[]{ "Friend" };
				if (crrtSkillResult._extraprefab.IgnoreTag != null) {
					damage.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
					for (int i = 0; i < damage.IgnoreTag.Length; i++) {
						if (i < crrtSkillResult._extraprefab.IgnoreTag.Length) {
							damage.IgnoreTag [i] = crrtSkillResult._extraprefab.IgnoreTag [i];
						} else {
							damage.IgnoreTag [i] = "Enemy";
						}
					}
				} else {
					damage.IgnoreTag = new string[]{ "Enemy" };
				}
			}
		}

		// Runs after the tags are written, so the reset uses them.
		damage.ResetBullet ();
	}

	/// <summary>
	/// Hands the item to the gameplay manager before its target tag is set; _onEnemy takes priority
	/// over _onFriend, and no ignore list is written.
	/// </summary>
	void CheckItemBase (ItemBase item)
	{
		rootplayermanager.gameplaymanager.SpawnItemLocally (item);
		if (transform.root.tag == "Enemy") {
			if (crrtSkillResult._extraprefab._onEnemy) {
				item.TargetTag = new string[]{ "Friend" };
			} else if (crrtSkillResult._extraprefab._onFriend) {
				item.TargetTag = new string[]{ "Enemy" };
			}
		} else if (transform.root.tag == "Friend") {
			if (crrtSkillResult._extraprefab._onEnemy) {
				item.TargetTag = new string[]{ "Enemy" };
			} else if (crrtSkillResult._extraprefab._onFriend) {
				item.TargetTag = new string[]{ "Friend" };
			}
		}
	}

	/// <summary>
	/// Applies the same side-relative target and ignore rules as CheckDamageBase, but without
	/// calling a reset.
	/// </summary>
	void CheckWeaponBase (WeaponBase weapon)
	{
		if (transform.root.tag == "Enemy") {
			if (crrtSkillResult._extraprefab._onEnemy) {
				weapon.TargetTag = new string[]{ "Friend" };
				if (crrtSkillResult._extraprefab.IgnoreTag != null) {
					weapon.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
					for (int i = 0; i < weapon.IgnoreTag.Length; i++) {
						if (i < crrtSkillResult._extraprefab.IgnoreTag.Length) {
							weapon.IgnoreTag [i] = crrtSkillResult._extraprefab.IgnoreTag [i];
						} else {
							weapon.IgnoreTag [i] = "Enemy";
						}
					}
				} else {
					weapon.IgnoreTag = new string[]{ "Enemy" };
				}
				if (crrtSkillResult._extraprefab._onFriend) {
					weapon.IgnoreTag = null;
				}
			} else if (crrtSkillResult._extraprefab._onFriend) {
				weapon.TargetTag = new string[]{ "Enemy" };
				if (crrtSkillResult._extraprefab.IgnoreTag != null) {
					weapon.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
					for (int i = 0; i < weapon.IgnoreTag.Length; i++) {
						if (i < crrtSkillResult._extraprefab.IgnoreTag.Length) {
							weapon.IgnoreTag [i] = crrtSkillResult._extraprefab.IgnoreTag [i];
						} else {
							weapon.IgnoreTag [i] = "Friend";
						}
					}
				} else {
					weapon.IgnoreTag = new string[]{ "Friend" };
				}
			}
		} else if (transform.root.tag == "Friend") {
			if (crrtSkillResult._extraprefab._onEnemy) {
				weapon.TargetTag = new string[]{ "Enemy" };
				if (crrtSkillResult._extraprefab.IgnoreTag != null) {
					weapon.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
					for (int i = 0; i < weapon.IgnoreTag.Length; i++) {
						if (i < crrtSkillResult._extraprefab.IgnoreTag.Length) {
							weapon.IgnoreTag [i] = crrtSkillResult._extraprefab.IgnoreTag [i];
						} else {
							weapon.IgnoreTag [i] = "Friend";
						}
					}
				} else {
					weapon.IgnoreTag = new string[]{ "Friend" };
				}
				if (crrtSkillResult._extraprefab._onFriend) {
					weapon.IgnoreTag = null;
				}
			} else if (crrtSkillResult._extraprefab._onFriend) {
				weapon.TargetTag = new string[]{ "Friend" };
				if (crrtSkillResult._extraprefab.IgnoreTag != null) {
					weapon.IgnoreTag = new string[crrtSkillResult._extraprefab.IgnoreTag.Length + 1];
					for (int i = 0; i < weapon.IgnoreTag.Length; i++) {
						if (i < crrtSkillResult._extraprefab.IgnoreTag.Length) {
							weapon.IgnoreTag [i] = crrtSkillResult._extraprefab.IgnoreTag [i];
						} else {
							weapon.IgnoreTag [i] = "Enemy";
						}
					}
				} else {
					weapon.IgnoreTag = new string[]{ "Enemy" };
				}
			}
		}
	}

	/// <summary>
	/// Marks the object as a scene prop and parents it to this character when it chases. It then
	/// gives every ExtraPrefabBaseHandler in its hierarchy this root as owner and registers each
	/// one with the player manager.
	/// </summary>
	void CheckExtraPrefabBase (GameObject obj)
	{
		if (!obj.GetComponent<ScenePropComponent> ()) {
			obj.AddComponent<ScenePropComponent> ();
		}

		if (crrtSkillResult._extraprefab.b_chaseTarget) {
			obj.transform.parent = rootplayermanager.m_Character;
		}

		ExtraPrefabBaseHandler[] extraPrefabList = obj.GetComponentsInChildren<ExtraPrefabBaseHandler> ();
		foreach (var item in extraPrefabList) {
			item.owner = transform.root.gameObject;
			rootplayermanager.AddSceneProps (item);
		}
	}

	/// <summary>
	/// The position is captured at deploy time, but crrtSkillResult is read when the wait ends, so
	/// the skill deployed last at that moment decides what spawns.
	/// </summary>
	IEnumerator waitAmomentToSpawn (float delay, Vector3 targetPos, int targetId = -1)
	{
		yield return new WaitForSeconds (delay);
		SpawnExtraPrefabLocally (targetPos, targetId);
	}
		
	public void ChargingSkillPower (int damage)
	{
		// Damage is recorded before any check, so the health effect of triggered skills sees it
		// even when charging is blocked.
		pendingStatus_damage = damage;
		bool b_canCharge = true;
		// Charging is blocked while any queued skill still has a nonzero delayTimer.
		for (int i = 0; i < DelayExecuteSkillResultList.Count; i++) {
			if (DelayExecuteSkillResultList [i].delayTimer != 0) {
				b_canCharge = false;
				return;
			}
		}

		// A basePoint of 0 exits here, before the division and modulo below.
		if ((int)antichargeFullSkillBase.basePoint == 0 || !b_canCharge)
			return;

		// Whole multiples of basePoint become tiers and the remainder carries over. Example:
		// basePoint 100, 80 points, damage 250 gives 330 points, so tier rises by 3 and 30 points
		// remain; with maxLevel 2, tier is capped at 2 and the points reset to 0.
		if ((int)antichargeFullSkillBase.crrtPointTier < (int)antichargeFullSkillBase.maxLevel) {
			antichargeFullSkillBase.crrtDamagePoint += damage;
			if ((int)antichargeFullSkillBase.crrtDamagePoint >= (int)antichargeFullSkillBase.basePoint) {
				antichargeFullSkillBase.crrtPointTier += (int)antichargeFullSkillBase.crrtDamagePoint / (int)antichargeFullSkillBase.basePoint;
				antichargeFullSkillBase.crrtDamagePoint %= (int)antichargeFullSkillBase.basePoint;
			}

			if ((int)antichargeFullSkillBase.crrtPointTier >= (int)antichargeFullSkillBase.maxLevel) {
				antichargeFullSkillBase.crrtPointTier = antichargeFullSkillBase.maxLevel;
				antichargeFullSkillBase.crrtDamagePoint = 0;
			}
		}
	}
}
/// <summary>
/// 延迟技能对象
/// </summary>
[System.Serializable]
public class DelaySkillResult
{
	/// <summary>
	/// Skill to deploy when the entry's passive trigger fires.
	/// </summary>
	public SkillAttribute skillAttribute;
	/// <summary>
	/// Absolute expiry time, on the same clock that stamped it; 0 means expired, and Update and
	/// ChargingSkillPower both treat it that way.
	/// </summary>
	public float delayTimer;
	/// <summary>
	/// Set once a passive check has fired this entry.
	/// </summary>
	public bool b_inState;

}
