/// <summary>
/// A diamond promotion: how many of a hero, a weapon and a skin it gives, and the diamonds.
/// </summary>
[System.Serializable]
public class DiamondPromotionBase
{
	public NumberBase hero;
	public NumberBase weapon;
	public NumberBase houtlook;
	public int diamondGet;
}
