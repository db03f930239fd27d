/// <summary>
/// One card in the random shop. For a HERO_OUTLOOK product, productID is the outlook ID and its
/// first four digits are the hero ID.
/// </summary>
[System.Serializable]
public class RandomProducts
{
    /// <summary>
    /// 1-based slot in the shop.
    /// </summary>
    public int slotid;
    public int productID;
    public DropType productType;
    /// <summary>
    /// Card rarity, or the outlook rarity as int for an outlook.
    /// </summary>
    public int productRarity;
    public OutlookRarity productOutlookRarity;
    /// <summary>
    /// Cards of this slot bought so far; also the index into the cost tables.
    /// </summary>
    public int productPurchasedNum;
    /// <summary>
    /// Cup tiers the product lies above the player's, which raises its price; 0 when not above.
    /// </summary>
    public int productOverCupTier;
}
