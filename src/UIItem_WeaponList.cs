using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

/// <summary>
/// One weapon of the weapon list: icon, level and badges (locked, can be unlocked or upgraded,
/// top level). ID is the weapon id, index its place in gamemanager.weapons; select marks the
/// weapon shown.
/// </summary>
public class UIItem_WeaponList : MonoBehaviour
{
	public int ID;
	public int index;
	public GameObject select;
	public Image img_Icon;
	public Text txt_Level;
	public GameObject locked;
	public GameObject upgrade;
	public GameObject maxLevel;

	private CC_GameManager gamemanager;
	private UIPanel_Weapon_AllWeaponList m_panel;

	public void Initial(CC_GameManager gamemanager, UIPanel_Weapon_AllWeaponList panel, int index)
	{
		this.gamemanager = gamemanager;
		m_panel = panel;
		this.index = index;
		img_Icon.sprite = gamemanager.weapons[index]._weaponBase.Icon;
		select.SetActive(false);
		Refresh();
	}

	public void Refresh()
	{
		// 1 upgradable, 100 top level, 2 can be unlocked, -1 locked, 0 unlocked (MenuTips).
		int status = MenuTips.DetectCrrtWeaponStatus(index, gamemanager);
		locked.SetActive(status == -1 || status == 2);
		upgrade.SetActive(status == 1 || status == 2);
		maxLevel.SetActive(status == 100);
		int arrayindex = gamemanager.WeaponIndex_To_ArrayListIndex(ID);
		// clvl counts from 0; a locked weapon shows no level.
		txt_Level.text = PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].unlckd ? ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].clvl + 1).ToString() : string.Empty;
	}

	[SkipRename]
	public void BttnClick_Select()
	{
		m_panel.SelectAWeapon(ID);
	}
}
