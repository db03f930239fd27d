using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Charge of the big skill: damage dealt fills crrtDamagePoint, each basePoint of it raises
/// crrtPointTier by one up to maxLevel; CD is the skill's cooldown in seconds.
/// </summary>
[System.Serializable]
public class AntiHeroChargeFullSkillBase
{
	public ObscuredInt basePoint;
	public ObscuredInt maxLevel;
	public ObscuredInt crrtPointTier;
	public ObscuredInt crrtDamagePoint;
	public ObscuredFloat CD;
}
