/// <summary>
/// What one kind of egg gives at a cup tier.
/// </summary>
[System.Serializable]
public class EggRewardBase
{
	public int minCoin;
	public int maxCoin;
	public int Diamond;
	public int HeroCardNum;
	public int HeroOutlookCardNum;
	public int WeaponCardNum;
}
