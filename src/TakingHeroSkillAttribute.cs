using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A hero skill carried in the escape mode: the hero id it comes from (0 for an empty slot), its
/// level, big or small, and how many uses are left.
/// </summary>
[System.Serializable]
public class TakingHeroSkillAttribute
{
	public ObscuredInt ObIndex;
	public ObscuredInt ObLevel;
	public bool Ob_Big;
	public ObscuredInt ObNum;
}
