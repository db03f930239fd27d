using UnityEngine;

/// <summary>
/// The cup tiers and the cup season rewards.
/// </summary>
public class List_CupTie : MonoBehaviour {
	public CupListBase[] cupTies;
	public CupSeasonRewardBase[] cupSeasonReward;
	public int firstCupSeasonDateId;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.cupTies = this.cupTies;
		gamemanager.cupSeasonReward = this.cupSeasonReward;
		gamemanager.firstCupSeasonDateId = this.firstCupSeasonDateId;
	}
}
