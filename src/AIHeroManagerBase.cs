/// <summary>
/// The heroes robots play and the level range per cup tier.
/// </summary>
[System.Serializable]
public class AIHeroManagerBase
{
	public AIHeroBase[] AIHeros;
	public AIHeroTierSharedBase[] AIHeroTierShared;
}
