/*
 * Runs the purchase popup for one slot of the random card shop, where a slot sells a hero, a
 * weapon or a hero outlook. Initial works out which player-data and config entries the product
 * uses and shows its name and icon. Refresh then prices one copy and all remaining copies and
 * shows fragment progress. The purchase buttons check stock and coins, then open a cost
 * confirmation. On success the purchase count and fragments are raised, the shop and item records
 * are uploaded through rabbitmqclientmanager, and failed uploads are resent from stored indexes.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using Beebyte.Obfuscator;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Sets itself as the write handler on rabbitmqclientmanager for each upload PurchaseSuccess
/// starts, so the matching success and failure methods at the end of the class belong to that
/// upload.
/// </summary>
public class UIPop_RandomShopPurchase : CurrencyChangeBase, IWriteHeroInfo, IWriteSkinInfo, IWriteWeaponInfo,IWriteShopInfo
{
    public GameObject panel_confirmCost;
    public Text txt_Name;
    public Text txt_MaxNum;
    public Text txt_Cost_1;
    public Text txt_Cost_all;
    public Text txt_Num_all;
    public Slider slider_CrrtFragmentSt;
    public Text txt_CrrtFragmentSt;

    public Image img_Icon_W;
    public Image img_Icon_H;
    public Image img_Icon_O;
    public GameObject panel_H;
    public GameObject panel_W;
    public GameObject panel_O;

    public CydaLin.Tweener upgradeIconTween;
    public GameObject uianim;
    public GameObject panel_notEnoughCoin;

    /// <summary>
    /// Slot number used in both CurrencySingleton.antiRandomProducts.randomProduct and
    /// gamemanager.randomshop.productsInfoInShop; every method assumes the two arrays describe the
    /// same product at this index.
    /// </summary>
    private int index;
    public CC_GameManager gamemanager;
    /// <summary>
    /// Written only by Refresh and read by the purchase buttons, so the prices shown and charged
    /// are those of the last Refresh for the current purchase count.
    /// </summary>
    ObscuredInt cost_1 = 0;
    ObscuredInt cost_all = 0;
    /// <summary>
    /// Number of copies in the pending purchase, set by a purchase button and used by
    /// PurchaseSuccess to raise both the purchase count and the fragment count.
    /// </summary>
    int deltaCardNum;
    int needCoins;

    /// <summary>
    /// Set only for outlook products: the owning hero's index in gamemanager.characters.
    /// </summary>
    int heroindex;
    /// <summary>
    /// For heroes and weapons this indexes gamemanager.characters or gamemanager.weapons; for
    /// outlooks it indexes the owning hero's _characterOutlook array.
    /// </summary>
    int listindex;
    /// <summary>
    /// Index into the matching PlayerGameDataSingleton array (hero, weapon or heroskin) for this
    /// product.
    /// </summary>
    int arraylistindex;

    /// <summary>
    /// Set by PurchaseSuccess and never cleared here; BttnClick_Close saves to the server only when
    /// it is set.
    /// </summary>
    bool b_purchased = false;
    /// <summary>
    /// Blocks further purchase clicks while a confirmation is open; cleared by Initial and by the
    /// close, success and failure overrides.
    /// </summary>
    bool b_inpurchasing = false;

    UIPanel_RandomShop shopMain;

    /// <summary>
    /// Player-data indexes of the last uploaded records, kept so the matching failure callback can
    /// resend the same record.
    /// </summary>
    int writeheroinfo_listindex;
    int writeweaponinfo_listindex;
    int writeskininfo_listindex;
    /// <summary>
    /// Must run before any other member, because it sets gamemanager, shopMain and index. It shows
    /// only the panel for the product's type by hiding the other two, and fills in the name and
    /// icon. It ends with Refresh, which computes the prices.
    /// </summary>
    public void Initial(int indx, CC_GameManager gamemanager, UIPanel_RandomShop shopmain)
    {
        b_inpurchasing = false;
        this.gamemanager = gamemanager;
        shopMain = shopmain;
        index = indx;

        if (CurrencySingleton.antiRandomProducts.randomProduct[indx].productType == DropType.HERO)
        {
            panel_W.SetActive(false);
            panel_O.SetActive(false);

            // Hero products use productID as the character index, mapped once to the config list
            // and once to the player-data array.
            listindex = gamemanager.CharacterIndex_To_ListIndex((int)CurrencySingleton.antiRandomProducts.randomProduct[indx].productID);
            arraylistindex = gamemanager.CharacterIndex_To_ArrayListIndex((int)CurrencySingleton.antiRandomProducts.randomProduct[indx].productID);
            txt_Name.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[listindex]._characterBase.FormalName);
            img_Icon_H.sprite = gamemanager.characters[listindex]._characterBase.FullBodyIcon;
        }
        else if (CurrencySingleton.antiRandomProducts.randomProduct[indx].productType == DropType.WEAPON)
        {
            panel_H.SetActive(false);
            panel_O.SetActive(false);

            listindex = gamemanager.WeaponIndex_To_ListIndex((int)CurrencySingleton.antiRandomProducts.randomProduct[indx].productID);
            arraylistindex = gamemanager.WeaponIndex_To_ArrayListIndex((int)CurrencySingleton.antiRandomProducts.randomProduct[indx].productID);
            txt_Name.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[listindex]._weaponBase.FormalName);
            img_Icon_W.sprite = gamemanager.weapons[listindex]._weaponBase.FullBodyIcon;
        }
        else if (CurrencySingleton.antiRandomProducts.randomProduct[indx].productType == DropType.HERO_OUTLOOK)
        {
            panel_W.SetActive(false);
            panel_H.SetActive(false);

            arraylistindex = gamemanager.OutlookIndex_To_ArrayListIndex((int)CurrencySingleton.antiRandomProducts.randomProduct[indx].productID);
            // The first four decimal digits of an outlook productID give the owning hero's index:
            // productID 100203 gives "1002" and hero 1002. A productID shorter than four digits
            // makes Substring throw.
            int distanceindex = int.Parse((CurrencySingleton.antiRandomProducts.randomProduct[indx].productID).ToString().Substring(0,4));
          heroindex = gamemanager.CharacterIndex_To_ListIndex(distanceindex);
          // -1 from either lookup means not found; the name and icon are then left as they were.
          // The outlook branch of Refresh still reads
          // characters[heroindex]._characterOutlook[listindex].
          if (heroindex != -1)
          {
               listindex = gamemanager.OutlookIndex_To_ListIndex(distanceindex,(int)CurrencySingleton.antiRandomProducts.randomProduct[indx].productID);
               if (listindex != -1)
               {
                   txt_Name.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[heroindex]._characterOutlook[listindex].FormalName);
                   img_Icon_O.sprite = gamemanager.characters[heroindex]._characterOutlook[listindex].Avatar;
               }
          }
            
        }

        Refresh();
    }

    /// <summary>
    /// Recomputes stock, prices and fragment progress from the current purchase count, then updates
    /// the matching slot in the shop list. It runs after Initial and after every successful
    /// purchase.
    /// </summary>
    private void Refresh()
    {
        // Remaining stock is maxNum minus purchased: maxNum 5 with 2 bought shows "x3".
        txt_MaxNum.text = "x" + ((int)(gamemanager.randomshop.productsInfoInShop[index].maxNum) - (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum)).ToString();
        txt_Num_all.text = ((int)(gamemanager.randomshop.productsInfoInShop[index].maxNum) - (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum)).ToString();

        // Cleared first so a sold-out or unmatched product leaves both prices at zero, not at the
        // previous product's values.
        cost_1 = 0;
        cost_all = 0;
        deltaCardNum = 0;
        needCoins = 0;


        if (CurrencySingleton.antiRandomProducts.randomProduct[index].productType == DropType.HERO)
        {
            // 计算当前产品超过当前卡池等级多少级
            CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier = CheckOverLevel(true);

            // Same sold-out test the purchase buttons use to ignore clicks.
            if ((int)(gamemanager.randomshop.productsInfoInShop[index].maxNum) <= (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum))
            {
                txt_Cost_1.text = StrUtil.GetText(FileType.Common, "已卖光");
                txt_Cost_all.text = StrUtil.GetText(FileType.Common, "已卖光"); ;
            }
            else
            {
                // The price table is indexed by how many copies are already bought. With
                // CoinCostForHero [10,20,30,40,50] and 2 bought, one copy costs 30. An index past
                // the table's end throws.
                cost_1 = (gamemanager.randomshop.randomShopBase.CoinCostForHero[(int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum)]);
                //如果存在超过当前卡池等级的卡
                if ((int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier) > 0)
                {
                    //计算要购买这张卡的价格
                    cost_1 = ((int)(gamemanager.randomshop.randomShopBase.CoinCostForHero[(int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum)]) * (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier) * gamemanager.randomshop.deltaCoinCostOnOverTierHeroCard);
                }
                txt_Cost_1.text = cost_1.ToString();
                txt_Cost_1.color = CurrencySingleton.ColorIfEnoughCoin((int)cost_1);

                // Sums entries from the purchased count up to maxNum - 1, and never past the
                // table's end. With the table above, 2 bought and maxNum 4, this gives 30 + 40 =
                // 70.
                for (int i = 0; i < gamemanager.randomshop.randomShopBase.CoinCostForHero.Count; i++)
                {
                    if (i >= (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum) && i < (int)(gamemanager.randomshop.productsInfoInShop[index].maxNum))
                    {
                        if ((int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier) > 0)
                        {
                            // When over tier, each remaining copy adds the same amount as cost_1,
                            // so two remaining copies at 180 give 360.
                            cost_all = (int)cost_all + ((int)(gamemanager.randomshop.randomShopBase.CoinCostForHero[(int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum)]) * (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier) * gamemanager.randomshop.deltaCoinCostOnOverTierHeroCard);

                        }
                        else
                        {
                            cost_all = (int)cost_all + (int)(gamemanager.randomshop.randomShopBase.CoinCostForHero[i]);

                        }
                    }
                }
                txt_Cost_all.text = cost_all.ToString();
                txt_Cost_all.color = CurrencySingleton.ColorIfEnoughCoin((int)cost_all);



            }

            // For unlocked heroes, progress is measured against the fragments needed for the next
            // level. At level 2 with 15 fragments and 30 needed for level 3, the slider shows 0.5
            // and the text "15/30". The last level in _characterUpgrade shows a full bar instead.
            if ((bool)(PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex].unlckd))
            {
                if ((int)(PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex].clvl) < gamemanager.characters[listindex]._characterUpgrade.Length - 1)
                {
                    slider_CrrtFragmentSt.value = 1.0f * (int)(PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex].cfgm) / (int)(gamemanager.characters[listindex]._characterUpgrade[(int)(PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex].clvl) + 1].fragmentNum);
                    txt_CrrtFragmentSt.text = (PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex].cfgm).ToString() + "/" +
                    gamemanager.characters[listindex]._characterUpgrade[(int)(PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex].clvl) + 1].fragmentNum;
                }
                else
                {
                    slider_CrrtFragmentSt.value = 1;
                    txt_CrrtFragmentSt.text = StrUtil.GetText(FileType.Common, "满级");
                }
            }
            else
            {

                // Locked heroes measure fragments against the unlock cost instead of an upgrade
                // step.
                slider_CrrtFragmentSt.value = 1.0f * (PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex].cfgm) / (gamemanager.characters[listindex]._characterUnlockCost.fragmentNum);
                txt_CrrtFragmentSt.text = (PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex].cfgm).ToString() + "/" +
                gamemanager.characters[listindex]._characterUnlockCost.fragmentNum;
            }
        }
        else if (CurrencySingleton.antiRandomProducts.randomProduct[index].productType == DropType.WEAPON)
        {
            // 计算当前产品超过当前卡池等级多少级
            CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier = CheckOverLevel(false);

            if ((int)(gamemanager.randomshop.productsInfoInShop[index].maxNum) <= (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum))
            {
                txt_Cost_1.text = StrUtil.GetText(FileType.Common, "已卖光");
                txt_Cost_all.text = StrUtil.GetText(FileType.Common, "已卖光"); ;
            }
            else
            {
                cost_1 = (gamemanager.randomshop.randomShopBase.CoinCostForWeapon[(int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum)]);
                //如果存在超过当前卡池等级的卡
                if ((int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier) > 0)
                {
                    //计算要购买这张卡的价格
                    cost_1 = ((int)(gamemanager.randomshop.randomShopBase.CoinCostForWeapon[(int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum)]) * (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier) * gamemanager.randomshop.deltaCoinCostOnOverTierWeaponCard);
                }
                txt_Cost_1.text = cost_1.ToString();
                txt_Cost_1.color = CurrencySingleton.ColorIfEnoughCoin((int)cost_1);

                for (int i = 0; i < gamemanager.randomshop.randomShopBase.CoinCostForWeapon.Count; i++)
                {
                    if (i >= (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum) && i < (int)(gamemanager.randomshop.productsInfoInShop[index].maxNum))
                    {
                        if ((int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier) > 0)
                        {
                            cost_all = (int)cost_all + ((int)(gamemanager.randomshop.randomShopBase.CoinCostForWeapon[(int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum)]) * (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier) * gamemanager.randomshop.deltaCoinCostOnOverTierWeaponCard);

                        }
                        else
                        {
                            cost_all = (int)cost_all + (int)(gamemanager.randomshop.randomShopBase.CoinCostForWeapon[i]);

                        }
                    }
                }
                txt_Cost_all.text = cost_all.ToString();
                txt_Cost_all.color = CurrencySingleton.ColorIfEnoughCoin((int)cost_all);



            }


            if ((bool)(PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex].unlckd))
            {

                if ((int)(PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex].clvl) < gamemanager.weapons[listindex]._weaponUpgrade.Length - 1)
                {
                    slider_CrrtFragmentSt.value =  1.0f * (int)(PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex].cfgm) / (int)( gamemanager.weapons[listindex]._weaponUpgrade[(int)(PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex].clvl) + 1].fragmentNum);
                    txt_CrrtFragmentSt.text =( PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex].cfgm).ToString() + "/" +
                    gamemanager.weapons[listindex]._weaponUpgrade[(int)(PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex].clvl) + 1].fragmentNum;
                }
                else
                {
                    slider_CrrtFragmentSt.value = 1;
                    txt_CrrtFragmentSt.text = StrUtil.GetText(FileType.Common, "满级");
                }
            }
            else
            {

                slider_CrrtFragmentSt.value = 1.0f * (PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex].cfgm) / (gamemanager.weapons[listindex]._weaponUnlockCost.fragmentNum);
                txt_CrrtFragmentSt.text = (PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex].cfgm).ToString() + "/" +
                gamemanager.weapons[listindex]._weaponUnlockCost.fragmentNum;
            }
        }
        else if (CurrencySingleton.antiRandomProducts.randomProduct[index].productType == DropType.HERO_OUTLOOK)
        {

            // Outlooks have no over-tier surcharge; the price table is picked by
            // productOutlookRarity.
            if ((int)(gamemanager.randomshop.productsInfoInShop[index].maxNum) <= (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum))
            {
                txt_Cost_1.text = StrUtil.GetText(FileType.Common, "已卖光");
                txt_Cost_all.text = StrUtil.GetText(FileType.Common, "已卖光"); ;
            }
            else
            {
                if ((int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productOutlookRarity) == (int)(OutlookRarity.R1))
                {
                    cost_1 = (gamemanager.randomshop.randomShopBase.CoinCostForOutlookV1[(int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum)]);
                    txt_Cost_1.text = cost_1.ToString();
                    txt_Cost_1.color = CurrencySingleton.ColorIfEnoughCoin((int)cost_1);

                    // Unlike the hero and weapon loops, this sums from the purchased count to the
                    // end of the rarity table, with no maxNum limit.
                    for (int i = 0; i < gamemanager.randomshop.randomShopBase.CoinCostForOutlookV1.Count; i++)
                    {
                        if (i >= (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum))
                        {
                            cost_all = (int)cost_all + (int)(gamemanager.randomshop.randomShopBase.CoinCostForOutlookV1[i]);

                            }
                        
                    }
                    txt_Cost_all.text = cost_all.ToString();
                    txt_Cost_all.color = CurrencySingleton.ColorIfEnoughCoin((int)cost_all);

                }
                else if (CurrencySingleton.antiRandomProducts.randomProduct[index].productOutlookRarity == OutlookRarity.R2)
                {
                    cost_1 = (gamemanager.randomshop.randomShopBase.CoinCostForOutlookV2[(int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum)]);
                    txt_Cost_1.text = cost_1.ToString();
                    txt_Cost_1.color = CurrencySingleton.ColorIfEnoughCoin((int)cost_1);

                    for (int i = 0; i < gamemanager.randomshop.randomShopBase.CoinCostForOutlookV2.Count; i++)
                    {
                        if (i >= (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum))
                        {
                            cost_all = (int)cost_all + (int)(gamemanager.randomshop.randomShopBase.CoinCostForOutlookV2[i]);

                        }

                    }
                    txt_Cost_all.text = cost_all.ToString();
                    txt_Cost_all.color = CurrencySingleton.ColorIfEnoughCoin((int)cost_all);

                }
                else if (CurrencySingleton.antiRandomProducts.randomProduct[index].productOutlookRarity == OutlookRarity.R3)
                {
                    cost_1 = (gamemanager.randomshop.randomShopBase.CoinCostForOutlookV3[(int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum)]);
                    txt_Cost_1.text = cost_1.ToString();
                    txt_Cost_1.color = CurrencySingleton.ColorIfEnoughCoin((int)cost_1);

                    for (int i = 0; i < gamemanager.randomshop.randomShopBase.CoinCostForOutlookV3.Count; i++)
                    {
                        if (i >= (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum))
                        {
                            cost_all = (int)cost_all + (int)(gamemanager.randomshop.randomShopBase.CoinCostForOutlookV3[i]);

                        }

                    }
                    txt_Cost_all.text = cost_all.ToString();
                    txt_Cost_all.color = CurrencySingleton.ColorIfEnoughCoin((int)cost_all);
                }

            }

            // While lkd is 0, progress is measured against fragmentCost of the outlooklists entry
            // for this outlook's rarity. This reads heroindex and listindex as set by Initial.
            if((int)(PlayerGameDataSingleton.antiplayergamedata_heroskin[arraylistindex].lkd) == 0)
            {
                int needcost = gamemanager.outlooklists[gamemanager.OutlookRarity_To_ListIndex(gamemanager.characters[heroindex]._characterOutlook[listindex].outlookRarity)].unlockCost.fragmentCost;
                slider_CrrtFragmentSt.value = 1.0f*(int)(PlayerGameDataSingleton.antiplayergamedata_heroskin[arraylistindex].cfgm) / needcost;
                txt_CrrtFragmentSt.text = PlayerGameDataSingleton.antiplayergamedata_heroskin[arraylistindex].cfgm + "/" + needcost;
            }
            else
            {
                slider_CrrtFragmentSt.value =1;
                txt_CrrtFragmentSt.text = StrUtil.GetText(FileType.Common,"已解锁");
            }
        }

        // Lets the shop list update this slot's display after the popup's values change.
        shopMain.Refresh(index);
    }

    /// <summary>
    /// Returns how many shared cup tiers the product sits above the player. It takes sharedCupTier
    /// from the first cupTies entry whose unlock list holds productID, using 0 if none does, and
    /// subtracts the player's current shared tier. A hero in a tier-5 entry with the player at
    /// shared tier 3 gives 2.
    /// </summary>
    private int CheckOverLevel(bool hero)
    {
        if (hero)
        {
            int cuptier = 0;
            for (int i = 0; i < gamemanager.cupTies.Length; i++)
            {
                if (gamemanager.cupTies[i].UnlockHeroID.Contains((int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productID)))
                {
                    cuptier = gamemanager.cupTies[i].sharedCupTier;
                    break;
                }
            }
            // crrtcuptie is converted to the shared tier scale before subtracting, so both sides
            // use the same numbering.
            return (cuptier - gamemanager.CupTier_To_SharedCupTier((int)(PlayerSingleton.antiplayerbasedata.crrtcuptie)));
        }
        else
        {
            int cuptier = 0;
            for (int i = 0; i < gamemanager.cupTies.Length; i++)
            {
                if (gamemanager.cupTies[i].UnlockWeaponID.Contains((int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productID)))
                {
                    cuptier = gamemanager.cupTies[i].sharedCupTier;
                    break;
                }
            }
            return (cuptier - gamemanager.CupTier_To_SharedCupTier((int)(PlayerSingleton.antiplayerbasedata.crrtcuptie)));

        }
    }


    /// <summary>
    /// Starts buying one copy at cost_1. The busy flag is set and the confirmation opened only when
    /// coins suffice and ServerSingleton.b_useRabbitMQ is true. With too few coins a tip is shown
    /// and the flag stays clear.
    /// </summary>
    [SkipRename]
    public void BttnClick_Purchase_1()
    {
        if (b_inpurchasing)
        {
            return;
        }
        if ((int)(gamemanager.randomshop.productsInfoInShop[index].maxNum) <= (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum))
        {
            return;
        }
        deltaCardNum = 1;
       
        // needCoins and deltaCardNum are stored before the confirmation, so they describe the
        // pending purchase when PurchaseSuccess runs.
        needCoins = (int)cost_1;
        if ((int)(CurrencySingleton.antyScurrency.coin) >= (int)(cost_1))
        {
            if (ServerSingleton.b_useRabbitMQ)
            {
                b_inpurchasing = true;
                // The product key passed to the confirmation is the GameProductId.Purchase_Card_
                // name followed by productID.
                UIMethods.OpenPopUp_Tips(panel_confirmCost).GetComponent<UITips_ConfirmCost>().Initial_CostCoin((int)cost_1,1,GameProductId.Purchase_Card_.ToString()+CurrencySingleton.antiRandomProducts.randomProduct[index].productID.ToString(),gamemanager ,this);
            }
        }
        else
        {
            TipsCenterManager.instance.ShowTips("金币不足");
        }
    }

    /// <summary>
    /// Buys every remaining copy at cost_all; with maxNum 5 and 2 bought, deltaCardNum is 3. It has
    /// the same coin, flag and server checks as the single purchase.
    /// </summary>
    [SkipRename]
    public void BttnClick_Purchase_all()
    {
        if (b_inpurchasing)
        {
            return;
        }
        if ((int)(gamemanager.randomshop.productsInfoInShop[index].maxNum) <= (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum))
        {
            return;
        }
        deltaCardNum = ((int)(gamemanager.randomshop.productsInfoInShop[index].maxNum) - (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum));
        needCoins = (int)cost_all;
        if ((int)(CurrencySingleton.antyScurrency.coin) >= (int)(cost_all))
        {
            if (ServerSingleton.b_useRabbitMQ)
            {
                b_inpurchasing = true;
                UIMethods.OpenPopUp_Tips(panel_confirmCost).GetComponent<UITips_ConfirmCost>().Initial_CostCoin((int)cost_all,deltaCardNum ,GameProductId.Purchase_Card_.ToString()+CurrencySingleton.antiRandomProducts.randomProduct[index].productID.ToString(), gamemanager, this);

            }
        }
        else
        {
            TipsCenterManager.instance.ShowTips("金币不足");
        }
    }


    /// <summary>
    /// Only saves game data, and only when a purchase succeeded in this popup; the popup is not
    /// closed here.
    /// </summary>
    [SkipRename]
    public void BttnClick_Close()
    {
        if (b_purchased)
        {
            gamemanager.SetDataToServer();
        }
    }

    /// <summary>
    /// Saves any purchase before closing this popup and handing off to the base shop-opening
    /// behaviour.
    /// </summary>
    public override void OnOpenShop()
    {


        BttnClick_Close();
        GetComponent<Popup>().Close();

        base.OnOpenShop();
    }

    /// <summary>
    /// Clears the busy flag so the purchase buttons work again after this panel closes.
    /// </summary>
    public override void OnCloseNotEnoughCoinPanel()
    {
        b_inpurchasing = false;
    }

    public override void OnDiamondCoinCostSuccess()
    {
        // The flag is cleared before PurchaseSuccess, so the buttons respond again once the popup
        // is refreshed.
        b_inpurchasing = false;
        PurchaseSuccess();
        base.OnDiamondCoinCostSuccess();
    }

    /// <summary>
    /// Clears the busy flag and shows the not-enough-coins tip; no counts change.
    /// </summary>
    public override void OnDiamondCoinCostFailed()
    {
        b_inpurchasing = false;
        TipsCenterManager.instance.ShowTips("金币不足");
        base.OnDiamondCoinCostFailed();
    }

    /// <summary>
    /// Applies a confirmed purchase locally, then uploads it. It adds deltaCardNum to the product's
    /// purchase count and to the player's fragments for that item. It then sends the shop record
    /// and the item record, plays the fly-in animation, and calls Refresh for the new count.
    /// </summary>
    void PurchaseSuccess()
    {
        b_purchased = true;

        RandomProducts targetPointer = CurrencySingleton.antiRandomProducts.randomProduct[index];
        // This count feeds both the sold-out checks and the price index in Refresh.
        targetPointer.productPurchasedNum = (int)targetPointer.productPurchasedNum + deltaCardNum;

        //上传店铺信息
        gamemanager.rabbitmqclientmanager.iWriteShopInfo = this;
        gamemanager.rabbitmqclientmanager.WriteUserShopInfo_CardsRandomShop();

        //获得碎片
        if (CurrencySingleton.antiRandomProducts.randomProduct[index].productType == DropType.HERO)
        {
            int arraylistindex = gamemanager.CharacterIndex_To_ArrayListIndex((int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productID));
            AntiCurrentInfo antiCrrentinfo = PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex];
            // Bought copies become fragments of the hero; level and unlock state are uploaded
            // unchanged.
            antiCrrentinfo.cfgm = (int)(antiCrrentinfo.cfgm) + deltaCardNum;

            // Stored so OnWriteHeroInfo_Failed resends this same player-data entry.
            writeheroinfo_listindex = arraylistindex;
            gamemanager.rabbitmqclientmanager.iWriteHeroInfo = this;
            gamemanager.rabbitmqclientmanager.WriteHeroInfo(
            (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productID), (bool)(PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex].unlckd),
            (int)(PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex].clvl), (int)(PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex].cfgm), (int)(PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex].cOlkIdx), (int)(PlayerGameDataSingleton.antiplayergamedata_hero[arraylistindex].usdN));

        }
        else if (CurrencySingleton.antiRandomProducts.randomProduct[index].productType == DropType.WEAPON)
        {
            int arraylistindex = gamemanager.WeaponIndex_To_ArrayListIndex((int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productID));
            AntiCurrentInfo antiCrrentinfo = PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex];
            antiCrrentinfo.cfgm = (int)(antiCrrentinfo.cfgm) + deltaCardNum;

            writeweaponinfo_listindex = arraylistindex;
            gamemanager.rabbitmqclientmanager.iWriteWeaponInfo = this;
            gamemanager.rabbitmqclientmanager.WriteWeaponInfo(
            (int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productID), (bool)(PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex].unlckd),
            (int)(PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex].clvl), (int)(PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex].cfgm), (int)(PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex].cOlkIdx), (int)(PlayerGameDataSingleton.antiplayergamedata_weapon[arraylistindex].usdN));
        }
        else if (CurrencySingleton.antiRandomProducts.randomProduct[index].productType == DropType.HERO_OUTLOOK)
        {
            int arraylistindex = gamemanager.OutlookIndex_To_ArrayListIndex((int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productID));
            // Skin fragments are added and uploaded only when the outlook maps to a player-data
            // entry.
            if (arraylistindex != -1)
            {
              AntiCurrentOutlookInfo antiCrrentinfo = PlayerGameDataSingleton.antiplayergamedata_heroskin[arraylistindex];
              antiCrrentinfo.cfgm = (int)(antiCrrentinfo.cfgm) + deltaCardNum;

              writeskininfo_listindex = arraylistindex;
              gamemanager.rabbitmqclientmanager.iWriteSkinInfo = this;
              gamemanager.rabbitmqclientmanager.WriteSkinInfo((int)(CurrencySingleton.antiRandomProducts.randomProduct[index].productID), (int)(PlayerGameDataSingleton.antiplayergamedata_heroskin[arraylistindex].lkd),(int)(PlayerGameDataSingleton.antiplayergamedata_heroskin[arraylistindex].clvl), (int)(PlayerGameDataSingleton.antiplayergamedata_heroskin[arraylistindex].cbtln), (int)(PlayerGameDataSingleton.antiplayergamedata_heroskin[arraylistindex].cfgm));
            }
         
        }
        GameObject anim = UIMethods.OpenPopUp(uianim, transform.parent);
        // A purchase of 3 copies passes 3 to the animation; a count below 1 passes 0.
        anim.GetComponent<UITweenAnimControl>().Initial(img_Icon_H.transform, slider_CrrtFragmentSt.fillRect.transform, 6, deltaCardNum >= 1 ? deltaCardNum : 0);
        // Turning the tween off and on runs its disable and enable callbacks, once per purchase.
        upgradeIconTween.enabled = false;
        upgradeIconTween.enabled = true;

        // Recomputes prices from the new purchase count; after the last copy this shows the
        // sold-out text.
        Refresh();
    }



    public void OnWriteShopInfo_Success()
    {

    }

    /// <summary>
    /// Resends the shop record and returns true. Unity's overloaded == treats a destroyed component
    /// as null, so a popup that is already gone returns false without resending.
    /// </summary>
    public bool OnWriteShopInfo_Failed()
    {
        if (this == null)
        {
            return false;
        }
        gamemanager.rabbitmqclientmanager.WriteUserShopInfo_CardsRandomShop();
        return true;
    }

    public void OnWriteHeroInfo_Success()
    {

    }

    public bool OnWriteHeroInfo_Failed()
    {
        if (this == null)
        {
            return false;
        }
        // The resend reads the current values of the stored entry, including its id, so later
        // local changes go out as well.
        gamemanager.rabbitmqclientmanager.WriteHeroInfo(
        (int)(PlayerGameDataSingleton.antiplayergamedata_hero[writeheroinfo_listindex].id), (bool)(PlayerGameDataSingleton.antiplayergamedata_hero[writeheroinfo_listindex].unlckd),
        (int)(PlayerGameDataSingleton.antiplayergamedata_hero[writeheroinfo_listindex].clvl), (int)(PlayerGameDataSingleton.antiplayergamedata_hero[writeheroinfo_listindex].cfgm), (int)(PlayerGameDataSingleton.antiplayergamedata_hero[writeheroinfo_listindex].cOlkIdx), (int)(PlayerGameDataSingleton.antiplayergamedata_hero[writeheroinfo_listindex].usdN));

        return true;
    }

    public void OnWriteWeaponInfo_Success()
    {

    }

    public bool OnWriteWeaponInfo_Failed()
    {
        if (this == null)
        {
            return false;
        }
        gamemanager.rabbitmqclientmanager.WriteWeaponInfo(
        (int)(PlayerGameDataSingleton.antiplayergamedata_weapon[writeweaponinfo_listindex].id), (bool)(PlayerGameDataSingleton.antiplayergamedata_weapon[writeweaponinfo_listindex].unlckd),
        (int)(PlayerGameDataSingleton.antiplayergamedata_weapon[writeweaponinfo_listindex].clvl), (int)(PlayerGameDataSingleton.antiplayergamedata_weapon[writeweaponinfo_listindex].cfgm), (int)(PlayerGameDataSingleton.antiplayergamedata_weapon[writeweaponinfo_listindex].cOlkIdx), (int)(PlayerGameDataSingleton.antiplayergamedata_weapon[writeweaponinfo_listindex].usdN));
        return true;
    }

    public void OnWriteSkinInfo_Success()
    {

    }

    /// <summary>
    /// Returns false without resending once the popup is destroyed; otherwise it resends the stored
    /// skin entry with its current values.
    /// </summary>
    public bool OnWriteSkinInfo_Failed()
    {
        if (this == null)
        {
            return false;
        }
         gamemanager.rabbitmqclientmanager.WriteSkinInfo((int)(PlayerGameDataSingleton.antiplayergamedata_heroskin[writeskininfo_listindex].ID), (int)(PlayerGameDataSingleton.antiplayergamedata_heroskin[writeskininfo_listindex].lkd), (int)(PlayerGameDataSingleton.antiplayergamedata_heroskin[writeskininfo_listindex].clvl), (int)(PlayerGameDataSingleton.antiplayergamedata_heroskin[writeskininfo_listindex].cbtln), (int)(PlayerGameDataSingleton.antiplayergamedata_heroskin[writeskininfo_listindex].cfgm));

        return true;
    }
}
