/// <summary>
/// Compared with the ObscuredInt rewardsstatus as an int: Normally_Claim is 2, the running state
/// (ArenaRewardsStatus.inbattle).
/// </summary>
public static class ArenaRankRewardsStatus
{
	public const int Normally_Claim = (int)ArenaRewardsStatus.inbattle;
}
