/*
 * Fills the stat panel for one weapon id at the player's current level of that weapon. Design
 * stats come from gamemanager.weapons, and the level comes from PlayerGameDataSingleton.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stats of the weapon chosen in the room's weapon picker, at the player's level of that
/// weapon.
/// </summary>
public class UIPanel_SelectedWeaponAttribute : MonoBehaviour
{
	public Text txt_Name;
	public Text txt_Level;
	public Image img_Icon;
	public Text txt_Damage;
	public Text txt_FireRate;
	public Text txt_Ammo;
	public Text txt_ReloadTime;
	public Text txt_Description;

	public void Show(CC_GameManager gamemanager, int weaponid)
	{
		int listIndex = gamemanager.WeaponIndex_To_ListIndex(weaponid);
		int arrayListIndex = gamemanager.WeaponIndex_To_ArrayListIndex(weaponid);
		// If either index is -1, the method returns early and the panel keeps whatever it showed
		// before.
		if (listIndex == -1 || arrayListIndex == -1)
		{
			return;
		}
		WeaponListBase weapon = gamemanager.weapons[listIndex];
		int level = (int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].clvl;
		// clvl indexes the design list directly, so it must be less than the list's count. For
		// example, clvl 2 reads the third entry, and the level label shows 3.
		WeaponDesignerBase stats = weapon._baseWeaponDesignerList[level];

		txt_Name.text = StrUtil.GetText(FileType.WeaponIntro, weapon._weaponBase.FormalName);
		// clvl counts from 0.
		txt_Level.text = (level + 1).ToString();
		img_Icon.sprite = weapon._weaponBase.Icon;
		txt_Damage.text = stats.BulletDamage.ToString();
		txt_FireRate.text = stats.FireRate.ToString();
		txt_Ammo.text = stats.AmmoMax.ToString();
		txt_ReloadTime.text = stats.ReloadTime.ToString();
		txt_Description.text = StrUtil.GetText(FileType.WeaponIntro, weapon._weaponBase.Description);
	}
}
