/// <summary>
/// The weight of a skin rarity in the random shop.
/// </summary>
[System.Serializable]
public class RandomOutlookLootBase
{
	public OutlookRarity rarity;
	public int loot;
}
