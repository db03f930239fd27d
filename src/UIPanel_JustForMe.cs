/*
 * Logs in with the user name and password held by a clicked UIitem_JustForMe, storing both in
 * PlayerSingleton first. An empty item password takes the guest path keyed by device ID; otherwise
 * it logs in as a local user.
 */
using UnityEngine;
using Beebyte.Obfuscator;

public class UIPanel_JustForMe : MonoBehaviour {

    public ServeMain_InnerTest servemain;
    public UIManager_LoginMenu uimanager;

    void Start()
    {
        // Falls back to the first ServeMain_InnerTest in the scene when none was assigned.
        if (!servemain)
        {
            servemain = (ServeMain_InnerTest)FindObjectOfType(typeof(ServeMain_InnerTest));
        }
    }

    [SkipRename]
    public void BttnClick_Login(UIitem_JustForMe item)
    {
        PlayerSingleton.player_NickName = item.uun;
        PlayerSingleton.player_PSW = IOHelper.GetMd532(item.psw);
        if(string.IsNullOrEmpty(item.psw))
        {
            servemain.Guest_Login(PlayerSingleton.player_NickName);
            uimanager.RegisterAndLogin(PlayerSingleton.player_DeviceID,
                PlayerSingleton.player_PSW,
                null,
                null,
                SignType.Tourist,
                ActionEnum.Login);
        }
        else
        {
            // If the stored password is empty, the device ID is sent in its place.
            servemain.Player_Login(
                PlayerSingleton.player_NickName,
                string.IsNullOrEmpty(PlayerSingleton.player_PSW) ?
                PlayerSingleton.player_DeviceID : PlayerSingleton.player_PSW);
            uimanager.RegisterAndLogin(PlayerSingleton.player_NickName,
                PlayerSingleton.player_PSW,
                null,
                null,
                SignType.LocalUser,
                ActionEnum.Login);
        }

    }
}
