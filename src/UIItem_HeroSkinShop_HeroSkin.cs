/*
 * Fills one tile of the hero skin shop from an OutlookBase and the player's saved skin record, and
 * forwards taps on the tile to UIPanel_HeroSkinShop.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
public class UIItem_HeroSkinShop_HeroSkin : MonoBehaviour
{
    public int skinId;
    public Image img_Icon;
    public Text txt_Name;
    public Text txt_Rarity;
    public Text txt_Cards;
    public Text txt_Cost;
    public Slider slider_Cards;
    public GameObject panel_Selected;
    public GameObject panel_purchase;
    private UIPanel_HeroSkinShop m_MainPanel;
    
    public void Initial(UIPanel_HeroSkinShop mainpanel, OutlookBase outlookbase, CC_GameManager gamemanager)
    {
        int i_outlookindex = gamemanager.OutlookIndex_To_ArrayListIndex(outlookbase.ID);
        this.m_MainPanel = mainpanel;
        this.skinId = outlookbase.ID;
        this.img_Icon.sprite = outlookbase.Avatar;
        this.txt_Name.text = StrUtil.GetText(FileType.HeroIntro, outlookbase.FormalName);
        this.txt_Rarity.text = outlookbase.outlookRarity.ToString();
        // Progress uses a fixed denominator of 100, so a cfgm of 40 shows "40/100" and a slider
        // value of 0.4.
        this.txt_Cards.text = PlayerGameDataSingleton.antiplayergamedata_heroskin[i_outlookindex].cfgm + "/100";
        this.slider_Cards.value = (float)PlayerGameDataSingleton.antiplayergamedata_heroskin[i_outlookindex].cfgm / 100f;
        // The purchase panel appears only while lkd is 0. Its price is the diamond cost of the
        // outlook list entry for this skin's rarity.
        this.panel_purchase.SetActive((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[i_outlookindex].lkd == 0);
        this.txt_Cost.text = gamemanager.outlooklists[gamemanager.OutlookRarity_To_ListIndex(outlookbase.outlookRarity)].unlockCost.diamondCost.ToString();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_SelectSkin()
    {
        this.m_MainPanel.ChangeHeroOutlook(this);
    }

    /// <summary>
    /// Selects this tile on the panel before calling purchase, so the purchase step runs with this
    /// skin already chosen.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_PurchaseSkin()
    {
        this.m_MainPanel.ChangeHeroOutlook(this);
        this.m_MainPanel.BttnClick_PurchaseOutlook();
    }
}
