/// <summary>
/// A whole ranking group for one day (ReadUserSortRsp).
/// </summary>
[System.Serializable]
public class UserSortDtoRet
{
    public int? sortdate;
    public int? groupid;
    public int? sequenceid;
    public UserSortNumbers[] members;
}
