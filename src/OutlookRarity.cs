/// <summary>
/// Skin rarity. Default is the plain skin, 0 so an unset rarity reads as Default; R1 to R3 are the
/// rarer tiers. The name is shown as the rarity label.
/// </summary>
public enum OutlookRarity
{
	Default,
	R1,
	R2,
	R3
}
