/*
 * Shows a career reward of either diamonds or coins and sends the change to the server through the
 * game manager's message client. Only the diamond path registers this panel for the update
 * callbacks, and a failed update resends the stored deltas. Closing asks the currency panel to
 * refresh.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_CareerReward : CurrencyChangeBase, IUpdateBaseInfo {

	public GameObject getCoin;
	public GameObject getDiamond;

	public Text txt_CrrtCoin;
	public Text txt_CrrtDiamond;
	public Text txt_GetCoin;
	public Text txt_GetDiamond;

	private int deltadiamond;
    private int deltacoin;
    private CC_GameManager gamemanager;

	public void Show(int diamond, int coin, int starnum, CC_GameManager gamemanager) {
		this.gamemanager = gamemanager;

		// A nonzero diamond value takes this branch, and the coin amount is then ignored.
		if(diamond != 0) { //Get Diamond
			getCoin.SetActive (false);
			getDiamond.SetActive (true);
            this.deltadiamond = diamond;
            gamemanager.rabbitmqclientmanager.iUpdateBaseInfo = this;
            gamemanager.rabbitmqclientmanager.UpdateBaseInfo_Currency(null, diamond, 0, "生涯奖励");

            gamemanager.trackingManager.OnRewardDiamond(diamond, "生涯奖励");

			txt_CrrtDiamond.text = CurrencySingleton.antyScurrency.diamond.ToString();
			txt_GetDiamond.text = diamond.ToString();
		}
		else { //Get Coin
			getCoin.SetActive (true);
			getDiamond.SetActive (false);

			this.deltacoin = coin;
            // Coin held in tempCoin is added to this reward and then cleared, so it is sent once.
            // For example, 50 earned plus 20 pending sends 70, while the text still shows 50.
            if(CurrencySingleton.tempCoin > 0) {
                deltacoin += CurrencySingleton.tempCoin;
                CurrencySingleton.tempCoin = 0;
            }
			CurrencySingleton.tempAnimCoin += deltacoin;
			gamemanager.rabbitmqclientmanager.UpdateBaseInfo_Currency(null, 0, deltacoin, "生涯奖励");
			txt_CrrtCoin.text =CurrencySingleton.antyScurrency.coin.ToString();
			txt_GetCoin.text = coin.ToString();
		}
	}

	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_Close() {
		UIPanel_CurrencySt currencySt = (UIPanel_CurrencySt)FindObjectOfType(typeof(UIPanel_CurrencySt));
		if(currencySt != null) {
			currencySt.CheckOnStart();
		}
	}

    #region IUpdateBaseInfo
    public void OnUpdateBaseInfo_Success()
    {
        // This check catches a panel that Unity has already destroyed when the callback arrives.
        if(!this) {
            return;
        }
    }

    public bool OnUpdateBaseInfo_Failed()
    {
        if(!this) {
            return false;
        }
        // Resends both stored deltas under the same reason label and returns true once the retry
        // call is made.
        gamemanager.rabbitmqclientmanager.ReUpdateBaseInfo_AfterFailed(deltadiamond, "生涯奖励", deltacoin, "生涯奖励");
        return true;
    }
    #endregion
}
