using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One weapon: fires Missile bullets from MissileOuter, NumBullet a shot (fanned over SpreadAngle
/// degrees, each turned at random by up to Spread degrees), at most one shot per FireRate seconds,
/// Ammo shots before a ReloadTime-second reload (from reloadTimeTemp) fills it back to AmmoMax.
/// Each bullet gets the weapon's damage, lifetime, explosion radius and tags, the owner root, the
/// weapon index as its kill type, and a push of ForceShoot (MoverBullet or none; the other movers
/// move themselves, a parabola landing on the owner's target), and the bullet's trail (its WeaponBase's
/// TrajectoryFX) set to follow it. With other players in the room
/// each shot is sent to them through the launcher group (BaseWeaponLauncherGroup or
/// WeaponController) and spawned there by SpawnBulletOnRemote with the same projectile id.
/// </summary>
public class BaseWeaponLauncher : MonoBehaviour {
	public GameObject Missile;
	public Transform MissileOuter;
	public GameObject AnimingFX;
	public int WeaponIndex;

	public string[] TargetTag = new string[] { "Enemy" };
	public string[] IgnoreTag = new string[] { "Friend" };
	[System.NonSerialized] public GameObject Owner;

	public ObscuredInt BulletDamage = 10;
	public ObscuredFloat FireRate = 0.2f;
	public ObscuredFloat ForceShoot = 500f;
	public ObscuredInt AmmoMax = 10;
	public ObscuredInt Ammo = 10;
	public ObscuredFloat ReloadTime = 2f;
	public float ExplosionRadius;
	public float BulletLifetime = 2f;
	public int NumBullet = 1;
	public int Spread;
	public int SpreadAngle;

	/// <summary>
	/// Scales how fast the holder turns to aim; AI holders fire only within perfectFireDistance
	/// (0: any distance).
	/// </summary>
	public ObscuredFloat FacingRotateRate = 1f;
	public float perfectFireDistance;
	public bool IgnoreWallFire;
	public bool Parabola;
	/// <summary>
	/// Fired on release of the fire control, not while it is held.
	/// </summary>
	public bool b_ReleaseFire;

	[Header("aiming guide: a zone of maxFireDistanceForUI, or a line of showForUI_AmmoWidth")]
	public bool b_zoneUI;
	public float maxFireDistanceForUI;
	public float showForUI_AmmoWidth = 1f;

	[HideInInspector] public bool OnActive;
	[HideInInspector] public bool Reloading;
	[HideInInspector] public float reloadTimeTemp;

	float nextFireTime;
	static int lastProjectileId;

	bool b_baseTaken;
	int baseDamage;
	float baseFireRate;
	float baseForce;
	int baseAmmoMax;
	float baseReloadTime;

	void Start () {
		TakeBaseStats ();
		Ammo = AmmoMax;
	}

	void Update () {
		if (Reloading && Time.time >= reloadTimeTemp + ReloadTime) {
			Reloading = false;
			Ammo = AmmoMax;
		}
	}

	/// <summary>
	/// Fires one shot when loaded and the fire interval has passed; the last round starts the reload.
	/// </summary>
	public void TransmitToFire (bool meleeFiring) {
		if (Reloading || Time.time < nextFireTime) {
			return;
		}
		if (Ammo <= 0) {
			Reload ();
			return;
		}
		nextFireTime = Time.time + FireRate;

		Transform outer = MissileOuter ? MissileOuter : transform;
		Vector3 parabolaPos = ParabolaTarget ();
		bool send = GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1;
		for (int i = 0; i < NumBullet; i++) {
			Quaternion rotation = outer.rotation;
			if (SpreadAngle > 0 && NumBullet > 1) {
				rotation = rotation * Quaternion.Euler (0f, -SpreadAngle / 2f + SpreadAngle * i / (float)(NumBullet - 1), 0f);
			}
			Vector3 spread = new Vector3 (Random.Range (-Spread, Spread + 1), Random.Range (-Spread, Spread + 1), 0f);
			int projectileid = send ? PhotonNetwork.AllocateViewID () : ++lastProjectileId;
			SpawnBullet (outer.position, rotation, spread, parabolaPos, 0f, projectileid);
			if (send) {
				SendShot (meleeFiring, outer.position, rotation, spread, parabolaPos, projectileid);
			}
		}
		Ammo--;
		if (Ammo <= 0) {
			Reload ();
		}
	}

	/// <summary>
	/// A shot another client fired; timestamp is when it was fired, so an arcing bullet starts that
	/// far into its flight.
	/// </summary>
	public void SpawnBulletOnRemote (Vector3 origin, Quaternion rotation, Vector3 spread, Vector3 parabolaPos, float timestamp, int photonviewid) {
		SpawnBullet (origin, rotation, spread, parabolaPos, Mathf.Max (0f, (float)PhotonNetwork.time - timestamp), photonviewid);
	}

	void SpawnBullet (Vector3 origin, Quaternion rotation, Vector3 spread, Vector3 parabolaPos, float passedTime, int projectileid) {
		GameObject obj = ObjectPoolSingleton.Instantiate (PoolType._Bullet, Missile, origin, rotation * Quaternion.Euler (spread));
		BulletBaseManager bullet = obj.GetComponent<BulletBaseManager> ();
		bullet.Owner = Owner;
		bullet.ownerRootManager = Owner ? Owner.GetComponent<BaseRootManager> () : null;
		bullet.ownerActor = Owner ? Owner.GetComponent<Actor> () : null;
		bullet.damageType = WeaponIndex;
		if (bullet.damageBase) {
			bullet.damageBase.Damage = BulletDamage;
			bullet.damageBase.BulletLifetime = BulletLifetime;
			bullet.damageBase.ExplosionRadius = ExplosionRadius;
			bullet.damageBase.TargetTag = TargetTag;
			bullet.damageBase.IgnoreTag = IgnoreTag;
			bullet.damageBase.projectileId = projectileid;
		}
		if (bullet.weaponBase) {
			bullet.weaponBase.Owner = Owner;
			bullet.weaponBase.TargetTag = TargetTag;
			bullet.weaponBase.IgnoreTag = IgnoreTag;
			if (bullet.weaponBase.TrajectoryFX && bullet.weaponBase.TrajectoryFX.GetComponent<FX_BulletTrajectory> ()) {
				Instantiate (bullet.weaponBase.TrajectoryFX, origin, rotation).GetComponent<FX_BulletTrajectory> ().owner = obj;
			}
		}
		if (bullet.moveBase) {
			bullet.moveBase.startPoint = origin;
			bullet.moveBase.endPoint = parabolaPos;
			bullet.moveBase.passedTime = passedTime;
		}
		PhotonView view = obj.GetComponent<PhotonView> ();
		if (view && GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1) {
			view.viewID = projectileid;
		}

		bullet.ResetBullet ();

		Rigidbody body = obj.GetComponent<Rigidbody> ();
		if (body && (!bullet.moveBase || bullet.moveBase is MoverBullet)) {
			body.velocity = Vector3.zero;
			body.AddForce (obj.transform.forward * ForceShoot);
		}

		if (GamePlaySingleton.b_ConnectNetwork && bullet.damageBase) {
			if (bullet.ownerRootManager) {
				bullet.ownerRootManager.objectsOnBodyController.AddProject (bullet.damageBase);
			} else if (bullet.ownerActor) {
				bullet.ownerActor.networkActor.AddProject (bullet.damageBase);
			}
		}
	}

	/// <summary>
	/// Where an arcing bullet lands: the owner's locked target, else its firing target, else straight
	/// ahead as far as the bullet would fly.
	/// </summary>
	Vector3 ParabolaTarget () {
		if (Owner) {
			BaseRootManager root = Owner.GetComponent<BaseRootManager> ();
			if (root) {
				return root.LockingTarget ? root.LockingTarget.position : root.m_FiringTarget.position;
			}
			Actor actor = Owner.GetComponent<Actor> ();
			if (actor) {
				return actor.m_LockingTarget ? actor.m_LockingTarget.position : actor.m_FiringTarget.position;
			}
		}
		return transform.position + transform.forward * (BulletLifetime * ForceShoot / 45f);
	}

	void SendShot (bool meleeFiring, Vector3 origin, Quaternion rotation, Vector3 spread, Vector3 parabolaPos, int projectileid) {
		BaseWeaponLauncherGroup group = GetComponentInParent<BaseWeaponLauncherGroup> ();
		if (!group && Owner) group = Owner.GetComponentInChildren<BaseWeaponLauncherGroup> ();
		if (group) {
			group.TransmitSyncSpawnBullet (meleeFiring, origin, rotation, spread, parabolaPos, projectileid);
			return;
		}
		WeaponController controller = GetComponentInParent<WeaponController> ();
		if (!controller && Owner) controller = Owner.GetComponentInChildren<WeaponController> ();
		if (controller) {
			controller.TransmitSyncSpawnBullet (meleeFiring, origin, rotation, spread, parabolaPos, projectileid);
		}
	}

	void Reload () {
		if (!Reloading) {
			Reloading = true;
			reloadTimeTemp = Time.time;
		}
	}

	/// <summary>
	/// Holds a running reload: its countdown starts again from now.
	/// </summary>
	public void PauseReloading () {
		if (Reloading) {
			reloadTimeTemp = Time.time;
		}
	}

	public void StopFire () {
		ShowAnimingVFXOnRemote (false);
	}

	public void OnSwitched (bool switchedIn) {
		if (!switchedIn) {
			StopFire ();
		}
	}

	/// <summary>
	/// The aiming effect other players see while this weapon is fired.
	/// </summary>
	public void ShowAnimingVFXOnRemote (bool show) {
		if (AnimingFX && AnimingFX.activeSelf != show) {
			AnimingFX.SetActive (show);
		}
	}

	/// <summary>
	/// The Change* methods set a stat from its value as spawned: 0 puts it back, with abs the value
	/// is the new stat, else a factor of it (a fire rate factor of 0.5 halves the time between
	/// shots). Ammo changes the magazine size.
	/// </summary>
	public void ChangeFireRate (float newRate, bool abs) {
		TakeBaseStats ();
		FireRate = newRate == 0 ? baseFireRate : abs ? newRate : baseFireRate * newRate;
	}

	public void ChangeForce (float newforce, bool abs) {
		TakeBaseStats ();
		ForceShoot = newforce == 0 ? baseForce : abs ? newforce : baseForce * newforce;
	}

	public void ChangeAmmo (float newammo, bool abs) {
		TakeBaseStats ();
		AmmoMax = newammo == 0 ? baseAmmoMax : abs ? (int)newammo : (int)(baseAmmoMax * newammo);
		if (Ammo > AmmoMax) {
			Ammo = AmmoMax;
		}
	}

	public void ChangeDamage (float newdamage, bool abs) {
		TakeBaseStats ();
		BulletDamage = newdamage == 0 ? baseDamage : abs ? (int)newdamage : (int)(baseDamage * newdamage);
	}

	public void ChangeReloadTime (float newtime, bool abs) {
		TakeBaseStats ();
		ReloadTime = newtime == 0 ? baseReloadTime : abs ? newtime : baseReloadTime * newtime;
	}

	void TakeBaseStats () {
		if (b_baseTaken) {
			return;
		}
		b_baseTaken = true;
		baseDamage = BulletDamage;
		baseFireRate = FireRate;
		baseForce = ForceShoot;
		baseAmmoMax = AmmoMax;
		baseReloadTime = ReloadTime;
	}
}
