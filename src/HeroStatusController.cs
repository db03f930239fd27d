/*
 * Runs one character's per-frame behaviour and its death and kill handling. For the character that
 * GamePlaySingleton.m_baseRootManager points to, PlayerInputUpdate turns roll and joystick input
 * into facing changes and a velocity in the shared fixedTranslate field; Inherit_FixedUpdate then
 * applies that velocity each physics step. The value Vector3.down * 100 means "no direct
 * translation", and movement then goes through movementController.MoveTo instead. For robots,
 * RobotAIUpdate detects walls, runs the RobotCanDo decision component chosen in Inherit_Start,
 * turns to face the lock target, fires, and switches between the chase, alert and look-around
 * states. CheckDeathsLocally and CheckKillsLocally update messages and streaks, then either revive
 * the character or end the battle, depending on the game mode.
 */
using UnityEngine;
using System.Collections;

public class HeroStatusController : BaseStatusController
{
	/// <summary>
	/// Prefab spawned by IntoAlertState as a marker above an NPC. It is created once into vfx_lt
	/// and then toggled on and off.
	/// </summary>
	public GameObject vfx_loseTarget;
	/// <summary>
	/// Optional prefab that Inherit_Start spawns once and parents to the character body.
	/// </summary>
	public GameObject vfx_npcFireOnBody;

	[HideInInspector]
	public GameObject vfx_lockingt;
	/// <summary>
	/// Lazily created instance of vfx_loseTarget. The alert methods show and hide this one object
	/// instead of spawning new ones.
	/// </summary>
	private GameObject vfx_lt;
	private GameObject vfx_st;

	/// <summary>
	/// Set the first time a non-AI robot enters alert in RobotAIUpdate. No shown code clears it, so
	/// that alert entry can happen only once per instance.
	/// </summary>
	private bool b_inAlertingState;
	/// <summary>
	/// Guards CallAroundNPC so that the nearby-NPC call is made at most once per instance.
	/// </summary>
	private bool b_calledNPCAround;


	public override void Inherit_Start()
	{
		if(vfx_npcFireOnBody)
		{
			// Spawned at the body position and parented to it, so the effect follows the character
			// from then on.
			GameObject clone = (GameObject)Instantiate(vfx_npcFireOnBody, baseRootManager.m_CharacterMain.position, Quaternion.identity);
			clone.transform.parent = baseRootManager.m_CharacterMain;
		}

		// The robot brain depends on game mode. Online RENBEVIA and LANDLORD use the Cup controller,
		// TUG uses Tug, PENNON uses Pennon, and any offline robot uses Career. Other online modes
		// add none, and an existing RobotCanDo is kept.
		if(!RobotCanDo && baseRootManager.controlType == ControlType.Robot && GamePlaySingleton.b_ConnectNetwork)
		{
			if(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.RENBEVIA || PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.LANDLORD)
			{
				RobotCanDo = gameObject.AddComponent<RobotStatus_DoWhatController_Cup>();
			}
			else if(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.TUG)
			{
				RobotCanDo = gameObject.AddComponent<RobotStatus_DoWhatController_Tug>();
			}
			else if(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.PENNON)
			{
				RobotCanDo = gameObject.AddComponent<RobotStatus_DoWhatController_Pennon>();
			}
		}
		else if(!RobotCanDo && baseRootManager.controlType == ControlType.Robot && !GamePlaySingleton.b_ConnectNetwork)
		{
			RobotCanDo = gameObject.AddComponent<RobotStatus_DoWhatController_Career>();
		}

		// Runs for a component added above and also for one that was already assigned, so every
		// present RobotCanDo gets the root manager before RobotAIUpdate uses it.
		if(RobotCanDo)
		{
			RobotCanDo.InitialRootManager(baseRootManager);
		}
	}

	public override void Inherit_FixedUpdate()
	{
		// Only the locally controlled character is translated here. Every other character ignores
		// fixedTranslate.
		if(GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager == baseRootManager)
		{
			if(baseRootManager.characterstatus == FightingCharacterStatus.DEAD)
			{
				// Setting the "no translation" value on death means any stale roll or joystick
				// velocity stops at once.
				fixedTranslate = Vector3.down * 100f;
			}
			else
			{
				// Time.deltaTime inside FixedUpdate is the fixed step. For example, rollDirection
				// (1,0,0) with RollSpeed 20 and a 0.02 step moves the body 0.4 units along X per
				// step.
				if(fixedTranslate != Vector3.down * 100f)
					GamePlaySingleton.m_baseRootManager.m_CharacterMain.transform.Translate(fixedTranslate * Time.deltaTime, Space.World);
			}
		}
	}

	//ONLY FOR PLAYER UPDATE
	public override void PlayerInputUpdate()
	{
		// This early return also skips base.PlayerInputUpdate at the end.
		if(!baseRootManager.animatorController)
			return;

		baseRootManager.animatorController.UpdateAnimation();

		// These checks read the local player's state, not this character's. While the local player
		// is dead, or the match is finished, this character only stops steering before the base
		// update.
		if((GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.b_IamReallyDead) ||
			(GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.characterstatus == FightingCharacterStatus.DEAD) ||
			PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
		{
			baseRootManager.movementController.StopSteerable();
		}
		else
		{
			// For any character other than the local one, this method only mirrors the roll
			// effect. It sets no movement or facing.
			if(GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager != baseRootManager)
			{
				if(baseRootManager.b_inRolling)
				{
					baseRootManager.effectController.SpawnRollingVFX(baseRootManager.m_CharacterMain, baseRootManager.m_CharacterMain.position + Vector3.up * 2f);
				}
				else
				{
					baseRootManager.effectController.ResetRoll();
				}
			}
			else
			{
				//When ROLLING
				if(baseRootManager.b_inRolling)
				{
					// While rolling, the moving target is placed 5 units ahead along the roll and
					// lifted 100 units. The manual-break branch flattens its Y back to 0 before it
					// is used for MoveTo.
					baseRootManager.m_MovingTarget.transform.position = GamePlaySingleton.m_baseRootManager.m_CharacterMain.transform.position + ControllerSingleton.rollDirection * 5f + Vector3.up * 100f;
					baseRootManager.m_FiringTarget.transform.position = GamePlaySingleton.m_baseRootManager.m_CharacterMain.transform.position;

					// Steering is stopped because the roll moves the body through fixedTranslate
					// in Inherit_FixedUpdate.
					baseRootManager.movementController.StopSteerable();

					// LookAt is instant, so both the facing pivot and the body snap to the roll
					// heading each frame instead of easing toward it.
					baseRootManager.m_FacingMain.LookAt(baseRootManager.m_FacingMain.position + ControllerSingleton.rollDirection * 100f);
					baseRootManager.m_CharacterMain.LookAt(baseRootManager.m_FacingMain.position + ControllerSingleton.rollDirection * 100f);


					// This is a velocity; Inherit_FixedUpdate multiplies it by the step time.
					fixedTranslate = ControllerSingleton.rollDirection * baseRootManager.movementController.RollSpeed;

					baseRootManager.effectController.SpawnRollingVFX(baseRootManager.m_CharacterMain, baseRootManager.m_CharacterMain.position + Vector3.up * 2f);
				}
				else
				{
					baseRootManager.effectController.ResetRoll();

					//MANUAL BREAK 
					if(CharacterHandlerBase.moveHandler != MoveHandler.JyostickPressing || GamePlaySingleton.m_baseRootManager != baseRootManager)
					{

						fixedTranslate = Vector3.down * 100f;

						// The turn rate is fireTargetMovingSpeed, scaled by the weapon's
						// FacingRotateRate when a weapon is held. For example, 10 × 1.5 = 15, so
						// at 60 fps each Slerp closes about a quarter of the remaining angle.
						float rotateRate = !baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon() ? baseRootManager.playerInputDetector.fireTargetMovingSpeed
						: baseRootManager.playerInputDetector.fireTargetMovingSpeed * (float)baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon().FacingRotateRate;

						//CLEAR Y AXIS TOO.
						baseRootManager.m_MovingTarget.transform.position = new Vector3(baseRootManager.m_MovingTarget.transform.position.x, 0f, baseRootManager.m_MovingTarget.transform.position.z);

						// MoveTo is only called while the target is farther than the arrival
						// distance, so a reached point is not re-targeted every frame.
						if(Vector3.Distance(baseRootManager.m_MovingTarget.position, baseRootManager.m_CharacterMain.position) > baseRootManager.movementController.currentArrivalDistance())
						{
							baseRootManager.movementController.MoveTo(baseRootManager.m_MovingTarget.position, false);
						}
						
						// With manual fire, facing follows the fire stick, a 2D input mapped onto
						// the XZ plane.
						if(CharacterHandlerBase.fireHandler == FireHandler.ManualControlling)
						{
							Vector3 dir = new Vector3(ControllerSingleton.manuFireDirection.x, 0, ControllerSingleton.manuFireDirection.y);
							Quaternion rotation = new Quaternion();
							// Aiming without an active press starts from the stick direction. A
							// lock target overrides it unless b_ManuAtkCanNotFire is set, and with
							// no lock the firing target overrides it. So a lock target plus
							// b_ManuAtkCanNotFire leaves the raw stick direction.
							if(dir != Vector3.zero && !ControllerSingleton.b_ActivePressing)
							{
								rotation = Quaternion.LookRotation(dir * 100);

								if(baseRootManager.LockingTarget != null && !ControllerSingleton.b_ManuAtkCanNotFire)
								{
									// The target's Y is replaced by the pivot's own Y, so the
									// rotation stays level and only yaws.
									rotation = Quaternion.LookRotation(new Vector3(baseRootManager.LockingTarget.position.x, baseRootManager.m_FacingMain.position.y, baseRootManager.LockingTarget.position.z) - baseRootManager.m_FacingMain.transform.position);
								}
								else if(baseRootManager.LockingTarget == null)
								{
									rotation = Quaternion.LookRotation(new Vector3(baseRootManager.m_FiringTarget.position.x, baseRootManager.m_FacingMain.position.y, baseRootManager.m_FiringTarget.position.z) - baseRootManager.m_FacingMain.transform.position);
								}

								baseRootManager.m_FacingMain.rotation = Quaternion.Slerp(baseRootManager.m_FacingMain.rotation, rotation, Time.deltaTime * rotateRate);
							}
							else if(ControllerSingleton.b_ActivePressing)
							{
								// During an active press outside the attack zone, the character
								// faces the lock target, or its original rotation when it is
								// moving. Inside the zone it faces the stick direction.
								if(!ControllerSingleton.b_ManuAtkInZone)
								{
									if(baseRootManager.LockingTarget)
									{
										rotation = Quaternion.LookRotation(new Vector3(baseRootManager.LockingTarget.position.x, baseRootManager.m_FacingMain.position.y, baseRootManager.LockingTarget.position.z) - baseRootManager.m_FacingMain.transform.position);
									}
									else if(baseRootManager.b_inMoving)
									{
										rotation = m_OriginalRotation;
									}
								}
								else
								{
									rotation = Quaternion.LookRotation(dir * 100);
								}

								baseRootManager.m_FacingMain.rotation = Quaternion.Slerp(baseRootManager.m_FacingMain.rotation, rotation, Time.deltaTime * rotateRate);
							}
						}
						else
						{
							// In the automatic fire mode, facing tracks the lock target unless the
							// character faces a wall or holds fire. Otherwise it eases back to
							// m_OriginalRotation while moving.
							if(baseRootManager.LockingTarget != null && !baseRootManager.b_CharacterFacingWall && !baseRootManager.b_HoldFire)
							{
								Quaternion look2 = Quaternion.LookRotation(new Vector3(baseRootManager.LockingTarget.position.x, baseRootManager.m_FacingMain.position.y, baseRootManager.LockingTarget.position.z)
									- baseRootManager.m_FacingMain.transform.position);

								baseRootManager.m_FacingMain.rotation = Quaternion.Slerp(baseRootManager.m_FacingMain.rotation, look2, Time.deltaTime * rotateRate);
							}
							else if(baseRootManager.b_inMoving)
							{
								baseRootManager.m_FacingMain.rotation = Quaternion.Slerp(baseRootManager.m_FacingMain.rotation, m_OriginalRotation, Time.deltaTime * rotateRate);
							}
						}
					}
					else
					{
						// While the joystick is held, steering is off and the moving target is
						// parked 100 units above the player. The body is moved directly through
						// fixedTranslate.
						baseRootManager.movementController.StopSteerable();
						baseRootManager.m_MovingTarget.transform.position = GamePlaySingleton.m_baseRootManager.m_CharacterMain.transform.position + Vector3.up * 100;
						
						baseRootManager.playerInputDetector.ResetLastGroundPanel();
						
						Vector3 dir = new Vector3(ControllerSingleton.inputDirection.x, 0f, ControllerSingleton.inputDirection.y);

						float rotateRate = !baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon() ? baseRootManager.playerInputDetector.fireTargetMovingSpeed
							: baseRootManager.playerInputDetector.fireTargetMovingSpeed * (float)baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon().FacingRotateRate;

						// For example, an input of (0.6, 0.8) becomes dir (0.6, 0, 0.8). At a move
						// speed of 10 this gives fixedTranslate (6, 0, 8) units per second.
						fixedTranslate = dir * baseRootManager.movementController.currentMoveSpeed();

						if(CharacterHandlerBase.fireHandler == FireHandler.ManualControlling)
						{
							Vector3 dir2 = new Vector3(ControllerSingleton.manuFireDirection.x, 0, ControllerSingleton.manuFireDirection.y);
							Quaternion rotation = new Quaternion();
							if(dir2 != Vector3.zero && !ControllerSingleton.b_ActivePressing)
							{
								rotation = Quaternion.LookRotation(dir2 * 100);
								
								if(baseRootManager.LockingTarget != null && !ControllerSingleton.b_ManuAtkCanNotFire)
								{
									rotation = Quaternion.LookRotation(new Vector3(baseRootManager.LockingTarget.position.x, baseRootManager.m_FacingMain.position.y, baseRootManager.LockingTarget.position.z) - baseRootManager.m_FacingMain.transform.position);
								}
								else if(baseRootManager.LockingTarget == null)
								{
									rotation = Quaternion.LookRotation(new Vector3(baseRootManager.m_FiringTarget.position.x, baseRootManager.m_FacingMain.position.y, baseRootManager.m_FiringTarget.position.z) - baseRootManager.m_FacingMain.transform.position);
								}
								
								baseRootManager.m_FacingMain.rotation = Quaternion.Slerp(baseRootManager.m_FacingMain.rotation, rotation, Time.deltaTime * rotateRate);
							}
							else if(ControllerSingleton.b_ActivePressing)
							{
								if(!ControllerSingleton.b_ManuAtkInZone)
								{
									if(baseRootManager.LockingTarget)
									{
										rotation = Quaternion.LookRotation(new Vector3(baseRootManager.LockingTarget.position.x, baseRootManager.m_FacingMain.position.y, baseRootManager.LockingTarget.position.z) - baseRootManager.m_FacingMain.transform.position);
									}
									else if(baseRootManager.b_inMoving)
									{
										// A point 100 units along the input direction, flattened
										// to the pivot's height, turns the facing toward the
										// direction of travel.
										Vector3 movingNewDir = baseRootManager.m_FacingMain.position + dir * 100;
										rotation = Quaternion.LookRotation(new Vector3(movingNewDir.x, baseRootManager.m_FacingMain.position.y, movingNewDir.z) - baseRootManager.m_FacingMain.transform.position);
									}
								}
								else
								{
									rotation = Quaternion.LookRotation(dir2 * 100);
								}
								
								baseRootManager.m_FacingMain.rotation = Quaternion.Slerp(baseRootManager.m_FacingMain.rotation, rotation, Time.deltaTime * rotateRate);
							}
						}
						else 
						{
							if(baseRootManager.LockingTarget != null && !baseRootManager.b_CharacterFacingWall && !baseRootManager.b_HoldFire)
							{
								Quaternion look2 = Quaternion.LookRotation(new Vector3(baseRootManager.LockingTarget.position.x, baseRootManager.m_FacingMain.position.y, baseRootManager.LockingTarget.position.z)
									- baseRootManager.m_FacingMain.transform.position);
								
								baseRootManager.m_FacingMain.rotation = Quaternion.Slerp(baseRootManager.m_FacingMain.rotation, look2, Time.deltaTime * rotateRate);
							}
							else if(baseRootManager.b_inMoving && dir != Vector3.zero)
							{
								Vector3 movingNewDir = baseRootManager.m_FacingMain.position + dir * 100;
								
								Quaternion look2 = Quaternion.LookRotation(new Vector3(movingNewDir.x, baseRootManager.m_FacingMain.position.y, movingNewDir.z) - baseRootManager.m_FacingMain.transform.position);
								baseRootManager.m_FacingMain.rotation = Quaternion.Slerp(baseRootManager.m_FacingMain.rotation, look2, Time.deltaTime * rotateRate);
							}
						}
					}
				}
			}
		}

		// The base update runs after every branch above. Only the missing-animator return skips
		// it.
		base.PlayerInputUpdate();
	}

	public override void RobotAIUpdate()
	{
		baseRootManager.animatorController.UpdateAnimation();

		if(baseRootManager.b_inRolling)
		{
			baseRootManager.effectController.SpawnRollingVFX(baseRootManager.m_CharacterMain, baseRootManager.m_CharacterMain.position + Vector3.up * 2f);
		}
		else
		{
			baseRootManager.effectController.ResetRoll();

			// Network copies that this client does not own skip all AI and also
			// base.RobotAIUpdate. Only the roll effect above runs for them.
			if(GamePlaySingleton.b_ConnectNetwork && !baseRootManager.networkListener.photonView.isMine)
			{
				//Sync from Proxy View.
			}
			else
			{
				// Non-AI robots freeze in place and return early while alerting or looking around.
				// The AI logic resumes once those flags are cleared.
				if(!baseRootManager.b_IamAI)
				{
					//For Standard Alerting Mode.
					if(baseRootManager.animatorController.m_InAlerting || baseRootManager.animatorController.m_InLookingAround)
					{
						baseRootManager.movementController.StopSteerable();

						return;
					}
				}
				
				// Called before the decision and facing steps, which read b_CharacterFacingWall.
				baseRootManager.targetController.DetectingWall();
				
				if(RobotCanDo)
				{
					// Behaviour is decided before movement on each frame.
					RobotCanDo.WhatCanDo_WithBehaviour();
					RobotCanDo.WhatCanDo_WithMoving();
				}

				//--Move Facing Target--
				if(!baseRootManager.b_CharacterFacingWall && baseRootManager.LockingTarget != null)
				{
					Quaternion look2 = Quaternion.LookRotation(new Vector3(baseRootManager.LockingTarget.position.x, baseRootManager.m_FacingMain.position.y, baseRootManager.LockingTarget.position.z) - baseRootManager.m_FacingMain.transform.position);
					if(baseRootManager.weaponController.m_weaponcontrollerGrp != null && baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon() != null)
					{
						// The base rate is 20, scaled by the weapon's FacingRotateRate. For
						// example, 20 × 0.5 = 10, so at 60 fps each step closes about 17% of the
						// angle.
						baseRootManager.m_FacingMain.rotation = Quaternion.Slerp(baseRootManager.m_FacingMain.rotation, look2, Time.deltaTime * 20f
							* (float)baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon().FacingRotateRate);
					}
					else
					{
						baseRootManager.m_FacingMain.rotation = Quaternion.Slerp(baseRootManager.m_FacingMain.rotation, look2, Time.deltaTime * 20f);
					}
				}
				else
				{
					if(baseRootManager.weaponController.m_weaponcontrollerGrp != null && baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon() != null)
					{
						// Without a lock target, or when facing a wall, the pivot's local rotation
						// eases back to m_OriginalRotation. The lock branch above sets the world
						// rotation instead.
						baseRootManager.m_FacingMain.localRotation = Quaternion.Slerp(baseRootManager.m_FacingMain.localRotation, 
						                                                        m_OriginalRotation, Time.deltaTime * 20f 
						                                                        * (float)baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon().FacingRotateRate);
					}
					else
					{
						baseRootManager.m_FacingMain.localRotation = Quaternion.Slerp(baseRootManager.m_FacingMain.localRotation, 
						                                                            m_OriginalRotation, Time.deltaTime * 20f);
					}
				}

				//---Fire--------
				baseRootManager.b_inFiring = false;
				if(baseRootManager.LockingTarget != null)
				{
					// The firing target snaps onto the locked target, so aiming uses its current
					// position.
					baseRootManager.m_FiringTarget.transform.position = baseRootManager.LockingTarget.position;
					
					if(baseRootManager.targetController.whatICan.b_ICanFire)
					{
						baseRootManager.movementController.MoveTo(baseRootManager.m_MovingTarget.position, false);
						if(!baseRootManager.b_IamAI)
						{
							baseRootManager.animatorController.m_InChasing = true;
						}
						
						// A weapon with perfectFireDistance > 0 may only fire within that range.
						// For example, a range of 12 at a distance of 15 blocks fire. A range of
						// 0, or no weapon, sets no limit.
						bool b_distanceCanFire = true;
						float distanceAndTarget = Vector3.Distance(baseRootManager.m_CharacterMain.transform.position, baseRootManager.LockingTarget.position);
						if(baseRootManager.weaponController.m_weaponcontrollerGrp && baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon() && baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon().perfectFireDistance > 0f)
						{
							b_distanceCanFire = false;
							if(distanceAndTarget <= baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon().perfectFireDistance)
							{
								b_distanceCanFire = true;
							}
						}
						
						if(!baseRootManager.b_CharacterFacingWall && !baseRootManager.b_TurretFiringWall && b_distanceCanFire)
						{
							// Targets closer than 5 units do not set b_inFiring, even when every
							// other check passes.
							if(distanceAndTarget >= 5f)
								baseRootManager.b_inFiring = true;

							if(!baseRootManager.targetController.whatICan.b_IExplore)
							{
								// Steering stops within 14 units only when all of these hold: the
								// robot is not exploring; it cannot attack while moving, or a
								// chase attack is forced; and no RobotCanDo is heading back to the
								// spring.
								if(!baseRootManager.targetController.whatICan.b_ICanMovingAttack || baseRootManager.targetController.whatICan.b_nowForceChaseAttk)
								{
									if((!RobotCanDo || !RobotCanDo.b_BackToSpring) && distanceAndTarget < 14f)
									{
										baseRootManager.movementController.StopSteerable();
									}
								}
							}
						}
					}
				}
				else
				{
					// With no lock target, the firing target is parked on the robot itself and the
					// robot keeps heading to m_MovingTarget.
					baseRootManager.m_FiringTarget.transform.position = baseRootManager.m_CharacterMain.transform.position;
					baseRootManager.movementController.MoveTo(baseRootManager.m_MovingTarget.position, false);
				}

				if(baseRootManager.b_inFiring)
				{
					// This condition reduces to: can fire in cover, or is forced to show up, or is
					// not under cover. For example, a covered robot that may not fire in cover and
					// is not forced stops firing.
					if(baseRootManager.targetController.whatICan.b_ICanFireInCao || baseRootManager.b_forceShowUp || (!baseRootManager.targetController.whatICan.b_ICanFireInCao && !baseRootManager.b_IamUnderCovered))
					{
						BaseWeaponLauncher currWpn_robot = baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon();
						// The ranged launch needs a current weapon that is not reloading, not
						// releasing fire and not in a melee swing. In every other case, including
						// no current weapon, MeleeLaunchWeapon is called.
						if(currWpn_robot && !currWpn_robot.Reloading && !currWpn_robot.b_ReleaseFire && !baseRootManager.weaponController.m_weaponcontrollerGrp.b_MeleeWeaponFiring)
						{
							baseRootManager.weaponController.m_weaponcontrollerGrp.LaunchWeapon();
						}
						else
						{
							baseRootManager.weaponController.m_weaponcontrollerGrp.MeleeLaunchWeapon();
						}
					}
					else
					{
						baseRootManager.weaponController.m_weaponcontrollerGrp.StopFiring();
					}

				}
				else
				{
					baseRootManager.weaponController.m_weaponcontrollerGrp.StopFiring();
				}
				
				//CONTROL CHASE, ALERT, STOP
				if(baseRootManager.LockingTarget != null)
				{
					// A standing, non-AI robot that gains a target calls nearby NPCs (unless it
					// was looking around), enters alert, and returns before the base update.
					if(!baseRootManager.b_IamAI && !baseRootManager.animatorController.m_InAlerting && !b_inAlertingState && !baseRootManager.b_inMoving)
					{
						if(!baseRootManager.animatorController.m_InLookingAround)
						{
							CallAroundNPC();
						}

						IntoAlertState();
						b_inAlertingState = true;
						return;
					}
					else
					{
						// Spotting a target while looking around cancels the look-around and
						// zeroes its timer.
						if(baseRootManager.animatorController.m_InLookingAround)
						{
							baseRootManager.animatorController.m_InLookingAround = false;
							baseRootManager.timerManager.SetTimer_LookArround(0f);
						}
					}
				}
				else
				{
					if(baseRootManager.animatorController.m_InAlerting)
					{
						baseRootManager.animatorController.m_InAlerting = false;
					}

					float distanceWithTarget = Vector3.Distance(baseRootManager.m_MovingTarget.position, baseRootManager.m_CharacterMain.position);
					
					// Only non-AI robots react to reaching m_MovingTarget.
					if(!baseRootManager.b_IamAI && distanceWithTarget <= baseRootManager.movementController.currentArrivalDistance())
					{
						// Arriving after a chase starts a 3-second look-around. The robot stops
						// and returns before the base update; the early return at the top then
						// holds it still until m_InLookingAround is cleared.
						if(!baseRootManager.animatorController.m_InLookingAround && baseRootManager.animatorController.m_InChasing)
						{
							baseRootManager.animatorController.m_InLookingAround = true;
							baseRootManager.movementController.StopSteerable();
							// The timer stores an absolute deadline. For example, Time.time 20
							// gives 23.
							baseRootManager.timerManager.SetTimer_LookArround(Time.time + 3);
							baseRootManager.animatorController.m_InChasing = false;
							return;
						}
						else
						{
							// Arriving when not chasing, or while already looking around, just
							// clears the chase flag.
							baseRootManager.animatorController.m_InChasing = false;
						}
					}
				}


				base.RobotAIUpdate();
			}
		}

	}


	//ONLY FOR AI CONTROLLER
	public override void IntoAlertState()
	{
		// Only NPCs enter alert. A repeat call restarts the 0.6-second window rather than stacking
		// a second one.
		if(baseRootManager.playerType == PlayerType.NPC)
		{
			if(vfx_lt && vfx_lt.activeSelf)
				vfx_lt.SetActive(false);
			
			if(baseRootManager.animatorController.m_InAlerting)
			{
				// StopCoroutine by name only stops coroutines started by the same string name,
				// which matches the StartCoroutine call below.
				StopCoroutine("waitAlertState");
				baseRootManager.timerManager.SetTimer_Alert(0f);
			}
			
			if(!vfx_lt && vfx_loseTarget)
			{
				// The marker is created on first use, 7 units above the body, and parented so it
				// follows the NPC.
				vfx_lt = (GameObject)Instantiate(vfx_loseTarget, baseRootManager.m_CharacterMain.position + Vector3.up * 7, Quaternion.identity);
				vfx_lt.transform.parent = baseRootManager.m_CharacterMain;
			}
			else if(vfx_lt && !vfx_lt.activeSelf)
			{
				vfx_lt.SetActive(true);
			}
			
			baseRootManager.animatorController.m_InAlerting = true;
			StartCoroutine("waitAlertState");
			// The alert timer deadline matches the coroutine's 0.6-second wait.
			baseRootManager.timerManager.SetTimer_Alert(Time.time + 0.6f);
		}
	}

	private IEnumerator waitAlertState()
	{
		// After the wait, the alert flag is cleared and the marker is hidden. This releases the
		// early return in RobotAIUpdate.
		yield return new WaitForSeconds(0.6f);
		baseRootManager.animatorController.m_InAlerting = false;
		
		if(vfx_lt && vfx_lt.activeSelf)
			vfx_lt.SetActive(false);
	}

	public override void RecoverFromAlertState()
	{
		// This only hides the marker; m_InAlerting is left to the coroutine.
		if(baseRootManager.playerType == PlayerType.NPC)
		{
			if(vfx_lt && vfx_lt.activeSelf)
				vfx_lt.SetActive(false);
		}
	}

	public override void StandOnSpringTillFullHP()
	{
		if(baseRootManager.playerType == PlayerType.NPC)
		{
			// The lock target is cleared before delegating, so the facing and firing code in
			// RobotAIUpdate stop tracking the old target.
			baseRootManager.LockingTarget = null;
			RobotCanDo.StandOnSpringTillFullHP();
		}
	}
	
	public override void CallAroundNPC()
	{
		if(baseRootManager.playerType == PlayerType.NPC && !b_calledNPCAround)
		{
			// FindObjectOfType scans the scene for the manager.
			NPCGamePlayManager gpm = (NPCGamePlayManager)FindObjectOfType(typeof(NPCGamePlayManager));
			if(gpm)
			{
				gpm.CallNPCsAround(baseRootManager.targetController.whatICan.ListenCallDistance, baseRootManager);
			}
			
			// The flag is set even when no manager is found, so the call is not retried later.
			b_calledNPCAround = true;
		}
	}

	//--Display Message and Popup
	public override void CheckDeathsLocally(object[] objs)
	{
		// The objs layout is position, rotation, death count, victim value, killer owner id. The
		// casts unbox, so any other element type throws InvalidCastException.
		Vector3 position = (Vector3)objs[0];
		Quaternion rotation = (Quaternion)objs[1];
		int deaths = (int)objs[2];
		int victimDeath = (int)objs[3];
		int killerOwnerId = (int)objs[4];

		baseRootManager.Iamdying = false;

		baseRootManager.characterstatus = FightingCharacterStatus.DEAD;

		string killer = string.Empty;
		int heroid = 0;
		int herohashid = victimDeath;
		// The killer is the first status with the killer's owner id, excluding this character's
		// own status. If none matches, killer stays empty and no global kill message is shown.
		foreach(MultiplePlayerStatusBase loopStatus in baseRootManager.gameplaymanager.allPlayerStatusList)
		{
			if(loopStatus.Obm_ownerId == killerOwnerId && loopStatus != baseRootManager.playerFightStatus.playerstatus)
			{
				killer = loopStatus.m_PlayerName;
				heroid = (int)loopStatus.Obm_heroId;
				herohashid = victimDeath;
				break;
			}
		}
		
		if(!string.IsNullOrEmpty(killer))
		{
			// The victim's streak is passed here, before it is reset further down.
			baseRootManager.gameplaymanager.UI_Main.uipanel_message.CheckShowKillsGloble(baseRootManager.playerFightStatus.playerstatus.m_PlayerName, 
			                                                                       killer, baseRootManager.playerFightStatus.playerstatus.Obm_ContinueKills);
		}

		// Only the local main player with a non-negative victim value gets the personal messages.
		if(baseRootManager.playerType == PlayerType.MainPlayer && GamePlaySingleton.m_baseRootManager == baseRootManager && victimDeath >= 0)
		{
			if(baseRootManager.playerFightStatus.playerstatus.Obm_ownerId == killerOwnerId)
			{
				baseRootManager.gameplaymanager.UI_Main.uipanel_message.CheckPlayerSelfKill();
			}
			
			if(heroid != 0 && herohashid != 0 && !string.IsNullOrEmpty(killer))
			{
				// Hero ids 10101 and 10102 get no killed-by popup, but are still recorded as the
				// last killer.
				if(heroid != 10101 && heroid != 10102)
				{
					baseRootManager.gameplaymanager.UI_Main.uipanel_message.CheckPlayerKilledStatus(killer, heroid, herohashid);
				}
				
				baseRootManager.playerFightStatus.playerstatus.m_LastKilledBy = killer;
				
				if(((int)baseRootManager.playerFightStatus.playerstatus.Obm_ContinueKills) >= 3 &&
				   killer == GamePlaySingleton.m_baseRootManager.playerFightStatus.playerstatus.m_PlayerName)
				{
					baseRootManager.effectController.PopCoins_WhenKilled();
				}
			}
			
			baseRootManager.statusController.PlayerForceShowUp(false);
			baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ResetAll();
		}
		else if(baseRootManager.playerType == PlayerType.NPC || baseRootManager.b_IamAI)
		{
			baseRootManager.statusController.PlayerForceShowUp(false);
		}
		
		// The streak resets only after the messages above have read it. RefreshAllPlayerStatus and
		// Check_ContinueKills then see 0.
		baseRootManager.playerFightStatus.playerstatus.Obm_ContinueKills = 0;
		baseRootManager.gameplaymanager.RefreshAllPlayerStatus();
		baseRootManager.effectController.Check_ContinueKills(baseRootManager.playerFightStatus.playerstatus.Obm_ContinueKills);

		//RESURRECT OR NOT.
		bool b_showDeadVFX = false;
		// In BOSS mode, reaching ObmaxPlayerDeath makes the character really dead. The battle ends
		// only when its own Obm_Deaths also reaches the limit, and only on the owning client or
		// offline.
		if(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS)
		{
			GameMaster_CoorperateLevel gamesd = (GameMaster_CoorperateLevel)FindObjectOfType(typeof(GameMaster_CoorperateLevel));

			if(deaths >= gamesd.ObmaxPlayerDeath)
			{
				baseRootManager.b_IamReallyDead = true;
				if(baseRootManager.playerFightStatus.playerstatus.Obm_Deaths >= gamesd.ObmaxPlayerDeath)
				{
					if((GamePlaySingleton.b_ConnectNetwork && baseRootManager.networkListener.photonView.isMine) || !GamePlaySingleton.b_ConnectNetwork)
					{
						baseRootManager.gameplaymanager.CheckBattleComplete(false);
					}
				}
			}
			else
			{
				// Online play uses PhotonNetwork.time so revive deadlines agree across clients.
				// For example, an offline Time.time of 40 revives at 43.
				baseRootManager.timerManager.SetTimer_Revive((GamePlaySingleton.b_ConnectNetwork ? (float)PhotonNetwork.time : Time.time) + 3f, position, rotation);
				b_showDeadVFX = true;
			}
		}
		else if(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.CAREER)
		{
			// CAREER mode ends the battle at once, with no revive and no death overlay.
			baseRootManager.gameplaymanager.CheckBattleComplete(false);
		}
		else if(PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vAI)
		{
			// 1vAI only notifies the protector manager if one exists. No revive timer is set here.
			if(FindObjectOfType(typeof(AIManager_NewPlayerProtecter)))
			{
				AIManager_NewPlayerProtecter aimanager = (AIManager_NewPlayerProtecter)FindObjectOfType(typeof(AIManager_NewPlayerProtecter));
				aimanager.MainPlayerDead();
			}
		}
		else if(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.ESCAPE)
		{
			// ESCAPE ends the battle when the local player dies or when esp_SurvivorNum is 1. In
			// that case no revive is scheduled.
			if(GamePlaySingleton.m_baseRootManager == baseRootManager || PUNSingleton.esp_SurvivorNum == 1)
			{
				baseRootManager.gameplaymanager.CheckBattleComplete(false);
				b_showDeadVFX = false;
			}
		}
		else
		{
			// All other modes revive after 3 seconds and show the death overlay.
			b_showDeadVFX = true;
			baseRootManager.timerManager.SetTimer_Revive((GamePlaySingleton.b_ConnectNetwork ? (float)PhotonNetwork.time : Time.time) + 3f, position, rotation);
		}
		
		if(b_showDeadVFX && GamePlaySingleton.m_baseRootManager == baseRootManager)
		{
			// The death overlay is shown only on the dying local player's own screen.
			baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowHideVFX_Dead(true, 3);
		}
		
		// The mesh is hidden after 1 second, before any 3-second revive.
		baseRootManager.timerManager.SetTimer_HideMesh((GamePlaySingleton.b_ConnectNetwork ? (float)PhotonNetwork.time : Time.time) + 1f);

		baseRootManager.damageController.Dead();
	}

	public override void CheckKillsLocally(bool showContinueKill, string deathnm, string killernm)
	{
		if(showContinueKill)
		{
			// The streak popup and the revenge check run only when showContinueKill is set.
			// Killing whoever last killed this player shows the revenge message and clears
			// m_LastKilledBy.
			baseRootManager.gameplaymanager.UI_Main.uipanel_message.CheckShowKillsPopup(baseRootManager.playerFightStatus.playerstatus.Obm_ContinueKills);
			
			if(deathnm == baseRootManager.playerFightStatus.playerstatus.m_LastKilledBy)
			{
				baseRootManager.gameplaymanager.UI_Main.uipanel_message.CheckPlayerRevengeStatus(deathnm);
				baseRootManager.playerFightStatus.playerstatus.m_LastKilledBy = string.Empty;
			}
		}
		
		// The battle status line and the refresh run for every kill.
		baseRootManager.gameplaymanager.UI_Main.uipanel_BattleStatus.ShowBattleStatus(killernm, deathnm);
		
		baseRootManager.gameplaymanager.RefreshAllPlayerStatus();
		baseRootManager.effectController.Check_ContinueKills(baseRootManager.playerFightStatus.playerstatus.Obm_ContinueKills);
		
		//COMPLETE OR NOT
		int statis = GamePlaySingleton.CheckRENBEVIAState(baseRootManager.gameplaymanager.allPlayerStatusList);
		// The value 100 from CheckRENBEVIAState ends the battle. Any other value plays the laugh
		// effect; 11, 1 and -1 also show the friend, enemy or both match-point effects, and other
		// values show none.
		if(statis == 100)
		{
			baseRootManager.gameplaymanager.CheckBattleComplete(false);
		}
		else
		{
			//IF WIN, DO SOME LAUGH
			baseRootManager.effectController.LaughAfterKillSomeone();
			
			if(statis == 11)
			{
				baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.Show_MatchPoint_Friend();
				baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.Show_MatchPoint_Enemy();
			}
			else if(statis == 1)
			{
				baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.Show_MatchPoint_Friend();
			}
			else if(statis == -1)
			{
				baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.Show_MatchPoint_Enemy();
			}
		}
	}
}
