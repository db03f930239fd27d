using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Targeting of a BaseRootManager fighter: what a robot may do (whatICan), its patrol place, the
/// damage each attacker has dealt, and the target choice. Every frame the local player's fighter
/// auto-aims (AutoSelectTarget_Player) and robot heroes pick a target (AutoSelectTarget_Robot); a
/// boss picks its target when it is hit or its target dies (BossTargetController,
/// BossStatusController). The virtuals are filled by HeroTargetController and BossTargetController.
/// </summary>
public class BaseTargetController : BaseController {
	public WhatNPCCanDo whatICan = new WhatNPCCanDo();
	public int crrtPatrolIndex;
	[System.NonSerialized] public Transform crrtPatrolNode;
	[System.NonSerialized] public Transform m_SpringFlag;
	public List<WhoAttackMe> whoAtkMe = new List<WhoAttackMe>();
	/// <summary>
	/// Auto-aim range; a locked target is dropped beyond 10 more.
	/// </summary>
	public float autoSelectTargetDistance = 30f;
	/// <summary>
	/// Time at which a call from another NPC makes this one lock onto the local player; 0 when none
	/// is pending.
	/// </summary>
	[HideInInspector] public float t_calledByNPCTimer;

	void Start () {
		Inherit_Start ();
	}

	void Update () {
		if (!baseRootManager) {
			return;
		}
		if (Time.time >= t_calledByNPCTimer && t_calledByNPCTimer != 0) {
			t_calledByNPCTimer = 0;
			if (whatICan.b_ICanSee && !baseRootManager.b_IamAI && GamePlaySingleton.m_baseRootManager) {
				baseRootManager.LockingTarget = GamePlaySingleton.m_baseRootManager.m_CharacterMain;
			}
		}
		// As in BaseStatusController, no target is chosen before the match, during the countdown
		// or after it ends; a boss chooses when it is hit or its target dies.
		bool fighting = PUNSingleton.multipleGameStatus != FightingGameStatus.Finished && PUNSingleton.multipleGameStatus != FightingGameStatus.NONE && PUNSingleton.multipleGameStatus != FightingGameStatus.CountDown;
		if (fighting && baseRootManager.playerSpecies != Species.Boss) {
			if (baseRootManager.controlType == ControlType.Robot) {
				AutoSelectTarget_Robot ();
			} else if (baseRootManager == GamePlaySingleton.m_baseRootManager) {
				AutoSelectTarget_Player ();
			}
		}
		Inherit_Update ();
	}

	/// <summary>
	/// Records a hit by the owner id. Online the copy that owns this fighter sends it to every
	/// client (BaseNetworkListener.SyncWhoAttackMe), so each copy records it once; offline it is
	/// recorded here.
	/// </summary>
	public void RefreshWhoAttackMe (int ownerId, int damage) {
		if (GamePlaySingleton.b_ConnectNetwork) {
			if (baseRootManager.networkListener.photonView.isMine) {
				baseRootManager.networkListener.photonView.RPC ("SyncWhoAttackMe", PhotonTargets.All, ownerId, damage);
			}
		} else {
			CheckWhoAttackMeLocally (ownerId, damage);
		}
	}

	/// <summary>
	/// Owner id of the attacker with the most recorded damage, or -1; ties keep the earlier one.
	/// </summary>
	public int WhoAttackedMeMost () {
		int most = 0;
		int id = -1;
		for (int i = 0; i < whoAtkMe.Count; i++) {
			if (whoAtkMe [i].damageHP > most) {
				most = whoAtkMe [i].damageHP;
				id = whoAtkMe [i].ownerId;
			}
		}
		return id;
	}

	public virtual void AutoSelectTarget_Robot () {}
	public virtual void AutoSelectTarget_Player () {}
	public virtual void CheckWhoAttackMeLocally (int ownerId, int damage) {}
	public virtual void GoToNextPatrolNode () {}
	public virtual void FindMySpring () {}
	public virtual void SeePlayer_By_NPcCalls (float delaytimer) {}
	public virtual void DetectingWall () {}
}
