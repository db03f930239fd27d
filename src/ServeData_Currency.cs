/// <summary>
/// Plain currency record as saved to the server (PlayerGameData.pCurrency). Field for field the
/// same as ServeData_AntiCurrency.
/// </summary>
[System.Serializable]
public class ServeData_Currency
{
    public int coin;
    public int diamond;
    /// <summary>
    /// Non-zero once the new-year charge offer was bought.
    /// </summary>
    public int nychrgd;
}
