/// <summary>
/// The new status of one event goal (WriteActivityEventsInfoRsp).
/// </summary>
[System.Serializable]
public class UserActivityEventInfo
{
    public int eventid;
    public int status;
}
