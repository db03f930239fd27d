/*
 * Random card shop whose offers live in CurrencySingleton.antiRandomProducts and are shown by the
 * child UIItem_RandomShop slots. The list is rebuilt when a guide flag asks for it, when the
 * countdown to randomShopTargetRefreshTime reaches zero, or after a paid force refresh.
 * GetNewRandomProductList builds one product per configured slot from the cup tiers the player has
 * reached and writes the list to the server. Initials then reprices the force refresh and redraws
 * the slots, so it has to run after each rebuild. The force-refresh price grows with the refresh
 * count, and the diamond purchase result comes back through the overridden purchase callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Beebyte.Obfuscator;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using CydaLin;

public class UIPanel_RandomShop : CurrencyChangeBase, IWriteShopInfo
{
    CC_GameManager gamemanager;

    public Tweener tweener_OverCardInfo;
    public GameObject tips_notEnoughDiamond;
    public GameObject itemCopy_Hero;
    public GameObject itemCopy_HeroOutlook;
    public GameObject itemCopy_Weapon;
    public GameObject panel_PurchaseRandomCard;


    public UIItem_RandomShop[] items;

    public Text txt_CountDown_hour;
    public Text txt_CountDown_minute;
    public Text txt_CostForceRefresh;

    /// <summary>
    /// Seconds left until the scheduled refresh as of the last frame; zero or negative once it is
    /// due.
    /// </summary>
    public int delta;

    public DateTime targetRefreshTime;
    /// <summary>
    /// Diamond price of the next force refresh, recomputed by Initials.
    /// </summary>
    ObscuredInt forceRfhCost;
    /// <summary>
    /// Set when the countdown runs out and cleared only once it is positive again, so an expired
    /// timer rebuilds the list once instead of every frame.
    /// </summary>
    bool b_Refreshing;

    void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        // Slot order follows the hierarchy, and items[i] shows product i of the list.
        items = transform.GetComponentsInChildren<UIItem_RandomShop>();

        // Rebuilds only when the guide flag is set; Initials still runs afterwards so an existing
        // list is displayed.
        CheckRandomShopRefreshTime(false);
        Initials();
    }

    void CheckRandomShopRefreshTime(bool getNewProductList)
    {
        // The flag is cleared after the rebuild so a later Start does not roll again.
        if (PlayerGuideSingleton.b_RandomShopRefreshed || getNewProductList)
        {
            GetNewRandomProductList();
            Initials();
            PlayerGuideSingleton.b_RandomShopRefreshed = false;
        }
    }

    void Update()
    {
        // Casting truncates the seconds: a target 90.7 s ahead gives k = 90, which feeds the hour
        // and minute labels.
        int k = (int)(PlayerGuideSingleton.randomShopTargetRefreshTime - GameTimeSingleton.now()).TotalSeconds;
        delta = k;

        if (k > 0)
        {
            b_Refreshing = false;
            txt_CountDown_hour.text = PublicFunctions.Convert_Second_To_Hour(k);
            txt_CountDown_minute.text = PublicFunctions.Convert_Second_To_Minute(k, true);
        }
        else if (!b_Refreshing)
        {
            b_Refreshing = true;
            CheckRandomShopRefreshTime(true);
        }
    }

    void GetNewRandomProductList()
    {
        CurrencySingleton.antiRandomProducts.randomProduct = new List<RandomProducts>();
        CurrencySingleton.antiRandomProducts.randomProduct.Clear();

        // Every ID picked during this rebuild, across heroes, weapons and outlooks, checked by the
        // reroll loops below.
        List<int> herosinshop = new List<int>();

        for (int i = 0; i < gamemanager.randomshop.productsInfoInShop.Length; i++)
        {
            RandomProducts randomTemp_randomProduct = new RandomProducts()
            {
                productType = gamemanager.randomshop.productsInfoInShop[i].productType,
                productPurchasedNum = 0
            };

            //gacha
            if ((int)PlayerSingleton.antiplayerbasedata.crrtcuptie < gamemanager.cupTies.Length && i == 0)
            {
                // Slot 0, while the player is below the last cup tier, collects the hero and
                // weapon IDs unlocked by tiers below the current one into one list. Only IDs that
                // resolve to a character or weapon entry are kept.
                List<int> ownedHeroWeapons = new List<int>();

                for (int j = 0; j < (int)PlayerSingleton.antiplayerbasedata.crrtcuptie; j++)
                {
                    if (gamemanager.cupTies[j].UnlockHeroID != null && gamemanager.cupTies[j].UnlockHeroID.Length > 0)
                    {
                        for (int k = 0; k < gamemanager.cupTies[j].UnlockHeroID.Length; k++)
                        {
                            if (!ownedHeroWeapons.Contains(gamemanager.cupTies[j].UnlockHeroID[k]) &&
                                gamemanager.CharacterIndex_To_ListIndex(gamemanager.cupTies[j].UnlockHeroID[k]) != -1)
                            {
                                ownedHeroWeapons.Add(gamemanager.cupTies[j].UnlockHeroID[k]);
                            }
                        }
                    }

                    if (gamemanager.cupTies[j].UnlockWeaponID != null && gamemanager.cupTies[j].UnlockWeaponID.Length > 0)
                    {
                        for (int k = 0; k < gamemanager.cupTies[j].UnlockWeaponID.Length; k++)
                        {
                            if (!ownedHeroWeapons.Contains(gamemanager.cupTies[j].UnlockWeaponID[k]) &&
                                gamemanager.WeaponIndex_To_ListIndex(gamemanager.cupTies[j].UnlockWeaponID[k]) != -1)
                            {
                                ownedHeroWeapons.Add(gamemanager.cupTies[j].UnlockWeaponID[k]);
                            }
                        }
                    }
                }

                // Candidates come from tiers above the current one, skipping owned and repeated
                // IDs. With crrtcuptie 2 and five tiers, tiers 0 and 1 fill the owned list, tiers
                // 3 and 4 give candidates, and tier 2 feeds neither.
                List<int> herosCanBeDrop = new List<int>();

                for (int j = (int)PlayerSingleton.antiplayerbasedata.crrtcuptie + 1; j < gamemanager.cupTies.Length; j++)
                {
                    if (gamemanager.cupTies[j].UnlockHeroID != null && gamemanager.cupTies[j].UnlockHeroID.Length > 0)
                    {
                        for (int k = 0; k < gamemanager.cupTies[j].UnlockHeroID.Length; k++)
                        {
                            if (!ownedHeroWeapons.Contains(gamemanager.cupTies[j].UnlockHeroID[k]) &&
                                !herosCanBeDrop.Contains(gamemanager.cupTies[j].UnlockHeroID[k]) &&
                                gamemanager.CharacterIndex_To_ListIndex(gamemanager.cupTies[j].UnlockHeroID[k]) != -1)
                            {
                                herosCanBeDrop.Add(gamemanager.cupTies[j].UnlockHeroID[k]);
                            }
                        }
                    }
                    if (gamemanager.cupTies[j].UnlockWeaponID != null && gamemanager.cupTies[j].UnlockWeaponID.Length > 0)
                    {
                        for (int k = 0; k < gamemanager.cupTies[j].UnlockWeaponID.Length; k++)
                        {
                            if (!ownedHeroWeapons.Contains(gamemanager.cupTies[j].UnlockWeaponID[k]) &&
                                !herosCanBeDrop.Contains(gamemanager.cupTies[j].UnlockWeaponID[k]) &&
                                gamemanager.WeaponIndex_To_ListIndex(gamemanager.cupTies[j].UnlockWeaponID[k]) != -1)
                            {
                                herosCanBeDrop.Add(gamemanager.cupTies[j].UnlockWeaponID[k]);
                            }
                        }
                    }
                }

                // With no candidates n stays -1, so no ID is set and the slot keeps the type from
                // productsInfoInShop.
                int n = -1;

                if (herosCanBeDrop != null && herosCanBeDrop.Count > 0)
                    n = UnityEngine.Random.Range(0, herosCanBeDrop.Count);

                if (n != -1)
                {
                    herosinshop.Add(herosCanBeDrop[n]);
                    randomTemp_randomProduct.productID = herosCanBeDrop[n];
                    // Heroes and weapons share one candidate list, so the type is recovered by
                    // trying the hero lookup first and falling back to weapon.
                    int idx = gamemanager.CharacterIndex_To_ListIndex(randomTemp_randomProduct.productID);
                    if (idx != -1)
                    {
                        randomTemp_randomProduct.productType = DropType.HERO;
                        randomTemp_randomProduct.productRarity = (int)gamemanager.characters[idx]._characterCardRarity;
                    }
                    else
                    {
                        randomTemp_randomProduct.productType = DropType.WEAPON;
                        idx = gamemanager.WeaponIndex_To_ListIndex(randomTemp_randomProduct.productID);
                        if (idx != -1)
                        {
                            randomTemp_randomProduct.productRarity = (int)gamemanager.weapons[idx]._weaponCardRarity;
                        }
                    }
                }
            }
            //hero
            else if (gamemanager.randomshop.productsInfoInShop[i].productType == DropType.HERO)
            {
                // The hero pool spans tiers 0 through the current tier inclusive. That reads
                // crrtcuptie + 1 entries of cupTies, and each of those needs a UnlockHeroID array.
                List<int> herosinshopTotally = new List<int>();
                for (int k = 0; k < (int)PlayerSingleton.antiplayerbasedata.crrtcuptie + 1; k++)
                {
                    for (int l = 0; l < gamemanager.cupTies[k].UnlockHeroID.Length; l++)
                    {
                        if (gamemanager.CharacterIndex_To_ListIndex(gamemanager.cupTies[k].UnlockHeroID[l]) != -1)
                        {
                            herosinshopTotally.Add(gamemanager.cupTies[k].UnlockHeroID[l]);
                        }
                    }
                }

                // With int arguments Random.Range excludes the upper bound, so the index stays
                // inside the pool, which must hold at least one ID.
                int randomtemp_product = 0;
                // Rerolls until the ID is not already offered. herosinshop spans heroes, weapons
                // and outlooks, so no ID appears twice in one list while unoffered IDs remain.
                do
                    randomtemp_product = UnityEngine.Random.Range(0, herosinshopTotally.Count);
                while (herosinshop != null && herosinshop.Count > 0 && herosinshop.Contains(herosinshopTotally[randomtemp_product])
                       && herosinshopTotally.Exists(id => !herosinshop.Contains(id)));

                herosinshop.Add(herosinshopTotally[randomtemp_product]);

                randomTemp_randomProduct.productID = herosinshopTotally[randomtemp_product];
                int idx2 = gamemanager.CharacterIndex_To_ListIndex(randomTemp_randomProduct.productID);

                // idx2 needs no -1 check because the pool only holds IDs that
                // CharacterIndex_To_ListIndex resolved.
                randomTemp_randomProduct.productRarity = (int)gamemanager.characters[idx2]._characterCardRarity;
            }
            //weapon
            else if (gamemanager.randomshop.productsInfoInShop[i].productType == DropType.WEAPON)
            {
                // Same pool rule as the hero slot, over UnlockWeaponID, for tiers 0 through the
                // current one.
                List<int> randomTemp_weaponsinshopTotally = new List<int>();

                for (int k = 0; k < (int)PlayerSingleton.antiplayerbasedata.crrtcuptie + 1; k++)
                {
                    for (int l = 0; l < gamemanager.cupTies[k].UnlockWeaponID.Length; l++)
                    {
                        if (gamemanager.WeaponIndex_To_ListIndex(gamemanager.cupTies[k].UnlockWeaponID[l]) != -1)
                        {
                            randomTemp_weaponsinshopTotally.Add(gamemanager.cupTies[k].UnlockWeaponID[l]);
                        }
                    }
                }

                int randomtemp_product = 0;
                // Uses the same herosinshop list, so a weapon is also rerolled if its ID matches a
                // hero or outlook already offered.
                do
                    randomtemp_product = UnityEngine.Random.Range(0, randomTemp_weaponsinshopTotally.Count);
                while (herosinshop != null && herosinshop.Count > 0 && herosinshop.Contains(randomTemp_weaponsinshopTotally[randomtemp_product])
                       && randomTemp_weaponsinshopTotally.Exists(id => !herosinshop.Contains(id)));

                herosinshop.Add(randomTemp_weaponsinshopTotally[randomtemp_product]);

                randomTemp_randomProduct.productID = randomTemp_weaponsinshopTotally[randomtemp_product];
                int idx3 = gamemanager.WeaponIndex_To_ListIndex(randomTemp_randomProduct.productID);

                if (idx3 != -1)
                {
                    randomTemp_randomProduct.productRarity = (int)gamemanager.weapons[idx3]._weaponCardRarity;
                }
            }
            else if (gamemanager.randomshop.productsInfoInShop[i].productType == DropType.HERO_OUTLOOK)
            {
                // Weighted rarity pick: the loot weights are summed and the draw is matched
                // against running totals. With weights 70, 25 and 5 the sum is 100, and a draw of
                // 80 passes 70 but not 95, so the second rarity wins. R1 remains if the table is
                // empty.
                float lootSUM = 0;
                for (int j = 0; j < gamemanager.randomshop.randomOutlookLoots.Length; j++)
                    lootSUM += gamemanager.randomshop.randomOutlookLoots[j].loot;

                float _randomnum = UnityEngine.Random.Range(0, lootSUM);

                float lootcount = 0;
                var outlookrarity = OutlookRarity.R1;
                for (int j = 0; j < gamemanager.randomshop.randomOutlookLoots.Length; j++)
                {
                    lootcount += gamemanager.randomshop.randomOutlookLoots[j].loot;
                    if (_randomnum <= lootcount)
                    {
                        outlookrarity = gamemanager.randomshop.randomOutlookLoots[j].rarity;
                        break;
                    }
                }

                //contains特定稀有度对应的所有服装
                List<int> canbedrop = new List<int>();

                // Outlook index 0 is skipped for every character, so only entries from index 1
                // onward with the drawn rarity can be offered.
                for (int j = 0; j < gamemanager.characters.Count; j++)
                {
                    if (gamemanager.characters[j]._characterOutlook.Length > 1)
                    {
                        for (int l = 1; l < gamemanager.characters[j]._characterOutlook.Length; l++)
                        {
                            if (gamemanager.characters[j]._characterOutlook[l].outlookRarity == outlookrarity)
                            {
                                canbedrop.Add(gamemanager.characters[j]._characterOutlook[l].ID);
                            }
                        }
                    }
                }

                // canbedrop must hold at least one outlook of the drawn rarity, or the index
                // lookup below has nothing to read.
                int trueDropOutlook = 0;
                do
                    trueDropOutlook = UnityEngine.Random.Range(0, canbedrop.Count);
                while (herosinshop != null && herosinshop.Count > 0 && herosinshop.Contains(canbedrop[trueDropOutlook])
                       && canbedrop.Exists(id => !herosinshop.Contains(id)));

                herosinshop.Add(canbedrop[trueDropOutlook]);

                randomTemp_randomProduct.productOutlookRarity = outlookrarity;
                randomTemp_randomProduct.productID = canbedrop[trueDropOutlook];

                // The owning hero ID is the first four decimal digits of the outlook ID, so an
                // outlook ID of 10230 gives 1023. IDs need at least four digits.
                int _TrueHeroID = int.Parse(randomTemp_randomProduct.productID.ToString().Substring(0, 4));

                int idx4 = gamemanager.CharacterIndex_To_ListIndex(_TrueHeroID);
                if (idx4 != -1)
                {
                    // Rarity is only set when both the hero and the outlook lookups succeed;
                    // otherwise it keeps its default.
                    int idx5 = gamemanager.OutlookIndex_To_ListIndex(_TrueHeroID, randomTemp_randomProduct.productID);
                    if (idx5 != -1)
                    {
                        randomTemp_randomProduct.productRarity = (int)gamemanager.characters[idx4]._characterOutlook[idx5].outlookRarity;
                    }
                }
            }

            // Slot IDs are one-based, so slot 0 of the config becomes slotid 1.
            randomTemp_randomProduct.slotid = i + 1;

            CurrencySingleton.antiRandomProducts.randomProduct.Add(randomTemp_randomProduct);
        }

        // Registering as the shop-info receiver before the write lets the result reach the
        // callbacks below.
        gamemanager.rabbitmqclientmanager.iWriteShopInfo = this;
        gamemanager.rabbitmqclientmanager.WriteUserShopInfo_CardsRandomShop();
    }

    public void OnWriteShopInfo_Success()
    {

    }

    public bool OnWriteShopInfo_Failed()
    {
        // Returns false when the panel is already destroyed and nothing is resent; otherwise the
        // same write is retried.
        if (!this)
            return false;
        gamemanager.rabbitmqclientmanager.WriteUserShopInfo_CardsRandomShop();
        return true;
    }

    void Initials()
    {
        // Price is base times refresh count plus one, so a base of 20 with rfhnum 2 costs 60, and
        // the label colour reflects whether the player can afford it.
        forceRfhCost = gamemanager.randomshop.randomForceRefreshCostBaseDiamond * ((int)CurrencySingleton.antiRandomProducts.rfhnum + 1);
        txt_CostForceRefresh.text = forceRfhCost.ToString();
        txt_CostForceRefresh.color = CurrencySingleton.ColorIfEnoughDiamond(forceRfhCost);

        for (int i = 0; i < CurrencySingleton.antiRandomProducts.randomProduct.Count; i++)
        {
            // Outlook products get no Initial call here, while every other index needs a matching
            // items entry.
            CurrencySingleton.antiRandomProducts.randomProduct[i].slotid = i + 1;
            if (CurrencySingleton.antiRandomProducts.randomProduct[i].productType == DropType.HERO_OUTLOOK)
                continue;
            items[i].Initial(i, gamemanager);
        }
    }

    [SkipRename]
    public void BttnClick_OpenACard(UIItem_RandomShop item)
    {
        BttnClick_CloseTweenerCardInfo();
        // The popup receives the clicked item's slot index along with this panel.
        UIMethods.OpenPopUp(panel_PurchaseRandomCard).GetComponent<UIPop_RandomShopPurchase>().Initial(item.index, gamemanager, this);
    }

    [SkipRename]
    public void BttnClick_ForceRefreshShop()
    {
        BttnClick_CloseTweenerCardInfo();
        // The purchase request is only sent when ServerSingleton.b_useRabbitMQ is set; otherwise
        // pressing with enough diamonds does nothing.
        if ((int)CurrencySingleton.antyScurrency.diamond >= forceRfhCost)
        {
            if (ServerSingleton.b_useRabbitMQ)
                gamemanager.rabbitmqclientmanager.WritePurchaseInfo_Currency(this,
                    forceRfhCost,
                    1,
                    GameProductId.RefreshRandomShop_Card.ToString(),
                    PayChannel.Diamond);
        }
        else
        {
            UIMethods.OpenPopUp_Tips(tips_notEnoughDiamond).GetComponent<UITips_NotEnoughDiamond>().Initial(this);
        }
    }

    /// <summary>
    /// Redraws a single slot; index is the slot's position in items.
    /// </summary>
    public void Refresh(int index)
    {
        items[index].Refresh();
    }

    [SkipRename]
    public void BttnClick_OpenTweenerCardInfo()
    {
        // A scale magnitude above 0.5 counts as open, so the tween plays backward to close. A full
        // scale of (1,1,1), about 1.73, closes, while a collapsed scale near zero opens.
        if (tweener_OverCardInfo.transform.localScale.magnitude > 0.5f)
        {
            tweener_OverCardInfo.enabled = true;
            tweener_OverCardInfo.isForward = false;
        }
        else
        {
            tweener_OverCardInfo.enabled = true;
            tweener_OverCardInfo.isForward = true;
        }
    }

    [SkipRename]
    public void BttnClick_CloseTweenerCardInfo()
    {
        tweener_OverCardInfo.enabled = true;
        tweener_OverCardInfo.isForward = false;
    }

    public override void OnWritePurchaseInfo_DiamondCoin_Failed()
    {
        UIMethods.OpenPopUp_Tips(tips_notEnoughDiamond).GetComponent<UITips_NotEnoughDiamond>().Initial(this);
    }

    public override void OnWritePurchaseInfo_DiamondCoin_Success()
    {
        // rfhnum is raised before the rebuild so Initials prices the next refresh one step higher,
        // taking a base of 20 from 40 to 60 after the second paid refresh.
        CurrencySingleton.antiRandomProducts.rfhnum++;
        GetNewRandomProductList();
        Initials();
    }
}
