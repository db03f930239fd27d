using System.Collections.Generic;

/// <summary>
/// Coin price of the n-th card bought in a slot, at entry n, per kind of card.
/// </summary>
[System.Serializable]
public class RandomShopCostBase
{
	public List<int> CoinCostForHero;
	public List<int> CoinCostForWeapon;
	public List<int> CoinCostForOutlookV1;
	public List<int> CoinCostForOutlookV2;
	public List<int> CoinCostForOutlookV3;
}
