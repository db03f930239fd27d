using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The selected hero's level and the figures of that level taken into the match.
/// </summary>
[System.Serializable]
public class TakingHeroAttribute
{
	public ObscuredInt ObHeroLevel;
	public ObscuredFloat ObHP;
	public ObscuredFloat ObMoveSpeed;
	public ObscuredFloat ObSkillBasePoint;
}
