/// <summary>
/// One reward of an event goal: rewardnum of the item rewardid.
/// </summary>
[System.Serializable]
public class oddActivityEventsRewardDto
{
    public int rewardid;
    public int rewardnum;
}
