using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The widgets of the weapon detail page of UIPanel_Weapon_BaseAttribute. keyWords are the
/// keyword badges; each one's index is the keyword it stands for.
/// </summary>
[System.Serializable]
public class WeaponAttributeBase
{
	public Text txt_Name;
	public Text txt_Rarity;
	public Text txt_LevelSt;
	public Text txt_LockSt;
	public Text txt_UnlockSt;
	public Text txt_Description;
	public Text txt_DescriptionAdv;
	public Text txt_DescriptionDisadv;
	public Text txt_CurrentFragment;
	public Text txt_unlockCuptierName;

	public Image img_Icon;
	public Image img_IconColor;
	public Image img_CurrentFragmentIcon;
	public Image img_unlockCupTierIcon;

	public UIPanel_HeroSpin Model_Spin;
	public SliderBase sliderBase_CurrentFragment;
	public UIScrollItem_SelectWeapon[] keyWords;
}
