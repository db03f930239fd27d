/*
 * Shows the player's saved flag-mode stats and starts a flag match. Both match buttons write the
 * same 3v3 selection with maxPlayer 6 before opening anything. The single button then opens the
 * play panel, and the team button opens the lobby with Initial_Main(true, false); both then close
 * this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class UIPanel_PennonMatch : MonoBehaviour
{
    public Popup m_pop;

    public GameObject panel_Rule;
    public GameObject panel_Play;
    public GameObject panel_Lobby;

    public Text txt_BttleNum;
    public Text txt_WinNum;
    public Text txt_KillsNum;

    CC_GameManager gamemanager;

    // Use this for initialization
    void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        txt_BttleNum.text = PlayerGameDataSingleton.playergamedata_antiPennonData.btlnum.ToString();
        txt_WinNum.text = PlayerGameDataSingleton.playergamedata_antiPennonData.winnum.ToString();
        // The kills label shows the saved continuelosenum value.
        txt_KillsNum.text = PlayerGameDataSingleton.playergamedata_antiPennonData.continuelosenum.ToString();
    }

    [SkipRename]
    public void BttnClick_SingleMatch()
    {
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Pennon_3v3;
        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.PENNON;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._3V3;
        // Six players, for two teams of three.
        PUNSingleton.maxPlayer = 6;
        UIMethods.OpenPopUp(panel_Play, transform.parent, true);
        BttnClick_Close();
    }

    [SkipRename]
    public void BttnClick_TeamMatch()
    {
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Pennon_3v3;
        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.PENNON;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._3V3;
        PUNSingleton.maxPlayer = 6;
        UIMethods.OpenPopUp(panel_Lobby, null, true).GetComponent<UIPanel_Lobby>().Initial_Main(true, false);
        BttnClick_Close();
    }

    [SkipRename]
    public void BttnClick_OpenMatchRule()
    {
        panel_Rule.SetActive(true);
    }

    [SkipRename]
    public void BttnClick_CloseMatchRule()
    {
        panel_Rule.SetActive(false);
    }

    [SkipRename]
    public void BttnClick_Close()
    {
        m_pop.Close_AutoOpenOtherCanvas();
    }
}
