using UnityEngine;

/// <summary>
/// The prefab of a boss skill (BossAttackBase.skillPrefab): the skill it holds.
/// </summary>
public class BossSkillPrefab : MonoBehaviour
{
	public BossAttackBase.Skill crrtSkill;
}
