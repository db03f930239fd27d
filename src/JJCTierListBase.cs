/// <summary>
/// The arena tiers, lowest first.
/// </summary>
[System.Serializable]
public class JJCTierListBase
{
	public JJCTierBase[] JJCTiers;
}
