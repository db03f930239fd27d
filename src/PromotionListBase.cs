/// <summary>
/// The promotions of the currency shop.
/// </summary>
[System.Serializable]
public class PromotionListBase
{
	public DiamondPromotionBase[] diamondPromotions;
	public PromotionBase newYearPromotions;
	public PromotionBase firstChargePromotions;
}
