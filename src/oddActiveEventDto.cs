using System.Collections.Generic;

/// <summary>
/// One goal of an ActiveEventDto, with its rewards.
/// </summary>
[System.Serializable]
public class oddActiveEventDto
{
    public int id;
    public int activityid;
    public int? conditionid;
    public int minvalue;
    public int maxvalue;
    public int? repeatable;
    public int? maxprogress;
    public List<oddActivityEventsRewardDto> oddActivityEventsRewards;
    public int? status;
    public int? lastgettime;
}
