/// <summary>
/// The weight of a robot weapon set at one cup tier.
/// </summary>
[System.Serializable]
public class AIWeaponTierBase
{
	public float loot;
}
