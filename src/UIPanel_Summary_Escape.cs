/*
 * Shows the escape-mode result screen and credits its coin reward. Start leaves Photon, picks the
 * coin amount, registers this panel as the message client's callback target and sends the currency
 * update. The panels and texts are filled only when the success callback arrives. A failure
 * callback resends the same amount, and OK returns to the lobby through a loading scene.
 */
using Beebyte.Obfuscator;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using CodeStage.AntiCheat.ObscuredTypes;

public class UIPanel_Summary_Escape : MonoBehaviour, IUpdateBaseInfo {

    public Text txt_Rank;
    public Text txt_Kills;
    public Text txt_CoinGet;
    public GameObject panel_Win;
    public GameObject panel_Lose;

    private int updatebaseinfo_Coin = 0;
    private CC_GameManager gamemagager;
	// Use this for initialization
	void Start () {
        if (PhotonNetwork.inRoom) PhotonNetwork.LeaveRoom();
        if (PhotonNetwork.connected) PhotonNetwork.Disconnect();

        gamemagager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        // A winner gets the first configured coin value; a loss overrides it with a flat 5.
        updatebaseinfo_Coin = gamemagager.battlefieldBase.Battle_Escape.getCoins[0];

        if (!PUNSingleton.crrtBattleResult.win) {
            updatebaseinfo_Coin = 5;
        }

        gamemagager.rabbitmqclientmanager.iUpdateBaseInfo = this;
        gamemagager.rabbitmqclientmanager.UpdateBaseInfo_Currency(null, 0, updatebaseinfo_Coin, "大逃杀获得");
	}

    public void OnUpdateBaseInfo_Success() {
        // !this is true once the Unity object is destroyed, so a callback arriving after the scene
        // has changed does nothing.
        if (!this) return;
        // The registration is cleared only if it still points here, so a newer registrant stays
        // hooked.
        if (gamemagager.rabbitmqclientmanager.iUpdateBaseInfo == this) {
            gamemagager.rabbitmqclientmanager.iUpdateBaseInfo = null;
        }
        panel_Win.SetActive(PUNSingleton.crrtBattleResult.win);
        panel_Lose.SetActive(!PUNSingleton.crrtBattleResult.win);

        txt_Rank.text = PUNSingleton.crrtBattleResult.m_Rank.ToString();
        txt_Kills.text = PUNSingleton.crrtBattleResult.friends[0].Obm_Kills.ToString();

        // This adds to the existing value, so rewards from several screens accumulate.
        CurrencySingleton.tempAnimCoin = CurrencySingleton.tempAnimCoin+updatebaseinfo_Coin;
        if (txt_CoinGet) {
            txt_CoinGet.text = updatebaseinfo_Coin.ToString();
        }
    }

    public bool OnUpdateBaseInfo_Failed() {
        if (!this) return false;
        CC_GameManager gamemagager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        gamemagager.rabbitmqclientmanager.ReUpdateBaseInfo_AfterFailed(0,null,updatebaseinfo_Coin, "大逃杀获得");
        return true;
    }

    [SkipRename]
    public void BttnClick_OK() {
        PhotonNetwork.Disconnect();
        PUNSingleton.selectedMapName = "ArmyChickenUI_Level_02";
        if (ObjectPoolController.instance) {
            ObjectPoolController.instance.DestoryAllSpawnPool();
        }
        SceneManager.LoadScene("Loading_Back");

    }
}
