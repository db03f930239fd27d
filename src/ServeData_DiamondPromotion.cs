/// <summary>
/// Plain diamond deal record as saved to the server (PlayerGameData.pDiamondPromotion). Field for
/// field the same as ServeData_AntiDiamondPromotion.
/// </summary>
[System.Serializable]
public class ServeData_DiamondPromotion
{
    /// <summary>
    /// Index into CC_GameManager.promotions.diamondPromotions.
    /// </summary>
    public int id;
    /// <summary>
    /// Hero ID; 0 means no deal picked yet.
    /// </summary>
    public int hi;
    /// <summary>
    /// Weapon ID.
    /// </summary>
    public int wi;
    /// <summary>
    /// Outlook ID; divided by 100 it gives the hero ID.
    /// </summary>
    public int oi;
    /// <summary>
    /// When the deal was picked, as DateTime text.
    /// </summary>
    public string tm = System.DateTime.MinValue.ToString();
    public bool b_purchased;
}
