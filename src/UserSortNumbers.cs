/// <summary>
/// One member of a ranking group: counters and base info.
/// </summary>
[System.Serializable]
public class UserSortNumbers
{
    public UserSortValueDto sortdata;
    public UserBaseInfoDto baseinfo;
}
