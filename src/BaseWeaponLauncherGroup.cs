/*
 * Holds a character's ranged weapon slots and an optional melee weapon, and decides each frame
 * which one is active. Initial_Refresh_WeaponList runs InitialWeapon once, sets each slot's owner
 * and target tags, and may spawn the melee weapon. Update then keeps exactly one weapon active,
 * copies the reload state onto the root manager, drives the reload indicator and aim effects, and
 * offline can cycle weapons on its own. Switch, fire and stat-change calls either go through
 * transmitController when networked or apply locally. The b_MeleeWeaponFiring flag, shared by all
 * these paths, and bullet spawns are relayed to other clients by Photon RPCs.
 */
using UnityEngine;

public class BaseWeaponLauncherGroup : BaseController {

	public string[] TargetTag = {"Enemy"}; 
	[HideInInspector]  public BaseWeaponLauncher meleeWeapon;
	/// <summary>
	/// Slots may be left null; every loop below skips null entries.
	/// </summary>
	public BaseWeaponLauncher[] WeaponLists = new BaseWeaponLauncher[3]; // 3 types weapons.
	//一開始的武器使用 
	public int CurrentWeapon = 0;
	/// <summary>
	/// While true, Update keeps the melee weapon active and every slot inactive.
	/// </summary>
	[HideInInspector] public bool b_MeleeWeaponFiring = false; // 假如要持續開火會是true然後每個武器會把成他的狀態。(武器會看Mouse0的狀態)
	[HideInInspector] public float overrideFireRate = 0.0f;
	/// <summary>
	/// Zero means not armed; otherwise it holds the Time.time at which the offline auto-switch
	/// fires.
	/// </summary>
	float autoReloadTimer = 0f;

	[HideInInspector] public PhotonView m_photonview = null;
	[HideInInspector] public CharacterAnimHandler characterAnimHandler;

	[HideInInspector] public int weaponIndex;

	/// <summary>
	/// Lets Initial_Refresh_WeaponList run InitialWeapon only once.
	/// </summary>
	bool initial = false;
	
	// Use this for initialization
	public void InitialWeapon () {
		initial = true; 

		baseRootManager = this.transform.root.GetComponent<BaseRootManager>();

		if (GamePlaySingleton.b_ConnectNetwork) {
			m_photonview = PhotonView.Get(this);
			// A viewID of 0 means no ID is assigned yet; only the master client allocates one and
			// hands it to transmitController, while SyncWeaponPhotonViewId is the setter that
			// applies such an ID.
			if (m_photonview.viewID == 0 && PhotonNetwork.isMasterClient ) {
				int newID = PhotonNetwork.AllocateSceneViewID();

				baseRootManager.transmitController.TransmitSyncWeaponControllerViewId(newID);
			}
		}
		
		// Spawns a melee weapon once, and only for MAGICALGIRL, from the hero's character entry
		// found by mapping the hero id to a list index.
		if (!meleeWeapon && this.baseRootManager.playerSpecies == Species.MAGICALGIRL) {
			int characterIndex = this.baseRootManager.gameplaymanager.gamemanager.CharacterIndex_To_ListIndex((int) this.baseRootManager.playerFightStatus.playerstatus.Obm_heroId);
			GameObject meleeweapon = (GameObject)Object.Instantiate(this.baseRootManager.gameplaymanager.gamemanager.characters[characterIndex]._characterBase.baseMeleeWeapon.gameObject, transform.position, transform.rotation);
			// Zeroing the local pose places the melee weapon at the shared parent's origin, beside
			// this group.
			meleeweapon.transform.parent = this.transform.parent; // Under PlayerRoot
			meleeweapon.transform.localPosition = Vector3.zero;
			meleeweapon.transform.localRotation = UnityEngine.Quaternion.identity;


			meleeWeapon = meleeweapon.GetComponent<BaseWeaponLauncher>();
			meleeWeapon.Owner =baseRootManager.gameObject;

		}
	}

	

	public void Initial_Refresh_WeaponList () {
		if (!initial) {
			InitialWeapon();
		}

 

		if (WeaponLists != null && WeaponLists.Length > 0) {
			for (int i = 0; i < WeaponLists.Length; i++) {
				if (WeaponLists[i] != null) {
					WeaponLists[i].TargetTag = this.TargetTag;
					WeaponLists[i].Owner = this.transform.root.gameObject;

					// AI characters swap only element 0 of the tag arrays by team, e.g. a root
					// tagged "Enemy" gets weapons that target "Friend" and ignore "Enemy".
					if (baseRootManager && baseRootManager.b_IamAI) {
						if (baseRootManager.tag == "Enemy") {
							WeaponLists[i].TargetTag[0] = "Friend";
							WeaponLists[i].IgnoreTag[0] = "Enemy";
						} else if (baseRootManager.tag == "Friend") {
							WeaponLists[i].TargetTag[0] = "Enemy";
							WeaponLists[i].IgnoreTag[0] = "Friend";
						}
					}
				}
			}
		}
		// Refreshes the aim preview for the reconfigured weapons.
		Show_AnimVFX();

	}

	public void SyncWeaponPhotonViewId (int id) {
		m_photonview.viewID = id;
	}



	/// <summary>
	/// Returns null when the list is missing, the index is at or past the end, or the slot is
	/// empty.
	/// </summary>
	public BaseWeaponLauncher GetCurrentWeapon () {
		if (WeaponLists!=null && CurrentWeapon < WeaponLists.Length && WeaponLists[CurrentWeapon] != null) {
			return WeaponLists[CurrentWeapon];
		} else {
			return null;
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		if (WeaponLists==null || WeaponLists.Length==0) {
			return;
		}


		// Every slot is switched off first, so the branch below leaves at most one weapon active
		// per frame.
		for(int i = 0; i < WeaponLists.Length; i++) {
			if (WeaponLists[i] != null && WeaponLists[i].OnActive) {
				WeaponLists[i].OnActive = false;
			}
		}
		// In melee mode the melee weapon is switched on and all slots stay off.
		if (b_MeleeWeaponFiring && meleeWeapon) {
			meleeWeapon.OnActive = true;
			for(int i = 0; i < WeaponLists.Length; i++) {
				if (WeaponLists[i] != null && WeaponLists[i].OnActive) {
					WeaponLists[i].OnActive = false;
				}
			}
		} else {
			// Because all slots were just cleared, this holds whenever the current slot exists, so
			// it becomes active and the melee weapon is switched off.
			if ( CurrentWeapon >= 0  && CurrentWeapon < WeaponLists.Length && WeaponLists[CurrentWeapon] != null && !WeaponLists[CurrentWeapon].OnActive) {
				WeaponLists[CurrentWeapon].OnActive = true;
				if (meleeWeapon) {
					meleeWeapon.OnActive = false;
				}
			}
		}


		
		if (this.baseRootManager) {
			 if (GetCurrentWeapon() != null) {
				if (GamePlaySingleton.b_ConnectNetwork) {
					// When networked, only the local player's own instance writes b_inReloading;
					// remote copies keep the value they were sent.
					if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.transform == this.baseRootManager.transform) {
						// Local - synchronize Is filed by Server, sync to remote.
						if (this.baseRootManager.b_inReloading != GetCurrentWeapon().Reloading) {
							this.baseRootManager.b_inReloading = GetCurrentWeapon().Reloading;
						}
					} 
				} else {
					this.baseRootManager.b_inReloading = GetCurrentWeapon().Reloading;
				}
				if (GamePlaySingleton.m_baseRootManager && this.baseRootManager.transform == GamePlaySingleton.m_baseRootManager.transform) {
					// The indicator shows only for the local player, and only while reloading and
					// while ControllerSingleton.b_ActivePressing is set.
					this.baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowReloading(this.baseRootManager.b_inReloading && ControllerSingleton.b_ActivePressing);
				}

				// The current weapon's aim effect follows b_inFiring; every other slot is forced
				// off.
				GetCurrentWeapon().ShowAnimingVFXOnRemote(this.baseRootManager.b_inFiring);
				for (int i = 0; i < WeaponLists.Length; i++) {
					if (WeaponLists[i] != null && WeaponLists[i] != GetCurrentWeapon()) {
						WeaponLists[i].ShowAnimingVFXOnRemote(false);
					}
				}

				// Offline auto-switch after one second of reloading: if reload starts at Time.time
				// 10.0 the timer is set to 11.0, and on the first frame at or after 11.0, with 3
				// slots and CurrentWeapon 2, it fires slot (2+1)%3 = 0 and clears the timer.
				if (ControllerSingleton.autoSwitchWeapon && this.baseRootManager.b_inReloading && !GamePlaySingleton.b_ConnectNetwork) {
					if (autoReloadTimer == 0f) autoReloadTimer = Time.time + 1f;
					if (Time.time >= autoReloadTimer && autoReloadTimer != 0f) {
						LaunchWeapon((CurrentWeapon + 1) % WeaponLists.Length);
						autoReloadTimer = 0f;
					}
				} else {
					autoReloadTimer = 0;
				}

			} else {
				if (GamePlaySingleton.m_baseRootManager && this.baseRootManager.transform == GamePlaySingleton.m_baseRootManager.transform) {
					this.baseRootManager.gameplaymanager.UI_Main.uipanel_vfx.ShowReloading(false);
				}
			}
		}
	}

	public void LaunchWeapon (int index) {
		if (WeaponLists==null || WeaponLists.Length==0) {
			return;
		}

		// CurrentWeapon is stored before the slot is checked; the weapon fires only if that slot
		// exists.
		CurrentWeapon = index;

		if (CurrentWeapon < WeaponLists.Length && WeaponLists[index] != null) {
			WeaponLists[CurrentWeapon].TransmitToFire(b_MeleeWeaponFiring);
		}
	}

	/// <summary>
	/// Cycles to the next slot, wrapping to 0, with no network send and no OnSwitched calls.
	/// </summary>
	public void SwitchWeapon () {
		if (WeaponLists==null || WeaponLists.Length==0) {
			return;
		}

		CurrentWeapon++;
		if (CurrentWeapon >= WeaponLists.Length) {
			CurrentWeapon = 0;
		}
	}
	
	public void SwitchWeapon (int index) {

		// Wraps the index, e.g. 4 with 3 slots becomes 1.
		if (index >= WeaponLists.Length) { // limit index
			index %= WeaponLists.Length;
		}

		// With more than one player in the room the switch goes out through transmitController;
		// otherwise it is applied here at once.
		if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length>1) {
			if (this.baseRootManager) {
				this.baseRootManager.transmitController.TransmitSwitchWeapon(index);
			}
		} else {
			SwitchWeaponLocally(index);
		}
	}

	public void SwitchWeaponLocally (int index) {
		// Switches are ignored in MULTIPLAYER_SINGLE status.
		if (PUNSingleton.multipleGameStatus == FightingGameStatus.MULTIPLAYER_SINGLE) {
			return;
		}

		if (WeaponLists==null || WeaponLists.Length==0 || WeaponLists[index]==null) {
			return;
		}


		if (index < WeaponLists.Length) {
			CurrentWeapon = index;
		}
		
		// The new slot is told it was switched in and each other non-null slot that it was
		// switched out.
		WeaponLists [index].OnSwitched (true);

		for (int i = 0; i < WeaponLists.Length; i++) {
			if (i != CurrentWeapon && WeaponLists [i] != null) {
				WeaponLists [i].OnSwitched (false);
			}
		}
		
		Show_AnimVFX();
	}
	
	/***** Common Logic *****/
	public void Show_AnimVFX () {



		// In melee mode every aim preview is cleared instead.
		if (b_MeleeWeaponFiring) {
			characterAnimHandler.ResetAll();
			return;
		} 

		BaseWeaponLauncher CurrentWeapon = this.GetCurrentWeapon();
		// Previews are drawn only for the local player's own character.
		if (CurrentWeapon != null && this.baseRootManager == GamePlaySingleton.m_baseRootManager) {
			
			
				if (CurrentWeapon.b_zoneUI) {
					characterAnimHandler.Show_AnimZone(CurrentWeapon.maxFireDistanceForUI);
				} else {			
					if (CurrentWeapon.Spread > 0 || CurrentWeapon.SpreadAngle>0) {
						// The cone uses SpreadAngle when set, else Spread; its length is
						// BulletLifetime * ForceShoot / 45, e.g. 2 * 90 / 45 = 4.
						characterAnimHandler.Show_AnimCone( (CurrentWeapon.SpreadAngle>0) ? CurrentWeapon.SpreadAngle : CurrentWeapon.Spread , CurrentWeapon.BulletLifetime * CurrentWeapon.ForceShoot / 45);
					} else {
						characterAnimHandler.Show_AnimLine(CurrentWeapon.showForUI_AmmoWidth, CurrentWeapon.BulletLifetime * CurrentWeapon.ForceShoot / 45);
					}
				}
			
	
		}
	}

	public void LaunchWeapon () {
		// Does nothing while in melee mode.
		if (!b_MeleeWeaponFiring && CurrentWeapon >= 0  && WeaponLists[CurrentWeapon] != null) {
			WeaponLists[CurrentWeapon].TransmitToFire(b_MeleeWeaponFiring);
		}
	}

	public void MeleeLaunchWeapon () {
		// Leaves melee mode only when a current ranged weapon exists and is not reloading; in
		// every other case it enters melee mode, or fires melee again if already in it.
		if (b_MeleeWeaponFiring && GetCurrentWeapon() != null && !GetCurrentWeapon().Reloading) {
			// can't leave melee until bullet is finish.
			b_MeleeWeaponFiring = false;
			meleeWeapon.gameObject.SetActive(false);
			baseRootManager.animatorController.ResetAsDead();
			// Reset Anim on Micro Girl
			Show_AnimVFX();
		} else {
			b_MeleeWeaponFiring = true;
			meleeWeapon.gameObject.SetActive(true);

			meleeWeapon.TransmitToFire(b_MeleeWeaponFiring);

			baseRootManager.animatorController.PlayMeleeAttackAnim();
			Show_AnimVFX();
		}
		// Both branches broadcast the new flag.
		TransmitSyncMeleeWeaponFiring();
	}

	public void PauseReloading () {
		if (GetCurrentWeapon() != null) {
			GetCurrentWeapon().PauseReloading();
		}
	}
	
	public void StopFiring () {

		
		// Stops the melee weapon in melee mode, otherwise the current slot.
		if (b_MeleeWeaponFiring && meleeWeapon) {
			meleeWeapon.StopFire();
		} else  if (CurrentWeapon < WeaponLists.Length && WeaponLists[CurrentWeapon] != null) {
			WeaponLists[CurrentWeapon].StopFire();

			// Clears the global last-firing marker only if it points at this character.
			if (GamePlaySingleton.lastFiringRootManager == this.baseRootManager) {
				GamePlaySingleton.lastFiringRootManager = null;
			}
		}
		
	
	}


	/// <summary>
	/// Each Transmit method forwards value, mode flag and stoptimer to transmitController when
	/// networked; offline it applies at once and stoptimer is not used.
	/// </summary>
	public void TransmitChangeFireRate (float newRate, bool abs, float stoptimer) {
		if (GamePlaySingleton.b_ConnectNetwork) {
			if (this.baseRootManager) {
				this.baseRootManager.transmitController.TransmitChangeWeaponFireRate(newRate, abs, stoptimer);
			}
		} else {
			ChangeFireRateLocally(newRate, abs);
		}
	}

	/// <summary>
	/// Applies to every non-null slot; the melee weapon is not included.
	/// </summary>
	public void ChangeFireRateLocally (float newRate, bool abs) {
		for (int i = 0; i < WeaponLists.Length; i++) {
			if (WeaponLists[i] != null) {
				WeaponLists[i].ChangeFireRate(newRate, abs);
			}
		}
	}

	public void TransmitChangeForceShoot (float newforce, bool abs, float stoptimer) {
		if (GamePlaySingleton.b_ConnectNetwork) {
			if (this.baseRootManager) {
				this.baseRootManager.transmitController.TransmitChangeWeaponForce(newforce, abs, stoptimer);
			}
		} else {
			ChangeForceLocally(newforce, abs);
		}
	}

	public void ChangeForceLocally (float newforce, bool abs) {
		for (int i = 0; i < WeaponLists.Length; i++) {
			if (WeaponLists[i] != null) {
				WeaponLists[i].ChangeForce(newforce, abs);
			}
		}
	}

	
	public void TransmitChangeAmmo (float newammo, bool abs, float stoptimer) {
		if (GamePlaySingleton.b_ConnectNetwork) {
			if (this.baseRootManager) {
				this.baseRootManager.transmitController.TransmitChangeWeaponAmmo(newammo, abs, stoptimer);
			}
		} else {
			ChangeAmmoLocally(newammo, abs);
		}
	}

	public void ChangeAmmoLocally (float newammo, bool abs) {
		for (int i = 0; i < WeaponLists.Length; i++) {
			if (WeaponLists[i] != null) {
				WeaponLists[i].ChangeAmmo(newammo, abs);
			}
		}
	}

	
	
	public void TransmitChangeDamage (float newdamage, bool abs, float stoptimer) {
		if (GamePlaySingleton.b_ConnectNetwork) {
			if (this.baseRootManager) {
				this.baseRootManager.transmitController.TransmitChangeWeaponDamage(newdamage, abs, stoptimer);
			}
		} else {
			ChangeDamageLocally(newdamage, abs);
		}
	}

	public void ChangeDamageLocally (float newdamage, bool abs) {
		for (int i = 0; i < WeaponLists.Length; i++) {
			if (WeaponLists[i] != null) {
				WeaponLists[i].ChangeDamage(newdamage, abs);
			}
		}
	}

	
	public void TransmitChangeReloadTime (float newtime, bool abs, float stoptimer) {
		if (GamePlaySingleton.b_ConnectNetwork) {
			if (this.baseRootManager) {
				this.baseRootManager.transmitController.TransmitChangeWeaponReloadTime(newtime, abs, stoptimer);
			}
		} else {
			ChangeReloadTimeLocally(newtime, abs);
		}
	}

	public void ChangeReloadTimeLocally (float newtime, bool abs) {
		for (int i = 0; i < WeaponLists.Length; i++) {
			if (WeaponLists[i] != null) {
				WeaponLists[i].ChangeReloadTime(newtime, abs);
			}
		}
	}

	
	/// <summary>
	/// Fetches the view on first use and sends the melee flag as 1 or 0; PhotonTargets.Others keeps
	/// the sender from spawning the bullet twice.
	/// </summary>
	public void TransmitSyncSpawnBullet (bool b_MeleeWeaponFiring, Vector3 origin, Quaternion rotation, Vector3 spread, Vector3 parabolaPos,int photonviewid) {
		if (!m_photonview) {
			m_photonview = PhotonView.Get(this);
		}

		m_photonview.RPC("SpawnBullet", PhotonTargets.Others, new object[] {(b_MeleeWeaponFiring)?1:0, origin, rotation, spread, parabolaPos, photonviewid});
	}

	[PunRPC]
	public void SpawnBullet (int meleefiring, Vector3 origin, Quaternion rotation, Vector3 spread, Vector3 parabolaPos,int photonviewid, PhotonMessageInfo info) {
		// Drops messages this client sent itself.
		if (info.sender == PhotonNetwork.player) {
			return;
		}

		// The Photon send timestamp is narrowed to float and passed on to the weapon along with
		// the shot data.
		GetSyncSpawnBulletOnRemote(meleefiring==1, origin,rotation, spread, parabolaPos, (float)info.timestamp,photonviewid);
	}

	public void GetSyncSpawnBulletOnRemote (bool b_MeleeWeaponFiring, Vector3 origin, Quaternion rotation, Vector3 spread, Vector3 parabolaPos, float timestamp,int photonviewid) {
			


		// The melee flag picks the melee weapon; otherwise the bullet goes to the current slot, if
		// there is one.
		if (b_MeleeWeaponFiring) {
			meleeWeapon.SpawnBulletOnRemote(origin, rotation, spread, parabolaPos, timestamp,photonviewid);
		}  else  {
			if (GetCurrentWeapon()) {
				GetCurrentWeapon().SpawnBulletOnRemote(origin, rotation, spread, parabolaPos, timestamp,photonviewid);
			}
		}
	}

	
	public void TransmitSyncMeleeWeaponFiring () {
		if (m_photonview != null) {
			// PhotonTargets.All includes the sender, so the flag is also set again locally;
			// nothing is sent without a view.
			m_photonview.RPC("SyncMeleeWeaponFiring", PhotonTargets.All, new object[]{(b_MeleeWeaponFiring)?1:0});
		}
	}


	// MicroGirl uses.
	[PunRPC]
	public void SyncMeleeWeaponFiring (int i) {
		// 1 turns melee mode on; any other value turns it off.
		b_MeleeWeaponFiring = (i == 1);
	}

}
