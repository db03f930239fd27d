/*
 * Runs the currency shop screen. Start finds the CC_GameManager and sets the new-year promotion
 * flag from its end time. It then shows either the promotion item or the team intro, and puts up
 * block panels once the daily ad or machine limits are reached. Coin purchases go through a
 * confirmation tip that calls back into ConfirmPurchasedCoin, and the rewarded-ad button hands off
 * to the ads manager.
 */
using UnityEngine;
using UnityEngine.UI;
using KBEngine;
using MadLevelManager;
using System;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;
using Beebyte.Obfuscator;


[SkipRename]
public class UIPanel_CurrencyShop : MonoBehaviour
{
    public Manager_PurchaseValidation manager;
    public UIPanel_ShopProcessing processingPanel;
    public UIItem_Promotion item_NewYearPromotion;
    public GameObject tips_WeiChat;

    public GameObject item_TeamIntro;

    CC_GameManager gamemanager;
    int getcoin;

    public GameObject blockPanel_WatchAD;
    public GameObject blockPanel_MachineTrigger;
    public GameObject panel_playingAds;
    public GameObject anim;
    public Transform to_Coin;
    public Transform to_Diamond;
    public Transform to_Egg;

    public GameObject tips_ConfirmPurchaseCoin;

    public GameObject tips_ConfirmPurchaseMachineTrigger;

    /// <summary>
    /// Exposes the manager found in Start; it is null until Start has run.
    /// </summary>
    public CC_GameManager gameManager { get { return gamemanager; } }

    void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        panel_playingAds.SetActive(false);
        Initial();
    }

    void Initial()
    {
        // The promotion end time is parsed from a string with DateTime.Parse. An end time already
        // past sets PromotionOver_NewYear to 1, otherwise 0.
        System.DateTime enp = DateTime.Parse(gamemanager.promotions.newYearPromotions.EndTime);
        if (enp < GameTimeSingleton.now())
            GameTimeSingleton.PromotionOver_NewYear = 1;
        else
            GameTimeSingleton.PromotionOver_NewYear = 0;

        RefreshNewYearCharge();
        RefreshGameTime_AD();
        RefreshGameTime_Machine();
    }

    public void RefreshNewYearCharge()
    {
        // Exactly one of the promotion item and the team intro is shown. The promotion is shown
        // only while not yet charged and not over.
        if (CurrencySingleton.antyScurrency.nychrgd == 0 && GameTimeSingleton.PromotionOver_NewYear == 0)
        {
            item_NewYearPromotion.gameObject.SetActive(true);
            item_NewYearPromotion.Refresh(gamemanager, gamemanager.promotions.newYearPromotions, this);
            item_TeamIntro.SetActive(false);
        }
        else
        {
            item_NewYearPromotion.gameObject.SetActive(false);
            item_TeamIntro.SetActive(true);
        }
    }

    private void RefreshGameTime_AD()
    {
        // The daily counter resets when the stored date string differs from today's ToString, and
        // the reset is saved straight away.
        if (GameTimeSingleton.gametime_watchAD.T != GameTimeSingleton.today().ToString())
        {
            GameTimeSingleton.gametime_watchAD.N = 0;
            GameTimeSingleton.gametime_watchAD.T = GameTimeSingleton.today().ToString();
            GameTimeSingleton.SetGameTime_WatchAD();
        }

        // Ads are blocked after five views in a day.
        blockPanel_WatchAD.SetActive(GameTimeSingleton.gametime_watchAD.N >= 5);
    }

    private void RefreshGameTime_Machine()
    {
        if (GameTimeSingleton.gametime_purchaseTigerMachine.T != GameTimeSingleton.today().ToString())
        {
            GameTimeSingleton.gametime_purchaseTigerMachine.N = 0;
            GameTimeSingleton.gametime_purchaseTigerMachine.T = GameTimeSingleton.today().ToString();
            GameTimeSingleton.SetGameTime_purchaseTigerMachine();
        }

        // Any purchase today blocks the machine, so it allows one per day.
        blockPanel_MachineTrigger.SetActive(GameTimeSingleton.gametime_purchaseTigerMachine.N > 0);
    }

    #region ConfirmPurchaseCoin

    [SkipRename]
    public void BttnClick_PurchaseCoin(int index)
    {
        // index selects the product, and its get and cost amounts are cast to int for the
        // confirmation tip.
        UIMethods.OpenPopUp_Tips(tips_ConfirmPurchaseCoin).GetComponent<UITips_ConfirmPurchaseCoin>().
            Initial((int)gamemanager.currencyShopProducts[index].getNum, (int)gamemanager.currencyShopProducts[index].costNum, this);
    }

    public void ConfirmPurchasedCoin(int cost, int getc)
    {
        // The received coins are stored for the coin animation, then the currency panel check
        // starts from the current coin balance.
        CurrencySingleton.tempAnimCoin = getc;
        processingPanel.panel_currency.CheckOnStart(CurrencySingleton.antyScurrency.coin, null);
    }
    #endregion
    #region

    [SkipRename]
    public void ShowRewardedAd()
    {
        // Ads are skipped entirely while enableIAP is off.
        if (!GamePlaySingleton.enableIAP)
        {
            return;
        }
        if (gamemanager.adsSdkManager != null)
        {
            gamemanager.trackingManager.CustomEvent_AskForPlayAd();
            gamemanager.adsSdkManager.PlayVideoAds();
        }
        else
        {
            TipsCenterManager.instance.ShowTips("暂未开放");
        }
    }

    #endregion

    [SkipRename]
    public void BttnClick_OpenWeiChat()
    {
        UIMethods.OpenPopUp(tips_WeiChat, transform.parent.parent);
    }
}
