/*
 * Each physics step places a turret at its follow transform plus the offset turned into follow's
 * space, then picks its rotation from the owning root's firing state. Two near-identical blocks do
 * this, one for an Actor root and one for a BaseRootManager root, and both run if the root has
 * both. Boss turrets are only positioned, and remote turrets in a networked game get a fixed pose.
 * Otherwise the turret looks at m_Target while firing a turning weapon and returns to a rest pose
 * when not. The offset serves as a position offset with follow and as rest Euler angles without
 * it.
 */
using UnityEngine;

//炮塔处理
public class TurretHandler : MonoBehaviour {
	[SerializeField]
	[Header("如果不想P给某个物体，可以用下面两个属性来做跟踪和位置偏移；如果已经p给某个物体，则不需要填写下面两个")]
	public Transform follow;
	public Vector3 offset;
	[SerializeField]
	public Transform m_Target;//攻击目标
	WeaponController weaponcontroller;//武器控制
	Actor actor;
	BaseRootManager baserootmanager;
	// Use this for initialization
	void Start () {
		weaponcontroller = GetComponentInChildren<WeaponController>();
		actor = transform.root.GetComponent<Actor>();
		baserootmanager = transform.root.GetComponent<BaseRootManager>();
		if (follow)             //如果设置有 自动跟踪棒和位置偏移，反之；角度偏移会代替transform。rotation来在Update中赋值
		{
			// The offset rotated into follow's space, added to follow's world position. With
			// follow at world (10,1,5) and offset (0,0.5,0) unrotated, the turret sits at
			// (10,1.5,5).
			Vector3 worldoffset = follow.transform.TransformDirection(offset);
			transform.position = follow.transform.position + worldoffset;
		}
		else
		{
			// Without follow, the offset field is overwritten with the starting local Euler
			// angles, which are later reused as the rest rotation.
			offset = transform.localRotation.eulerAngles;
		}
	}
	
	void FixedUpdate () {
	// This is the Actor block; the BaseRootManager block below mirrors it step for step.
	if(actor) {
				if (follow)             //如果设置有 自动跟踪棒和位置偏移，反之；角度偏移会代替transform。rotation来在Update中赋值
				{
					Vector3 worldoffset = follow.transform.TransformDirection(offset);
					transform.position = follow.transform.position + worldoffset;
				}

				if(actor && actor.playerType == PlayerType.Boss)                //boss必须是固定的角度射击100的距离，不然就是宿主面前不固定位置的爆炸
				{
					// This return ends the whole step, so a Boss root also skips the
					// BaseRootManager block.
					return;
				}

				// While reloading, the turret keeps its last rotation and only its position is
				// updated.
				if(!actor.b_inReloading)
				{
				//这里是解决当主角死亡的时候炮塔还停留在之前的状态
				if (GamePlaySingleton.b_ConnectNetwork && GamePlaySingleton.mainplayerroot  && GamePlaySingleton.mainplayerroot.transform!=transform.root && actor.networkActor.photonView.isMine ==false) {
					if(weaponcontroller.GetCurrentWeapon()!=null && weaponcontroller.GetCurrentWeapon().Parabola)
					{
						transform.localRotation = Quaternion.Euler (new Vector3 (-70, 0, 0)); 
					}
					else{
						transform.localRotation = Quaternion.identity;
					}
					return;
				}


					// Defaults to true, meaning the rest pose is applied at the end unless a
					// branch sets its own rotation.
					bool changetargetrotation = true;
					if(actor && !actor.b_TurretFiringWall
					   && !actor.b_CharacterFacingWall)
					{
						if (actor.b_inFiring)
						{
							// Aiming applies when auto fire is used, a manual direction is held,
							// the root is an AI owned here or an NPC, or the local main player is
							// pressing; otherwise the offset angles are applied.
							if(CharacterHandlerBase.fireHandler!=FireHandler.ManualControlling
							   ||ControllerSingleton.manuFireDirection!=Vector3.zero
							   ||(actor.b_IamAI&&actor.networkActor.photonView.isMine)||actor.playerType==PlayerType.NPC
							   ||(ControllerSingleton.b_ActivePressing && GamePlaySingleton.mainplayerroot.transform == transform.root))
							{
								//杀伤性武器
								if(weaponcontroller.GetCurrentWeapon()!=null
								   &&weaponcontroller.GetCurrentWeapon().FacingRotateRate==1)
								{
									// With FacingRotateRate exactly 1, the local main player's
									// turret takes this first branch when not pressing and allowed
									// to fire in blocked spots, or when nothing is locked; every
									// other case takes the second branch, which always looks at
									// the target.
									if(GamePlaySingleton.mainplayerroot.transform == transform.root//主玩家拥有一种是可以炮塔灵活转动的武器
										//------什么都不按的情况是正向的射击
									   &&(!ControllerSingleton.b_ManuAtkCanNotFire//如果可以在禁放的地方射击
										   &&!ControllerSingleton.b_ActivePressing||actor.m_LockingTarget==null))//主玩家有瞄准锁定功能跳过
									{
											// The target is flattened to the turret's height so
											// the turn is yaw only: a target at (8,0,12) with the
											// turret at y 1.5 gives (8,1.5,12), and a Parabola
											// weapon looks 20 units higher, at (8,21.5,12), to
											// tilt the barrel up.
											Vector3 v3rot = new Vector3 (m_Target.position.x, transform.position.y, m_Target.position.z);//瞄准的其实位置
											
											// Outside the valid zone the turret faces forward, but
											// a Parabola weapon still aims, because its LookAt
											// runs afterwards.
											if(ControllerSingleton.b_ManuAtkInZone)//如果用户是在有效的区域炮台才可以转动
											{
												transform.LookAt (v3rot); 
											}
											else{
												transform.localRotation = Quaternion.identity;
											}
											
											if(weaponcontroller.GetCurrentWeapon()!=null && weaponcontroller.GetCurrentWeapon().Parabola)//本人才会有抛物线的设置
											{
												transform.LookAt (v3rot+Vector3.up * 20);//抛物线作用
											}
											changetargetrotation =false;
									}
									else{
									Vector3 v3rot1 = new Vector3 (m_Target.position.x, transform.position.y, m_Target.position.z);
									
									if(weaponcontroller.GetCurrentWeapon()!=null && weaponcontroller.GetCurrentWeapon().Parabola)//本人才会有抛物线的设置
									{
										transform.LookAt (v3rot1+Vector3.up * 20);//抛物线作用
									}
									else{
										transform.LookAt (v3rot1);
									}
									changetargetrotation =false;
									}
								}
								else{		//不是具有杀伤性的武器不会做转动操作
									changetargetrotation =false;
									//ai没有瞄准其他的就不会有转动的情况
									transform.localRotation = Quaternion.Euler(offset);//---------------2015.08.13
								}
							}
							else{		//手动进行的射击方式
								changetargetrotation =false;
								//ai没有瞄准其他的就不会有转动的情况
								transform.localRotation = Quaternion.Euler(offset);//---------------2015.08.13
							}	//就算debuff让炮塔不能发射，炮台还是会旋转,bosstrigger进入强制瞄准
						}
						else{
							// When not firing, the turret falls back to the rest pose.
							changetargetrotation =true;
						}
					}
					else{
						// When a wall flag is set, manual control applies the offset angles
						// directly; otherwise the rest pose below is used.
						if(CharacterHandlerBase.fireHandler==FireHandler.ManualControlling)
						{
							transform.localRotation = Quaternion.Euler(offset);		//玩家手动搓动解放双手时候	
							changetargetrotation =false;
						}
						else{
							changetargetrotation =true;
						}
					}
					if(changetargetrotation)
					{
						// The rest pose copies follow's world rotation if there is one, otherwise
						// it applies the offset angles.
						if (follow)             //如果设置有 自动跟踪棒和位置偏移，反之；角度偏移会代替transform。rotation来在Update中赋值
							transform.rotation = follow.transform.rotation;
						else
							transform.localRotation = Quaternion.Euler(offset);   
					}
				}
			}
			// Repeats the same decision for a BaseRootManager root, reading its flags,
			// LockingTarget and networkListener, and comparing against
			// GamePlaySingleton.m_baseRootManager instead of the main player root.
			if(baserootmanager) {
				if (follow)             //如果设置有 自动跟踪棒和位置偏移，反之；角度偏移会代替transform。rotation来在Update中赋值
				{
					Vector3 worldoffset = follow.transform.TransformDirection(offset);
					transform.position = follow.transform.position + worldoffset;
				}
				
				if(baserootmanager && baserootmanager.playerType == PlayerType.Boss)                //boss必须是固定的角度射击100的距离，不然就是宿主面前不固定位置的爆炸
				{
					return;
				}
				
				if(!baserootmanager.b_inReloading)
				{	
					//这里是解决当主角死亡的时候炮塔还停留在之前的状态
					if (GamePlaySingleton.b_ConnectNetwork && GamePlaySingleton.m_baseRootManager  && GamePlaySingleton.m_baseRootManager.transform!=transform.root && baserootmanager.networkListener.photonView.isMine ==false) {
						if(weaponcontroller.GetCurrentWeapon()!=null && weaponcontroller.GetCurrentWeapon().Parabola)
						{
							transform.localRotation = Quaternion.Euler (new Vector3 (-70, 0, 0)); 
						}
						else{
							transform.localRotation = Quaternion.identity;
						}
						return;
					}
					bool changetargetrotation=true;
					if(baserootmanager && !baserootmanager.b_TurretFiringWall
					   && !baserootmanager.b_CharacterFacingWall)
					{
						if (baserootmanager.b_inFiring)
						{
							if(CharacterHandlerBase.fireHandler!=FireHandler.ManualControlling
							   ||ControllerSingleton.manuFireDirection!=Vector3.zero
							   ||(baserootmanager.b_IamAI&&baserootmanager.networkListener.photonView.isMine)||baserootmanager.playerType==PlayerType.NPC
							   ||(ControllerSingleton.b_ActivePressing && GamePlaySingleton.m_baseRootManager.transform == transform.root))
							{
								//杀伤性武器
								if(weaponcontroller.GetCurrentWeapon()!=null
								   &&weaponcontroller.GetCurrentWeapon().FacingRotateRate==1)
								{
									if(GamePlaySingleton.m_baseRootManager.transform == transform.root//主玩家拥有一种是可以炮塔灵活转动的武器
									   &&(!ControllerSingleton.b_ManuAtkCanNotFire//如果可以在禁放的地方射击
										   &&!ControllerSingleton.b_ActivePressing||baserootmanager.LockingTarget==null))//主玩家有瞄准锁定功能跳过
									{
											Vector3 v3rot = new Vector3 (m_Target.position.x, transform.position.y, m_Target.position.z);//瞄准的其实位置
											
											if(ControllerSingleton.b_ManuAtkInZone)//如果用户是在有效的区域炮台才可以转动
											{
												transform.LookAt (v3rot); 
											}
											else{
												transform.localRotation = Quaternion.identity;
											}
											
											if(weaponcontroller.GetCurrentWeapon()!=null && weaponcontroller.GetCurrentWeapon().Parabola)//本人才会有抛物线的设置
											{
												transform.LookAt (v3rot+Vector3.up * 20);//抛物线作用
											}
											changetargetrotation =false;
									}
									else{
									Vector3 v3rot1 = new Vector3 (m_Target.position.x, transform.position.y, m_Target.position.z);
									
									if(weaponcontroller.GetCurrentWeapon()!=null && weaponcontroller.GetCurrentWeapon().Parabola)//本人才会有抛物线的设置
									{
										transform.LookAt (v3rot1+Vector3.up * 20);//抛物线作用
									}
									else{
										transform.LookAt (v3rot1);
									}
									changetargetrotation =false;
									}
								}
								else{		//不是具有杀伤性的武器不会做转动操作
									changetargetrotation =false;
									//ai没有瞄准其他的就不会有转动的情况
									transform.localRotation = Quaternion.Euler(offset);//---------------2015.08.13
								}
							}
							else{		//手动进行的射击方式
								changetargetrotation =false;
								transform.localRotation = Quaternion.Euler(offset);
							}
							
						}
						else{
							changetargetrotation =true;
						}
					}
					else{
						if(CharacterHandlerBase.fireHandler==FireHandler.ManualControlling)
						{
							transform.localRotation = Quaternion.Euler(offset);	
							changetargetrotation =false;
						}
						else{
							changetargetrotation =true;
						}
					}
					if(changetargetrotation)
					{
						if (follow)             //如果设置有 自动跟踪棒和位置偏移，反之；角度偏移会代替transform。rotation来在Update中赋值
							transform.rotation = follow.transform.rotation;
						else
							transform.localRotation = Quaternion.Euler(offset);   
					}
				}

			}
	}



}
