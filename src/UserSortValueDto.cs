/// <summary>
/// A player's counters in one arena ranking, as the server sends them; the local, obscured copy is
/// ServeData_AntiUserSortValueDto (same keys). countdowntimer is in minutes.
/// </summary>
[System.Serializable]
public class UserSortValueDto
{
    public string deviceid;
    public string nickname;
    public int avatarid;
    public long countdowntimer;
    public int battletimes;
    public int wintimes;
    public int killherotimes;
    public int assistanttimes;
    public int diedtimes;
    public int winflagtimes;
    public int rewardsstatus;
    public int arenatier;
}
