/// <summary>
/// A hero robots play: its skins' weights, and per cup tier its weight and skill use.
/// </summary>
[System.Serializable]
public class AIHeroBase
{
	public int heroID;
	public AIOutlookLootBase[] aiOutlookPool;
	public AIHeroTierBase[] aiHeroTierBase;
}
