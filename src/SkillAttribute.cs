using UnityEngine;

/// <summary>
/// A hero skill (CharacterBase.SkillPrefab / BigSkillPrefab): when it runs (TriggerCondition,
/// ExecuteCondition), on whom (ExecuteTarget), what it does to them (itemAttribute), the object it
/// spawns (_extraprefab, when _onExtraPrefab), its effects and its camera shake.
/// </summary>
public class SkillAttribute : MonoBehaviour {

	/// <summary>
	/// active: deployed by the player; pessive: waits for its ExecuteCondition.
	/// </summary>
	[System.Serializable]
	public class Trigger {
		public bool active;
		public bool pessive;
	}

	/// <summary>
	/// b_immediately runs at once; the others run on that event of the fighter.
	/// </summary>
	[System.Serializable]
	public class Execute {
		public bool b_immediately;
		public bool b_onMove;
		public bool b_onFire;
		public bool b_onDeath;
		public bool b_onDamaged;
	}

	[System.Serializable]
	public class Target {
		public bool self;
		public bool fireTarget;
	}

	/// <summary>
	/// Effects spawned on the fighter (FX) or following it (FollowTargetFX), returned to the pool
	/// after FXDestoryTime (0 keeps them), and one of the sounds.
	/// </summary>
	[System.Serializable]
	public class Effect {
		public GameObject[] FX;
		public GameObject[] FollowTargetFX;
		public AudioClip[] Audio;
		public float FXDestoryTime;
	}

	/// <summary>
	/// The object the skill spawns: obj (obj_remote on an Enemy-tagged caster, MatOnRemote put on
	/// it there), or one of duplicateObjs; at the target, or on the caster with spawn_OnSelf, plus
	/// offset, and once more per duplicatePrefab offset; after Delay seconds. _onFriend/_onEnemy
	/// say whom it acts on, IgnoreTag whom it ignores; b_chaseTarget makes it follow the target.
	/// </summary>
	[System.Serializable]
	public class ExtraPrefab {
		public GameObject obj;
		public GameObject obj_remote;
		public GameObject[] duplicateObjs;
		public Vector3[] duplicatePrefab;
		public Vector3 offset;
		public bool spawn_OnSelf;
		public bool facingFollow;
		public bool b_chaseTarget;
		public float Delay;
		public bool _onFriend;
		public bool _onEnemy;
		public string[] IgnoreTag;
		public Material MatOnRemote;
	}

	public Trigger TriggerCondition = new Trigger();
	public Execute ExecuteCondition = new Execute();
	public Target ExecuteTarget = new Target();
	public ItemAttributeBase itemAttribute = new ItemAttributeBase();
	public Effect _immediatelyeffect = new Effect();
	public Effect _deployeffect = new Effect();
	public bool _onExtraPrefab;
	public ExtraPrefab _extraprefab = new ExtraPrefab();
	public string camShakeAnimName;
	public float camShakeAnimTime = 1f;
}
