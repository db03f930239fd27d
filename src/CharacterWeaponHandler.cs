/*
 * Fills the weapon slots of a child WeaponController from an array of weapon entries, building
 * launchers from the game manager's weapon table. SpawnWeapon maps each entry's ObIndex to a table
 * row and clears any slot whose entry has ObIndex 0 or holds a different weapon. It then
 * instantiates a launcher for each empty slot and copies the stats for the entry's ObLevel onto
 * it. Finally it calls the controller's refresh. slotObIndex records which ObIndex each slot
 * holds, so calling again with the same index keeps the existing launcher.
 */
using UnityEngine;

using AmplifyMotion;

public class CharacterWeaponHandler : MonoBehaviour {
	public WeaponController weaponcontroller;
    /// <summary>
    /// Runs parallel to weaponcontroller.WeaponLists; 0 means the slot holds no weapon placed by
    /// SpawnWeapon.
    /// </summary>
    private int[] slotObIndex;

    void Start()
    {
        if (!weaponcontroller)
        {
            weaponcontroller = transform.GetComponentInChildren<WeaponController>();
        }
    }

    /// <summary>
    /// weapons[i] drives slot i, so weapons must be no longer than WeaponLists; a null entry leaves
    /// its slot untouched.
    /// </summary>
    public void SpawnWeapon(TakingWeaponAttribute[] weapons, CC_GameManager gamemanager) {
        if (weapons == null) return;

        // Repeats Start's lookup so the call also works if Start has not run yet.
        if (!weaponcontroller)
        {
            weaponcontroller = transform.GetComponentInChildren<WeaponController>();
        }

        if (weaponcontroller.WeaponLists == null || weaponcontroller.WeaponLists.Length == 0) { 
            // With no slots configured, three empty slots are created.
            weaponcontroller.WeaponLists = new WeaponLauncher[3];
        }
        // Resizing keeps the stored indexes and sets any new ones to 0; on the first call it
        // creates the array from null.
        System.Array.Resize(ref slotObIndex, weaponcontroller.WeaponLists.Length);

        for (int i = 0; i < weapons.Length; i++)
        {
            // ObIndex 0 means the entry asks for an empty slot, so any launcher already there is
            // destroyed.
            if(weapons[i] != null && weapons[i].ObIndex == 0)
            {
                if (weaponcontroller.WeaponLists[i] != null)
                {
                    Destroy(weaponcontroller.WeaponLists[i].gameObject);
                    weaponcontroller.WeaponLists[i] = null;
                }
            }

            if(weapons[i] != null && weapons[i].ObIndex != 0)
            {
                // A result of -1 means the game manager has no row for this ObIndex.
                int j = gamemanager.WeaponIndex_To_ListIndex(weapons[i].ObIndex);
                WeaponLauncher weaponlauncher = null;

                // If this fails, weaponlauncher stays null, so the slot is set to null and its
                // index to 0 below.
                if (j != -1 && gamemanager.weapons[j]._baseWeaponDesignerList[weapons[i].ObLevel] != null) {
                    // A launcher whose recorded index is 0, such as one placed before the first
                    // call, is not destroyed here and is reused below.
                    if (weaponcontroller.WeaponLists[i] != null && slotObIndex[i] != 0 && slotObIndex[i] != weapons[i].ObIndex)
                    {
                        Destroy(weaponcontroller.WeaponLists[i].gameObject);
                        weaponcontroller.WeaponLists[i] = null;
                    }
                    // A launcher already in the slot for the same weapon is reused as is, so its
                    // stats are not reloaded for a new ObLevel.
                    if (weaponcontroller.WeaponLists[i] == null)
                    {
                        // The launcher is created at the controller's pose, then parented with a
                        // zero local offset so it follows the controller.
                        BaseWeaponLauncher baseweaponlauncher = Instantiate(gamemanager.weapons[j]._baseWeaponLauncherBase, weaponcontroller.transform.position, weaponcontroller.transform.rotation);
                        baseweaponlauncher.BulletDamage = gamemanager.weapons[j]._baseWeaponDesignerList[weapons[i].ObLevel].BulletDamage;
                        baseweaponlauncher.FireRate = gamemanager.weapons[j]._baseWeaponDesignerList[weapons[i].ObLevel].FireRate;
                        baseweaponlauncher.ForceShoot = gamemanager.weapons[j]._baseWeaponDesignerList[weapons[i].ObLevel].ForceShoot;
                        baseweaponlauncher.AmmoMax = gamemanager.weapons[j]._baseWeaponDesignerList[weapons[i].ObLevel].AmmoMax;
                        baseweaponlauncher.ExplosionRadius = gamemanager.weapons[j]._baseWeaponDesignerList[weapons[i].ObLevel].ExplosionRadius;
                        baseweaponlauncher.ReloadTime = gamemanager.weapons[j]._baseWeaponDesignerList[weapons[i].ObLevel].ReloadTime;
                        baseweaponlauncher.transform.parent = weaponcontroller.transform;
                        baseweaponlauncher.transform.localPosition = Vector3.zero;
                        baseweaponlauncher.transform.localRotation = Quaternion.identity;
                        weaponlauncher = baseweaponlauncher.GetComponent<WeaponLauncher>();
                    }
                    else
                    {
                        weaponlauncher = weaponcontroller.WeaponLists[i];
                    }
                }
                weaponcontroller.WeaponLists[i] = weaponlauncher;
                slotObIndex[i] = weaponlauncher != null ? weapons[i].ObIndex : 0;
            }
            
        }

        // Runs once after every slot has been updated.
        weaponcontroller.Initial_Refresh_WeaponList();
        

    }
}
