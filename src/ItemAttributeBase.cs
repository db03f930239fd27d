using UnityEngine;

/// <summary>
/// What an item (ItemBase.attributebase) or a skill (SkillAttribute.itemAttribute) does to the
/// fighter it reaches. Each b_On* switch enables its block. Changeto is an amount when
/// ChangetoAbsolutely is set, else a factor; the *LastTime values are durations in seconds, 0
/// meaning at once.
/// </summary>
[System.Serializable]
public class ItemAttributeBase {

	[System.Serializable]
	public class ValueChange {
		public float Changeto;
		public bool ChangetoAbsolutely;
		public float ChangetoLastTime;
	}

	/// <summary>
	/// Weapon stats of the fighter's weapons for LastTime seconds.
	/// </summary>
	[System.Serializable]
	public class WeaponAttributeChange {
		public float LastTime;
		public float ChangetoDamage;
		public bool ChangetoAbsolutely_Damage;
		public float ChangetoAmmo;
		public bool ChangetoAbsolutely_Ammo;
		public float ChangetoForce;
		public bool ChangetoAbsolutely_Force;
		public float ChangetoFireRate;
		public bool ChangetoAbsolutely_FireRate;
		public float ChangetoReloadTime;
		public bool ChangetoAbsolutely_ReloadTime;
	}

	/// <summary>
	/// Invincible (_characterSuper) or invisible for LastTime seconds; the breakable switches say
	/// whether being hit (pessive) or acting (active) ends the invisibility.
	/// </summary>
	[System.Serializable]
	public class CharacterStatusChange {
		public float LastTime;
		public bool _characterSuper;
		public bool _characterInvisiable;
		public bool b_pessiveBreakable;
		public bool b_activeBreakable;
	}

	[System.Serializable]
	public class TransformChange {
		public float LastTime;
		public Vector3 ChangetoPos;
		public Vector3 ChangetoRot;
		public Vector3 ChangetoScale;
	}

	[System.Serializable]
	public class ScaleChange {
		public float LastTime;
		public Vector3 ChangetoScale = Vector3.one;
	}

	[System.Serializable]
	public class AntiPlayerStatus {
		public bool b_AntiInvisiable;
		public bool b_ClearAllSkill;
	}

	public bool b_OnHealth;
	public ValueChange _Health = new ValueChange();
	public bool b_OnMoveSpeed;
	public ValueChange _MoveSpeed = new ValueChange();
	public bool b_OnAttackSpeed;
	public ValueChange _AttackSpeed = new ValueChange();
	public bool b_OnWeaponAttribute;
	public WeaponAttributeChange _WeaponAttribute = new WeaponAttributeChange();
	public bool b_OnCharacterStatus;
	public CharacterStatusChange _characterstatus = new CharacterStatusChange();
	public bool b_OnTransformChange;
	public TransformChange _TransformChange = new TransformChange();
	public bool b_OnTransformChange_Scale;
	public ScaleChange _ScaleChange = new ScaleChange();
	public bool b_OnAntiPlayerStatus;
	public AntiPlayerStatus _AntiPlayerStatus = new AntiPlayerStatus();
}
