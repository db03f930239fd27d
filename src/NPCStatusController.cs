/*
 * Drives an NPC or AI character every frame. Update first expires the alert, look-around and
 * forced-show-up timers. NPCStatusUpdate then runs animation, rolling, wall detection, the moving
 * flag and the NPCCanDoHandler checks. It turns the facing transform toward m_LockingTarget (or
 * back to its starting rotation), moves along the path and decides whether the weapon fires or
 * stops. Non-AI NPCs also play an alert or look-around sequence as they gain or lose a target. The
 * target itself comes from m_LockingTarget, which other components such as the AI view scan set.
 */
using UnityEngine;
using System.Collections;

public class NPCStatusController: BaseStateController {

	public GameObject vfx_lockingTarget;
	public GameObject vfx_loseTarget;
	public GameObject vfx_seeTarget;
	public GameObject vfx_npcFireOnBody;
	[HideInInspector]
	public GameObject vfx_lockingt;

	/// <summary>
	/// Created once from vfx_loseTarget in IntoAlertState, kept parented to the character, and
	/// afterwards only toggled on and off.
	/// </summary>
	private GameObject vfx_lt;
	private GameObject vfx_st;
	public NPCCanDoHandler npcCanDo;
	/// <summary>
	/// Private and only ever set to true, so each NPC plays the alert sequence from NPCStatusUpdate
	/// at most once.
	/// </summary>
	private bool b_inAlertingState = false;

	public bool b_switcherDeploySkill;
	private bool b_moveToTargetPosSwitcher;
	private NPCGamePlayManager npcgameplaymanager;
	public float timer_Alert;
	public float timer_LookArround;
	/// <summary>
	/// Zero means no pending forced-show-up expiry.
	/// </summary>
	private float timer_ForceShowUp;

	private Quaternion m_OriginalRotation = Quaternion.identity;
	// Use this for initialization
	void Start () {
		OnStart();
		npcgameplaymanager = (NPCGamePlayManager)FindObjectOfType(typeof(NPCGamePlayManager));

		// NPCStatusUpdate calls npcCanDo on every frame, so one is added when none was assigned.
		if(!npcCanDo){ npcCanDo = gameObject.AddComponent<NPCCanDoHandler>();}
		b_switcherDeploySkill = false;
		
		// The rest pose the facing transform eases back to whenever there is no target or it faces
		// a wall.
		m_OriginalRotation = rootplayermanager.m_FacingMain.localRotation;
		timer_Alert = 0f;
		timer_LookArround = 0f;

		if(vfx_npcFireOnBody){
			// Parented to the character so the fire effect follows it.
			GameObject fire = UnityEngine.Object.Instantiate(vfx_npcFireOnBody, rootplayermanager.m_Character.position, Quaternion.identity);
			fire.transform.parent = rootplayermanager.m_Character;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// These timers use 0 as off; the alert timer backs up the waitAlertState coroutine, and
		// both end after 0.6s.
		if(Time.time > timer_Alert && timer_Alert != 0){
			rootplayermanager.characteranimator.m_InAlerting = false;
			timer_Alert = 0f;
		}
		if(Time.time > timer_LookArround && timer_LookArround != 0){
			rootplayermanager.characteranimator.m_InLookingAround = false;
			timer_LookArround = 0f;
		}
		// PlayerForceShowUp always re-arms the timer one second ahead, so once set, this call
		// repeats roughly every second.
		if(timer_ForceShowUp != 0 && Time.time >= timer_ForceShowUp) { PlayerForceShowUp(false); }
		NPCStatusUpdate();
	}

	private void NPCStatusUpdate(){
		// Nothing runs before the match starts.
		if(PUNSingleton.multipleGameStatus == FightingGameStatus.Wait || PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown) { return; }

		// The parse is (main player exists and is dead and this is not AI) or match Finished. In
		// either case the whole root object is destroyed.
		if(GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.b_IamReallyDead && !rootplayermanager.b_IamAI || PUNSingleton.multipleGameStatus == FightingGameStatus.Finished){
			Destroy(transform.root.gameObject); return;
		}

		// A dead character stops its path movement and skips everything else.
		if (rootplayermanager.b_IamReallyDead || rootplayermanager.characterstatus == FightingCharacterStatus.DEAD){ steerforpath.Stop(); return; }
		//==========
		rootplayermanager.characteranimator.UpdateAnimation();

		// While rolling, only the roll effect runs, and movement, aiming and firing are skipped;
		// exitFromRoll clears the flag after 0.7s.
		if(rootplayermanager.b_inRolling){
			//Rolling
			rootplayermanager.charactereffecthandler.SpawnRollingVFX(rootplayermanager.m_Character, rootplayermanager.m_Character.position + Vector3.up*2);
			return;
		}
		else {
			//NoRolling
			rootplayermanager.charactereffecthandler.ResetRoll();
			// On a network, AI characters owned by another client stop here, so only the owner
			// drives their movement and firing.
			if(GamePlaySingleton.b_ConnectNetwork){ if(rootplayermanager.b_IamAI && !rootplayermanager.networkplayer.photonView.isMine) { return; } }
		}
		rootplayermanager.npctargethandler.DetectingWall();
		//==========
		if(steerable.actualVelocity.magnitude <= 0.1f){ rootplayermanager.b_inMoving = false; }
		else if(steerable.actualVelocity.magnitude > 0.1f) { rootplayermanager.b_inMoving = true;
			rootplayermanager.characterskillhandler.CheckPessiveSkill_OnMove();
		}

		// Run before the facing and firing steps below, which read npctargethandler.whatICan.
		npcCanDo.WhatCanDo_WithBehaviour();
		npcCanDo.WhatCanDo_WithMoving();
		
		if(!rootplayermanager.b_IamAI){
			// A non-AI NPC stands still while its alert or look-around animation plays.
			if(rootplayermanager.characteranimator.m_InAlerting || rootplayermanager.characteranimator.m_InLookingAround){ steerable.Stop(); return; }
		}

		if(!rootplayermanager.b_CharacterFacingWall && rootplayermanager.m_LockingTarget != null){
			// Using the facing's own height keeps the rotation on the vertical axis. The Slerp
			// factor is deltaTime×20×FacingRotateRate, for example about 0.33 per frame at 60 fps
			// with a rate of 1.
			Quaternion lookRotation = Quaternion.LookRotation(new Vector3(rootplayermanager.m_LockingTarget.position.x,rootplayermanager.m_FacingMain.position.y,rootplayermanager.m_LockingTarget.position.z) - rootplayermanager.m_FacingMain.transform.position);
			if(rootplayermanager.weaponhandler.weaponcontroller != null && rootplayermanager.weaponhandler.weaponcontroller.GetCurrentWeapon() != null){
				rootplayermanager.m_FacingMain.rotation = Quaternion.Slerp(rootplayermanager.m_FacingMain.rotation,lookRotation, Time.deltaTime * 20f * rootplayermanager.weaponhandler.weaponcontroller.GetCurrentWeapon().FacingRotateRate);
			}
			else { rootplayermanager.m_FacingMain.rotation = Quaternion.Slerp(rootplayermanager.m_FacingMain.rotation,lookRotation, Time.deltaTime * 20f); }
		}
		else{
			if(rootplayermanager.weaponhandler.weaponcontroller != null && rootplayermanager.weaponhandler.weaponcontroller.GetCurrentWeapon() != null){
				rootplayermanager.m_FacingMain.localRotation = Quaternion.Slerp(rootplayermanager.m_FacingMain.localRotation,m_OriginalRotation, Time.deltaTime * 20f * rootplayermanager.weaponhandler.weaponcontroller.GetCurrentWeapon().FacingRotateRate);
			}
			else { rootplayermanager.m_FacingMain.localRotation = Quaternion.Slerp(rootplayermanager.m_FacingMain.localRotation,m_OriginalRotation, Time.deltaTime * 20f); }
		}
		//===============
		rootplayermanager.b_inFiring = false;
		if(rootplayermanager.m_LockingTarget != null){
			// The firing target tracks the locked target's position.
			rootplayermanager.m_FiringTarget.transform.position = rootplayermanager.m_LockingTarget.position;

			if(rootplayermanager.npctargethandler.whatICan.b_ICanFire){ 
				// Path movement toward m_MovingTarget only happens here when the character can
				// fire.
				steerforpath.MoveTo(rootplayermanager.m_MovingTarget.position, false);
				if(!rootplayermanager.b_IamAI) { rootplayermanager.characteranimator.m_InChasing = true; }

				bool b_DistanceCanFire = true;
				float _dis = Vector3.Distance(rootplayermanager.m_Character.transform.position, rootplayermanager.m_LockingTarget.position);
				// A positive perfectFireDistance caps firing range; with 20, the NPC fires only
				// within 20 units.
				if(rootplayermanager.weaponhandler.weaponcontroller && rootplayermanager.weaponhandler.weaponcontroller.GetCurrentWeapon() && rootplayermanager.weaponhandler.weaponcontroller.GetCurrentWeapon().perfectFireDistance > 0){
					b_DistanceCanFire = false;
					if(_dis <= rootplayermanager.weaponhandler.weaponcontroller.GetCurrentWeapon().perfectFireDistance){ b_DistanceCanFire = true; }
				}

				if(!rootplayermanager.b_CharacterFacingWall && !rootplayermanager.b_TurretFiringWall && b_DistanceCanFire) { 
					// Closer than 5 units it does not fire.
					if(_dis >= 5f) rootplayermanager.b_inFiring = true;
					if(!rootplayermanager.npctargethandler.whatICan.b_IExplore){
						if(!rootplayermanager.npctargethandler.whatICan.b_ICanMovingAttack || rootplayermanager.npctargethandler.whatICan.b_nowForceChaseAttk){
							if(!npcCanDo.b_BackToSpring){
								// Stops within 14 units when it cannot attack while moving (or is
								// in forced chase attack), and is neither exploring nor returning
								// to a spring.
								if(_dis < 14f) steerforpath.Stop();
							}
						}
					}
				}
			}
		}
		else{ 
			// With no target, the firing target collapses onto the character and movement
			// continues.
			rootplayermanager.m_FiringTarget.transform.position = rootplayermanager.m_Character.transform.position;
			steerforpath.MoveTo(rootplayermanager.m_MovingTarget.position, false);
		}
			
		if(rootplayermanager.weaponhandler.weaponcontroller == null){ }
		else if(rootplayermanager.b_inFiring){
			// In effect it fires unless it is under cover, not forced to show, and unable to fire
			// in cover.
			if(rootplayermanager.npctargethandler.whatICan.b_ICanFireInCao || rootplayermanager.b_forceShowUp || (!rootplayermanager.npctargethandler.whatICan.b_ICanFireInCao && !rootplayermanager.b_IamUnderCovered)){
				rootplayermanager.weaponhandler.weaponcontroller.LaunchWeapon();
			}
			else { rootplayermanager.weaponhandler.weaponcontroller.StopFiring(); }
		}
		else { rootplayermanager.weaponhandler.weaponcontroller.StopFiring(); }
		//===============
		if(rootplayermanager.m_LockingTarget != null){
			// A stationary non-AI NPC that gains a target calls nearby NPCs (unless it is looking
			// around) and enters alert.
			if(!rootplayermanager.b_IamAI && !rootplayermanager.characteranimator.m_InAlerting && !b_inAlertingState && !rootplayermanager.b_inMoving){
				if(!rootplayermanager.characteranimator.m_InLookingAround){ CallAroundNPC(); }
				IntoAlertState();
				b_inAlertingState = true;
			}
			else {
				// Seeing a target cancels any look-around.
				if(rootplayermanager.characteranimator.m_InLookingAround) { rootplayermanager.characteranimator.m_InLookingAround = false; timer_LookArround = 0; }
			}
		}
		else { 
			if(rootplayermanager.characteranimator.m_InAlerting) { rootplayermanager.characteranimator.m_InAlerting = false; }
			// After a chase ends on arrival within arrivalDistance, a 3s look-around begins;
			// arriving without chasing just clears the chase flag.
			float _moveTodis = Vector3.Distance(rootplayermanager.m_MovingTarget.position, rootplayermanager.m_Character.position);
			if(!rootplayermanager.b_IamAI && _moveTodis <= steerforpath.arrivalDistance){
				if(!rootplayermanager.characteranimator.m_InLookingAround && rootplayermanager.characteranimator.m_InChasing){ 
					rootplayermanager.characteranimator.m_InLookingAround = true;
					steerforpath.Stop();
					timer_LookArround = Time.time + 3;
					rootplayermanager.characteranimator.m_InChasing = false;
				}
				else { rootplayermanager.characteranimator.m_InChasing = false; }
			}
		}
	}

	public void IntoAlertState(){
		if(vfx_lt && vfx_lt.activeSelf) { vfx_lt.SetActive(false); }
		// Re-entering alert restarts the 0.6s window instead of stacking a second coroutine.
		if(rootplayermanager.characteranimator.m_InAlerting){ StopCoroutine("waitAlertState"); timer_Alert = 0; }


		if(!vfx_lt && vfx_loseTarget){
			// The effect sits 7 units above the character.
			vfx_lt = UnityEngine.Object.Instantiate(vfx_loseTarget, rootplayermanager.m_Character.position + Vector3.up*7, Quaternion.identity);
			vfx_lt.transform.parent = rootplayermanager.m_Character;
		}
		else if(vfx_lt && !vfx_lt.activeSelf){ vfx_lt.SetActive(true); }
		
		rootplayermanager.characteranimator.m_InAlerting = true;
		StartCoroutine("waitAlertState");
		timer_Alert = Time.time + 0.6f;
	}

	IEnumerator waitAlertState(){
		yield return new WaitForSeconds(0.6f);
		rootplayermanager.characteranimator.m_InAlerting = false;
		if(vfx_lt && vfx_lt.activeSelf) { vfx_lt.SetActive(false); }
	}
	IEnumerator stopLookAround(){
		yield return new WaitForSeconds(3f);
		rootplayermanager.characteranimator.m_InLookingAround = false;
	}

	IEnumerator exitFromRoll(){
		yield return new WaitForSeconds(0.7f);
		rootplayermanager.b_inRolling = false;
	}

	public void StandOnSpringTillFullHP(){
		// Clears the lock first, so no aiming or firing happens while heading to the spring.
		rootplayermanager.m_LockingTarget = null;
		npcCanDo.StandOnSpringTillFullHP();
	}

	private bool b_calledNPCAround;
	public void CallAroundNPC(){
		// Runs once per NPC, calling NPCs within ListenCallDistance and spawning the fire-sound
		// effect.
		if(!b_calledNPCAround){
			if(npcgameplaymanager){ npcgameplaymanager.CallNPCsAround(rootplayermanager.npctargethandler.whatICan.ListenCallDistance, rootplayermanager); }
			rootplayermanager.charactereffecthandler.SpawnFireSoundVFX();
			b_calledNPCAround = true;
		}
	}

	public override void Roll(){
		if(PUNSingleton.multipleGameStatus == FightingGameStatus.Wait || PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown) { return; }

		// Ignoring rolls during a roll keeps a second exitFromRoll from being started.
		if(rootplayermanager.b_inRolling) {
			return;
		}

		rootplayermanager.b_inRolling = true;
		StartCoroutine("exitFromRoll");
	}

	public override void OverrideInitialInitialMoveSpeed(float speed, bool abs){
		base.OverrideInitialInitialMoveSpeed(speed, abs);
	}
	public override void OverrideMoveSpeed(float speed, bool abs){
		base.OverrideMoveSpeed(speed, abs);
	}
	public override float currentMoveSpeed(){
		return base.currentMoveSpeed();
	}
	public override void PlayerForceShowUp(bool showup){
		// The cover effect shows only while the character is under cover and not forced to show.
		timer_ForceShowUp = Time.time + 1f;
		if(rootplayermanager.b_forceShowUp != showup) { rootplayermanager.b_forceShowUp = showup; }
		rootplayermanager.charactereffecthandler.UnderCoveredOrNot(rootplayermanager.b_IamUnderCovered && !rootplayermanager.b_forceShowUp);
	}

}
