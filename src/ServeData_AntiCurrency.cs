using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Obscured copy of ServeData_Currency, kept in CurrencySingleton.antyScurrency.
/// </summary>
[System.Serializable]
public class ServeData_AntiCurrency
{
    public ObscuredInt coin;
    public ObscuredInt diamond;
    public ObscuredInt nychrgd;
}
