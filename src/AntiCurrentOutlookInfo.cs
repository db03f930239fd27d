using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Obscured copy of CurrentOutlookInfo, kept in PlayerGameDataSingleton.antiplayergamedata_heroskin.
/// Keep the fields in step with CurrentOutlookInfo.
/// </summary>
[System.Serializable]
public class AntiCurrentOutlookInfo
{
    public ObscuredInt ID;
    public ObscuredInt cfgm;
    public ObscuredInt clvl;
    public ObscuredInt cbtln;
    public ObscuredInt lkd;
}
