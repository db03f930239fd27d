/// <summary>
/// The brave score of a Cup_3v3 match and the parts it is summed from.
/// </summary>
[System.Serializable]
public class BraverScoreInfo
{
	public int hangScore;
	public int continueWinScore;
	public int randScore;
	public int loseRewardScore;
	public int braverScore;
}
