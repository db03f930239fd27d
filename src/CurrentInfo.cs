/// <summary>
/// Plain hero or weapon record as saved to the server (ServeData_GameData_Hero.hInfo,
/// ServeData_GameData_Weapon.wInfo). Field for field the same as AntiCurrentInfo.
/// </summary>
[System.Serializable]
public class CurrentInfo
{
    /// <summary>
    /// Hero or weapon ID.
    /// </summary>
    public int id;
    /// <summary>
    /// Fragments held.
    /// </summary>
    public int cfgm;
    /// <summary>
    /// Current level.
    /// </summary>
    public int clvl;
    /// <summary>
    /// Selected outlook index.
    /// </summary>
    public int cOlkIdx;
    public bool unlckd;
    /// <summary>
    /// Times used.
    /// </summary>
    public int usdN;
}
