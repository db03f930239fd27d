using System.Collections.Generic;

/// <summary>
/// An activity or system message as the server sends it (ReadActivityInfoRsp, BroadCastMsg,
/// PubPersonMsgRes). begintime and endtime are in milliseconds; a null bound is open.
/// </summary>
[System.Serializable]
public class ActiveEventDto
{
    public int id;
    public int type;
    public string title;
    public string content;
    public string extra;
    public string version;
    public string platform;
    public int? channel;
    public int? action;
    public int? property;
    public int? weight;
    public long? begintime;
    public long? endtime;
    public List<oddActiveEventDto> oddActivityEvents;
}
