using UnityEngine;

/// <summary>
/// A weapon of the Actor rig (WeaponController.WeaponLists, CharacterBase.MeleeWeapon); it fires as
/// BaseWeaponLauncher does.
/// </summary>
public class WeaponLauncher : BaseWeaponLauncher {
}
