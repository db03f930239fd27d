/*
 * Entry popup for the tug game mode. Start shows the player's tug statistics. Both match buttons
 * set the selected game play to a six-player 3v3 tug battle, then open either the play panel under
 * this popup's parent or a lobby, and close this popup. The rule panel is toggled in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_TugMatch : MonoBehaviour
{
    public Popup m_pop;
    public GameObject panel_Rule;
    public GameObject panel_Play;
    public GameObject panel_Lobby;

    public Text txt_BttleNum;
    public Text txt_WinNum;
    public Text txt_KillsNum;

    private CC_GameManager gamemanager;

    void Start()
    {
        gamemanager = (CC_GameManager)(FindObjectOfType(typeof(CC_GameManager)));

        // The third label shows continuelosenum from the same tug data record.
        txt_BttleNum.text = PlayerGameDataSingleton.playergamedata_antiTugData.btlnum.ToString();
        txt_WinNum.text = PlayerGameDataSingleton.playergamedata_antiTugData.winnum.ToString();
        txt_KillsNum.text = PlayerGameDataSingleton.playergamedata_antiTugData.continuelosenum.ToString();
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_SingleMatch()
    {
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Tug_3v3;
        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.TUG;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._3V3;
        // Two teams of three make six players in the room.
        PUNSingleton.maxPlayer = 6;
        UIMethods.OpenPopUp(panel_Play, transform.parent, true);
        BttnClick_Close();
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_TeamMatch()
    {
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Tug_3v3;
        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.TUG;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._3V3;
        PUNSingleton.maxPlayer = 6;
        // The lobby is opened with no parent and initialised at once with Initial_Main(true,
        // false).
        UIMethods.OpenPopUp(panel_Lobby, null, true).GetComponent<UIPanel_Lobby>().Initial_Main(true, false);
        BttnClick_Close();
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_OpenMatchRule()
    {
        panel_Rule.SetActive(true);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_CloseMatchRule()
    {
        panel_Rule.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Close()
    {
        m_pop.Close_AutoOpenOtherCanvas();
    }
}
