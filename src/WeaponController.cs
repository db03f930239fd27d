using UnityEngine;

/// <summary>
/// The weapons of an Actor-rig hero (ROOTPlayerManager), the sibling of BaseWeaponLauncherGroup:
/// up to three WeaponLaunchers and an optional melee weapon (the hero's CharacterBase.MeleeWeapon),
/// at most one of them active in a frame. Online its changes go through the root's NetworkPlayer
/// (ROOTPlayerManager.Transmit*); offline they apply at once. Bullets fired here are sent to the
/// other clients through this object's PhotonView (SpawnBullet).
/// </summary>
public class WeaponController : MonoBehaviour {

	public string[] TargetTag = {"Enemy"};
	[HideInInspector] public WeaponLauncher meleeWeapon;
	public WeaponLauncher[] WeaponLists = new WeaponLauncher[3];
	public int CurrentWeapon = 0;
	[HideInInspector] public bool b_MeleeWeaponFiring = false;
	[HideInInspector] public PhotonView m_photonview = null;
	[HideInInspector] public CharacterAnimHandler characterAnimHandler;
	ROOTPlayerManager rootplayermanager;
	float autoReloadTimer = 0f;
	bool initial = false;

	public void InitialWeapon () {
		initial = true;
		rootplayermanager = transform.root.GetComponent<ROOTPlayerManager>();
		characterAnimHandler = transform.root.GetComponentInChildren<CharacterAnimHandler>();

		if (GamePlaySingleton.b_ConnectNetwork) {
			m_photonview = PhotonView.Get(this);
			// The master gives a view without an id one and sends it to the other clients.
			if (m_photonview.viewID == 0 && PhotonNetwork.isMasterClient) {
				rootplayermanager.networkplayer.TransmitSyncWeaponControllerViewId(PhotonNetwork.AllocateSceneViewID());
			}
		}

		if (!meleeWeapon) {
			int characterIndex = rootplayermanager.gameplaymanager.gamemanager.CharacterIndex_To_ListIndex((int)rootplayermanager.playerFightStatus.playerstatus.Obm_heroId);
			WeaponLauncher melee = characterIndex == -1 ? null : rootplayermanager.gameplaymanager.gamemanager.characters[characterIndex]._characterBase.MeleeWeapon;
			if (melee) {
				GameObject meleeweapon = (GameObject)Object.Instantiate(melee.gameObject, transform.position, transform.rotation);
				meleeweapon.transform.parent = transform.parent;
				meleeweapon.transform.localPosition = Vector3.zero;
				meleeweapon.transform.localRotation = Quaternion.identity;
				meleeWeapon = meleeweapon.GetComponent<WeaponLauncher>();
				meleeWeapon.Owner = rootplayermanager.gameObject;
			}
		}
	}

	/// <summary>
	/// Hands every launcher this controller's targets and the root as owner; a robot aims at the
	/// other side by its root tag.
	/// </summary>
	public void Initial_Refresh_WeaponList () {
		if (!initial) {
			InitialWeapon();
		}
		for (int i = 0; i < WeaponLists.Length; i++) {
			if (WeaponLists[i] != null) {
				WeaponLists[i].TargetTag = TargetTag;
				WeaponLists[i].Owner = transform.root.gameObject;
				if (rootplayermanager && rootplayermanager.b_IamAI) {
					if (rootplayermanager.tag == "Enemy") {
						WeaponLists[i].TargetTag[0] = "Friend";
						WeaponLists[i].IgnoreTag[0] = "Enemy";
					} else if (rootplayermanager.tag == "Friend") {
						WeaponLists[i].TargetTag[0] = "Enemy";
						WeaponLists[i].IgnoreTag[0] = "Friend";
					}
				}
			}
		}
		Show_AnimVFX();
	}

	public void SyncWeaponPhotonViewId (int id) {
		m_photonview.viewID = id;
	}

	public WeaponLauncher GetCurrentWeapon () {
		if (WeaponLists != null && CurrentWeapon < WeaponLists.Length && WeaponLists[CurrentWeapon] != null) {
			return WeaponLists[CurrentWeapon];
		}
		return null;
	}

	void Update () {
		if (WeaponLists == null || WeaponLists.Length == 0) {
			return;
		}
		for (int i = 0; i < WeaponLists.Length; i++) {
			if (WeaponLists[i] != null) {
				WeaponLists[i].OnActive = !b_MeleeWeaponFiring && i == CurrentWeapon;
			}
		}
		if (meleeWeapon) {
			meleeWeapon.OnActive = b_MeleeWeaponFiring;
		}

		if (!rootplayermanager) {
			return;
		}
		bool isMain = GamePlaySingleton.mainplayerroot == rootplayermanager;
		if (GetCurrentWeapon() != null) {
			// Online only the local hero copies its reload state; remote copies get it synced.
			if (!GamePlaySingleton.b_ConnectNetwork || isMain) {
				rootplayermanager.b_inReloading = GetCurrentWeapon().Reloading;
			}
			if (isMain) {
				rootplayermanager.gameplaymanager.UI_Main.uipanel_vfx.ShowReloading(rootplayermanager.b_inReloading && ControllerSingleton.b_ActivePressing);
			}
			for (int i = 0; i < WeaponLists.Length; i++) {
				if (WeaponLists[i] != null) {
					WeaponLists[i].ShowAnimingVFXOnRemote(i == CurrentWeapon && rootplayermanager.b_inFiring);
				}
			}
			// Offline, about a second into a reload the next weapon fires.
			if (ControllerSingleton.autoSwitchWeapon && rootplayermanager.b_inReloading && !GamePlaySingleton.b_ConnectNetwork) {
				if (autoReloadTimer == 0f) autoReloadTimer = Time.time + 1f;
				if (Time.time >= autoReloadTimer) {
					LaunchWeapon((CurrentWeapon + 1) % WeaponLists.Length);
					autoReloadTimer = 0f;
				}
			} else {
				autoReloadTimer = 0f;
			}
		} else if (isMain) {
			rootplayermanager.gameplaymanager.UI_Main.uipanel_vfx.ShowReloading(false);
		}
	}

	public void LaunchWeapon (int index) {
		if (WeaponLists == null || WeaponLists.Length == 0) {
			return;
		}
		CurrentWeapon = index;
		if (CurrentWeapon < WeaponLists.Length && WeaponLists[index] != null) {
			WeaponLists[CurrentWeapon].TransmitToFire(b_MeleeWeaponFiring);
		}
	}

	public void LaunchWeapon () {
		if (!b_MeleeWeaponFiring && GetCurrentWeapon() != null) {
			GetCurrentWeapon().TransmitToFire(b_MeleeWeaponFiring);
		}
	}

	/// <summary>
	/// Enters melee and swings, or, once the current weapon has reloaded, leaves melee. A hero
	/// without a melee weapon has nothing to swing.
	/// </summary>
	public void MeleeLaunchWeapon () {
		if (!meleeWeapon) {
			return;
		}
		if (b_MeleeWeaponFiring && GetCurrentWeapon() != null && !GetCurrentWeapon().Reloading) {
			b_MeleeWeaponFiring = false;
			meleeWeapon.gameObject.SetActive(false);
			rootplayermanager.characteranimator.ResetAsDead();
		} else {
			b_MeleeWeaponFiring = true;
			meleeWeapon.gameObject.SetActive(true);
			meleeWeapon.TransmitToFire(b_MeleeWeaponFiring);
		}
		Show_AnimVFX();
		if (m_photonview != null) {
			m_photonview.RPC("SyncMeleeWeaponFiring", PhotonTargets.All, b_MeleeWeaponFiring ? 1 : 0);
		}
	}

	[PunRPC]
	public void SyncMeleeWeaponFiring (int i) {
		b_MeleeWeaponFiring = (i == 1);
	}

	public void StopFiring () {
		if (b_MeleeWeaponFiring && meleeWeapon) {
			meleeWeapon.StopFire();
		} else if (GetCurrentWeapon() != null) {
			GetCurrentWeapon().StopFire();
		}
	}

	/// <summary>
	/// Large indices wrap (4 of 3 weapons is 1). With other players in the room the switch goes
	/// through the network, otherwise it applies at once.
	/// </summary>
	public void SwitchWeapon (int index) {
		if (index >= WeaponLists.Length) {
			index %= WeaponLists.Length;
		}
		if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1) {
			rootplayermanager.TransmitSwitchWeapon(index);
		} else {
			SwitchWeaponLocally(index);
		}
	}

	public void SwitchWeaponLocally (int index) {
		if (PUNSingleton.multipleGameStatus == FightingGameStatus.MULTIPLAYER_SINGLE) {
			return;
		}
		if (WeaponLists == null || index >= WeaponLists.Length || WeaponLists[index] == null) {
			return;
		}
		CurrentWeapon = index;
		for (int i = 0; i < WeaponLists.Length; i++) {
			if (WeaponLists[i] != null) {
				WeaponLists[i].OnSwitched(i == CurrentWeapon);
			}
		}
		Show_AnimVFX();
	}

	/// <summary>
	/// The local hero's aiming guide for the weapon in hand: a zone, a cone (SpreadAngle, else
	/// Spread) or a line, as long as the bullet flies (BulletLifetime * ForceShoot / 45).
	/// </summary>
	public void Show_AnimVFX () {
		if (!characterAnimHandler) {
			return;
		}
		if (b_MeleeWeaponFiring) {
			characterAnimHandler.ResetAll();
			return;
		}
		WeaponLauncher weapon = GetCurrentWeapon();
		if (weapon != null && rootplayermanager && rootplayermanager == GamePlaySingleton.mainplayerroot) {
			if (weapon.b_zoneUI) {
				characterAnimHandler.Show_AnimZone(weapon.maxFireDistanceForUI);
			} else if (weapon.Spread > 0 || weapon.SpreadAngle > 0) {
				characterAnimHandler.Show_AnimCone(weapon.SpreadAngle > 0 ? weapon.SpreadAngle : weapon.Spread, weapon.BulletLifetime * weapon.ForceShoot / 45);
			} else {
				characterAnimHandler.Show_AnimLine(weapon.showForUI_AmmoWidth, weapon.BulletLifetime * weapon.ForceShoot / 45);
			}
		}
	}

	/// <summary>
	/// The Transmit* changes go through the root's network player when connected; offline they
	/// apply at once. stoptimer is not used on this rig.
	/// </summary>
	public void TransmitChangeFireRate (float newRate, bool abs, float stoptimer = 0f) {
		if (GamePlaySingleton.b_ConnectNetwork) {
			rootplayermanager.TransmitChangeFireRate(newRate, abs);
		} else {
			ChangeFireRateLocally(newRate, abs);
		}
	}

	public void ChangeFireRateLocally (float newRate, bool abs) {
		for (int i = 0; i < WeaponLists.Length; i++) {
			if (WeaponLists[i] != null) WeaponLists[i].ChangeFireRate(newRate, abs);
		}
	}

	public void TransmitChangeForceShoot (float newforce, bool abs, float stoptimer = 0f) {
		if (GamePlaySingleton.b_ConnectNetwork) {
			rootplayermanager.TransmitChangeForce(newforce, abs);
		} else {
			for (int i = 0; i < WeaponLists.Length; i++) {
				if (WeaponLists[i] != null) WeaponLists[i].ChangeForce(newforce, abs);
			}
		}
	}

	public void TransmitChangeAmmo (float newammo, bool abs, float stoptimer = 0f) {
		if (GamePlaySingleton.b_ConnectNetwork) {
			rootplayermanager.TransmitChangeAmmo(newammo, abs);
		} else {
			ChangeAmmoLocally(newammo, abs);
		}
	}

	public void ChangeAmmoLocally (float newammo, bool abs) {
		for (int i = 0; i < WeaponLists.Length; i++) {
			if (WeaponLists[i] != null) WeaponLists[i].ChangeAmmo(newammo, abs);
		}
	}

	public void TransmitChangeDamage (float newdamage, bool abs, float stoptimer = 0f) {
		if (GamePlaySingleton.b_ConnectNetwork) {
			rootplayermanager.TransmitChangeDamage(newdamage, abs);
		} else {
			ChangeDamageLocally(newdamage, abs);
		}
	}

	public void ChangeDamageLocally (float newdamage, bool abs) {
		for (int i = 0; i < WeaponLists.Length; i++) {
			if (WeaponLists[i] != null) WeaponLists[i].ChangeDamage(newdamage, abs);
		}
	}

	public void TransmitChangeReloadTime (float newtime, bool abs, float stoptimer = 0f) {
		if (GamePlaySingleton.b_ConnectNetwork) {
			rootplayermanager.TransmitChangeReloadTime(newtime, abs);
		} else {
			ChangeReloadTimeLocally(newtime, abs);
		}
	}

	public void ChangeReloadTimeLocally (float newtime, bool abs) {
		for (int i = 0; i < WeaponLists.Length; i++) {
			if (WeaponLists[i] != null) WeaponLists[i].ChangeReloadTime(newtime, abs);
		}
	}

	public void TransmitSyncSpawnBullet (bool meleeFiring, Vector3 origin, Quaternion rotation, Vector3 spread, Vector3 parabolaPos, int photonviewid) {
		if (!m_photonview) {
			m_photonview = PhotonView.Get(this);
		}
		m_photonview.RPC("SpawnBullet", PhotonTargets.Others, meleeFiring ? 1 : 0, origin, rotation, spread, parabolaPos, photonviewid);
	}

	[PunRPC]
	public void SpawnBullet (int meleefiring, Vector3 origin, Quaternion rotation, Vector3 spread, Vector3 parabolaPos, int photonviewid, PhotonMessageInfo info) {
		if (info.sender == PhotonNetwork.player) {
			return;
		}
		WeaponLauncher weapon = meleefiring == 1 ? meleeWeapon : GetCurrentWeapon();
		if (weapon) {
			weapon.SpawnBulletOnRemote(origin, rotation, spread, parabolaPos, (float)info.timestamp, photonviewid);
		}
	}
}
