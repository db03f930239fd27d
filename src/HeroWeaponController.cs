/*
 * Builds a hero's weapon launchers from a list of weapon attributes, with each array position used
 * as one slot. SpawnWeapon finds the launcher groups under this object, numbers them, and fills
 * the first group's WeaponLists: a WeaponFreedom entry empties its slot, and any other entry
 * reuses the slot's launcher or creates one from the game manager's weapon table at the entry's
 * level. Initial_Refresh_WeaponList runs once all slots are set.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class HeroWeaponController : BaseWeaponController
{
	public HeroWeaponController ()
	{
		
	}

	public override void SpawnWeapon (TakingWeaponAttribute[] weapons)
	{
		// Children are searched only when no groups are stored; each group then gets a weaponIndex
		// equal to its position.
		if (m_weaponControllerGrpList == null || m_weaponControllerGrpList.Length == 0) {
			m_weaponControllerGrpList = this.transform.GetComponentsInChildren <BaseWeaponLauncherGroup> ();
		}

		for (int i = 0; i < this.m_weaponControllerGrpList.Length; i++) {
			this.m_weaponControllerGrpList [i].weaponIndex = i;
		}

		if (weapons != null) {
			// Only the first group gets weapons; an empty WeaponLists gets three slots, and
			// weapons position i maps to slot i.
			m_weaponcontrollerGrp = this.m_weaponControllerGrpList [0]; 
			if (m_weaponcontrollerGrp.WeaponLists == null || m_weaponcontrollerGrp.WeaponLists.Length == 0) {
				m_weaponcontrollerGrp.WeaponLists = new BaseWeaponLauncher[3];
			}

			for (int i = 0; i < weapons.Length; i++) {
				// 卸载该弹道
				if (weapons [i] != null &&
					weapons [i].ObIndex == WeaponName.WeaponFreedom &&
				    m_weaponcontrollerGrp.WeaponLists [i] != null) {
					
					// WeaponFreedom destroys the slot's launcher object and clears the slot.
					Destroy (m_weaponcontrollerGrp.WeaponLists [i].gameObject);
					m_weaponcontrollerGrp.WeaponLists [i] = null;
				}
				
				// 武装新弹道
				if (weapons [i] != null &&
					weapons [i].ObIndex != WeaponName.WeaponFreedom) {	
				
					// A ListIndex of -1 means no table entry was found; the designer list is then
					// indexed by ObLevel to read that level's stats.
					int ListIndex = baseRootManager.gameplaymanager.gamemanager.WeaponIndex_To_ListIndex ((int)weapons [i].ObIndex);
					
					BaseWeaponLauncher m_baseweaponlauncher = null;
					if (ListIndex != -1 && 
						baseRootManager.gameplaymanager.gamemanager.weapons [ListIndex]._baseWeaponDesignerList !=  null &&
						baseRootManager.gameplaymanager.gamemanager.weapons [ListIndex]._baseWeaponDesignerList.Count > 0 &&
						baseRootManager.gameplaymanager.gamemanager.weapons [ListIndex]._baseWeaponDesignerList [weapons [i].ObLevel] != null)
					{

						// A launcher is created only for an empty slot; an occupied slot keeps its
						// launcher and the stats it already has.
						if(m_weaponcontrollerGrp.WeaponLists [i] == null)
						{
							var _baseWeaponLauncher = 
								UnityEngine.Object.Instantiate (baseRootManager.gameplaymanager.gamemanager.weapons [ListIndex]._baseWeaponLauncherBase, 
								                                this.m_weaponcontrollerGrp.transform.position, 
								                                this.m_weaponcontrollerGrp.transform.rotation)
								as BaseWeaponLauncher;
							
							_baseWeaponLauncher.BulletDamage = baseRootManager.gameplaymanager.gamemanager.weapons [ListIndex]._baseWeaponDesignerList [weapons [i].ObLevel].BulletDamage;
							_baseWeaponLauncher.FireRate = baseRootManager.gameplaymanager.gamemanager.weapons [ListIndex]._baseWeaponDesignerList [weapons [i].ObLevel].FireRate;
							_baseWeaponLauncher.ForceShoot = baseRootManager.gameplaymanager.gamemanager.weapons [ListIndex]._baseWeaponDesignerList [weapons [i].ObLevel].ForceShoot;
							_baseWeaponLauncher.AmmoMax = baseRootManager.gameplaymanager.gamemanager.weapons [ListIndex]._baseWeaponDesignerList [weapons [i].ObLevel].AmmoMax;
							_baseWeaponLauncher.ExplosionRadius = baseRootManager.gameplaymanager.gamemanager.weapons [ListIndex]._baseWeaponDesignerList [weapons [i].ObLevel].ExplosionRadius;
							_baseWeaponLauncher.ReloadTime = baseRootManager.gameplaymanager.gamemanager.weapons [ListIndex]._baseWeaponDesignerList [weapons [i].ObLevel].ReloadTime;

							if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Career){
								if (this.baseRootManager.playerType == PlayerType.NPC) {
									// In Casual_Career, NPC damage is multiplied by rate_damage
									// and truncated; e.g. 75 with a rate of 0.5 becomes 37.
									_baseWeaponLauncher.BulletDamage = (int)(_baseWeaponLauncher.BulletDamage * this.baseRootManager.targetController.whatICan.rate_damage);
								}
							}

							// Attached to the group with zero local offset and rotation.
							_baseWeaponLauncher.transform.parent = m_weaponcontrollerGrp.transform;
							_baseWeaponLauncher.transform.localPosition = Vector3.zero;
							_baseWeaponLauncher.transform.localRotation = Quaternion.identity;

							m_baseweaponlauncher = _baseWeaponLauncher.GetComponent<BaseWeaponLauncher>();
						}
						else
						{
							m_baseweaponlauncher = m_weaponcontrollerGrp.WeaponLists [i] as BaseWeaponLauncher;
						}
					}

					// If the lookup fails, the slot is set to null.
					m_weaponcontrollerGrp.WeaponLists [i] = m_baseweaponlauncher;
				}
			}

			m_weaponcontrollerGrp.Initial_Refresh_WeaponList (); 
		}
	}
}
