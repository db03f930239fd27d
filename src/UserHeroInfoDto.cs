/// <summary>
/// One hero record: fragments, level, outlook index, unlocked, times used.
/// </summary>
[System.Serializable]
public class UserHeroInfoDto
{
    public int heroid;
    public int cfgm;
    public int clvl;
    public int colkidx;
    public bool unlckd;
    public int usdn;
}
