/// <summary>
/// The random card shop: its slots, card prices, skin odds and refresh rules.
/// </summary>
[System.Serializable]
public class RandomShopListBase
{
	/// <summary>
	/// Hours between refreshes.
	/// </summary>
	public int randomShopRefreshHours;
	public int randomForceRefreshCostBaseDiamond;
	public RandomShopProductBase[] productsInfoInShop;
	public RandomShopCostBase randomShopBase;
	public int deltaCoinCostOnOverTierHeroCard;
	public int deltaCoinCostOnOverTierWeaponCard;
	public RandomOutlookLootBase[] randomOutlookLoots;
}
