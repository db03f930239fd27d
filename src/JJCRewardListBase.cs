/// <summary>
/// The arena rewards, one entry per arena type.
/// </summary>
[System.Serializable]
public class JJCRewardListBase
{
	public JJCRewardBase[] JJCRewards;
}
