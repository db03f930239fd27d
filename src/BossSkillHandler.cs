using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The skills of a ROOTBossManager boss, the sibling of BossSkillController: while fighting (or
/// crazy) a group is picked among the entries whose distance range holds the distance to the
/// target, and its skills are played one after another, each once the animator has left the
/// previous one's start animation.
/// </summary>
public class BossSkillHandler : MonoBehaviour {
	public BossSkillHandlerBase[] AttackSkills;
	public BossSkillHandlerBase[] CrazySkills;

	public List<BossAttackBase> crrtSkillGrp = new List<BossAttackBase>();
	public BossAttackBase crrtSkill;
	private ROOTBossManager rootbossmanager;

	void Awake () {
		rootbossmanager = transform.root.GetComponent<ROOTBossManager>();
	}

	public void SelectSkillGroup (BossStatus status) {
		if (crrtSkill != null && rootbossmanager.bossanimatorhandler.animator.GetCurrentAnimatorStateInfo(0).IsName(crrtSkill.skillPrefab.crrtSkill.Anim_Start.AnimClipName)) {
			return;
		}
		crrtSkill = null;
		if (crrtSkillGrp.Count == 0) {
			BossSkillHandlerBase[] skills = status == BossStatus.CRAZY ? CrazySkills : AttackSkills;
			float distance = Vector3.Distance(rootbossmanager.m_Character.position, rootbossmanager.attackTargetActor.m_Character.position);
			foreach (BossSkillHandlerBase skill in skills) {
				if (skill.attackGroup != null && skill.attackGroup.Length > 0 && distance >= skill.minDistance && distance <= skill.maxDistance) {
					crrtSkillGrp.AddRange(skill.attackGroup[Random.Range(0, skill.attackGroup.Length)].Skills);
					break;
				}
			}
		}
		if (crrtSkillGrp.Count > 0) {
			crrtSkill = crrtSkillGrp[0];
			crrtSkillGrp.RemoveAt(0);
			rootbossmanager.bossanimatorhandler.Anim_Special(crrtSkill.skillPrefab.crrtSkill.Anim_Start.AnimClipName);
			rootbossmanager.bossstatuscontroller.b_facingToAtkTarget = crrtSkill.skillPrefab.crrtSkill.Anim_Start.b_FacingToAtkTarget;
			rootbossmanager.bossstatuscontroller.b_facingToMovTarget = crrtSkill.skillPrefab.crrtSkill.Anim_Start.b_FacingToMovTarget;
		}
	}
}
