/// <summary>
/// A request published on odd.req.&lt;device&gt;.&lt;uid&gt;. content is the action's payload as JSON.
/// </summary>
[System.Serializable]
public class RMQMessageDtoReq
{
    public string action;
    public string deviceid;
    public int sequence;
    public int timestamp;
    public object content;
    public string crc;
}
