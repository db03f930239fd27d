using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Obscured copy of ServeData_RandomProduct, kept in CurrencySingleton.antiRandomProducts. The
/// products stay plain RandomProducts, as in the plain record.
/// </summary>
[System.Serializable]
public class ServeData_AntiRandomProduct
{
    public List<RandomProducts> randomProduct;
    public ObscuredInt rfhnum;
    public ObscuredString RandomShopRefreshTimeValue;
}
