/// <summary>
/// One hero of the hero table (List_CharacterSkill): its id, art and skills (_characterBase), skins,
/// stats per level, unlock and upgrade costs, and what the hero screens show about it.
/// </summary>
[System.Serializable]
public class CharacterListBase
{
	public int _characterIndex;
	public Base _characterBase;
	public OutlookBase[] _characterOutlook;
	/// <summary>
	/// Stats per level; level n (clvl) is entry n.
	/// </summary>
	public CharacterLevelBase[] _characterLevel;
	public UpgradeCostBase _characterUnlockCost;
	/// <summary>
	/// Cost of reaching level n, at entry n.
	/// </summary>
	public UpgradeCostBase[] _characterUpgrade;
	/// <summary>
	/// One-based level the hero starts at once unlocked; 0 keeps the level it has.
	/// </summary>
	public int _characterUnlockLevel;
	public CardRarity _characterCardRarity;
	public HeroKeyWords[] _characterKeywords;
	public int[] _characterRecommanWeapon;
	public bool _characterRentable;
	public int _characterRentCost;
}
