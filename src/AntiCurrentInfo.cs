using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Obscured copy of CurrentInfo, kept in PlayerGameDataSingleton.antiplayergamedata_hero and
/// antiplayergamedata_weapon. Keep the fields in step with CurrentInfo.
/// </summary>
[System.Serializable]
public class AntiCurrentInfo
{
    public ObscuredInt id;
    public ObscuredInt cfgm;
    public ObscuredInt clvl;
    public ObscuredInt cOlkIdx;
    public bool unlckd;
    public ObscuredInt usdN;
}
