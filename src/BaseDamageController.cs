using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// ObHP is current health and ObInitialHP is the full value, both kept in obscured floats.
/// </summary>
public class BaseDamageController : BaseController {
	public ObscuredFloat ObHP = 100; //实际上是代表HP
	public ObscuredFloat ObInitialHP;
	public AudioClip[] HitSound;
	public GameObject Effect;
	protected GameObject spawnPlacement; //The place to spawn the particle as damaged 
	public bool b_inSpring;

	void Start(){
		// Builds an empty child of the root at this object's pose as the place where hit effects
		// spawn; Start reads baseRootManager, so wiring must come first.
		spawnPlacement = new GameObject ();
		spawnPlacement.transform.position = transform.position;
		spawnPlacement.transform.rotation = transform.rotation;
		spawnPlacement.name = "SpawnPlacement_" + baseRootManager.name;
		spawnPlacement.transform.parent = baseRootManager.transform;
		Inherit_Start ();
	}

	/// <summary>
	/// Overload without arguments: the present HP becomes the full value, e.g. ObHP 100 gives
	/// ObInitialHP 100.
	/// </summary>
	public void InitialHP(){
		ObInitialHP = ObHP;
	}
	/// <summary>
	/// Sets both the full and current HP, e.g. 250 makes a fresh fighter start at 250 of 250.
	/// </summary>
	public void InitialHP(float hp){
		ObInitialHP = hp;
		ObHP = ObInitialHP;
	}

	void Update () {
		Inherit_Update();
	}

	//Offset the distance creased by Spring, This method is invoked when we step into SPRING PLACE.
	public virtual void AddHPInSpring(float speed,float distance,Transform flag){}
	//Offset the distance creased by Spring, This method is invoked when we leave SPRING PLACE.
	public virtual void StopHPAdd(){}
	//Respawn HP
	public virtual void Respawn(){}
	//turn HUD off, when I am dead.
	public virtual void Dead(){
		// Throws if effectController or its HUD handler is not set; overrides that call base carry
		// this requirement.
		baseRootManager.effectController.HUD_CharacterHandler.gameObject.SetActive (false);
	}
	//remote call, HP change in myself.
	public virtual void HPChange(float delta){}

	//remote call, DealDamage/HP Loss on my character
	public virtual void RemotGetHit_DealDamageOnMine(int damage,int bulletownerId,int damagetype){}
	//current client, handle bullet after we collide
	public virtual void ApplyDamage_ByOilBucket(int damage,GameObject owner, int damagetype){}
	//current client, handle remote getting hit call directly //for test of 100% get hit
	public virtual void ApplyForceDamageWithoutOwnerID(int damage){}

	//current client, handle bullet after we collide
	public virtual void ApplyDamage_ByBullet(int damage,int projectileId,int hittedId,int ownerid,int damagetype){}
	//current client, handle character after kill someone
	public virtual void TransmitGetKilled_FromAllKindOfApplyDamage(int killerId, int damagetype = -1){}
}
