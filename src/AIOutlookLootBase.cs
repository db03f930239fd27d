/// <summary>
/// The weight of a skin for robots.
/// </summary>
[System.Serializable]
public class AIOutlookLootBase
{
	public int id;
	public float loot;
}
