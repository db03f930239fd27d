/// <summary>
/// A set of three weapons for robots, with its weight per cup tier.
/// </summary>
[System.Serializable]
public class AIWeaponBase
{
	public TakingWeaponAttribute[] takingWeapon;
	public AIWeaponTierBase[] aiWeaponTierBase;
}
