/// <summary>
/// The top weapon stats, against which the weapon screen scales its stat bars.
/// </summary>
[System.Serializable]
public class WeaponMaxAttributeBase
{
	public int maxDamage;
	public float minReloadTime;
	public int maxAmmo;
	public float minFireRate;
	public float maxForce;
}
