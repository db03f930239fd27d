/*
 * Drives a boss through one attack sequence at a time. Each frame the status controller asks for a
 * skill group. A handler is chosen by the boss's distance to its target, and a random attack group
 * inside that handler supplies an ordered list of attacks. Inherit_Update makes the head of that
 * list the current skill, starts it, and moves a string phase through "skillstart", "skilling" and
 * "skillend" by watching which animator state is playing; each phase applies facing, camera shake,
 * movement, effects and weapons. Every state change has two paths: on a networked master with more
 * than one player it is transmitted, otherwise the matching Locally method applies it directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossSkillController : BaseSkillController
{
	/// <summary>
	/// Handlers searched while the status is FIGHTING; each one has a distance range and an array
	/// of attack groups.
	/// </summary>
	[SerializeField]
	[Header ("-----------普通攻击属性-----------")]
	public BossSkillHandlerBase[] AttackSkills;
	/// <summary>
	/// Handlers searched while the status is CRAZY, matched by distance range in the same way as
	/// AttackSkills.
	/// </summary>
	[SerializeField]
	[Header ("-----------暴走攻击属性-----------")]
	public BossSkillHandlerBase[] CrazySkills;

	/// <summary>
	/// The attack being performed, taken from the head of crrtSkillGrp by
	/// Boss_SetCurrentSkillLocally and set to null when the list empties or a forced break removes
	/// it.
	/// </summary>
	public BossAttackBase crrtSkill;
	/// <summary>
	/// Remaining attacks of the chosen group. While it is non-empty no new group is selected, and
	/// each finished attack is removed from it.
	/// </summary>
	public List<BossAttackBase> crrtSkillGrp;
	/// <summary>
	/// Holds the current pick: status type, handler index (distanceIndex), group index
	/// (randomIndex), and crrtSkillIndex, which goes up by one on every skill start.
	/// </summary>
	public SkillSelectBase crrtSelectedSkill = new SkillSelectBase ();

	/// <summary>
	/// True while a selection is pending. Inherit_Update clears it once the group arrives, and
	/// selectSkillGroup clears it at once if no handler matched.
	/// </summary>
	bool b_selectSkillGrp;
	/// <summary>
	/// Phase of crrtSkill: null or empty means not yet started, then "skillstart", "skilling" and
	/// "skillend"; it goes back to null after a reset or removal.
	/// </summary>
	public string crrtSkillStatus;

	/// <summary>
	/// Body prefab spawned by the last DeploySkill_ing, kept so the next skill start can despawn
	/// it.
	/// </summary>
	GameObject tempPrefabOnBody;

	/// <summary>
	/// Deadlines for leaving FightingPrepare and CrazyingPrepare. Each is pushed to now + 3 s on
	/// every frame the animator is elsewhere, so 3 s spent there in one stretch forces the phase to
	/// "skillend". Example: the animator enters at t=10, and at about t=13 the phase is forced and
	/// the timer is set to 0.
	/// </summary>
	float timer_inFightingPrepare;
	float timer_inCrazyPrepare;

	/// <summary>
	/// Runs only when nothing is pending and the list is empty. It resets the indices, measures the
	/// boss-to-target distance, and takes a random group index in [0, attackGroup.Length) from the
	/// first handler in range. Example: distance 8 with handler ranges [0,5] and [6,12] gives
	/// distanceIndex 1. The pick then fills crrtSkillGrp through Boss_GetSyncSkillGroupLocally,
	/// locally or over the network.
	/// </summary>
	void selectSkillGroup (BossSkillHandlerBase[] skills)
	{
		if (!b_selectSkillGrp) {
			if (crrtSkillGrp == null || crrtSkillGrp.Count == 0) {
				b_selectSkillGrp = true;
				crrtSelectedSkill.crrtSkillIndex = 0;
				crrtSelectedSkill.distanceIndex = 0;
				crrtSelectedSkill.randomIndex = 0;
				crrtSkillGrp.Clear ();
				float distance = Vector3.Distance (baseRootManager.m_CharacterMain.position, baseRootManager.AttakTargetRoot.m_CharacterMain.transform.position);
				int count = 0;
				foreach (BossSkillHandlerBase skill in skills) {
					// The first entry whose [minDistance, maxDistance] range holds the distance
					// wins; array order decides ties. If none match, nothing is chosen and
					// b_selectSkillGrp is cleared so a later call can select again.
					if (skill.attackGroup != null && skill.attackGroup.Length > 0 && distance >= skill.minDistance && distance <= skill.maxDistance) {
						crrtSelectedSkill.randomIndex = Random.Range (0, skill.attackGroup.Length);
						crrtSelectedSkill.distanceIndex = count;
						if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.isMasterClient && PhotonNetwork.playerList.Length > 1) {
							baseRootManager.transmitController.TransmitSyncSkillGroup (crrtSelectedSkill.statusType, crrtSelectedSkill.randomIndex, crrtSelectedSkill.distanceIndex);
						} else {
							Boss_GetSyncSkillGroupLocally (crrtSelectedSkill.statusType, crrtSelectedSkill.randomIndex, crrtSelectedSkill.distanceIndex);
						}
						break;
					}
					count++;
				}
				if (count == skills.Length) {
					b_selectSkillGrp = false;
				}
			}
		}
	}

	/// <summary>
	/// Used when a forced break animation is playing; it clears the skill, its list and its phase.
	/// </summary>
	void RemoveCurrentSkill ()
	{
		if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.isMasterClient && PhotonNetwork.playerList.Length > 1) {
			baseRootManager.transmitController.TransmitRemoveBossCurrentSkill ();
		} else {
			Boss_RemoveCurrentSkillLocally ();
		}
	}

	/// <summary>
	/// Sends the current start counter so the receiving side ends up with the same crrtSkillIndex.
	/// </summary>
	void ResetCurrentSkillStatus ()
	{
		if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.isMasterClient && PhotonNetwork.playerList.Length > 1) {
			baseRootManager.transmitController.TransmitResetBossCurrentSkillStatus (crrtSelectedSkill.crrtSkillIndex);
		} else {
			Boss_ResetCurrentSkillStatusLocally (crrtSelectedSkill.crrtSkillIndex);
		}
	}

	/// <summary>
	/// Acts only when the list head differs from crrtSkill, so frames with an unchanged head do
	/// nothing.
	/// </summary>
	void SetCurrentSkill ()
	{
		if (crrtSkill != crrtSkillGrp [0]) {
			if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.isMasterClient && PhotonNetwork.playerList.Length > 1) {
				baseRootManager.transmitController.TransmitSetBossCurrentSkill (crrtSelectedSkill.crrtSkillIndex);
			} else {
				Boss_SetCurrentSkillLocally (crrtSelectedSkill.crrtSkillIndex);
			}
		}
	}

	/// <summary>
	/// Inherit_Update calls this while the phase is empty. The local path sets "skillstart", which
	/// stops further calls.
	/// </summary>
	void DeploySkill_start ()
	{
		if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.isMasterClient && PhotonNetwork.playerList.Length > 1) {
			baseRootManager.transmitController.TransmitDeployBossSkill_Start ();
		} else {
			Boss_DeploySkill_StartLocally ();
		}
	}

	/// <summary>
	/// Runs once, when the animator reaches the skill's Anim_ing clip. For move attacks it rushes
	/// toward the target at the skill speed, or halts if that speed is 0 or less, and spawns
	/// prefabs parented to m_FacingMain. For weapon attacks it registers each turret's launcher
	/// group and loads the skill's launcher into it.
	/// </summary>
	void DeploySkill_ing ()
	{
		baseRootManager.movementController.b_facingToAtkTarget = crrtSkill.skillPrefab.crrtSkill.Anim_ing.b_FacingToAtkTarget;
		baseRootManager.movementController.b_facingToMovTarget = crrtSkill.skillPrefab.crrtSkill.Anim_ing.b_FacingToMovTarget;

		if (crrtSkill.skillPrefab.crrtSkill.Anim_ing.cameraShakeTime > 0) {
			baseRootManager.gameplaymanager.cameramain.PlayShakeCam (crrtSkill.skillPrefab.crrtSkill.Anim_ing.cameraShakeAnimName, crrtSkill.skillPrefab.crrtSkill.Anim_ing.cameraShakeTime);
		}

		if (crrtSkill.skillPrefab.crrtSkill.b_MoveAttack) {
			if (crrtSkill.skillPrefab.crrtSkill.moveSpeed > 0) {
				
				baseRootManager.movementController.OverrideMoveSpeed (crrtSkill.skillPrefab.crrtSkill.moveSpeed, true);
				baseRootManager.movementController.MoveTo (baseRootManager.AttakTargetRoot.m_CharacterMain.transform.position, crrtSkill.skillPrefab.crrtSkill.moveType);
			} else {
				baseRootManager.movementController.StopSteerable ();
				baseRootManager.movementController.b_inRushing = false;

			}
			if (crrtSkill.skillPrefab.crrtSkill.prefabOnBody) {
				tempPrefabOnBody = ObjectPoolSingleton.Instantiate (PoolType._VFX, crrtSkill.skillPrefab.crrtSkill.prefabOnBody, baseRootManager.m_FacingMain.position, baseRootManager.m_FacingMain.rotation, baseRootManager.m_FacingMain);
				// A prefab carrying BulletBaseManager stays attached as a bullet owned by this
				// boss. Any other prefab is handed back to the pool.
				if (tempPrefabOnBody.GetComponent<BulletBaseManager> ()) {
					BulletBaseManager bulletManager = tempPrefabOnBody.GetComponent<BulletBaseManager> ();
					bulletManager.Owner = baseRootManager.gameObject;
					bulletManager.damageType = 1;
					bulletManager.ownerRootManager = baseRootManager;
					bulletManager.ResetBullet ();
				} else {
					ObjectPoolSingleton.DespawnObject (PoolType._VFX, tempPrefabOnBody, 2, baseRootManager.m_FacingMain);
				}
			}
			if (crrtSkill.skillPrefab.crrtSkill.vfxOnBody) {
				GameObject vfxOnEnd_Skill = ObjectPoolSingleton.Instantiate (PoolType._VFX, crrtSkill.skillPrefab.crrtSkill.vfxOnBody, baseRootManager.m_FacingMain.position, baseRootManager.m_FacingMain.rotation, baseRootManager.m_FacingMain);
				ObjectPoolSingleton.DespawnObject (PoolType._VFX, vfxOnEnd_Skill, 2, baseRootManager.m_FacingMain);
			}
		}

		if (crrtSkill.skillPrefab.crrtSkill.b_WeaponAttack) {
			// tempIndex counts only non-null turrets and chooses the slot of
			// m_crrtWeaponControllerList that RefreshCurrentWeapon fills.
			int tempIndex = 0;
			foreach (BaseTurretHandler turret in crrtSkill.baseTurrets) {
				if (turret != null) {
					// The Contains check keeps each launcher group in the list only once across
					// repeated skills.
					if (!baseRootManager.weaponController.m_crrtWeaponControllerList.Contains (turret.GetComponentInChildren<BaseWeaponLauncherGroup> ()))
						baseRootManager.weaponController.m_crrtWeaponControllerList.Add (turret.GetComponentInChildren<BaseWeaponLauncherGroup> ());
					if (crrtSkill.skillPrefab.crrtSkill.weaponLauncher != null) {
						baseRootManager.weaponController.RefreshCurrentWeapon (crrtSkill.skillPrefab.crrtSkill.weaponLauncher, tempIndex);
					}
					tempIndex++;
				}
			}
		}
	}

	/// <summary>
	/// Runs once, when the Anim_End clip starts. Only move attacks strip launchers, stop movement
	/// and spawn end prefabs, which appear at the boss's position without a parent. An end prefab
	/// carrying ItemBase is registered as a spawned item; any other is handed back to the pool.
	/// </summary>
	void DeploySkill_end ()
	{
		baseRootManager.movementController.b_facingToAtkTarget = crrtSkill.skillPrefab.crrtSkill.Anim_End.b_FacingToAtkTarget;
		baseRootManager.movementController.b_facingToMovTarget = crrtSkill.skillPrefab.crrtSkill.Anim_End.b_FacingToMovTarget;

		if (crrtSkill.skillPrefab.crrtSkill.Anim_End.cameraShakeTime > 0) {
			baseRootManager.gameplaymanager.cameramain.PlayShakeCam (crrtSkill.skillPrefab.crrtSkill.Anim_End.cameraShakeAnimName, crrtSkill.skillPrefab.crrtSkill.Anim_End.cameraShakeTime);
		}

		if (crrtSkill.skillPrefab.crrtSkill.b_MoveAttack) {
			baseRootManager.weaponController.ResetWeapon ();
			baseRootManager.movementController.StopSteerable ();
			baseRootManager.movementController.b_inRushing = false;
			if (crrtSkill.skillPrefab.crrtSkill.prefabOnEnd) {
				GameObject tempItem = ObjectPoolSingleton.Instantiate (PoolType._VFX, crrtSkill.skillPrefab.crrtSkill.prefabOnEnd, baseRootManager.m_CharacterMain.transform.position, baseRootManager.m_CharacterMain.transform.rotation, null);
				if (tempItem.GetComponent<ItemBase> ()) {
					baseRootManager.gameplaymanager.SpawnItemLocally (tempItem.GetComponent<ItemBase> ());
				} else {
					ObjectPoolSingleton.DespawnObject (PoolType._VFX, tempItem, 2, null);
				}
			}
			if (crrtSkill.skillPrefab.crrtSkill.vfxOnEnd) {
				GameObject vfxOnEnd_Skill = ObjectPoolSingleton.Instantiate (PoolType._VFX, crrtSkill.skillPrefab.crrtSkill.vfxOnEnd, 
					                            baseRootManager.m_CharacterMain.transform.position, 
					                            baseRootManager.m_CharacterMain.transform.rotation, null);
				ObjectPoolSingleton.DespawnObject (PoolType._VFX, vfxOnEnd_Skill, 2, null);
			}
		}
	}

	/// <summary>
	/// Runs once per frame. The list head is made current and started before the target check, so a
	/// skill starts even when there is no target. The forced-break check comes before the prepare
	/// checks, so a break removes the skill and does not end it normally.
	/// </summary>
	public override void Inherit_Update ()
	{
		if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD || PUNSingleton.multipleGameStatus == FightingGameStatus.Finished) {
			baseRootManager.weaponController.ResetWeapon ();
			return;
		}

		// A non-empty list means the selection has arrived, so the pending flag is dropped.
		if (crrtSkillGrp != null && crrtSkillGrp.Count != 0) {
			SetCurrentSkill ();
			b_selectSkillGrp = false;
		}

		if (crrtSkill != null && crrtSkill.skillPrefab != null) {
			if (string.IsNullOrEmpty (crrtSkillStatus)) {
				DeploySkill_start ();
			}
		}

		if (baseRootManager.AttakTargetRoot == null) {
			baseRootManager.weaponController.ResetWeapon ();
			return;
		}


		if (baseRootManager.animatorController) {
			// forceBreakingAnim is set when a special animation is played. While that clip is the
			// current state, the skill and its list are discarded.
			if (!string.IsNullOrEmpty (baseRootManager.animatorController.forceBreakingAnim)) {
				if (baseRootManager.animatorController.animator.GetCurrentAnimatorStateInfo (0).IsName (baseRootManager.animatorController.forceBreakingAnim)) {
					RemoveCurrentSkill ();
					return;
				}
			}

			// Being back in FightingPrepare means the attack has played out, so the status returns
			// to FIGHTING and the movement and break flags are cleared.
			if (baseRootManager.animatorController.animator.GetCurrentAnimatorStateInfo (0).IsName ("FightingPrepare")) {
				baseRootManager.characterstatus = FightingCharacterStatus.FIGHTING;
				baseRootManager.movementController.b_inJumping = false;
				baseRootManager.movementController.b_inRushing = false;
				baseRootManager.animatorController.forceBreakingAnim = null;
				if (Time.time > timer_inFightingPrepare && timer_inFightingPrepare != 0) {
					timer_inFightingPrepare = 0;
					crrtSkillStatus = "skillend";
				}
				// The reset sets the phase back to null, so on the local path it fires once for
				// each finished attack.
				if (crrtSkillStatus == "skillend") {
					ResetCurrentSkillStatus ();
				}
			} else {
				timer_inFightingPrepare = Time.time + 3;
			}

			if (baseRootManager.animatorController.animator.GetCurrentAnimatorStateInfo (0).IsName ("CrazyingPrepare")) {
				baseRootManager.characterstatus = FightingCharacterStatus.CRAZY;
				baseRootManager.movementController.b_inJumping = false;
				baseRootManager.movementController.b_inRushing = false;
				baseRootManager.animatorController.forceBreakingAnim = null;
				if (Time.time > timer_inCrazyPrepare && timer_inCrazyPrepare != 0) {
					timer_inCrazyPrepare = 0;
					crrtSkillStatus = "skillend";
				}
				if (crrtSkillStatus == "skillend") {
					ResetCurrentSkillStatus ();
				}
			} else {
				timer_inCrazyPrepare = Time.time + 3;
			}

			// BREAKING halts movement and weapons and skips phase advancement for this frame.
			if (baseRootManager.characterstatus == FightingCharacterStatus.BREAKING) {
				baseRootManager.movementController.StopSteerable ();
				baseRootManager.movementController.b_inRushing = false;
				baseRootManager.weaponController.ResetWeapon ();
				return;
			}

			// A phase advances only when the animator is actually in the next clip, so each of
			// DeploySkill_ing and DeploySkill_end runs once per skill.
			if (crrtSkillStatus == "skillstart") {
				if (baseRootManager.animatorController.animator.GetCurrentAnimatorStateInfo (0).IsName (crrtSkill.skillPrefab.crrtSkill.Anim_ing.AnimClipName)) {
					crrtSkillStatus = "skilling";
					DeploySkill_ing ();
				}
			} else if (crrtSkillStatus == "skilling") {
				if (baseRootManager.animatorController.animator.GetCurrentAnimatorStateInfo (0).IsName (crrtSkill.skillPrefab.crrtSkill.Anim_End.AnimClipName)) {
					crrtSkillStatus = "skillend";
					DeploySkill_end ();
				}
			} 
		}
	}

	/// <summary>
	/// Records the status before searching. Statuses other than CRAZY and FIGHTING select nothing.
	/// </summary>
	public override void Boss_SelectSkillGroup (FightingCharacterStatus status)
	{
		crrtSelectedSkill.statusType = (int)status;
		if (status == FightingCharacterStatus.CRAZY) {
			selectSkillGroup (CrazySkills);
		} else if (status == FightingCharacterStatus.FIGHTING) {
			selectSkillGroup (AttackSkills);
		}
	}

	/// <summary>
	/// Rebuilds the group from the indices; any state other than FIGHTING reads CrazySkills.
	/// Example: FIGHTING with distanceindex 1 and attackgroupindex 2 appends
	/// AttackSkills[1].attackGroup[2].Skills. AddRange appends, and selectSkillGroup calls this
	/// only when the list is empty.
	/// </summary>
	public override void Boss_GetSyncSkillGroupLocally (int crazyState, int attackgroupindex, int distanceindex)
	{
		crrtSelectedSkill.crrtSkillIndex = 0;
		crrtSelectedSkill.statusType = crazyState;
		crrtSelectedSkill.randomIndex = attackgroupindex;
		crrtSelectedSkill.distanceIndex = distanceindex;
		BossSkillHandlerBase[] skills = CrazySkills;
		if (crazyState == (int)FightingCharacterStatus.FIGHTING) {
			skills = AttackSkills;
		}
		crrtSkillGrp.AddRange (skills [distanceindex].attackGroup [attackgroupindex].Skills);
	}

	/// <summary>
	/// With the list emptied, the next FIGHTING or CRAZY update can select a new group.
	/// </summary>
	public override void Boss_RemoveCurrentSkillLocally ()
	{
		crrtSkill = null;
		crrtSkillGrp.Clear ();
		crrtSkillStatus = null;
		baseRootManager.weaponController.ResetWeapon ();
	}

	/// <summary>
	/// Removes the finished skill and any null entries. Example: list [A,B] with crrtSkill A
	/// becomes [B], and on the next frame SetCurrentSkill makes B current. Clearing the phase then
	/// lets DeploySkill_start run for B.
	/// </summary>
	public override void Boss_ResetCurrentSkillStatusLocally (int crrtskillindex)
	{
		crrtSelectedSkill.crrtSkillIndex = crrtskillindex;
		if (crrtSkillGrp != null) {
			crrtSkillGrp.Remove (crrtSkill);
			crrtSkillGrp.RemoveAll (item => item == null);
			if (crrtSkillGrp.Count == 0) {
				crrtSkill = null;
			}
		}
		crrtSkillStatus = null;
	}

	/// <summary>
	/// Needs a non-empty list; Inherit_Update checks the count before calling SetCurrentSkill.
	/// </summary>
	public override void Boss_SetCurrentSkillLocally (int crrtskillindex)
	{
		crrtSelectedSkill.crrtSkillIndex = crrtskillindex;
		crrtSkill = crrtSkillGrp [0];
	}

	/// <summary>
	/// The phase is set first so Inherit_Update stops requesting a start. It then plays Anim_Start,
	/// applies its facing and shake, and despawns the previous skill's body prefab.
	/// </summary>
	public override void Boss_DeploySkill_StartLocally ()
	{
		crrtSkillStatus = "skillstart";
		baseRootManager.animatorController.Anim_Special (crrtSkill.skillPrefab.crrtSkill.Anim_Start.AnimClipName);
		baseRootManager.movementController.b_facingToAtkTarget = crrtSkill.skillPrefab.crrtSkill.Anim_Start.b_FacingToAtkTarget;
		baseRootManager.movementController.b_facingToMovTarget = crrtSkill.skillPrefab.crrtSkill.Anim_Start.b_FacingToMovTarget;

		if (crrtSkill.skillPrefab.crrtSkill.Anim_Start.cameraShakeTime > 0) {
			baseRootManager.gameplaymanager.cameramain.PlayShakeCam (crrtSkill.skillPrefab.crrtSkill.Anim_Start.cameraShakeAnimName, crrtSkill.skillPrefab.crrtSkill.Anim_Start.cameraShakeTime);
		}

		if (tempPrefabOnBody)
			ObjectPoolSingleton.DespawnObject (PoolType._VFX, tempPrefabOnBody, 0, null);
		crrtSelectedSkill.crrtSkillIndex++;
	}
}
