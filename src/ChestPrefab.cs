/// <summary>
/// The card pack a loot entry (Loot.prefab) drops: one card set per VIP level.
/// </summary>
[System.Serializable]
public class ChestPrefab
{
	public CardBase[] cards;
}
