using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Obscured copy of RandomSkinProduct, one skin in CurrencySingleton.antiRandomSkinProducts.
/// </summary>
[System.Serializable]
public class AntiRandomSkinProduct
{
    public ObscuredInt productID;
    public bool b_purchased;
}
