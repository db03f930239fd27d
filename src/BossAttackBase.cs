using UnityEngine;

/// <summary>
/// One boss skill of a row: its skill prefab (the start, running and end animations, whether it
/// moves or fires while it runs, and the effects on the body and at the end) and the turrets it
/// fires from.
/// </summary>
[System.Serializable]
public class BossAttackBase
{
	[System.Serializable]
	public class AnimStep
	{
		public string AnimClipName;
		public bool b_FacingToAtkTarget;
		public bool b_FacingToMovTarget;
		public string cameraShakeAnimName;
		public float cameraShakeTime;
	}

	[System.Serializable]
	public class Skill
	{
		public AnimStep Anim_Start;
		public AnimStep Anim_ing;
		public AnimStep Anim_End;
		public bool b_MoveAttack;
		public float moveSpeed;
		public BossMoveType moveType;
		public GameObject prefabOnBody;
		public GameObject vfxOnBody;
		public GameObject prefabOnEnd;
		public GameObject vfxOnEnd;
		public bool b_WeaponAttack;
		public BaseWeaponLauncher weaponLauncher;
	}

	public BossSkillPrefab skillPrefab;
	public BaseTurretHandler[] baseTurrets;
}
