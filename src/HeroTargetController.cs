/*
 * Decides what a hero or robot unit aims at and whether walls block its shots, reading and writing
 * the shared BaseRootManager state. Robot units choose a target in AutoSelectTarget_Robot, and the
 * local player's auto-aim chooses one in AutoSelectTarget_Player; both store the result in
 * LockingTarget, which DetectingWall then tests for obstacles. Inherit_Start resets the firing
 * flags and then calls FindMySpring, which searches the flag ownership array outward from the
 * protected flag to pick a respawn flag. CheckWhoAttackMeLocally keeps a running damage total for
 * each attacker in whoAtkMe.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroTargetController : BaseTargetController
{
	/// <summary>
	/// Lookup of the scene's GameMaster_CareerLevel, filled in by FindMySpring the first time it
	/// needs it.
	/// </summary>
	GameMaster_CareerLevel gamemastercareerlevel;

	public HeroTargetController ()
	{
		
	}

	public override void Inherit_Start ()
	{
		if (this.baseRootManager.controlType == ControlType.Robot) {
			if (this.whatICan.m_PatrolPointList != null && this.whatICan.m_PatrolPointList.Count > 0) {
				// crrtPatrolIndex is divided by 1000 with integer division to choose the patrol
				// list, and the first point of that list becomes the node; e.g. an index of 2500
				// selects list 2.
				this.crrtPatrolNode = this.whatICan.m_PatrolPointList [this.crrtPatrolIndex / 1000] [0].transform;
			}
		}

		// Clears the firing and wall flags so the unit does not start with leftover state;
		// DetectingWall sets the wall flags again later.
		this.baseRootManager.b_HoldFire = false;
		this.baseRootManager.b_CharacterFacingWall = false;
		this.baseRootManager.b_TurretFiringWall = false;
		this.baseRootManager.b_inFiring = false;

		// Called after the flags are reset; FindMySpring returns at once unless the unit is a
		// robot NPC.
		this.FindMySpring ();
	}

	public override void GoToNextPatrolNode ()
	{
		// Passes the call on to the RobotCanDo component; if there is none, nothing happens.
		if (this.baseRootManager.statusController.RobotCanDo) {
			this.baseRootManager.statusController.RobotCanDo.GoToNextPatrolNode ();
		}
	}

	/**
	 * 能力说明：RW机器人领袖，应该出生在自己的群保护下，即：他的周围都是RW机器人
	 * 那么，从RW机器人领袖的营地开始左右交替寻找，找到左右最近的
	 * 非本方营地，并作为RW机器人领袖的泉源
	*/
	public override void FindMySpring ()
	{
		if (this.baseRootManager.playerType != PlayerType.NPC || this.baseRootManager.controlType != ControlType.Robot) {
			return;
		}
		
		// 只允许设定固态泉源（针对boss型固定营地，以免重复生成boss）
		if (!this.whatICan.b_ICanBackToSpring) {
			return;
		}

		if (!this.gamemastercareerlevel) {
			this.gamemastercareerlevel = (GameMaster_CareerLevel)FindObjectOfType (typeof(GameMaster_CareerLevel));
		}
		
		if (this.whatICan.protectFlag != null) {
			// Flag IDs are 1-based: the search below reads ObflagBlongFriend[id - 1] and flags[id
			// - 1].
			this.whatICan.protectFlagID = (int)this.whatICan.protectFlag.flagIndex;
		} else {
			Debug.LogError ("友情提示：：：： 您勾选了“b_ICanBackToSpring”， " 
				+ "但是没有给“protectFlag”拖入旗子信息。\n" 
				+ "  建议修改，现在已经把b_ICanBackToSpring改成false");
			// With the option switched off, later calls return at the early check and do not log
			// this again.
			this.whatICan.b_ICanBackToSpring = false;
			return;
		}

		int start_protectFlagID = this.whatICan.protectFlagID;
		int crrt_protectFlagID = this.whatICan.protectFlagID;
		int needToTakeLength = 0;	// 要寻找的次数

		// Checks flags in the order start, start-1, start+1, start-2, start+2 and so on, and stops
		// at the first flag whose ObflagBlongFriend entry is not 1. Example with 5 flags
		// [1,1,1,1,0] and start 2: it checks 2, then 1, then 3; the left side is then used up, so
		// it goes to 4 and then 5, whose value is 0, and flag 5 becomes the spring.
		for (; crrt_protectFlagID <= this.gamemastercareerlevel.ObflagBlongFriend.Length; ) {
			// Going past the left end stops the search, and the range check after the loop then
			// gives no spring.
			if (crrt_protectFlagID <= 0) {
				break;
			}

			// The start flag is tested first, so if it is not 1 it becomes the spring itself.
			if (this.gamemastercareerlevel.ObflagBlongFriend [crrt_protectFlagID - 1] != 1) {
				break;
			}
		
			needToTakeLength++;
			// At either end of the array there is no other side to switch to, so the search moves
			// in one direction only.
			if (start_protectFlagID == 1) {
				// 左侧承接营地无法找到，直接进入右侧
				crrt_protectFlagID = start_protectFlagID + needToTakeLength;
				continue;
			} else if (start_protectFlagID == this.gamemastercareerlevel.ObflagBlongFriend.Length) {
				// 右侧承接营地无法找到，直接进入左侧
				crrt_protectFlagID = start_protectFlagID - needToTakeLength;
				continue;
			} else {
				// Odd counts step left and even counts step right, each one flag further out than
				// the last step on that side.
				if (needToTakeLength % 2 == 1) {
					crrt_protectFlagID = start_protectFlagID - (needToTakeLength + 1) / 2;
				} else if (needToTakeLength % 2 == 0) {
					crrt_protectFlagID = start_protectFlagID + (needToTakeLength / 2);
				}
				
				// Once the step count is more than twice the number of flags left of start, flags
				// 1 to n have all been checked, so the next one is n+1; the right-side branch does
				// the same from the end of the array.
				if (needToTakeLength > 2 * (start_protectFlagID - 1)) {
					crrt_protectFlagID = needToTakeLength + 1; 
				} else if (needToTakeLength > 2 * (this.gamemastercareerlevel.ObflagBlongFriend.Length - start_protectFlagID)) {
					crrt_protectFlagID = this.gamemastercareerlevel.ObflagBlongFriend.Length - needToTakeLength;
				}
			}
		}

		// If every flag checked was 1, the loop ends out of range and the spring is set to null.
		if (crrt_protectFlagID <= this.gamemastercareerlevel.ObflagBlongFriend.Length &&
			crrt_protectFlagID > 0 &&
			this.gamemastercareerlevel.flags != null
		) {
			this.m_SpringFlag = this.gamemastercareerlevel.flags [crrt_protectFlagID - 1].transform; 
		} else {
			this.m_SpringFlag = null; 
		}
	}
	
	/**
	 * 由NPC重新设置呼叫时间，该时间可以设置为任意值
	*/
	public override void SeePlayer_By_NPcCalls (float delaytimer)
	{
		// Only an NPC with no locked target takes the call.
		if (this.baseRootManager.playerType != PlayerType.NPC) {
			return;
		}
		
		if (this.baseRootManager.LockingTarget != null) {
			return;
		}

		// The stored value is the time delaytimer seconds from now.
		this.t_calledByNPCTimer = Time.time + delaytimer; 
	}

	public override void DetectingWall ()
	{
		// The wall flags are cleared on every call, so they stay true only while the tests below
		// still find a blocking hit.
		this.baseRootManager.b_HoldFire = false;
		this.baseRootManager.b_CharacterFacingWall = false;
		this.baseRootManager.b_TurretFiringWall = false;

		if (this.baseRootManager != null) {
			if (this.baseRootManager.LockingTarget != null) {
				RaycastHit hit;
				// All three points are set to a height of 3, so the line tests run level no matter
				// how high the units actually are.
				Vector3 v_playerHead_Turretface = new Vector3(this.baseRootManager.m_Turret.transform.position.x,
					3f,
					this.baseRootManager.m_Turret.transform.position.z);
				Vector3 v_facingMain = new Vector3(this.baseRootManager.m_CharacterMain.transform.position.x,
					3f,
					this.baseRootManager.m_CharacterMain.transform.position.z);
				Vector3 v_playerHead_Lockingtarget = new Vector3(this.baseRootManager.LockingTarget.position.x,
					3f,
					this.baseRootManager.LockingTarget.position.z);
				// One mask is used for both line tests, so both check the same set of layers.
				LayerMask m_lyMask = 4608;

				// 炮塔和敌人之间是否有障碍物
				if (Physics.Linecast (v_playerHead_Turretface, v_playerHead_Lockingtarget, out hit, m_lyMask)) {
					if (hit.transform != null) {
						if (hit.transform != this.baseRootManager.LockingTarget.transform) {
							if ((this.baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon () && 
							     !this.baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon ().IgnoreWallFire) || 
							    this.baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon () == null) {

								Debug.DrawLine(v_playerHead_Turretface, v_playerHead_Lockingtarget, Color.blue);
								this.baseRootManager.b_TurretFiringWall = true;
							}
						}
					}
				}

				// 人物和敌人之间是否有障碍物
				if (Physics.Linecast (v_facingMain, v_playerHead_Lockingtarget, out hit, m_lyMask)) {
					if (hit.transform != null) {
						if (hit.transform != this.baseRootManager.LockingTarget.transform) {
							if ((this.baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon () && 
							     !this.baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon ().IgnoreWallFire) || 
							    this.baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon () == null) {

								Debug.DrawLine(v_facingMain, v_playerHead_Lockingtarget, Color.yellow);
								this.baseRootManager.b_CharacterFacingWall = true;
							}
						}
					}
				}
			}
		}
	}

	public override void CheckWhoAttackMeLocally (int ownerId, int damage)
	{
		if (this.whoAtkMe == null) {
			this.whoAtkMe = new List<WhoAttackMe> ();
		}

		bool foundme = false;
		if (this.whoAtkMe != null) {
			// Adds the damage to every entry with this ownerId, so a known attacker keeps one
			// running total.
			for (int i = 0; i < this.whoAtkMe.Count; i++) {
				if (this.whoAtkMe [i].ownerId == ownerId) {
					// 该collider有碰撞信息
					this.whoAtkMe [i].damageHP += damage; 
					foundme = true;
				}
			}


			// 跟踪者已缓存，更换敌人，无需重新添加
			if (!foundme) {
				// For a new attacker, each base root whose owner id matches is added with this hit
				// as its starting damage; if none matches, nothing is stored.
				foreach (var _baseRoot in this.baseRootManager.gameplaymanager.m_baseRoots) {
					// 查看是谁武装了该子弹，然后加入到追踪列表
					if (_baseRoot != null) {
						if (_baseRoot.playerFightStatus.playerstatus.Obm_ownerId == ownerId) {
							this.whoAtkMe.Add (new WhoAttackMe () {
								baseRoot = _baseRoot,
								ownerId = ownerId,
								damageHP = damage});
						}
					}
				}
			}
		}


		// In Casual_Career, any hit on an NPC sets its target to the local player's character,
		// replacing whatever it had locked before.
		if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Career) {
			if (this.baseRootManager.playerType == PlayerType.NPC) {
				// 行军：NPC坦克一旦受到攻击，则强拉入战斗状态
				this.baseRootManager.LockingTarget = GamePlaySingleton.m_baseRootManager.m_CharacterMain;
			}
		}
	}

	public override void AutoSelectTarget_Robot ()
	{
		// Reset on each call; only the low-HP branch below sets it again, and that branch returns
		// early so the current target is kept.
		this.baseRootManager.b_ForceChaseTarget = false;
		
		if (this.baseRootManager.b_IamReallyDead || 
			this.baseRootManager.characterstatus == FightingCharacterStatus.DEAD ||
			PUNSingleton.multipleGameStatus == FightingGameStatus.Finished) {
			return;
		}
		
		// 当锁定的target已消失，则清理当前的锁定敌人信息
		if (this.baseRootManager.LockingTarget != null && this.baseRootManager.LockingTarget.root.GetComponent<BaseRootManager> ()) {
			BaseRootManager lockingbaseRoot = this.baseRootManager.LockingTarget.root.GetComponent<BaseRootManager> ();

			// 找到对方状态
			if (lockingbaseRoot != null) {
				// 如果已经死亡，则取消当前确定的对象
				if (lockingbaseRoot.characterstatus == FightingCharacterStatus.DEAD) {
					// A dead target is dropped here, and the cover check below still runs on it.
					this.baseRootManager.LockingTarget = null;
				} else {
					// 如果敌人处于低血量，则强制追击
					if (lockingbaseRoot.damageController.ObHP > 0 &&
						lockingbaseRoot.damageController.ObHP <= this.baseRootManager.damageController.ObHP / 2) {

						// 防御等级>5级，或者属于杂兵（不会放大招）
						if (PlayerSingleton.antiplayerbasedata.crrtcuptie > 5 ||
							this.baseRootManager.AI_IQ == 2) {
							// Example: with own HP 100, a target above 0 and at 50 or less is
							// chased when crrtcuptie is above 5 or AI_IQ is 2; no new target is
							// searched in that case.
							this.baseRootManager.b_ForceChaseTarget = true;
							return;
						}
					}
				}
				
				// 正在隐藏的敌人，且非跟踪无墙，则取消当前确定的对象
				if (lockingbaseRoot.b_IamUnderCovered && 
					!lockingbaseRoot.b_forceShowUp &&
					!this.baseRootManager.targetController.whatICan.b_IgnoreWallTrack &&
					!this.baseRootManager.targetController.whatICan.b_ICanFireToCao) {
					// A covered target that is not forced visible is dropped unless this unit can
					// track through walls or fire at covered units.
					this.baseRootManager.LockingTarget = null;
				}
			}
		}

		// 寻找敌人，找到最近的开始攻击
		Transform m_newTarget = null;

		// 机器人如果要是看到超级OP的敌人，那么先集体打他，否则，按照正常的方法打最近的本方阵营的敌人
		if (AIManagerSingleton.AI != null) {
			// 有控制对象
			if (AIManagerSingleton.AI.AIs != null && AIManagerSingleton.AI.AIs.Count > 0) {
				// Strong targets from the other camp come first: an Enemy unit takes the first
				// friend entry and a Friend unit the first enemy entry, and this is only checked
				// while the AI list has entries.
				if (this.baseRootManager.playerCamp == PlayerCamp.Enemy &&
					AIManagerSingleton.AI_StrongTarget_Friend != null && 
					AIManagerSingleton.AI_StrongTarget_Friend.Count > 0
				) {
					m_newTarget = AIManagerSingleton.AI_StrongTarget_Friend [0];
				} else if (this.baseRootManager.playerCamp == PlayerCamp.Friend &&
					AIManagerSingleton.AI_StrongTarget_Enemy != null && 
					AIManagerSingleton.AI_StrongTarget_Enemy.Count > 0
				) {
					m_newTarget = AIManagerSingleton.AI_StrongTarget_Enemy [0];
				}

				// 如果对方的NPC建号与我的距离很远，则我不进行打击
				if (m_newTarget != null) {
					float dis_to_AIstrongNPC = Vector3.Distance (m_newTarget.transform.position, this.baseRootManager.m_CharacterMain.transform.position);
					// A strong target at ViewLength or further is dropped, and the normal nearest
					// search runs instead.
					if (dis_to_AIstrongNPC >= this.baseRootManager.targetController.whatICan.ViewLength) {
						m_newTarget = null;
					}
				}
			}
		}

		// 若上帝NPC没有目标，则再寻找其他对象
		if (m_newTarget == null) {
			// m_distance starts at ViewLength and shrinks to each accepted distance, so the
			// base-root loop and then the animal loop together keep the nearest one; e.g. with
			// ViewLength 30, an enemy at 20 and an animal at 12, the animal wins.
			float m_distance = this.baseRootManager.targetController.whatICan.ViewLength;

			// 搜索baseRoots
			if (this.baseRootManager.gameplaymanager.m_baseRoots != null) {
				for (int j = 0; j < this.baseRootManager.gameplaymanager.m_baseRoots.Count; j++) {
					if (this.baseRootManager.gameplaymanager.m_baseRoots [j] == null) {
						continue;
					}
					
					float dis = Vector3.Distance (this.baseRootManager.m_CharacterMain.position, 
				                              this.baseRootManager.gameplaymanager.m_baseRoots [j].m_CharacterMain.transform.position);
					
					// b1 marks hostility: in Escape_ChickenDinner everyone except self is hostile;
					// in other modes a unit with a different tag outside the Middle camp is
					// hostile; otherwise a Middle unit becomes hostile only once own HP is at or
					// below half of the initial HP.
					bool b1 = false;
					if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Escape_ChickenDinner &&
						this.baseRootManager.gameplaymanager.m_baseRoots [j] != this.baseRootManager) {
						b1 = true;
					} else if (PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Escape_ChickenDinner &&
						this.baseRootManager.gameplaymanager.m_baseRoots [j].tag != this.baseRootManager.tag &&
						this.baseRootManager.gameplaymanager.m_baseRoots [j].playerCamp != PlayerCamp.Middle) {
						b1 = true;
					} else {
						// 作为完全本方NPC（直接会死亡）加入到敌对NPC中，发现本方NPC血迹较低，马上开始攻打（否则ENEMY争取一次生命）
						if (this.baseRootManager.damageController.ObHP <= this.baseRootManager.damageController.ObInitialHP / 2f &&
							this.baseRootManager.gameplaymanager.m_baseRoots [j].playerCamp == PlayerCamp.Middle) {
							b1 = true;
						} else {
							b1 = false;
						}
					}
					
					// 如果看到有敌人，且不是自己，且自己没死
					if (dis < m_distance && 
						b1 &&
						!this.baseRootManager.gameplaymanager.m_baseRoots [j].b_IamReallyDead && 
						this.baseRootManager.gameplaymanager.m_baseRoots [j].characterstatus != FightingCharacterStatus.DEAD
					) {
						// In Arena_1v1 cover is ignored; in other modes a candidate counts if it
						// is visible or forced visible, or if it is covered but firing while this
						// unit has b_ICanFireToCao.
						if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_1v1  
							// 野蛮竞技场暂时不用加隐身判定
						) {
							m_newTarget = this.baseRootManager.gameplaymanager.m_baseRoots [j].m_CharacterMain.transform; 
							m_distance = dis;
						} else {
							// 如果暂时无法看到隐身，且当前机器人能看穿隐身，则选为目标
							if ((this.whatICan.b_ICanFireToCao  &&
								this.baseRootManager.gameplaymanager.m_baseRoots [j].b_IamUnderCovered   &&
								this.baseRootManager.gameplaymanager.m_baseRoots [j].b_inFiring)         
							    || (
									!this.baseRootManager.gameplaymanager.m_baseRoots [j].b_IamUnderCovered  ||
								    this.baseRootManager.gameplaymanager.m_baseRoots [j].b_forceShowUp)
							) {
								m_newTarget = this.baseRootManager.gameplaymanager.m_baseRoots [j].m_CharacterMain.transform; 
								m_distance = dis;
							}
						}
					}
				}
			}
			
			// 搜索小动物
			if (this.baseRootManager.gameplaymanager.m_littleAnimals != null) {
				for (int j = 0; j < this.baseRootManager.gameplaymanager.m_littleAnimals.Count; j++) {
					LittleAnimalTargetHandler littleAnimal = this.baseRootManager.gameplaymanager.m_littleAnimals [j];
					if (littleAnimal != null) {
						// 非本方坦克，可杀伤，取距离最小的敌人攻击	
						if (littleAnimal.transform.root.tag != this.baseRootManager.tag &&
						    littleAnimal.GetComponent<Damage> ().DoDamageCheck (this.baseRootManager.m_FacingMain.gameObject)) {
							float dis = Vector3.Distance (this.baseRootManager.m_CharacterMain.position, littleAnimal.transform.position);
							if (dis < m_distance) {
								m_newTarget = littleAnimal.transform; 
								m_distance = dis;
							}
						}
					}
				}
			}
		}

		// 如果找到的敌人与当前目标不同，则重新选定目标
		if (m_newTarget != null &&
		    this.baseRootManager.LockingTarget != m_newTarget) {
			// If nothing was found, the previous LockingTarget is kept as it is.
			this.baseRootManager.LockingTarget = m_newTarget;
		}
	}

	/**
	 * 自动建议瞄准开始
	 * 自动瞄准逻辑：
	 * 1点，在自动范围内的敌人，有几个，那么从近到远排列，自动预瞄在顺序的第1个敌人
	 * 2点，预瞄的取消含有2条：1是预瞄的敌人被杀死了，2是预瞄的敌人跑远了
	 */
	public override void AutoSelectTarget_Player ()
	{
		// Checks the local player's manager, not this.baseRootManager, for death.
		if (GamePlaySingleton.m_baseRootManager.b_IamReallyDead) {
			return;
		}
		
		if (PUNSingleton.multipleGameStatus == FightingGameStatus.Finished) {
			return;
		}

		// With no current weapon, auto-aim does nothing and the lock stays as it is.
		if (this.baseRootManager.weaponController.m_weaponcontrollerGrp == null ||
		    this.baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon () == null) {
			return;
		}

		// 如果已经是主动瞄准，则主瞄
		if (ControllerSingleton.b_ActivePressing && this.baseRootManager.LockingTarget != null) {
			// A lock made while the player is actively pressing is kept without any checks.
			return;
		}
		
		// 如果当前没有瞄准，则停止瞄准
		if (!ControllerSingleton.autoSelectTarget) {
			// With auto-aim off, only a hidden or dead lock is cleared and no new target is
			// searched.
			if (this.baseRootManager.LockingTarget != null) {
				// 当锁定的target已消失，则清理当前的锁定敌人信息
				if (this.baseRootManager.LockingTarget.root.GetComponent<BaseRootManager> ()) {
					BaseRootManager lockingbaseRoot = this.baseRootManager.LockingTarget.root.GetComponent<BaseRootManager> ();
					
					// 正在隐藏的敌人，或者死亡，则取消当前确定的对象
					if ((lockingbaseRoot.b_IamUnderCovered && !lockingbaseRoot.b_forceShowUp) ||
					    (lockingbaseRoot.characterstatus == FightingCharacterStatus.DEAD || 
					 lockingbaseRoot.b_IamReallyDead)) {
						
						this.baseRootManager.LockingTarget = null;
					}
				}
			}
			
			return;
		}

		// 适用于隐身后清除目标
		// 当锁定的target已消失，则清理当前的锁定敌人信息
		if (this.baseRootManager.LockingTarget != null) {
			if (this.baseRootManager.LockingTarget.root.GetComponent<BaseRootManager> ()) {
				BaseRootManager lockingbaseRoot = this.baseRootManager.LockingTarget.root.GetComponent<BaseRootManager> ();
				
				// 正在隐藏的敌人，或者死亡，则取消当前确定的对象
				if ((lockingbaseRoot.b_IamUnderCovered && !lockingbaseRoot.b_forceShowUp) ||
				    (lockingbaseRoot.characterstatus == FightingCharacterStatus.DEAD ||
				 lockingbaseRoot.b_IamReallyDead)) {
					
					this.baseRootManager.LockingTarget = null;
				}
			}

			if (this.baseRootManager.LockingTarget != null) {
				float dis = 
					Vector3.Distance (this.baseRootManager.m_CharacterMain.position,
						this.baseRootManager.LockingTarget.position);

				// The release distance is 10 more than autoSelectTargetDistance, so a target just
				// outside the search radius stays locked; release only happens when networked and
				// not actively pressing.
				if (dis > autoSelectTargetDistance + 10f) {
					if (GamePlaySingleton.b_ConnectNetwork &&
					    !ControllerSingleton.b_ActivePressing) {
						this.baseRootManager.LockingTarget = null;
					}
				}
			}
		}

		if (ControllerSingleton.autoSelectTarget) {
			Transform targetTransform = null;
			float m_distance = autoSelectTargetDistance;
			// Career mode halves the search radius; e.g. a distance of 40 searches within 20,
			// while a lock is only released beyond 50.
			if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.CAREER) {
				m_distance = autoSelectTargetDistance / 2f;
			}
			
				// 搜索baseRoots
				if (this.baseRootManager.gameplaymanager.m_baseRoots != null) {
					for (int j = 0; j < this.baseRootManager.gameplaymanager.m_baseRoots.Count; j++) {
						if (this.baseRootManager.gameplaymanager.m_baseRoots [j] == null) {
							continue;
						}

						// Only PlayerCamp.Enemy units that are visible and alive qualify; each one
						// accepted lowers m_distance, so the nearest wins.
						float dis = Vector3.Distance (this.baseRootManager.m_CharacterMain.position, 
						                              this.baseRootManager.gameplaymanager.m_baseRoots [j].m_CharacterMain.transform.position);

						// 如果看到有敌人，且与自己阵营不同
						if (dis < m_distance &&
							this.baseRootManager.gameplaymanager.m_baseRoots [j].playerCamp == PlayerCamp.Enemy) { 
							//不瞄准正在隐藏的敌人或死亡的敌人
							if (!this.baseRootManager.gameplaymanager.m_baseRoots [j].b_IamUnderCovered ||
								this.baseRootManager.gameplaymanager.m_baseRoots [j].b_forceShowUp) {
								//不瞄准正在死亡的敌人
								if (!this.baseRootManager.gameplaymanager.m_baseRoots [j].b_IamReallyDead &&
									this.baseRootManager.gameplaymanager.m_baseRoots [j].characterstatus != FightingCharacterStatus.DEAD) {
									targetTransform = this.baseRootManager.gameplaymanager.m_baseRoots [j].m_CharacterMain.transform; 
									m_distance = dis;
								}
							}
						}
					}
				}


				// 搜索小动物
				if (this.baseRootManager.gameplaymanager.m_littleAnimals != null) {
					for (int j = 0; j < this.baseRootManager.gameplaymanager.m_littleAnimals.Count; j++) {
						LittleAnimalTargetHandler littleAnimal = this.baseRootManager.gameplaymanager.m_littleAnimals [j];
						if (littleAnimal != null) {
							// 非本方坦克，可杀伤，取距离最小的敌人攻击	
							if (littleAnimal.transform.root.tag != this.baseRootManager.tag &&
								littleAnimal.GetComponent<Damage> ().DoDamageCheck (this.baseRootManager.m_FacingMain.gameObject)) {
								// Animals use the same tag and damage check as the robot search
								// and compete with the base roots through the shared m_distance.
								float dis = Vector3.Distance (this.baseRootManager.m_CharacterMain.position, littleAnimal.transform.position);
								if (dis < m_distance) {
									targetTransform = littleAnimal.transform; 
									m_distance = dis;
								}
							}
						}
					}
				}
			
			// Assigns only when a candidate was found; otherwise any remaining lock stays.
			if (targetTransform != null &&
			    this.baseRootManager.LockingTarget != targetTransform) {
				this.baseRootManager.LockingTarget = targetTransform;
			}
		}
	}
}
