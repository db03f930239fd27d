using System.Collections.Generic;

/// <summary>
/// Result of the match just played: both teams' fighters (friends[0] is the local player), team
/// totals, win, the three stars (1 = earned) and the mode's scores.
/// </summary>
[System.Serializable]
public class BattleResult
{
	public List<MultiplePlayerStatusBase> friends;
	public List<MultiplePlayerStatusBase> enemy;
	public bool win;
	public int[] star = new int[3];

	public int allKills_Friend;
	public int allKills_Enemy;
	public int allDeath_Friend;
	public int allDeath_Enemy;
	public int flag_Friend;
	public int flag_Enemy;
	public float distance_Friend;
	public float distance_Enemy;
	public int finalScore_Friend;
	public int finalScore_Enemy;
	public int m_Rank;

	public bool b_CountCupNum;
	public bool b_FriendlyMode;
	public BraverScoreInfo braverScoreInfo;
}
