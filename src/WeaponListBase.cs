using System.Collections.Generic;

/// <summary>
/// One weapon of the weapon table (List_WeaponUpgrade): its id, art, launcher prefab, stats per level,
/// unlock and upgrade costs, and what the weapon screens show about it.
/// </summary>
[System.Serializable]
public class WeaponListBase
{
	public int _weaponIndex;
	public Base _weaponBase;
	public BaseWeaponLauncher _baseWeaponLauncherBase;
	/// <summary>
	/// Launcher stats per level; level n (clvl) is entry n.
	/// </summary>
	public List<WeaponDesignerBase> _baseWeaponDesignerList;
	public UpgradeCostBase _weaponUnlockCost;
	public UpgradeCostBase[] _weaponUpgrade;
	public int _weaponUnlockLevel;
	/// <summary>
	/// Not to be taken into career levels.
	/// </summary>
	public bool _Forbit_InCareer;
	public bool _weaponRentable;
	public int _weaponRentCost;
	public GoodAtDistance _weaponGoodAt;
	public CardRarity _weaponCardRarity;
	public int[] _weaponKeyWords;
}
