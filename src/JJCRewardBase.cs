/// <summary>
/// The rewards of one arena: positionRange holds the list-position limits of the bands (up, stay,
/// down), arenaTier the coins per band at each tier.
/// </summary>
[System.Serializable]
public class JJCRewardBase
{
	public JJCType JJCType;
	public float[] positionRange;
	public ArenaTierRewardBase[] arenaTier;
}
