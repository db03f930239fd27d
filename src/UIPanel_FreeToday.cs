/*
 * Shows the free-today item as an icon and a localized name. Initial picks weapon or character
 * data by the range of the id, and the close button defers to the main menu panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_FreeToday : MonoBehaviour {
    public Image img_FreeIcon;
    public Text txt_FreeName;
    UIPanel_MainMenuTips m_mainpanel;

    public void Initial(CC_GameManager gamemanager, int freeid, UIPanel_MainMenuTips mainpanel)
    {
        m_mainpanel = mainpanel;
        // Above 10000 is a weapon (10005 goes here). 1001 to 10000 is a character. 1000 or less
        // changes neither the icon nor the name.
        if (freeid > 10000)
        {
            int crrtindex = gamemanager.WeaponIndex_To_ListIndex(freeid);

            img_FreeIcon.sprite = gamemanager.weapons[crrtindex]._weaponBase.Icon;
            txt_FreeName.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[crrtindex]._weaponBase.FormalName);
        }
        else if (freeid > 1000)
        {
            int crrtindex = gamemanager.CharacterIndex_To_ListIndex(freeid);

            img_FreeIcon.sprite = gamemanager.characters[crrtindex]._characterBase.Avatar;
            txt_FreeName.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[crrtindex]._characterBase.FormalName);
        }
    }

    #region --- Close ---
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Close()
    {
        // Closing does not hide this panel itself. The main panel decides what to do next.
        m_mainpanel.CheckOpenSignUpPanel();
    }
    #endregion
}
