/// <summary>
/// One weapon record: fragments, level, outlook index, unlocked, times used.
/// </summary>
[System.Serializable]
public class UserWeaponInfoDto
{
    public int weaponid;
    public int cfgm;
    public int clvl;
    public int colkidx;
    public bool unlckd;
    public int usdn;
}
