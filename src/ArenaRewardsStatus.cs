/// <summary>
/// rewardsstatus of a daily arena record: 0 and 1 before the matches, 2 while they run, 3 when
/// finished and claimable, 4 once the reward is taken (the numbers UIPanel_CupMatch and
/// GamePlayManagerSummary compare).
/// </summary>
public enum ArenaRewardsStatus
{
	notRegister = 0,
	register = 1,
	inbattle = 2,
	byeBye = 3,
	rewarded = 4
}
