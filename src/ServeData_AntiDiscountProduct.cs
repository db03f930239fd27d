using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A discounted product made from a costCoin or costDiamond event goal
/// (ActiveEventSingleton.discountProductList). For a RandomEGG product, productLoots lists the
/// egg's contents and productNum is 1.
/// </summary>
[System.Serializable]
public class ServeData_AntiDiscountProduct
{
    public ObscuredInt eventid;
    public ObscuredInt productID;
    public ObscuredInt productNum;
    public DropType productType;
    /// <summary>
    /// Product whose name and picture are shown, for an egg.
    /// </summary>
    public ObscuredInt productShowNameID;
    public ObscuredInt cost;
    public DropType costType;
    public ObscuredInt persentOff;
    /// <summary>
    /// End of the event, in seconds.
    /// </summary>
    public ObscuredLong endtimestamp;
    public bool b_purchased;
    public List<RandomEggLoot> productLoots;
}
