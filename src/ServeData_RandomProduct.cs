using System.Collections.Generic;

/// <summary>
/// Plain card random shop record as saved to the server (PlayerGameData.pRandomProduct). Field for
/// field the same as ServeData_AntiRandomProduct.
/// </summary>
[System.Serializable]
public class ServeData_RandomProduct
{
    /// <summary>
    /// One product per shop slot, slotid 1-based in list order.
    /// </summary>
    public List<RandomProducts> randomProduct;
    /// <summary>
    /// Paid refreshes since the last scheduled refresh.
    /// </summary>
    public int rfhnum;
    /// <summary>
    /// Time of the last scheduled refresh, as DateTime text.
    /// </summary>
    public string RandomShopRefreshTimeValue;
}
