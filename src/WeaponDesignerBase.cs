/// <summary>
/// A weapon launcher's stats at one level.
/// </summary>
[System.Serializable]
public class WeaponDesignerBase
{
	public int BulletDamage;
	public float FireRate;
	public float ForceShoot;
	public int AmmoMax;
	public float ExplosionRadius;
	public float ReloadTime;
}
