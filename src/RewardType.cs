/// <summary>
/// Reward of a slot-machine loot (TigerMachineLoot.rewardType).
/// </summary>
public enum RewardType
{
	英雄碎片,
	武器碎片,
	英雄皮肤,
	金币,
	钻石,
	再来一次
}
