/*
 * Declares a hero launcher group that uses BaseWeaponLauncherGroup unchanged.
 */
using UnityEngine;

public class HeroWeaponLauncherGroup : BaseWeaponLauncherGroup {
}
