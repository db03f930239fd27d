/*
 * Shows one icon per id and a single line of names. An id is treated as a hero when
 * ProductID_To_DropType says HERO, and as a weapon otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

/// <summary>
/// "New heroes (or weapons) can be unlocked": one icon per id, cloned from a hidden template, and
/// their names.
/// </summary>
public class UITips_NewItemAvailable : MonoBehaviour
{
	public Image img_IconCopy;
	public Text txt_Names;

	public void Initial(int[] ids, CC_GameManager gamemanager)
	{
		txt_Names.text = string.Empty;
		for (int i = 0; i < ids.Length; i++)
		{
			Base itembase;
			string name;
			if (gamemanager.ProductID_To_DropType(ids[i]) == DropType.HERO)
			{
				// The id must exist in characters, or in weapons below, because the looked-up
				// index is used without a check.
				itembase = gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(ids[i])]._characterBase;
				name = StrUtil.GetText(FileType.HeroIntro, itembase.FormalName);
			}
			else
			{
				itembase = gamemanager.weapons[gamemanager.WeaponIndex_To_ListIndex(ids[i])]._weaponBase;
				name = StrUtil.GetText(FileType.WeaponIntro, itembase.FormalName);
			}
			// Each call adds clones next to the hidden template and never removes earlier ones.
			// Names are joined by single spaces, for example "A B".
			Image icon = Instantiate(img_IconCopy, img_IconCopy.transform.parent, false);
			icon.gameObject.SetActive(true);
			icon.sprite = itembase.Icon;
			txt_Names.text += (i == 0 ? string.Empty : " ") + name;
		}
	}

	[SkipRename]
	public void BttnClick_Close()
	{
		GetComponent<Popup>().Close();
	}
}
