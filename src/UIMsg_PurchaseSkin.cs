using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

/// <summary>
/// "You got ..." for one item: a skin, hero or weapon card, coins or diamonds, with the amount and
/// an optional title (the reason, e.g. the sign-in or arena reward). It only shows the item; the
/// callers grant it themselves.
/// </summary>
public class UIMsg_PurchaseSkin : MonoBehaviour
{
	public Text txt_Title;
	public Text txt_Name;
	public Text txt_Num;
	public Image img_Icon;
	public Sprite sprite_Coin;
	public Sprite sprite_Diamond;

	/// <summary>
	/// id is the item's id (a skin id carries its hero in the hundreds); coins and diamonds have
	/// none.
	/// </summary>
	public void Initial(CC_GameManager gamemanager, int num, int id, DropType type, string title = null)
	{
		txt_Title.text = title ?? string.Empty;
		txt_Num.text = "x" + num;
		if (type == DropType.COIN)
		{
			txt_Name.text = StrUtil.GetText(FileType.Common, "金币");
			img_Icon.sprite = sprite_Coin;
		}
		else if (type == DropType.DIAMOND)
		{
			txt_Name.text = StrUtil.GetText(FileType.Common, "钻石");
			img_Icon.sprite = sprite_Diamond;
		}
		else if (type == DropType.HERO)
		{
			Base hero = gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(id)]._characterBase;
			txt_Name.text = StrUtil.GetText(FileType.HeroIntro, hero.FormalName);
			img_Icon.sprite = hero.Icon;
		}
		else if (type == DropType.WEAPON)
		{
			Base weapon = gamemanager.weapons[gamemanager.WeaponIndex_To_ListIndex(id)]._weaponBase;
			txt_Name.text = StrUtil.GetText(FileType.WeaponIntro, weapon.FormalName);
			img_Icon.sprite = weapon.Icon;
		}
		else if (type == DropType.HERO_OUTLOOK)
		{
			int listIndex = gamemanager.CharacterIndex_To_ListIndex(id / 100);
			OutlookBase outlook = gamemanager.characters[listIndex]._characterOutlook[gamemanager.OutlookIndex_To_ListIndex(id / 100, id)];
			txt_Name.text = StrUtil.GetText(FileType.HeroIntro, outlook.FormalName);
			img_Icon.sprite = outlook.Avatar;
		}
	}

	[SkipRename]
	public void BttnClick_Close()
	{
		GetComponent<Popup>().Close();
	}
}
