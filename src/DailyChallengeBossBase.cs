/// <summary>
/// One tier of the daily boss challenge.
/// </summary>
[System.Serializable]
public class DailyChallengeBossBase
{
	public string BossTierName;
	public int BossHP;
	public int Reward;
}
