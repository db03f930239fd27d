using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stats of the hero chosen in the room's hero picker, at the player's level of that hero.
/// </summary>
public class UIPanel_SelectedHeroAttribute : MonoBehaviour
{
	public Text txt_Name;
	public Text txt_Level;
	public Image img_Icon;
	public Text txt_HP;
	public Text txt_MoveSpeed;
	public Text txt_SkillPoint;
	public Text txt_SkillDescription;
	public Text txt_BigSkillDescription;

	public void Show(CC_GameManager gamemanager, int heroid)
	{
		int listIndex = gamemanager.CharacterIndex_To_ListIndex(heroid);
		int arrayListIndex = gamemanager.CharacterIndex_To_ArrayListIndex(heroid);
		if (listIndex == -1 || arrayListIndex == -1)
		{
			return;
		}
		CharacterListBase hero = gamemanager.characters[listIndex];
		int level = (int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl;

		txt_Name.text = StrUtil.GetText(FileType.HeroIntro, hero._characterBase.FormalName);
		// clvl counts from 0.
		txt_Level.text = (level + 1).ToString();
		img_Icon.sprite = hero._characterBase.Icon;
		txt_HP.text = hero._characterLevel[level].HP.ToString();
		// MoveSpeed is kept in tenths.
		txt_MoveSpeed.text = (hero._characterLevel[level].MoveSpeed / 10f).ToString();
		txt_SkillPoint.text = hero._characterLevel[level].SkillBasePoint.ToString();
		txt_SkillDescription.text = StrUtil.GetText(FileType.HeroIntro, hero._characterBase.SkillDescription);
		txt_BigSkillDescription.text = StrUtil.GetText(FileType.HeroIntro, hero._characterBase.BigSkillDescription);
	}
}
