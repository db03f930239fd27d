/// <summary>
/// One skin (hero outlook) record: fragments, level, battles, lock state.
/// </summary>
[System.Serializable]
public class UserSkinInfoDto
{
    public int skinid;
    public int cfgm;
    public int clvl;
    public int cbtln;
    public int lkd;
}
