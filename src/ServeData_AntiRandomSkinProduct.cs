using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Obscured copy of ServeData_RandomSkinProduct, kept in CurrencySingleton.antiRandomSkinProducts.
/// UIPanel_RandomSkinShop parses tm before anything else, so a new one holds a time before any
/// refresh, which makes the shop refresh.
/// </summary>
[System.Serializable]
public class ServeData_AntiRandomSkinProduct
{
    public List<AntiRandomSkinProduct> randomProduct;
    public ObscuredInt rfhnum;
    public ObscuredString tm = System.DateTime.MinValue.ToString();
}
