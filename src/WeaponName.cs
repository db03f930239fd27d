/// <summary>
/// Weapon ids compared with TakingWeaponAttribute.ObIndex. WeaponFreedom is the empty slot: no
/// weapon id (they start at 10000), the 0 of a new TakingWeaponAttribute.
/// </summary>
public static class WeaponName
{
	public const int WeaponFreedom = 0;
}
