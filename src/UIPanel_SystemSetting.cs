/*
 * Shows the stored version string and hides the exit button on iOS. The exit button opens a
 * confirmation popup rather than quitting at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_SystemSetting : MonoBehaviour
{
    public Text txt_Versioncode;
    public GameObject tips_ConfirmExitGame;

    public GameObject exitButton;

    void Start()
    {
        txt_Versioncode.text = ServerSingleton.m_version;

        if (exitButton)
        {
            exitButton.SetActive(PlayerSingleton.player_Platform != PlayerPlatform.ios);
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_ExitGame()
    {
        UIMethods.OpenPopUp(tips_ConfirmExitGame, null, false);
    }
}
