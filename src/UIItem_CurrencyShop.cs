/*
 * Unity UI item components for the currency shop fill promotion cards, a randomly chosen diamond
 * promotion, random shop goods and random skin goods. Each component reads catalog data
 * (characters, weapons, promotions, shop tables) from a CC_GameManager. It reads player and shop
 * state from static singletons such as CurrencySingleton and PlayerSingleton, then writes it into
 * Text, Image and panel fields. UIItem_PromotionDiamond_Main picks or restores the shared
 * CurrencySingleton.AntiDiamondPromotion record and shows the UIItem_PromotionDiamond slot whose
 * position equals the record's id. When that slot's countdown runs out, it clears the record and
 * calls back into CheckPromotionStart. A random shop item needs Initial before Refresh, since
 * Initial stores the game manager and slot index that Refresh and CheckOverLevel read.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;


/// <summary>
/// Shows one promotion bundle (hero, weapon, hero outlooks, diamonds and tiger machine count) and
/// counts down to its end time; Refresh must run before the countdown can start.
/// </summary>
public class UIItem_Promotion : MonoBehaviour
{
    public Text txt_HeroName;
    public Text txt_WeaponName;

    public Image img_HeroIcon;
    public Image img_WpIcon;
    public Image[] img_HeroOutlookIcon;

    public Text txt_HeroNum;
    public Text txt_WpNum;
    public Text[] txt_HOutlookNum;
    
    public Text txt_Diamond;
    public Text txt_TigerMachine;

    /// <summary>
    /// Set by Refresh only when an hour text exists and the promotion has an end time; while it is
    /// null or empty, Update does nothing.
    /// </summary>
    private string endTime;
    /// <summary>
    /// Parsed form of endTime that Update subtracts the game time from each frame.
    /// </summary>
    private DateTime endDateTime;
    public Text txt_CountDown_hour;
    public Text txt_CountDown_minute;

    /// <summary>
    /// Kept so Update can ask the panel to refresh its new-year view when the countdown reaches
    /// zero.
    /// </summary>
    UIPanel_CurrencyShop panelMain;

    /// <summary>
    /// Each widget is optional and skipped when unassigned. The hero ID is mapped to a list
    /// position with CharacterIndex_To_ListIndex. The weapon name and icon are skipped when
    /// WeaponIndex_To_ListIndex returns -1, but the weapon count is still shown.
    /// </summary>
    public void Refresh(CC_GameManager gamemanager, PromotionBase prom , UIPanel_CurrencyShop panelmain)
    {
        panelMain = panelmain;

        if (txt_HeroName)
            txt_HeroName.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(prom.hero.ID)]._characterBase.FormalName);
        if (img_HeroIcon)
            img_HeroIcon.sprite = gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(prom.hero.ID)]._characterBase.FullBodyIcon;
        if (txt_HeroNum)
            txt_HeroNum.text = prom.hero.Num.ToString();
        int wpi = gamemanager.WeaponIndex_To_ListIndex(prom.weapon.ID);
        if (wpi != -1)
        {
            if (txt_WeaponName)
                txt_WeaponName.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[wpi]._weaponBase.FormalName);
            if (img_WpIcon)
                img_WpIcon.sprite = gamemanager.weapons[wpi]._weaponBase.FullBodyIcon;
        }
        if (txt_WpNum)
            txt_WpNum.text = prom.weapon.Num.ToString();
        if (txt_HOutlookNum != null)
        {
            // The loop runs over the count texts, so prom.houtlook and img_HeroOutlookIcon are
            // read at the same i and need at least as many entries.
            for (int i = 0; i < txt_HOutlookNum.Length; ++i)
            {
                txt_HOutlookNum[i].text = prom.houtlook[i].Num.ToString();
                // Integer division of the outlook ID by 100 gives the owning hero's index, e.g.
                // 123405 / 100 = 1234; the hero index and the full ID together select the outlook
                // entry.
                int hi = prom.houtlook[i].ID / 100;
                int hoi = gamemanager.OutlookIndex_To_ListIndex(hi, prom.houtlook[i].ID);
                int hli = gamemanager.CharacterIndex_To_ListIndex(hi);
                // The avatar is set only when both lookups succeed; the count text above is set
                // either way.
                if (hli != -1 && hoi != -1)
                {
                    img_HeroOutlookIcon[i].sprite = gamemanager.characters[hli]._characterOutlook[hoi].Avatar;
                }
            }
        }
            
        if (txt_Diamond)
            txt_Diamond.text = prom.diamondGet.ToString();
        if (txt_TigerMachine)
            txt_TigerMachine.text = prom.tigerMachineGet.ToString();

        // The countdown is armed only when an hour text exists, because Update writes to it and to
        // the minute text.
        if (txt_CountDown_hour && !string.IsNullOrEmpty(prom.EndTime))
        {
            endTime = prom.EndTime;
            // DateTime.Parse reads the string with the current culture and throws FormatException
            // if it cannot be parsed.
            endDateTime = System.DateTime.Parse(prom.EndTime);
        }
    }
    private void Update()
    {
        if (!string.IsNullOrEmpty(endTime))
        {
            // The int cast truncates the remaining seconds toward zero, e.g. 3661.7 s becomes
            // 3661, which the helpers turn into hour and minute text.
            int delta_second = (int)endDateTime.Subtract(GameTimeSingleton.now()).TotalSeconds;
            if (delta_second >= 0)
            {
                txt_CountDown_hour.text = PublicFunctions.Convert_Second_To_Hour(delta_second);
                txt_CountDown_minute.text = PublicFunctions.Convert_Second_To_Minute(delta_second, true);
                // At exactly zero, the new-year promotion is flagged as over in GameTimeSingleton,
                // the countdown stops and the owning panel refreshes its new-year charge view.
                if (delta_second == 0)
                {
                    GameTimeSingleton.PromotionOver_NewYear = 1;
                    endTime = null;
                    panelMain.RefreshNewYearCharge();
                }
            }
            else if (delta_second < 0)
            {
                // Past the end without having landed on zero, counting stops and the last shown
                // text stays; the panel is not refreshed on this path.
                endTime = null;
            }
        }
    }
}


/// <summary>
/// One diamond promotion slot, which its owner activates and fills through Initial; its Update
/// follows the shared diamond promotion countdown.
/// </summary>
public class UIItem_PromotionDiamond : MonoBehaviour
{
    /// <summary>
    /// Owner that is asked to re-check the promotion window when the countdown ends.
    /// </summary>
    public UIItem_PromotionDiamond_Main panelmain;

    public Image img_Hero;
    public Image img_Weapon;
    public Image img_HeroOutlook;

    public Text txt_HeroNum;
    public Text txt_WeaponNum;
    public Text txt_HeroOutlookNum;

    public Text txt_HeroName;
    public Text txt_WeaponName;
    public Text txt_OutlookName;
    public Text txt_DiamondGet;

    public Text txt_CountDown_hour;
    public Text txt_CountDown_minute;

    /// <summary>
    /// While the truncated remaining seconds are positive, it shows hours and minutes. At zero or
    /// below, it replaces the shared record with a new empty one and asks the owner to re-check the
    /// window.
    /// </summary>
    void Update()
    {
        if ((int)(GameTimeSingleton.DiamondPromotion_endDeltaSecond) > 0)
        {
            txt_CountDown_hour.text = PublicFunctions.Convert_Second_To_Hour((int)(GameTimeSingleton.DiamondPromotion_endDeltaSecond));
            txt_CountDown_minute.text = PublicFunctions.Convert_Second_To_Minute((int)(GameTimeSingleton.DiamondPromotion_endDeltaSecond), true);
        }
        else
        {
            CurrencySingleton.AntiDiamondPromotion = new ServeData_AntiDiamondPromotion();
            panelmain.CheckPromotionStart();
        }
    }

    /// <summary>
    /// Fills the slot from the shared CurrencySingleton.AntiDiamondPromotion. Hero and weapon parts
    /// are skipped when their lookup returns -1, and the outlook part needs both the hero and
    /// outlook lookups to succeed. The counts and diamond amount come from diamondPromotions at the
    /// record's id.
    /// </summary>
    public void Initial(CC_GameManager gamemanager)
    {
        int hi = gamemanager.CharacterIndex_To_ListIndex(CurrencySingleton.AntiDiamondPromotion.hi);
        int wi = gamemanager.WeaponIndex_To_ListIndex(CurrencySingleton.AntiDiamondPromotion.wi);

        if (hi != -1)
        {
            img_Hero.sprite = gamemanager.characters[hi]._characterBase.FullBodyIcon;
            txt_HeroName.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[hi]._characterBase.FormalName);
        }
        if (wi != -1)
        {
            img_Weapon.sprite = gamemanager.weapons[wi]._weaponBase.FullBodyIcon;
            txt_WeaponName.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[wi]._weaponBase.FormalName);
        }

        // Dividing the outlook ID by 100 gives the index of the hero that owns it.
        int hli = CurrencySingleton.AntiDiamondPromotion.oi / 100;
        int hi_index = gamemanager.CharacterIndex_To_ListIndex(hli);

        if (hi_index != -1)
        {
            int oi = gamemanager.OutlookIndex_To_ListIndex(hli, CurrencySingleton.AntiDiamondPromotion.oi);
            if (oi != -1)
            {
                img_HeroOutlook.sprite = gamemanager.characters[hi_index]._characterOutlook[oi].Avatar;
                txt_OutlookName.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[hi_index]._characterOutlook[oi].FormalName);
            }
        }

        // The record's id indexes diamondPromotions directly; GetARandomPromotion draws it within
        // that array's length.
        txt_HeroNum.text = gamemanager.promotions.diamondPromotions[CurrencySingleton.AntiDiamondPromotion.id].hero.Num.ToString();
        txt_WeaponNum.text = gamemanager.promotions.diamondPromotions[CurrencySingleton.AntiDiamondPromotion.id].weapon.Num.ToString();
        txt_HeroOutlookNum.text = gamemanager.promotions.diamondPromotions[CurrencySingleton.AntiDiamondPromotion.id].houtlook.Num.ToString();
        txt_DiamondGet.text = gamemanager.promotions.diamondPromotions[CurrencySingleton.AntiDiamondPromotion.id].diamondGet.ToString();
    }
}

/// <summary>
/// Owns the diamond promotion slots: decides whether the promotion window is open, keeps or rerolls
/// the shared record, and shows the single slot matching the record's id.
/// </summary>
public class UIItem_PromotionDiamond_Main : MonoBehaviour
{
    /// <summary>
    /// Read at the promotion id, so it needs at least as many entries as
    /// gamemanager.promotions.diamondPromotions.
    /// </summary>
    public UIItem_PromotionDiamond[] uiitems;

    CC_GameManager gamemanager;
    /// <summary>
    /// Set once a promotion is shown in the window, so Update does not roll a new random one every
    /// frame.
    /// </summary>
    bool b_promotionEnable;

    /// <summary>
    /// Finds the scene's CC_GameManager first, because CheckPromotionStart and the rolls need it
    /// for lookups.
    /// </summary>
    void Start()
    {
        b_promotionEnable = false;

        gamemanager = (CC_GameManager)GameObject.FindObjectOfType(typeof(CC_GameManager));
        CheckPromotionStart();
    }

    /// <summary>
    /// Hides every slot; Initial calls it first so that at most one slot ends up active.
    /// </summary>
    void Reset()
    {
        for (int i = 0; i < uiitems.Length; i++)
        {
            uiitems[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Handles the window opening while the panel is already showing: once the start delta has
    /// reached zero and the end delta is still positive, it rolls a promotion one time.
    /// </summary>
    void Update()
    {
        if ((int)(GameTimeSingleton.DiamondPromotion_endDeltaSecond) > 0 && (int)(GameTimeSingleton.DiamondPromotion_startDeltaSecond) <= 0 && !b_promotionEnable)
        {
            GetARandomPromotion();
            b_promotionEnable = true;
        }
    }

    /// <summary>
    /// First discards a stored record whose timestamp tm lies outside the current start–end window,
    /// e.g. one saved in an earlier window. Then, if start &lt; now &lt; end, it rolls a new
    /// promotion when no hero is set (hi == 0), or else redisplays the stored one. Outside the
    /// window, it clears the record and hides all slots.
    /// </summary>
    public void CheckPromotionStart()
    {
        if (CurrencySingleton.AntiDiamondPromotion != null)
        {
            DateTime cPromTime = DateTime.Parse(CurrencySingleton.AntiDiamondPromotion.tm);
            // Only a timestamp strictly before the start or strictly after the end counts as
            // stale; one exactly on a boundary is kept.
            if (DateTime.Compare(GameTimeSingleton.DiamondPromotion_StartTime, cPromTime) > 0 ||
                DateTime.Compare(cPromTime, GameTimeSingleton.DiamondPromotion_EndTime) > 0)
            {
                CurrencySingleton.AntiDiamondPromotion = new ServeData_AntiDiamondPromotion();
            }
        }

        if (DateTime.Compare(GameTimeSingleton.DiamondPromotion_StartTime, GameTimeSingleton.now()) < 0 && DateTime.Compare(GameTimeSingleton.now(), GameTimeSingleton.DiamondPromotion_EndTime)<0)
        {
            b_promotionEnable = true;
            // hi == 0 is treated as no promotion chosen yet.
            if (CurrencySingleton.AntiDiamondPromotion.hi == 0)
                GetARandomPromotion();
            else
            {
                Initial();
            }
                
        }
        else
        {
            CurrencySingleton.AntiDiamondPromotion = new ServeData_AntiDiamondPromotion();
            Reset();
        }
    }
    /// <summary>
    /// Draws the promotion id, hero, weapon and outlook independently with the int form of
    /// UnityEngine.Random.Range, which excludes the upper bound. It then stamps the record with the
    /// current game time and shows it.
    /// </summary>
    void GetARandomPromotion()
    {
        int rd = UnityEngine.Random.Range(0, gamemanager.promotions.diamondPromotions.Length);

        List<int> heroindex = new List<int>();
        List<int> outlookindex = new List<int>();

        // Only characters with a prefab are eligible, and only their outlooks from position 1
        // upward; e.g. a hero with 3 outlooks adds the ones at positions 1 and 2.
        for (int i = 0; i < gamemanager.characters.Count; ++i)
        {
            if (gamemanager.characters[i]._characterBase.prefab != null)
            {
                heroindex.Add(gamemanager.characters[i]._characterIndex);
                if (gamemanager.characters[i]._characterOutlook != null && gamemanager.characters[i]._characterOutlook.Length > 1)
                {
                    for (int j = 1; j < gamemanager.characters[i]._characterOutlook.Length; j++)
                    {
                        outlookindex.Add(gamemanager.characters[i]._characterOutlook[j].ID);
                    }
                }
            }
        }
        // The record stores game indices and IDs (_characterIndex, _weaponIndex, outlook ID), not
        // list positions, so Initial maps them back. CheckPromotionStart later parses tm to test
        // it against the window.
        CurrencySingleton.AntiDiamondPromotion = new ServeData_AntiDiamondPromotion
        {
            id = rd,
            hi = heroindex[UnityEngine.Random.Range(0, heroindex.Count)],
            wi = gamemanager.weapons[UnityEngine.Random.Range(0, gamemanager.weapons.Count)]._weaponIndex,
            oi = outlookindex[UnityEngine.Random.Range(0, outlookindex.Count)],
            tm = GameTimeSingleton.now().ToString(),
        };
        Initial();
    }
    /// <summary>
    /// Hides all slots, then shows and fills the slot at the record's id, unless no hero is set or
    /// the record is marked purchased.
    /// </summary>
    void Initial()
    {
        Reset();

        if (CurrencySingleton.AntiDiamondPromotion.hi != 0 && !CurrencySingleton.AntiDiamondPromotion.b_purchased)
        {
            uiitems[CurrencySingleton.AntiDiamondPromotion.id].gameObject.SetActive(true);
            uiitems[CurrencySingleton.AntiDiamondPromotion.id].Initial(gamemanager);
        }
    }
}

//================隨機商店商品顯示
public class UIItem_RandomShop : MonoBehaviour
{
    /// <summary>
    /// Slot position; it selects both the player's random product entry and the shop's product
    /// info, and slot 0 has its own icon layout.
    /// </summary>
    public int index;
    private CC_GameManager gamemanager;

    public Text txt_Name;
    public Text txt_MaxNum;
    public Text txt_CoinCost;
    public Image img_Icon;
    public Text txt_CardRarity;

    public GameObject panel_overLevel;
    public GameObject panel_card;
    public GameObject panel_soldout;

    /// <summary>
    /// Used only by slot 0: separate hero and weapon icon objects, found by name under img_Icon's
    /// parent and cached after the first lookup.
    /// </summary>
    GameObject Icon_H;
    GameObject Icon_W;

    /// <summary>
    /// Stores the manager and slot, fills the name and icon according to product type, then calls
    /// Refresh for stock, price and rarity.
    /// </summary>
    public void Initial(int indx, CC_GameManager gamemanager)
    {
        this.gamemanager = gamemanager;

        index = indx;

        if (index == 0)
        {
            // Slot 0 shows sold out and returns without calling Refresh when the player's cup tier
            // index is at or beyond the length of cupTies, or when the product ID is 0.
            if (PlayerSingleton.antiplayerbasedata.crrtcuptie >= gamemanager.cupTies.Length ||
                       CurrencySingleton.antiRandomProducts.randomProduct[indx].productID == 0)
            {
                if (panel_soldout)
                    panel_soldout.SetActive(true);
                return;
            }
            // Transform.Find searches only the direct children of the icon's parent.
            if (!Icon_W) Icon_W = img_Icon.transform.parent.Find("img_Icon_W").gameObject;
            if (!Icon_H) Icon_H = img_Icon.transform.parent.Find("img_Icon_H").gameObject;
        }

        if (CurrencySingleton.antiRandomProducts.randomProduct[indx].productType == DropType.HERO)
        {
            int hi = gamemanager.CharacterIndex_To_ListIndex((int)

                CurrencySingleton.antiRandomProducts.randomProduct[indx].productID);
            txt_Name.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[hi]._characterBase.FormalName);
            if (index == 0)
            {
                Icon_W.SetActive(false);
                Icon_H.SetActive(true);
                // img_Icon now points to the active child's Image, so later writes on slot 0 go to
                // that icon.
                img_Icon = Icon_H.GetComponent<Image>();
            }
            img_Icon.sprite = gamemanager.characters[hi]._characterBase.FullBodyIcon;
        }
        else if (CurrencySingleton.antiRandomProducts.randomProduct[indx].productType == DropType.WEAPON)
        {
            int wi = gamemanager.WeaponIndex_To_ListIndex(CurrencySingleton.antiRandomProducts.randomProduct[indx].productID);
            if (wi != -1)
            {
                txt_Name.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[wi]._weaponBase.FormalName);
                if (index == 0)
                {
                    Icon_H.SetActive(false);
                    Icon_W.SetActive(true);
                    img_Icon = Icon_W.GetComponent<Image>();
                }
                img_Icon.sprite = gamemanager.weapons[wi]._weaponBase.FullBodyIcon;
            }
        }
        else if (CurrencySingleton.antiRandomProducts.randomProduct[indx].productType == DropType.HERO_OUTLOOK)
        {
            // The hero ID is the first four decimal digits of the outlook product ID, e.g. 123405
            // gives "1234" and then 1234.
            int heroID = int.Parse(CurrencySingleton.antiRandomProducts.randomProduct[indx].productID.ToString().Substring(0, 4));
            int hi = gamemanager.CharacterIndex_To_ListIndex(heroID);
            int oi = gamemanager.OutlookIndex_To_ListIndex(heroID, CurrencySingleton.antiRandomProducts.randomProduct[indx].productID);
            // If the outlook is not found, the name and icon keep their previous values.
            if (oi != -1)
            {
                txt_Name.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[hi]._characterOutlook[oi].FormalName);
                img_Icon.sprite = gamemanager.characters[hi]._characterOutlook[oi].Avatar;
            }
        }

        Refresh();
    }

    /// <summary>
    /// Compares the shop's maxNum for this slot with the player's purchased count. At or above
    /// maxNum, the slot shows sold out and stops. Otherwise it shows the remaining stock and a
    /// price chosen by product type, indexed by the purchased count and colored by
    /// CurrencySingleton.ColorIfEnoughCoin.
    /// </summary>
    public void Refresh()
    {
        if (gamemanager.randomshop.productsInfoInShop[index].maxNum <= CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum)
        {
            if (txt_MaxNum)
                txt_MaxNum.text = "0";
            if (txt_CoinCost)
                txt_CoinCost.text = StrUtil.GetText(FileType.Common, "已卖光");
            if (panel_card)
            {
                panel_card.SetActive(false);
            }
            if (panel_soldout)
            {
                panel_soldout.SetActive(true);
            }
            return;
        }
        else
        {
            if (panel_card)
            {
                panel_card.SetActive(true);
            }
            if (panel_soldout)
            {
                panel_soldout.SetActive(false);
            }
        }
        if (txt_MaxNum)
            txt_MaxNum.text = "x " + (gamemanager.randomshop.productsInfoInShop[index].maxNum - 
                CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum).ToString();


        if (CurrencySingleton.antiRandomProducts.randomProduct[index].productType == DropType.HERO)
        {
            // The tier gap is written back into the shared product record, not only displayed.
            CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier = CheckOverLevel(true);

            //過等級
            if (panel_overLevel)
                panel_overLevel.SetActive(CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier > 0);

            if (txt_CoinCost)
            {
                // The price tables are indexed by how many were already bought, so each purchase
                // moves to the next price.
                int tempCoin = gamemanager.randomshop.randomShopBase.CoinCostForHero[CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum];
                //過等級費用
                if (CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier > 0)
                {
                    // The over-tier price is multiplied by the tier gap and the shop's multiplier,
                    // e.g. base 100, gap 2 and multiplier 3 give 600.
                    tempCoin = gamemanager.randomshop.randomShopBase.CoinCostForHero[CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum] * (int)CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier * gamemanager.randomshop.deltaCoinCostOnOverTierHeroCard;
                }
                txt_CoinCost.text = tempCoin.ToString();
                txt_CoinCost.color = CurrencySingleton.ColorIfEnoughCoin(tempCoin);
            }

            // The stored rarity number is cast to CardRarity and shown by its enum name.
            txt_CardRarity.text = ((CardRarity)(int)CurrencySingleton.antiRandomProducts.randomProduct[index].productRarity).ToString();
        }
        else if (CurrencySingleton.antiRandomProducts.randomProduct[index].productType == DropType.WEAPON)
        {
            CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier = CheckOverLevel(false);

            //過等級
            if (panel_overLevel)
                panel_overLevel.SetActive(CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier>0);

            if (txt_CoinCost)
            {
                int tempCoin = gamemanager.randomshop.randomShopBase.CoinCostForWeapon[CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum];
                //過等級費用
                if (CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier > 0)
                {
                    // Same rule as for heroes, using the weapon price table and the weapon
                    // multiplier.
                    tempCoin = gamemanager.randomshop.randomShopBase.CoinCostForWeapon[CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum] * (int)CurrencySingleton.antiRandomProducts.randomProduct[index].productOverCupTier *gamemanager.randomshop.deltaCoinCostOnOverTierWeaponCard ;
                }
                txt_CoinCost.text = tempCoin.ToString();
                txt_CoinCost.color = CurrencySingleton.ColorIfEnoughCoin(tempCoin);
            }

            txt_CardRarity.text = ((CardRarity)(int)CurrencySingleton.antiRandomProducts.randomProduct[index].productRarity).ToString();
        }
        else if (CurrencySingleton.antiRandomProducts.randomProduct[index].productType == DropType.HERO_OUTLOOK)
        {
            // The outlook price comes from one of three tables chosen by outlook rarity; any other
            // rarity leaves the cost text unchanged.
            if (CurrencySingleton.antiRandomProducts.randomProduct[index].productOutlookRarity == OutlookRarity.Default)
            {
                if (txt_CoinCost)
                {
                    txt_CoinCost.text = gamemanager.randomshop.randomShopBase.CoinCostForOutlookV1[CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum].ToString();
                    txt_CoinCost.color = CurrencySingleton.ColorIfEnoughCoin(gamemanager.randomshop.randomShopBase.CoinCostForOutlookV1[CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum]);
                }
            }
            else if (CurrencySingleton.antiRandomProducts.randomProduct[index].productOutlookRarity == OutlookRarity.R2)
            {
                if (txt_CoinCost)
                {
                    txt_CoinCost.text = gamemanager.randomshop.randomShopBase.CoinCostForOutlookV2[CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum].ToString();
                    txt_CoinCost.color = CurrencySingleton.ColorIfEnoughCoin(gamemanager.randomshop.randomShopBase.CoinCostForOutlookV2[CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum]);
                }
            }
            else if (CurrencySingleton.antiRandomProducts.randomProduct[index].productOutlookRarity == OutlookRarity.R3)
            {
                if (txt_CoinCost)
                {
                    txt_CoinCost.text = gamemanager.randomshop.randomShopBase.CoinCostForOutlookV3[CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum].ToString();
                    txt_CoinCost.color = CurrencySingleton.ColorIfEnoughCoin(gamemanager.randomshop.randomShopBase.CoinCostForOutlookV3[CurrencySingleton.antiRandomProducts.randomProduct[index].productPurchasedNum]);
                }
            }

            // The rarity label casts productRarity to OutlookRarity and shows the enum name.
            txt_CardRarity.text = ((OutlookRarity)(int)CurrencySingleton.antiRandomProducts.randomProduct[index].productRarity).ToString();
        }
    }
    /// <summary>
    /// Returns how many shared cup tiers the product sits above the player: the shared tier of the
    /// first cupTies entry whose unlock list holds the product ID, minus the player's current
    /// shared tier. E.g. required 4 with the player at 2 gives 2. A product found in no entry
    /// counts as required tier 0.
    /// </summary>
    int CheckOverLevel(bool hero)
    {

        if (hero)
        {
            int reqSharedCupTier = 0;
            for (int i = 0; i < gamemanager.cupTies.Length; ++i)
            {
                if (gamemanager.cupTies[i].UnlockHeroID.Contains((int)CurrencySingleton.antiRandomProducts.randomProduct[index].productID))
                {
                    reqSharedCupTier = gamemanager.cupTies[i].sharedCupTier;
                    break;
                }
            }
            int curencySharedTier = gamemanager.CupTier_To_SharedCupTier(PlayerSingleton.antiplayerbasedata.crrtcuptie);
            return reqSharedCupTier - curencySharedTier;
        }
        else
        {
            int reqSharedCupTier = 0;
            for (int i = 0; i < gamemanager.cupTies.Length; ++i)
            {
                if (gamemanager.cupTies[i].UnlockWeaponID.Contains((int)CurrencySingleton.antiRandomProducts.randomProduct[index].productID))
                {
                    reqSharedCupTier = gamemanager.cupTies[i].sharedCupTier;
                    break;
                }
            }
            int curencySharedTier = gamemanager.CupTier_To_SharedCupTier(PlayerSingleton.antiplayerbasedata.crrtcuptie);

            return reqSharedCupTier - curencySharedTier;
        }
    }
}
#region "隨機皮膚商店商品顯示"
/// <summary>
/// Shows one random skin product with its name, icon and price, the player's fragment progress
/// toward it, and whether it was bought.
/// </summary>
public class UIItem_RandomSkinShop : MonoBehaviour
{
    public  int index;
    public  Text txt_Name;
    public  Text txt_Cost;
    public  Image img_Icon;
    public  GameObject panel_SoldOut;
    public  Button buttonpurchase;

    public  Slider slider_FragmentSt;
    public  Text txt_FragmentSt;

    CC_GameManager gamemanager;
    
    /// <summary>
    /// Splits the product ID into a hero index (ID / 100) and an outlook entry, and reads the
    /// player's skin record at the position from OutlookIndex_To_ArrayListIndex. The texts and icon
    /// are filled only when the outlook is found; the sold-out panel and purchase button are set
    /// either way.
    /// </summary>
    public void Initial(int indx, CC_GameManager gamemanager)
    {

        int houtlookid = CurrencySingleton.antiRandomSkinProducts.randomProduct[indx].productID;
        int htmp = houtlookid / 100;
        int htmpIndex = gamemanager.OutlookIndex_To_ListIndex(htmp, houtlookid);
        int otmp = gamemanager.OutlookIndex_To_ArrayListIndex(houtlookid);
        if (htmpIndex != -1)
        {
            OutlookBase tmpOutlook = gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(htmp)]._characterOutlook[htmpIndex];

            txt_Name.text = StrUtil.GetText(FileType.HeroIntro, tmpOutlook.FormalName);
            img_Icon.sprite = tmpOutlook.Avatar;
            // Skin prices are read from currencyShopProducts starting at position 10, e.g. slot 2
            // uses entry 12.
            txt_Cost.text = gamemanager.currencyShopProducts[indx + 10].costNum.ToString();
            //碎片處理

            if ((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[otmp].lkd == (int)LockState.Unlock)
            {
                // An unlocked skin shows a full bar and an owned text instead of a fragment count.
                slider_FragmentSt.value = 1;
                txt_FragmentSt.text = StrUtil.GetText(FileType.Common, "已拥有");
            }
            else
            {
                // Fragment count out of 100, e.g. 35 fragments show the bar at 0.35 and "35/100".
                slider_FragmentSt.value = (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[otmp].cfgm / 100f;
                txt_FragmentSt.text = PlayerGameDataSingleton.antiplayergamedata_heroskin[otmp].cfgm.ToString() + "/100";
            }
        }

        if (panel_SoldOut)
            panel_SoldOut.SetActive(CurrencySingleton.antiRandomSkinProducts.randomProduct[indx].b_purchased);
        // A bought product disables its purchase button.
        if (buttonpurchase)
            buttonpurchase.interactable = !CurrencySingleton.antiRandomSkinProducts.randomProduct[indx].b_purchased;
    }
}
#endregion
