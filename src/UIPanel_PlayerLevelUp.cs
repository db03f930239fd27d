/*
 * Fills a level-up panel from the caller's previous level and the current level held in
 * PlayerSingleton. It reads the name and icon for the current level from the game manager's
 * per-level table. Every widget reference is optional, and any that is unassigned is skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class UIPanel_PlayerLevelUp : MonoBehaviour
{
    public Text txt_PlayerLevelName;
    public Image img_PlayerLevelIcon;
    public Image img_PlayerLevelIcon2;

    public Text txt_PlayerOldLevel;
    public Text txt_PlayerCrrtLevel;
    public Text txt_UnlockMode;

    public void PlayerLevelUp(int oldlevel, CC_GameManager gamemanager)
    {
        // Levels are stored zero-based and shown one-based, so an oldlevel of 2 displays as "3".
        if (txt_PlayerOldLevel)
            txt_PlayerOldLevel.text = (oldlevel + 1).ToString();

        if (txt_PlayerCrrtLevel)
            txt_PlayerCrrtLevel.text = ((int)PlayerSingleton.antiplayerbasedata.plevel + 1).ToString();

        if (txt_PlayerLevelName)
            txt_PlayerLevelName.text = gamemanager.expGet.playerPerLevel[(int)PlayerSingleton.antiplayerbasedata.plevel].levelName;

        if (img_PlayerLevelIcon)
            img_PlayerLevelIcon.sprite = gamemanager.expGet.playerPerLevel[(int)PlayerSingleton.antiplayerbasedata.plevel].levelIcon;

        if (img_PlayerLevelIcon2)
            img_PlayerLevelIcon2.sprite = gamemanager.expGet.playerPerLevel[(int)PlayerSingleton.antiplayerbasedata.plevel].levelIcon;

        string unLockView = string.Empty;

        if (txt_UnlockMode)
        {
            if (string.IsNullOrEmpty(unLockView))
                txt_UnlockMode.gameObject.SetActive(false);
            else
                txt_UnlockMode.text = StrUtil.GetText(FileType.Common, "解锁新玩法:") + StrUtil.GetText(FileType.Common, unLockView);
        }
    }
}
