using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Obscured copy of ServeData_DiamondPromotion, kept in CurrencySingleton.AntiDiamondPromotion.
/// A new one is "no deal": hi is 0, and tm parses to a time before any promotion window, because
/// UIItem_PromotionDiamond_Main.CheckPromotionStart parses tm right after replacing the deal.
/// </summary>
[System.Serializable]
public class ServeData_AntiDiamondPromotion
{
    public ObscuredInt id;
    public ObscuredInt hi;
    public ObscuredInt wi;
    public ObscuredInt oi;
    public ObscuredString tm = System.DateTime.MinValue.ToString();
    public bool b_purchased;
}
