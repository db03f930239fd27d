/// <summary>
/// Plain hero outlook (skin) record as saved to the server (ServeData_GameData_HeroOutlook.hOInf).
/// Field for field the same as AntiCurrentOutlookInfo.
/// </summary>
[System.Serializable]
public class CurrentOutlookInfo
{
    /// <summary>
    /// Outlook ID; the first digits are the hero ID.
    /// </summary>
    public int ID;
    /// <summary>
    /// Fragments held.
    /// </summary>
    public int cfgm;
    /// <summary>
    /// Current level.
    /// </summary>
    public int clvl;
    /// <summary>
    /// Battles played with this outlook.
    /// </summary>
    public int cbtln;
    /// <summary>
    /// 1 when unlocked, 0 when locked, despite the name.
    /// </summary>
    public int lkd;
}
