using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Weapons of a BaseRootManager fighter: its launcher groups (m_weaponControllerGrpList), the group
/// in hand (m_weaponcontrollerGrp) and, for a boss, the groups of the turrets its current skill
/// uses (m_crrtWeaponControllerList). HeroWeaponController and BossWeaponController fill the
/// virtuals.
/// </summary>
public class BaseWeaponController : BaseController {
	public BaseWeaponLauncherGroup m_weaponcontrollerGrp;
	public BaseWeaponLauncherGroup[] m_weaponControllerGrpList;
	[HideInInspector] public List<BaseWeaponLauncherGroup> m_crrtWeaponControllerList = new List<BaseWeaponLauncherGroup>();

	void Start () {
		Inherit_Start ();
	}

	void Update () {
		Inherit_Update ();
	}

	public virtual void SpawnWeapon (TakingWeaponAttribute[] weapons) {}
	public virtual void ResetWeapon () {}
	public virtual void InitialWeaponPhotonViewId () {}
	public virtual void InitialWeaponPhotonViewIDLocally (int phvID, int windex) {}
	public virtual void RefreshCurrentWeapon (BaseWeaponLauncher weapon, int index) {}

	/// <summary>
	/// Puts the fire rate of the group in hand back (0 with abs) or to the given rate, e.g. on
	/// revival.
	/// </summary>
	public void InitialWeaponFireRate (float rate, bool abs) {
		if (m_weaponcontrollerGrp) {
			m_weaponcontrollerGrp.TransmitChangeFireRate (rate, abs, 0f);
		}
	}

	/// <summary>
	/// Escape mode: puts a picked-up weapon in the first empty slot (index 0) of the taking list
	/// and respawns the weapons; index 0 picks a random weapon. False when every slot is taken.
	/// </summary>
	public bool EscapeGP_AddWeapon (int wpindex = 0, int wplevel = 0) {
		for (int i = 0; i < PUNSingleton.esp_TakingWeaponList.Length; i++) {
			if ((int)PUNSingleton.esp_TakingWeaponList[i].ObIndex == 0) {
				PUNSingleton.esp_TakingWeaponList[i].ObIndex = wpindex == 0 ? baseRootManager.gameplaymanager.gamemanager.weapons[Random.Range(0, baseRootManager.gameplaymanager.gamemanager.weapons.Count)]._weaponIndex : wpindex;
				PUNSingleton.esp_TakingWeaponList[i].ObLevel = wplevel;
				baseRootManager.gameplaymanager.RefreshTakingWeapon ();
				return true;
			}
		}
		return false;
	}
}
