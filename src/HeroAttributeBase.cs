using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The widgets of the hero detail page of UIPanel_AllCharacterList. The _UP bars show the value
/// of the next level behind the current one.
/// </summary>
[System.Serializable]
public class HeroAttributeBase
{
	public Text txt_Name;
	public Text txt_Type;
	public Text txt_LevelSt;
	public Text txt_UnlockSt;
	public Text txt_LvlUpCost;
	public Text txt_Description;
	public Text txt_SkillDescription;
	public Text txt_BigSkillDescription;
	public Text txt_CurrentFragment;
	public Text txt_unlockCuptierName;
	public Text txt_MaxHP;
	public Text txt_MaxMS;
	public Text txt_MaxCD;

	public Image img_IconColor;
	public Image img_SkillIcon;
	public Image img_BigSkillIcon;
	public Image img_CurrentFragmentIcon;
	public Image img_unlockCupTierIcon;
	public Image img_UpgradableFX;

	public GameObject panel_Locked;
	public GameObject heroLevelUpBttn;
	public GameObject heroOutlookUnlockBttn;

	public SliderBase _FragmentSt;
	public SliderBase _HP;
	public SliderBase _MS;
	public SliderBase _CD;
	public SliderBase _HP_UP;
	public SliderBase _MS_UP;
	public SliderBase _CD_UP;
}
