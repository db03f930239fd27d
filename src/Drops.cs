/// <summary>
/// A card dropped from a chest: the item id, its drop type, how many, its rarity, whether it is
/// only a possible loot, and the VIP level it needs (0 for everyone).
/// </summary>
[System.Serializable]
public class Drops
{
	public int _uniqueIndex;
	public DropType _dropType;
	public int m_dropNum;
	public CardRarity _cardDropRarity;
	public bool b_possibleLoot;
	public int m_VIPlevel;
}
