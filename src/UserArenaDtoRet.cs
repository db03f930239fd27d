/// <summary>
/// The player's own entry in an arena ranking (UserSortStart, Read/WriteUserArenaInfo).
/// sortdate is a day of year; sorttype 1 cup, 2 landlord, 3 tug, 4 pennon, 5 boss.
/// </summary>
[System.Serializable]
public class UserArenaDtoRet
{
    public long? uid;
    public int? sortdate;
    public int? sorttype;
    public int? groupid;
    public int? sequenceid;
    public UserSortValueDto value;
}
