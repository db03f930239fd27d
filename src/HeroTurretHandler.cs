/*
 * Each physics step, this places a turret on the object it follows and turns it toward the current
 * target or back to a rest pose. A turret belonging to a networked character that is neither the
 * local player nor owned by this client is only tilted for lob weapons. For other turrets, the
 * firing state, wall contact, control mode and weapon settings choose among aiming, a fixed pose
 * from offset, or copying the followed rotation. tResetRotation carries that choice to the end of
 * the method.
 */
using UnityEngine;

public class HeroTurretHandler: BaseTurretHandler
{
	public override void Inherit_FixedUpdate()
	{
		if (baseRootManager) {
			if (follow) {
				// offset is turned into the followed object's space, so the turret keeps its place
				// relative to that object when it rotates. The same offset is also read as Euler
				// angles for the rest pose below.
				Vector3 worldOffset = follow.transform.TransformDirection(offset);
				this.transform.position = follow.transform.position + worldOffset;
			}

			//如果没有在填充
			if (!baseRootManager.b_inReloading) {
				// Remote copies skip aiming. Parabola weapons get a fixed 70-degree upward local
				// tilt, and anything else points straight along the parent.
				if (GamePlaySingleton.b_ConnectNetwork && GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager != baseRootManager
					&& !(baseRootManager.networkListener.photonView.isMine)) {
					//判断是不是抛物线的武器
					if (baseRootManager.weaponController && baseRootManager.weaponController.m_weaponcontrollerGrp
						&& baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon()
						&& baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon().Parabola) {
						this.transform.localRotation = Quaternion.Euler(new Vector3(-70, 0, 0));
					} else {
						this.transform.localRotation = Quaternion.identity;
					}
				} else {
					// This starts as true so any branch that sets no rotation falls through to the
					// reset at the end. Aiming happens only while firing and not facing a wall.
					// Even then it needs one of these: the control mode is not manual, a manual
					// direction is held, the character is an owned AI or an NPC, or the local
					// player is actively pressing.
					bool tResetRotation = true;
					//如果允许转动
					if (baseRootManager && !baseRootManager.b_TurretFiringWall && !baseRootManager.b_CharacterFacingWall) {
						//如果开火状态
						if (baseRootManager.b_inFiring) {
							//AI或者，自动追踪，没有拨动，行动点就开火
							if (CharacterHandlerBase.fireHandler != FireHandler.ManualControlling || ControllerSingleton.manuFireDirection != Vector3.zero ||
								(baseRootManager.b_IamAI && baseRootManager.networkListener.photonView.isMine) || baseRootManager.playerType == PlayerType.NPC ||
								(ControllerSingleton.b_ActivePressing && GamePlaySingleton.m_baseRootManager == baseRootManager)) {
								//如果允许左右分离
								if (baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon()
									&& baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon().FacingRotateRate == 1) {

									if (GamePlaySingleton.m_baseRootManager == baseRootManager) {
										// && binds before ||, so this branch runs when manual fire
										// is not blocked and the button is not pressed, or
										// whenever no target is locked.
										if (!ControllerSingleton.b_ManuAtkCanNotFire && !ControllerSingleton.b_ActivePressing
											|| baseRootManager.LockingTarget == null) {
											// The target point is flattened to the turret's own
											// height so LookAt only turns sideways. For example, a
											// target at (10, 5, 3) with the turret at y 2 gives
											// (10, 2, 3).
											Vector3 tFirePosTarget = new Vector3(m_Target.transform.position.x, this.transform.position.y, m_Target.transform.position.z);
											if (ControllerSingleton.b_ManuAtkInZone) {
												this.transform.LookAt(tFirePosTarget);
											} else {
												this.transform.localRotation = Quaternion.identity;
											}

											//判断是不是抛物线的武器
											if (baseRootManager.weaponController && baseRootManager.weaponController.m_weaponcontrollerGrp
												&& baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon()
												&& baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon().Parabola) {
												// Lob weapons aim 20 units above the flattened
												// point, (10, 22, 3) in the example, overriding the
												// LookAt or identity just set.
												this.transform.LookAt(tFirePosTarget + Vector3.up * 20);
											}


											tResetRotation = false;
										} else {
											// With the button pressed or manual fire blocked, and
											// a target locked, the turret aims at the target
											// whatever the in-zone flag says.
											Vector3 tFirePosTarget = new Vector3(m_Target.transform.position.x, this.transform.position.y, m_Target.transform.position.z);

											//判断是不是抛物线的武器
											if (baseRootManager.weaponController && baseRootManager.weaponController.m_weaponcontrollerGrp
												&& baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon()
												&& baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon().Parabola) {
												this.transform.LookAt(tFirePosTarget + Vector3.up * 20);
											} else {
												this.transform.LookAt(tFirePosTarget);
											}

											tResetRotation = false;
										}
									}

									//否则，自动瞄准
									else {
										Vector3 tFirePosTarget = new Vector3(m_Target.transform.position.x, this.transform.position.y, m_Target.transform.position.z);
										//判断是不是抛物线的武器
										if (baseRootManager.weaponController && baseRootManager.weaponController.m_weaponcontrollerGrp
											&& baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon()
											&& baseRootManager.weaponController.m_weaponcontrollerGrp.GetCurrentWeapon().Parabola) {
											this.transform.LookAt(tFirePosTarget + Vector3.up * 20);
										} else {
											this.transform.LookAt(tFirePosTarget);
										}
										tResetRotation = false;
									}
								} else {
									// Weapons whose FacingRotateRate is not 1 keep the turret
									// straight along the character.
									tResetRotation = false;
									this.transform.localRotation = Quaternion.identity;
								}
							} else {
								tResetRotation = false;
								// Manual control with no qualifying input holds the rest pose
								// taken from offset.
								this.transform.localRotation = Quaternion.Euler(offset);
							}
						} else {
							tResetRotation = true;
						}
					} else {
						// Against a wall, manual control holds the offset pose, and other modes
						// fall back to the reset below.
						if (CharacterHandlerBase.fireHandler == FireHandler.ManualControlling) {
							this.transform.localRotation = Quaternion.Euler(offset);
							tResetRotation = false;
						} else {
							tResetRotation = true;
						}
					}

					//判断是否重新定位
					if (tResetRotation) {
						if (follow) {
							// The reset copies the followed object's world rotation, or uses the
							// offset pose when nothing is followed.
							this.transform.rotation = follow.transform.rotation;
						} else {
							this.transform.localRotation = Quaternion.Euler(offset);
						}
					}
				}
			}
		}
	}
}
