using UnityEngine;

/// <summary>
/// The arena tiers and rewards.
/// </summary>
public class List_JJCReward : MonoBehaviour {
	public JJCTierListBase JJCTier;
	public JJCRewardListBase JJcRewards;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.JJCTier = this.JJCTier;
		gamemanager.JJcRewards = this.JJcRewards;
	}
}
