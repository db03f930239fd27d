using System.Collections.Generic;

/// <summary>
/// Plain skin random shop record as saved to the server (PlayerGameData.pRandomSkinProduct). Field
/// for field the same as ServeData_AntiRandomSkinProduct.
/// </summary>
[System.Serializable]
public class ServeData_RandomSkinProduct
{
    public List<RandomSkinProduct> randomProduct;
    /// <summary>
    /// Paid refreshes since the last scheduled refresh.
    /// </summary>
    public int rfhnum;
    /// <summary>
    /// Next scheduled refresh time, as DateTime text.
    /// </summary>
    public string tm = System.DateTime.MinValue.ToString();
}
