/// <summary>
/// Player levels, and the exp that raising a hero or a weapon from level n gives (entry n).
/// </summary>
[System.Serializable]
public class ExpGetBase
{
	public PlayerLevelBase[] playerPerLevel;
	public int[] expGet_HeroLevelUp;
	public int[] expGet_WeaponLevelUp;
}
