/// <summary>
/// Kill causes sent in place of a weapon id: SKILL is 1, the damage type skills set; BARREL is the
/// damage type of a scene prop's blast (BulletDamageType.Machine).
/// </summary>
public enum SpecialKilledWay
{
	SKILL = 1,
	BARREL = 2
}
