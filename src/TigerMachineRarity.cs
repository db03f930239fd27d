/// <summary>
/// Rarity of a slot-machine loot, from the plainest to the best.
/// </summary>
public enum TigerMachineRarity
{
	还行,
	小惊喜,
	好棒,
	完美
}
