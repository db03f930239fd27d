/// <summary>
/// Assigned to the int BulletBaseManager.damageType. Machine is the blast of a destroyed scene prop,
/// which reaches players through ApplyDamage_ByOilBucket and is reported as a barrel kill.
/// </summary>
public static class BulletDamageType
{
	public const int Machine = (int)SpecialKilledWay.BARREL;
}
