/*
 * Switches the shop window between seven sub-panels, showing one at a time under a localized
 * title. Every open method first hides all seven through CloseAllPanel, then sets txt_Title from
 * StrUtil.GetText and activates its own panel, so the last call wins. Start shows the random shop
 * by default. If ForceOpen or ForceOpenDiamondShop has already set b_forceopen, Start leaves that
 * choice alone, which lets a caller pick the first tab before Start runs.
 */
using Beebyte.Obfuscator;
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_ShopMain : MonoBehaviour
{
    public Text txt_Title;

    public GameObject panel_EggCamp;

    public GameObject panel_RandomShop;

    public GameObject panel_CurrencyShop;

    public UIPanel_HeroSkinShop panel_HeroSkinShop;

    public GameObject panel_Promotion;

    public GameObject panel_ChouDan;

    public GameObject panel_Discount;

    /// <summary>
    /// Set only by the forced-open entry points and not cleared in this class, so its sole effect
    /// is to stop Start from switching to the random shop.
    /// </summary>
    private bool b_forceopen;

    private void Start()
    {
        if (!b_forceopen)
        {
            BttnClick_OpenRandomShop();
        }
    }

    /// <summary>
    /// Indices 0 to 5 open the egg, currency, random, skin, slot and discount panels. Any other
    /// index opens nothing but still sets the flag, and the promotion panel has no index. sndindex
    /// is passed on as the hero id, so the default of 0 opens the skin shop without calling its
    /// ForceOpen.
    /// </summary>
    public void ForceOpen(int index, int sndindex = 0)
    {
        b_forceopen = true;
        if (index == 0)
        {
            BttnClick_OpenEggCamp();
        }
        else if (index == 1)
        {
            BttnClick_OpenCurrencyShop();
        }
        else if (index == 2)
        {
            BttnClick_OpenRandomShop();
        }
        else if (index == 3)
        {
            BttnClick_OpenHeroSkinShop(sndindex);
        }
        else if (index == 4)
        {
            BttnClick_OpenChouDan();
        }
        else if (index == 5)
        {
            BttnClick_OpenDiscount();
        }
    }

    public void ForceOpenDiamondShop()
    {
        b_forceopen = true;
        BttnClick_OpenCurrencyShop();
    }

    /// <summary>
    /// Every panel field is dereferenced, so all seven must be assigned or any open call throws
    /// before its own panel is shown.
    /// </summary>
    private void CloseAllPanel()
    {
        panel_EggCamp.SetActive(false);
        panel_RandomShop.SetActive(false);
        panel_CurrencyShop.SetActive(false);
        panel_HeroSkinShop.gameObject.SetActive(false);
        panel_Promotion.SetActive(false);
        panel_ChouDan.SetActive(false);
        panel_Discount.SetActive(false);
    }

    [SkipRename]
    public void BttnClick_OpenEggCamp()
    {
        CloseAllPanel();
        txt_Title.text = StrUtil.GetText(FileType.Common, "蛋蛋商店");
        panel_EggCamp.SetActive(true);
    }

    [SkipRename]
    public void BttnClick_OpenRandomShop()
    {
        CloseAllPanel();
        txt_Title.text = StrUtil.GetText(FileType.Common, "随机商店");
        panel_RandomShop.SetActive(true);
    }

    [SkipRename]
    public void BttnClick_OpenCurrencyShop()
    {
        CloseAllPanel();
        txt_Title.text = StrUtil.GetText(FileType.Common, "钻石商店");
        panel_CurrencyShop.SetActive(true);
    }

    /// <summary>
    /// A hero id of 0 opens the skin shop without calling its ForceOpen. Called with no argument,
    /// it forwards 1001.
    /// </summary>
    [SkipRename]
    public void BttnClick_OpenHeroSkinShop(int heroid = 1001)
    {
        CloseAllPanel();
        txt_Title.text = StrUtil.GetText(FileType.Common, "皮肤商店");
        panel_HeroSkinShop.gameObject.SetActive(true);
        if (heroid != 0)
        {
            panel_HeroSkinShop.ForceOpen(heroid);
        }
    }

    [SkipRename]
    public void BttnClick_OpenPromotion()
    {
        CloseAllPanel();
        txt_Title.text = StrUtil.GetText(FileType.Common, "促销热卖");
        panel_Promotion.SetActive(true);
    }

    [SkipRename]
    public void BttnClick_OpenChouDan()
    {
        CloseAllPanel();
        txt_Title.text = StrUtil.GetText(FileType.Common, "老虎机");
        panel_ChouDan.SetActive(true);
    }

    [SkipRename]
    public void BttnClick_OpenDiscount()
    {
        CloseAllPanel();
        txt_Title.text = StrUtil.GetText(FileType.Common, "促销、优惠");
        panel_Discount.SetActive(true);
    }

    [SkipRename]
    public void BttnClick_RefreshTips()
    {
        MenuTips.RefreshTips();
    }
}
