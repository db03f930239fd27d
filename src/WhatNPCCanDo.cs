using System.Collections.Generic;

/// <summary>
/// What a computer-run unit may do, and its running state: patrol, cover, fire, skills, chase
/// and the flag it guards. The spawner and the level fill the node lists and level figures.
/// </summary>
[System.Serializable]
public class WhatNPCCanDo
{
	/// <summary>
	/// Limits on the own HP share, the target's HP share and the distance to it; 0 means none.
	/// </summary>
	[System.Serializable]
	public class Condition
	{
		public float c_myHpRate;
		public float c_enemyHpRate;
		public float c_enemyDistance;
	}

	/// <summary>
	/// Seconds between skills, one entry per skill, and when a skill may be used.
	/// </summary>
	[System.Serializable]
	public class SkillCondition
	{
		public float[] timer_deploySkill;
		public Condition skillDeployCond;
	}

	public int npcLevel;
	public float rate_damage = 1f;
	public TakingWeaponAttribute[] NPC_TakingWeapon;
	public bool b_SwitchWeapon;

	public bool b_ICanSee;
	public float ViewLength;
	public float ListenCallDistance;
	public bool b_isVisiable;

	public bool b_RandomPatrol;
	public int PatrolPointZone;
	public List<NPCPatrolPoint[]> m_PatrolPointList;
	public NPCPatrolPoint[] careerPatrolNodes;

	public bool b_ICanHideInCao;
	public NPCCaoPoint[] caoNodes;
	public FloatRange timer_hide_range;

	public bool b_ICanFire;
	public bool b_ICanFireToCao;
	public bool b_ICanFireInCao;
	public bool b_ICanMovingAttack;
	public bool b_IgnoreWallTrack;
	public bool b_ICanRoll;
	public FloatRange timer_rolling_range;
	public bool b_ICanGetBuff;

	public bool b_IExplore;
	public int ExploreDamage;

	public bool b_ICanDeploySkill;
	public SkillCondition skillCond;
	public float timer_deployskill;
	public int crrt_deployskillnum;

	public bool b_ForceChaseAttack;
	public Condition ForceChaseAttkCond;
	public bool b_nowForceChaseAttk;

	public bool b_ICanBackToSpring;
	public Career_FlagHandler protectFlag;
	public int protectFlagID;
}
