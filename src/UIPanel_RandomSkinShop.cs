/*
 * Runs a timed shop that offers three random character outlooks, one each of rarity R1, R2 and R3,
 * kept in CurrencySingleton.antiRandomSkinProducts with a saved refresh time and a refresh
 * counter. Start finds the game manager and the child items, then CheckRandomShopRefreshTime rolls
 * a new list when the saved time is behind the current refresh boundary; Update counts down to
 * that boundary and rolls again at zero. Skin purchases and paid force refreshes both go through
 * the diamond payment path, and the shared success callback tells them apart by
 * crrtPurchasingSkinIndex. Every change to the list is written to the server, with IWriteShopInfo
 * callbacks reporting the result.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIPanel_RandomSkinShop : CurrencyChangeBase, IWriteShopInfo
{
    private CC_GameManager gamemanager;

    public GameObject panel_PurchaseDeliver_Skin;
    public GameObject panel_OutlookInfo;
    public GameObject tips_notEnoughDiamond;
    public GameObject item_R1;
    public GameObject item_R2;
    public GameObject item_R3;

    public UIItem_RandomSkinShop panel_ConfirmPurchaseSkin;
    public UIItem_RandomSkinShop[] items;

    public Text txt_CountDown_hour;
    public Text txt_CountDown_minute;
    public Text txt_CostForceRefresh;

    public int delta;

    public System.DateTime targetRefreshTime;

    /// <summary>
    /// -1 means no skin purchase is pending, and the success callback then treats the payment as a
    /// force refresh.
    /// </summary>
    int crrtPurchasingSkinIndex = -1;
    /// <summary>
    /// Price of the next force refresh, recomputed in Initials from the refresh counter.
    /// </summary>
    ObscuredInt forceRfhCost;

    void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        // Items are indexed by product position, so there must be at least as many children as
        // products (three).
        items = transform.GetComponentsInChildren<UIItem_RandomSkinShop>();
        CheckRandomShopRefreshTime(false);
        Initials();
    }
    /// <summary>
    /// 检测并更新刷新时间
    /// </summary>
    /// <param name="getNewProductList">是否强制刷新</param>
    void CheckRandomShopRefreshTime(bool getNewProductList)
    {      
        // Finds the next boundary on a grid of randomShopRefreshHours: with 6 hours at 14:xx, h =
        // 2 and targethour = 18, giving today 18:00; at 23:xx, targethour = 24, which stays 24
        // after the modulo and gives tomorrow midnight.
        int h = (GameTimeSingleton.now().Hour) / gamemanager.randomshop.randomShopRefreshHours;
        int targethour = gamemanager.randomshop.randomShopRefreshHours * (h + 1);
        targethour %= 25;
        targetRefreshTime = GameTimeSingleton.today().AddHours(targethour);

        // tm is read back from the string written below with ToString, so it must stay in a form
        // DateTime.Parse accepts.
        System.DateTime savedRefreshTime = System.DateTime.Parse(CurrencySingleton.antiRandomSkinProducts.tm);
        // Rolls when the saved boundary is older than the current one, when a roll is forced, or
        // when there are no products at all.
        if (savedRefreshTime < targetRefreshTime || getNewProductList || CurrencySingleton.antiRandomSkinProducts.randomProduct == null || CurrencySingleton.antiRandomSkinProducts.randomProduct.Count == 0)
        {
            CurrencySingleton.antiRandomSkinProducts.tm = targetRefreshTime.ToString();
            // Resetting the counter returns the force-refresh price to its base value.
            CurrencySingleton.antiRandomSkinProducts.rfhnum =0;
            GetNewRandomProductList();
            Initials();
        }
    }
    void Update()
    {
        // The countdown and the automatic roll only run when the hour text is assigned.
        if (txt_CountDown_hour)
        {
            // Once the boundary passes, the forced check rolls a new list and moves
            // targetRefreshTime forward, so the countdown turns positive again.
            int remainingSeconds = (int)targetRefreshTime.Subtract(GameTimeSingleton.now()).TotalSeconds;
            delta = remainingSeconds;
            if (remainingSeconds > 0)
            {
                txt_CountDown_hour.text = PublicFunctions.Convert_Second_To_Hour(remainingSeconds);
                txt_CountDown_minute.text = PublicFunctions.Convert_Second_To_Minute(remainingSeconds, true);
            }
            else
            {
                CheckRandomShopRefreshTime(true);
            }
        }
    }

    /// <summary>
    /// 获取一套随机皮肤，并同步到服务器
    /// </summary>
    void GetNewRandomProductList()
    {
        // A new list replaces the old one, so purchase flags from the previous roll are dropped.
        CurrencySingleton.antiRandomSkinProducts.randomProduct = new List<AntiRandomSkinProduct>();
        CurrencySingleton.antiRandomSkinProducts.randomProduct.Clear();

        List<int> normal_r1 = new List<int>();
        List<int> normal_r2= new List<int>();
        List<int> normal_r3 = new List<int>();

        for (int characterIndex = 0; characterIndex < gamemanager.characters.Count; characterIndex++)
        {
            // Characters whose only outlook is the default one add nothing to the pools.
            if (gamemanager.characters[characterIndex]._characterOutlook != null && gamemanager.characters[characterIndex]._characterOutlook.Length > 1)
            {
                for (int outlookIndex = 1; outlookIndex < gamemanager.characters[characterIndex]._characterOutlook.Length; outlookIndex++)//默认形象为装扮库第一个，因此这里我要从1开始遍历。
                {
                    if (gamemanager.characters[characterIndex]._characterOutlook[outlookIndex].outlookRarity == OutlookRarity.R1)
                    {
                        normal_r1.Add(gamemanager.characters[characterIndex]._characterOutlook[outlookIndex].ID);
                    }
                    if (gamemanager.characters[characterIndex]._characterOutlook[outlookIndex].outlookRarity == OutlookRarity.R2)
                    {
                        normal_r2.Add(gamemanager.characters[characterIndex]._characterOutlook[outlookIndex].ID);
                    }
                    if (gamemanager.characters[characterIndex]._characterOutlook[outlookIndex].outlookRarity == OutlookRarity.R3)
                    {
                        normal_r3.Add(gamemanager.characters[characterIndex]._characterOutlook[outlookIndex].ID);
                    }
                }
            }
        }
        // Products are added in R1, R2, R3 order, so they take indices 0, 1 and 2. Random.Range
        // with ints excludes the upper bound, so every ID can be picked. Each pool needs at least
        // one ID, because an empty pool gives index 0 and the list lookup throws.
        AntiRandomSkinProduct ra = new AntiRandomSkinProduct() { productID = normal_r1[UnityEngine.Random.Range(0, normal_r1.Count)] };
        CurrencySingleton.antiRandomSkinProducts.randomProduct.Add(ra);

        ra = new AntiRandomSkinProduct() { productID = normal_r2[UnityEngine.Random.Range(0, normal_r2.Count)] };
        CurrencySingleton.antiRandomSkinProducts.randomProduct.Add(ra);

        ra = new AntiRandomSkinProduct() { productID = normal_r3[UnityEngine.Random.Range(0, normal_r3.Count)] };
        CurrencySingleton.antiRandomSkinProducts.randomProduct.Add(ra);

        // Registers this panel to receive the shop-info callbacks before the write is sent.
        gamemanager.rabbitmqclientmanager.iWriteShopInfo = this;
        gamemanager.rabbitmqclientmanager.WriteUserShopInfo_SkinRandomShop();//同步到服务器
    }

    public void Initials()
    {
        // The price grows linearly with refreshes: a base of 20 with rfhnum 2 costs 60.
        forceRfhCost = gamemanager.randomshop.randomForceRefreshCostBaseDiamond * (CurrencySingleton.antiRandomSkinProducts.rfhnum + 1);
        if (txt_CostForceRefresh)
        {
            txt_CostForceRefresh.text = forceRfhCost.ToString();
            // The text colour reflects whether the current diamond balance covers the price.
            txt_CostForceRefresh.color = CurrencySingleton.ColorIfEnoughDiamond(forceRfhCost);
        }

        for (int i = 0; i < CurrencySingleton.antiRandomSkinProducts.randomProduct.Count; i++)
        {
            items[i].Initial((int)i, gamemanager);
        }
    }

    /// <summary>
    /// 按钮点击，点击每个礼包需要用到序号
    /// </summary>
    /// <param name="index">序号</param>
    [SkipRename]
    public void BttnClick_PurchaseSkinPromotion(int index)
    {
        // Button indices from 10 up select products, so 11 selects product 1; lower indices are
        // ignored.
        if (index >= 10)
        {
            crrtPurchasingSkinIndex = index - 10;
            panel_ConfirmPurchaseSkin.gameObject.SetActive(true);
            panel_ConfirmPurchaseSkin.Initial(index - 10, gamemanager);
        }
    }

    [SkipRename]
    public void BttnClick_ClosePurchaseSkinPromotion()
    {
        crrtPurchasingSkinIndex = -1;
        panel_ConfirmPurchaseSkin.gameObject.SetActive(false);
    }

    /// <summary>
    /// 确认购买某一礼包。
    /// </summary>
    [SkipRename]
    public void BttnClick_ConfirmPurchaseSkinPromotion()
    {
        if (crrtPurchasingSkinIndex >= 0)
        {
            // A skin already bought from this roll opens its info instead of charging again.
            if (CurrencySingleton.antiRandomSkinProducts.randomProduct[crrtPurchasingSkinIndex].b_purchased)//买过这个特价皮肤
            {
                BttnClick_OutlookInfo(crrtPurchasingSkinIndex);
                return;
            }

            //再看一下用户所有皮肤中是否有这个
            int outlookID = (int)CurrencySingleton.antiRandomSkinProducts.randomProduct[crrtPurchasingSkinIndex].productID;
            // -1 means the outlook is not in the hero skin list; lkd of 1 means the player already
            // owns it, so no charge is made.
            int i = gamemanager.OutlookIndex_To_ArrayListIndex(outlookID);
            if (i != -1 && PlayerGameDataSingleton.antiplayergamedata_heroskin[i].lkd == 1)
            {
                BttnClick_OutlookInfo(crrtPurchasingSkinIndex);
                return;
            }


            // Price entries 10, 11 and 12 in currencyShopProducts match random products 0, 1 and
            // 2.
            int cost = gamemanager.currencyShopProducts[crrtPurchasingSkinIndex+10].costNum;//这里把序号+10代表现在的皮肤随机商店
            if (CurrencySingleton.antyScurrency.diamond >= cost)
            {
                if (ServerSingleton.b_useRabbitMQ)
                {
                    // Diamonds are not deducted here; the outcome arrives later through the
                    // success or failure callback.
                    gamemanager.rabbitmqclientmanager.WritePurchaseInfo_Currency(this, cost, 100, GameProductId.Purchase_Skin_.ToString() + outlookID.ToString(), PayChannel.Diamond);

                }
                else
                {
                    // Without the server, the balance is charged locally and the success path runs
                    // at once.
                    CurrencySingleton.antyScurrency.diamond -= cost;
                    OnWritePurchaseInfo_DiamondCoin_Success();
                }
            }
            else
            {
                UIMethods.OpenPopUp_Tips(tips_notEnoughDiamond).GetComponent<UITips_NotEnoughDiamond>().Initial(this);
            }

        }
        // Reached after a payment starts or the balance falls short; the early returns above leave
        // the confirmation panel open behind the info popup.
        panel_ConfirmPurchaseSkin.gameObject.SetActive(false);
    }

    /// <summary>
    /// 强制刷新
    /// </summary>
    [SkipRename]
    public void BttnClick_ForceRefreshShop()
    {
        // A refresh only takes effect on the RabbitMQ path, where the success callback sees
        // crrtPurchasingSkinIndex as -1 and rolls a new list.
        if (CurrencySingleton.antyScurrency.diamond >= forceRfhCost)
        {
            if (ServerSingleton.b_useRabbitMQ)
            {
                gamemanager.rabbitmqclientmanager.WritePurchaseInfo_Currency(this, forceRfhCost, 1, GameProductId.RefreshRandomShop_Skin.ToString(), PayChannel.Diamond);
            }
        }
        else
        {
            UIMethods.OpenPopUp_Tips(tips_notEnoughDiamond).GetComponent<UITips_NotEnoughDiamond>().Initial(this);
        }
    }

    [SkipRename]
    public void BttnClick_OutlookInfo(int R)
    {
        // R is a product position in randomProduct, as used by the confirm flow.
        UIMethods.OpenPopUp(panel_OutlookInfo).GetComponent<UIPanel_ShopOutlookInfo>().Initial(gamemanager,CurrencySingleton.antiRandomSkinProducts.randomProduct[R]);
    }

    /// <summary>
    /// Any failed payment is shown to the player as a lack of diamonds.
    /// </summary>
    public override void OnWritePurchaseInfo_DiamondCoin_Failed()
    {
        UIMethods.OpenPopUp_Tips(tips_notEnoughDiamond).GetComponent<UITips_NotEnoughDiamond>().Initial(this);
    }

    public override void OnWritePurchaseInfo_DiamondCoin_Success()
    {
        // The counter goes up on every successful payment, skin purchases included, so buying a
        // skin also raises the next force-refresh price.
        CurrencySingleton.antiRandomSkinProducts.rfhnum++;
        if (crrtPurchasingSkinIndex != -1)
        {
            // Marking the product bought makes a second confirm open the info popup instead of
            // charging.
            CurrencySingleton.antiRandomSkinProducts.randomProduct[crrtPurchasingSkinIndex].b_purchased = true;
            gamemanager.rabbitmqclientmanager.iWriteShopInfo = this;
            gamemanager.rabbitmqclientmanager.WriteUserShopInfo_SkinRandomShop();
            int outlookID = (int)CurrencySingleton.antiRandomSkinProducts.randomProduct[crrtPurchasingSkinIndex].productID;
            // The character is found from the outlook ID divided by 100: an outlook ID of 1203
            // looks up character 12.
            int i = gamemanager.CharacterIndex_To_ArrayListIndex(outlookID / 100);
            // Equips the new outlook on that hero and then writes the whole hero record to the
            // server.
            PlayerGameDataSingleton.antiplayergamedata_hero[i].cOlkIdx = outlookID;//服装索引赋值，修改客户端并同步到服务器
            gamemanager.rabbitmqclientmanager.WriteHeroInfo(
                                      PlayerGameDataSingleton.antiplayergamedata_hero[i].id,
                                      PlayerGameDataSingleton.antiplayergamedata_hero[i].unlckd,
                                      PlayerGameDataSingleton.antiplayergamedata_hero[i].clvl,
                                      PlayerGameDataSingleton.antiplayergamedata_hero[i].cfgm,
                                      PlayerGameDataSingleton.antiplayergamedata_hero[i].cOlkIdx,
                                      PlayerGameDataSingleton.antiplayergamedata_hero[i].usdN);
            UIMethods.OpenPopUp(panel_PurchaseDeliver_Skin, transform.parent).GetComponent<UIMsg_PurchaseSkin>().Initial(gamemanager, 100, outlookID, DropType.HERO_OUTLOOK, null);
            // Cleared so that the next successful payment counts as a refresh unless a new
            // purchase is chosen.
            crrtPurchasingSkinIndex = -1;
        }
        else
        {
            // GetNewRandomProductList also sends the new list to the server.
            GetNewRandomProductList();//强制刷新
        }
        // Redraws the refresh price and the items after either kind of payment.
        Initials();
    }

    /// <summary>
    /// A successful list write needs no further action.
    /// </summary>
    public void OnWriteShopInfo_Success()
    {
    }

    public bool OnWriteShopInfo_Failed()
    {
        // A destroyed Unity object compares false, so a closed panel stops retrying; otherwise the
        // write is sent again with no retry limit.
        if (!this)
        {
            return false;
        }
        gamemanager.rabbitmqclientmanager.WriteUserShopInfo_SkinRandomShop();
        return true;
    }

}
