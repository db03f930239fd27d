/// <summary>
/// The robot hero levels (one-based) at one cup tier.
/// </summary>
[System.Serializable]
public class AIHeroTierSharedBase
{
	public LevelRange deltaLevel;
}
