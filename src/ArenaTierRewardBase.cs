/// <summary>
/// Coins of each band at one arena tier.
/// </summary>
[System.Serializable]
public class ArenaTierRewardBase
{
	public int[] reward_Coin;
}
