using System.Collections.Generic;

/// <summary>
/// One goal inside a live event (from oddActiveEventDto). status takes the ActiveEventStatus
/// values; crrtprogress is the player's current value for condition, compared with minCondition
/// and maxCondition.
/// </summary>
[System.Serializable]
public class ActiveEvent
{
    public int id;
    public int eventid;
    public int activityid;
    public ActiveEventConditionEnum condition;
    public int minCondition;
    public int maxCondition;
    public int repeatable;
    public int maxprogress;
    public List<oddActivityEventsRewardDto> eventRewards;
    public int status;
    /// <summary>
    /// Day of year the reward was last taken.
    /// </summary>
    public int lastgettime;
    /// <summary>
    /// A float, because some conditions are fractional (charged fee / 100).
    /// </summary>
    public float crrtprogress;
}
