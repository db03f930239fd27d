/*
 * Tracks the damage each player deals to the boss and points the boss at the biggest damage
 * dealer. Each hit goes through SomeOneAttackingBoss, which updates whoAtkMe and wakes the boss on
 * the first recorded hit. AutoSelectTarget_Robot then publishes each player's damage and picks the
 * target, and a networked master also transmits that target.
 */
using UnityEngine;
using System.Collections.Generic;

//目标控制器
public class BossTargetController : BaseTargetController
{
	/// <summary>
	/// Finds the attacker by owner id, skipping roots under this boss's transform root; if several
	/// match, the last one wins. Unknown ids are ignored. A known attacker gets the damage added,
	/// and a new one is appended.
	/// </summary>
	void SomeOneAttackingBoss (int ownerId, int damage)
	{
		WhoAttackMe attacker = new WhoAttackMe ();
		foreach (BaseRootManager root in baseRootManager.gameplaymanager.m_baseRoots) {
			if (root != null && root.playerFightStatus.playerstatus.Obm_ownerId == ownerId && root.transform.root != transform.root) {
				attacker.baseRoot = root;
			}
		}

		if (attacker.baseRoot == null)
			return;

		if (whoAtkMe == null || whoAtkMe.Count == 0) {
			attacker.damageHP = damage;
			whoAtkMe.Add (attacker);
			baseRootManager.AttakTargetRoot = attacker.baseRoot;
			baseRootManager.statusController.AwakeOnGetHit ();
		} else {
			int damageCounter = 0;
			for (int i = 0; i < whoAtkMe.Count; i++) {
				if (whoAtkMe [i].baseRoot == attacker.baseRoot) {
					whoAtkMe [i].damageHP += damage;
				} else {
					damageCounter++;
				}
			}

			if (damageCounter == whoAtkMe.Count) {
				attacker.damageHP = damage;
				whoAtkMe.Add (attacker);
			}

		}
		AutoSelectTarget_Robot ();
	}

	public override void AutoSelectTarget_Robot ()
	{
		if (whoAtkMe == null || whoAtkMe.Count == 0)
			return;

		for (int i = 0; i < whoAtkMe.Count; i++) {
			if (whoAtkMe [i].baseRoot == null) {
				whoAtkMe.Remove (whoAtkMe [i]);
			}
		}

		foreach (WhoAttackMe attacker in whoAtkMe) {
			if (attacker != null && attacker.baseRoot != null) {
				attacker.baseRoot.playerFightStatus.playerstatus.Obm_KillsHP = attacker.damageHP;
			}
		}

		baseRootManager.gameplaymanager.RefreshAllPlayerStatus ();

		int crrt_HP = 0;
		foreach (WhoAttackMe attacker in whoAtkMe) {
			if (attacker.baseRoot != null) {
				// A candidate replaces the target only if its damage is more than 100 above the
				// best so far and it is not dead. Example: damages 300, 350, 450 in that order
				// pick the first, reject the second (not above 400), then pick the third. If no
				// one passes, the target stays unchanged.
				if (attacker.damageHP > crrt_HP + 100 && !attacker.baseRoot.b_IamReallyDead) {
					crrt_HP = attacker.damageHP;
					baseRootManager.AttakTargetRoot = attacker.baseRoot;
				}
			}
		}

		if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.isMasterClient) {
			// -1 is sent when there is no target.
			int attackTargetId = -1;
			if (baseRootManager.AttakTargetRoot != null)
				attackTargetId = baseRootManager.AttakTargetRoot.playerFightStatus.playerstatus.Obm_ownerId;

			baseRootManager.transmitController.TransmitSyncAttackTarget (attackTargetId);
		}
	}

	//---------------------LOCALLY COMMANDS---------------------

	public override void CheckWhoAttackMeLocally (int ownerId, int damage)
	{
		SomeOneAttackingBoss (ownerId, damage);
	}

}
