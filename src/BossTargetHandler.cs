using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Whom a ROOTBossManager boss attacks, the sibling of BossTargetController: damage is summed per
/// attacker, the first hit wakes the boss, and the boss goes after the living attacker that has
/// dealt the most.
/// </summary>
public class BossTargetHandler : MonoBehaviour {
	public List<WhoAttackMe> whoAtkMe = new List<WhoAttackMe>();
	private List<Actor> attackers = new List<Actor>();
	private ROOTBossManager rootbossmanager;

	void Awake () {
		rootbossmanager = transform.root.GetComponent<ROOTBossManager>();
	}

	public void RefreshWhoAttackMe (int ownerId, int damage) {
		int index = whoAtkMe.FindIndex(w => w.ownerId == ownerId);
		if (index == -1) {
			Actor attacker = null;
			foreach (MulitplePlayerFightingStatus pfs in rootbossmanager.gameplaymanager.allPlayerList) {
				if (pfs && (int)pfs.playerstatus.Obm_ownerId == ownerId && pfs.transform.root != transform.root) {
					attacker = pfs.GetComponent<Actor>();
				}
			}
			if (attacker == null) {
				return;
			}
			whoAtkMe.Add(new WhoAttackMe { ownerId = ownerId, damageHP = damage });
			attackers.Add(attacker);
			if (whoAtkMe.Count == 1) {
				rootbossmanager.bossstatuscontroller.BossAwake();
			}
		} else {
			whoAtkMe[index].damageHP += damage;
		}
		SelectAttackTargetActorLocally();
	}

	public void SelectAttackTargetActorLocally () {
		int most = 0;
		rootbossmanager.attackTargetActor = null;
		for (int i = 0; i < whoAtkMe.Count; i++) {
			if (attackers[i] != null && !attackers[i].b_IamReallyDead && whoAtkMe[i].damageHP > most) {
				most = whoAtkMe[i].damageHP;
				rootbossmanager.attackTargetActor = attackers[i];
			}
		}
	}
}
