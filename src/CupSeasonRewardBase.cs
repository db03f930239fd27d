using UnityEngine;

/// <summary>
/// The skin reward of a cup season and its poster.
/// </summary>
[System.Serializable]
public class CupSeasonRewardBase
{
	public int outlookindex;
	public int rewardnum;
	public Sprite RewardPoster;
	public bool reversePoster;
}
