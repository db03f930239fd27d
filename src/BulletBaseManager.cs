using UnityEngine;

/// <summary>
/// Hub of a bullet, a skill object or a little animal: who fired it (Owner and its root,
/// ownerRootManager for the BaseRootManager rig or ownerActor for the Actor rig), the kind of kill
/// it counts as (damageType: a weapon index, 1 for a skill, BulletDamageType.Machine), and its parts
/// on the same object. ResetBullet, Active and DespawnBullet pass the life-cycle on to the parts;
/// DespawnBullet then returns the object to the pool.
/// </summary>
public class BulletBaseManager : MonoBehaviour {
	[System.NonSerialized] public GameObject Owner;
	[HideInInspector] public BaseRootManager ownerRootManager;
	[HideInInspector] public Actor ownerActor;
	[HideInInspector] public int damageType;
	[HideInInspector] public PhotonView photonview;

	/// <summary>
	/// The parts on the same object, looked up on first use (whatever order they were added in).
	/// </summary>
	public DamageBase damageBase { get { if (!m_damageBase) m_damageBase = GetComponent<DamageBase>(); return m_damageBase; } }
	public MoveBase moveBase { get { if (!m_moveBase) m_moveBase = GetComponent<MoveBase>(); return m_moveBase; } }
	public WeaponBase weaponBase { get { if (!m_weaponBase) m_weaponBase = GetComponent<WeaponBase>(); return m_weaponBase; } }
	public ItemBase itemBase { get { if (!m_itemBase) m_itemBase = GetComponent<ItemBase>(); return m_itemBase; } }
	public LittleAnimalTargetHandler animalBase { get { if (!m_animalBase) m_animalBase = GetComponent<LittleAnimalTargetHandler>(); return m_animalBase; } }
	DamageBase m_damageBase;
	MoveBase m_moveBase;
	WeaponBase m_weaponBase;
	ItemBase m_itemBase;
	LittleAnimalTargetHandler m_animalBase;

	/// <summary>
	/// Starts a new flight, after the owner and the stats have been set.
	/// </summary>
	public void ResetBullet () {
		if (damageBase) damageBase.ResetBullet();
		if (moveBase) moveBase.ResetBullet();
		if (animalBase) animalBase.ResetBullet();
	}

	/// <summary>
	/// The bullet has hit something or its time is up (lifetimeup); the damage part decides whether
	/// it despawns.
	/// </summary>
	public void Active (bool lifetimeup = false) {
		if (damageBase) damageBase.Active(lifetimeup);
		if (moveBase) moveBase.Active();
		if (animalBase) animalBase.Active();
	}

	public void DespawnBullet () {
		if (damageBase) damageBase.DespawnBullet();
		if (moveBase) moveBase.DespawnBullet();
		if (animalBase) animalBase.DespawnBullet();
		ObjectPoolSingleton.DespawnObject(PoolType._Bullet, gameObject);
	}

	/// <summary>
	/// Puts mat on every renderer of the object, e.g. the enemy look of a skill object.
	/// </summary>
	public void OverrideMaterials (Material mat) {
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			r.material = mat;
		}
	}
}
