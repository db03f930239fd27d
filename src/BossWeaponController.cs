/*
 * Manages the boss's weapon launcher groups. It collects and numbers them once, fires from the
 * groups in active use, and swaps or clears the launcher objects inside those groups when skills
 * ask.
 */
using UnityEngine;

public class BossWeaponController : BaseWeaponController
{

	bool initialized;

	/// <summary>
	/// Falls back to child groups when none are assigned. weaponIndex is the array position, and
	/// the network messages use it to find a group.
	/// </summary>
	void InitialWepaon ()
	{
		if (m_weaponControllerGrpList == null || m_weaponControllerGrpList.Length == 0) {
			m_weaponControllerGrpList = transform.GetComponentsInChildren<BaseWeaponLauncherGroup> ();
		}
		for (int i = 0; i < m_weaponControllerGrpList.Length; i++) {
			m_weaponControllerGrpList [i].weaponIndex = i;
		}
		initialized = true;
	}

	public override void Inherit_Update ()
	{
		if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD)
			return;

		foreach (BaseWeaponLauncherGroup weaponController in m_crrtWeaponControllerList) {
			if (weaponController != null) {
				// Each active group fires only its first non-null launcher slot in each frame.
				for (int i = 0; i < weaponController.WeaponLists.Length; i++) {
					if (weaponController.WeaponLists [i] != null) {
						weaponController.LaunchWeapon (i);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Master only: sends one message per group carrying its index.
	/// InitialWeaponPhotonViewIDLocally gives a received view id to the group with that index.
	/// </summary>
	public override void InitialWeaponPhotonViewId ()
	{
		if (!initialized)
			InitialWepaon ();

		if (m_weaponControllerGrpList != null && GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.isMasterClient) {
			foreach (BaseWeaponLauncherGroup weapon in m_weaponControllerGrpList) {	
				baseRootManager.transmitController.TransmitInitialWeaponPhotonViewId (weapon.weaponIndex);
			}
		}
	}

	public override void InitialWeaponPhotonViewIDLocally (int phvID, int windex)
	{
		if (!initialized)
			InitialWepaon ();

		foreach (BaseWeaponLauncherGroup weapon in m_weaponControllerGrpList) {	
			if (weapon.weaponIndex == windex) {
				weapon.GetComponent<PhotonView> ().photonView.viewID = phvID;
				break;
			}	
		}
	}

	/// <summary>
	/// Destroys every launcher under each active group but keeps the groups in
	/// m_crrtWeaponControllerList.
	/// </summary>
	public override void ResetWeapon ()
	{
		if (!initialized)
			InitialWepaon ();

		if (m_crrtWeaponControllerList == null || m_crrtWeaponControllerList.Count == 0)
			return;

		for (int i = 0; i < m_crrtWeaponControllerList.Count; i++) {
			if (m_crrtWeaponControllerList [i] != null) {
				foreach (BaseWeaponLauncher weapon in m_crrtWeaponControllerList[i].GetComponentsInChildren<BaseWeaponLauncher>()) {
					Object.Destroy (weapon.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// index is a slot in m_crrtWeaponControllerList. The old launchers there are destroyed, a copy
	/// of weapon is parented at the group's pose, and WeaponLists is rebuilt from the children
	/// before the group refreshes.
	/// </summary>
	public override void RefreshCurrentWeapon (BaseWeaponLauncher weapon, int index)
	{
		if (m_crrtWeaponControllerList [index] != null) {
			foreach (BaseWeaponLauncher crrtWeapon in m_crrtWeaponControllerList[index].GetComponentsInChildren<BaseWeaponLauncher>()) {
				Object.Destroy (crrtWeapon.gameObject);
			}
			GameObject mWeapon = Instantiate (weapon.gameObject, m_crrtWeaponControllerList [index].transform.position, m_crrtWeaponControllerList [index].transform.rotation) as GameObject;
			mWeapon.transform.parent = m_crrtWeaponControllerList [index].transform;
			m_crrtWeaponControllerList [index].WeaponLists = m_crrtWeaponControllerList [index].GetComponentsInChildren<BaseWeaponLauncher> ();
			m_crrtWeaponControllerList [index].Initial_Refresh_WeaponList ();
		}
	}
}
