using UnityEngine;

/// <summary>
/// The bosses and the tiers of the daily boss challenge.
/// </summary>
public class List_Boss : MonoBehaviour {
	public BossListBase[] bosses;
	public DailyChallengeBossBase[] dailyChallenge_Boss;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.bosses = this.bosses;
		gamemanager.dailyChallenge_Boss = this.dailyChallenge_Boss;
	}
}
