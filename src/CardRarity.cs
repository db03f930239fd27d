/// <summary>
/// Card rarity; the name is the text key shown for it.
/// </summary>
public enum CardRarity
{
	V1,
	V2,
	V3
}
