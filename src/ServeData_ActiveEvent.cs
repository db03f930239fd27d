using System.Collections.Generic;

/// <summary>
/// One live event (activity) built from an ActiveEventDto that passed the platform, version,
/// channel and time checks. periodFrom and periodTo are in seconds; 0 means open on that side.
/// </summary>
[System.Serializable]
public class ServeData_ActiveEvent
{
    public int id;
    public ActiveEventTypeEnum type;
    public string title;
    public string content;
    public long periodFrom;
    public long periodTo;
    public ActiveActionEnum action;
    /// <summary>
    /// Free text: a link to open, or other data for the message.
    /// </summary>
    public string extra;
    /// <summary>
    /// Sort key, ascending.
    /// </summary>
    public int weight;
    public ActiveEventPropertyEnum property;
    public List<ActiveEvent> activeEvents;
    /// <summary>
    /// 1 once an important message has been read.
    /// </summary>
    public int readstatus;
}
