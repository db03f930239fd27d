/*
 * Drives one skin card in a hero's skin list by reading the player's saved skin record from
 * PlayerGameDataSingleton.antiplayergamedata_heroskin. That record decides which of the fragment
 * bar, use, preview, upgrade and recycle controls appear. Initial must run first, because it
 * records the tweener's resting pose, the skin and the owning panel that Refresh and the button
 * handlers rely on. Refresh takes the hero's currently chosen skin ID and marks this card selected
 * when that ID equals its own. The button handlers change the skin record, send it with
 * WriteSkinInfo and redraw the card.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using CydaLin;
public class UIItem_HeroOutlook : MonoBehaviour
{
    /// <summary>
    /// Resting local pose of the tweened child, captured in Initial and compared in Refresh to see
    /// whether the card sits at rest.
    /// </summary>
    public Vector3 initialPos;
    public Quaternion initialRot;
    public Text txt_Name;
    public Image img_Icon;
    public Slider slider_CrrtFragmentState;
    public Text txt_CrrtFragmentState;
    public Text txt_Rarity;
    public GameObject CrrtUpgradeStatus;
    public Text txt_CrrtUpgradeStatus;
    public Tweener tweener;
    public GameObject selected;
    public GameObject upgradeButton;
    public GameObject PreviewButton;
    public GameObject UseButton;
    public GameObject RecycleButton;
    public Text txt_ExtraCardToRecycle;
    private OutlookBase m_outlook;
    /// <summary>
    /// Index of this card's skin in the saved skin array. It is set whenever Refresh finds the hero
    /// and is read by every button handler.
    /// </summary>
    private int heroskinarraylistindex;
    private UIPanel_AllCharacterList panelMain;
    /// <summary>
    /// Fragments needed to unlock this skin, taken from the unlock cost of the outlook list entry
    /// for its rarity.
    /// </summary>
    private ObscuredInt fragmentCostToUnlock;
    
    public void Initial(int crrtoutlookid, OutlookBase outlook, UIPanel_AllCharacterList panelmain)
    {
        this.initialPos = this.tweener.transform.localPosition;
        this.initialRot = this.tweener.transform.localRotation;
        this.m_outlook = outlook;
        this.panelMain = panelmain;
        this.Refresh(crrtoutlookid);
    }
    
    /// <summary>
    /// crrtoutlookid is the hero's current skin, not necessarily this card's. The hero comes from
    /// its hundreds, so 1203 gives hero 12.
    /// </summary>
    public void Refresh(int crrtoutlookid)
    {
        int i_characterlistindex = this.panelMain.gamemanager.CharacterIndex_To_ListIndex(crrtoutlookid / 100);
        int i_characterallarraylistindex = this.panelMain.gamemanager.CharacterIndex_To_ArrayListIndex(crrtoutlookid / 100);
        if (i_characterlistindex != -1)
        {
            int i_skinpropslistindex = this.panelMain.gamemanager.OutlookIndex_To_ListIndex(crrtoutlookid / 100, crrtoutlookid);
            this.heroskinarraylistindex = this.panelMain.gamemanager.OutlookIndex_To_ArrayListIndex(this.m_outlook.ID);
            // When the current skin is not among the hero's outlooks, the else branch below resets
            // it to the hero's first skin and redraws.
            if (i_skinpropslistindex != -1)
            {
                this.fragmentCostToUnlock = this.panelMain.gamemanager.outlooklists[this.panelMain.gamemanager.OutlookRarity_To_ListIndex(this.m_outlook.outlookRarity)].unlockCost.fragmentCost;
                this.txt_Name.text = StrUtil.GetText(FileType.HeroIntro, this.m_outlook.FormalName);
                this.img_Icon.sprite = this.m_outlook.Avatar;
                this.txt_Rarity.text = this.m_outlook.outlookRarity.ToString();
                // When lkd is 0 the text reads cfgm over the cost: 30 of 50 gives "30/50" and a
                // slider value of 0.6. When lkd is 1 the text is empty.
                this.txt_CrrtFragmentState.text = (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].lkd == 1 ? string.Empty : (PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cfgm + "/" + this.fragmentCostToUnlock);
                this.slider_CrrtFragmentState.value = (float)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cfgm * 1f / (float)this.fragmentCostToUnlock;
                // The upgrade status object shows only when lkd is 1 and the rarity's numeric
                // value is not 0.
                if ((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].lkd == 1 && (int)this.m_outlook.outlookRarity != 0)
                {
                    this.CrrtUpgradeStatus.SetActive(true);
                    this.txt_CrrtUpgradeStatus.text = string.Empty;
                }
                else
                {
                    this.CrrtUpgradeStatus.SetActive(false);
                }
                // Recycling is offered only when lkd is 1 and cfgm is above 0, and the label shows
                // that cfgm count.
                this.RecycleButton.SetActive((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cfgm > 0 && (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].lkd == 1);
                this.txt_ExtraCardToRecycle.text = PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cfgm.ToString();
                this.selected.SetActive(crrtoutlookid == this.m_outlook.ID);
                // The tweener is enabled when selection and position disagree: either an
                // unselected card is away from its resting position, or the selected card is still
                // at it.
                if (crrtoutlookid != this.m_outlook.ID)
                {
                    if (this.tweener.transform.localPosition != this.initialPos)
                    {
                        this.tweener.enabled = true;
                    }
                }
                else if (this.tweener.transform.localPosition == this.initialPos)
                {
                    this.tweener.enabled = true;
                }
                // With lkd 1 the fragment bar and preview hide, and Use appears unless this skin
                // is already the current one.
                if ((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].lkd == 1)
                {
                    this.slider_CrrtFragmentState.gameObject.SetActive(false);
                    if (crrtoutlookid == this.m_outlook.ID)
                    {
                        this.UseButton.SetActive(false);
                    }
                    else
                    {
                        this.UseButton.SetActive(true);
                    }
                    this.PreviewButton.SetActive(false);
                    // Upgrade needs a battle requirement for the current clvl: the array must be
                    // long enough, the entry nonzero and cbtln at least that entry. For example,
                    // requirements {5,10,0} with clvl 1 and cbtln 12 show the button, while clvl 2
                    // hides it.
                    if (this.m_outlook.upgradableRequestBattleNum != null && this.m_outlook.upgradableRequestBattleNum.Length > (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].clvl && this.m_outlook.upgradableRequestBattleNum[(int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].clvl] != 0 && (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cbtln >= this.m_outlook.upgradableRequestBattleNum[(int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].clvl])
                    {
                        this.upgradeButton.SetActive(true);
                    }
                    else
                    {
                        this.upgradeButton.SetActive(false);
                    }
                }
                else
                {
                    this.slider_CrrtFragmentState.gameObject.SetActive(true);
                    this.UseButton.SetActive(false);
                    this.PreviewButton.SetActive(true);
                    // With lkd 0 the same button appears once cfgm reaches the fragment cost,
                    // which BttnClick_Upgrade then spends.
                    if ((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cfgm >= (int)this.fragmentCostToUnlock)
                    {
                        this.upgradeButton.SetActive(true);
                    }
                    else
                    {
                        this.upgradeButton.SetActive(false);
                    }
                }
            }
            else
            {
                // The hero's cOlkIdx is reset to its character index times 100 plus 1 and sent
                // with WriteHeroInfo. Refresh then runs again with that ID.
                PlayerGameDataSingleton.antiplayergamedata_hero[i_characterallarraylistindex].cOlkIdx = (ObscuredInt)(this.panelMain.gamemanager.characters[i_characterlistindex]._characterIndex * 100 + 1);
                this.panelMain.gamemanager.rabbitmqclientmanager.WriteHeroInfo((int)PlayerGameDataSingleton.antiplayergamedata_hero[i_characterallarraylistindex].id, (bool)PlayerGameDataSingleton.antiplayergamedata_hero[i_characterallarraylistindex].unlckd, (int)PlayerGameDataSingleton.antiplayergamedata_hero[i_characterallarraylistindex].clvl, (int)PlayerGameDataSingleton.antiplayergamedata_hero[i_characterallarraylistindex].cfgm, (int)PlayerGameDataSingleton.antiplayergamedata_hero[i_characterallarraylistindex].cOlkIdx, (int)PlayerGameDataSingleton.antiplayergamedata_hero[i_characterallarraylistindex].usdN);
                this.Refresh((int)PlayerGameDataSingleton.antiplayergamedata_hero[i_characterallarraylistindex].cOlkIdx);
            }
        }
    }

    /// <summary>
    /// Acts only when lkd is 0 and cfgm covers the cost. It spends the fragments, sets lkd to 1 and
    /// clvl to 0, reports the event, sends the record and checks achievements 51 to 55. The panel
    /// and this card are refreshed either way, and Refresh gets this card's own ID, so the card
    /// draws as selected.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Upgrade()
    {
        if ((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].lkd == 0)
        {
            if ((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cfgm >= (int)this.fragmentCostToUnlock)
            {
                PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cfgm -= this.fragmentCostToUnlock;
                PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].lkd = 1;
                PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].clvl = 0;
                this.panelMain.gamemanager.trackingManager.CustomEvent_SkinNum(StrUtil.GetText(FileType.HeroIntro, this.m_outlook.FormalName));
                this.panelMain.gamemanager.rabbitmqclientmanager.WriteSkinInfo((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].ID, (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].lkd, (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].clvl, (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cbtln, (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cfgm);
                AchievementSingleton.Check_Achievement_51_to_55(this.panelMain.gamemanager);
            }
        }
        this.panelMain.ForceRefresh();
        this.panelMain.ForceRefreshUpgradeButton();
        this.Refresh(this.m_outlook.ID);
    }

    /// <summary>
    /// Hands the panel this skin's ID together with whether lkd is 1.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_SelectAnOutlook()
    {
        this.panelMain.SelectAnOutlook(this.m_outlook.ID, (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].lkd == 1);
    }

    /// <summary>
    /// The count is read before cfgm is zeroed, so the panel's recycle calculation, anchored at the
    /// count label, gets the old amount. The card is redrawn and the record sent only after the
    /// reset.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Recycle()
    {
        if ((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cfgm > 0 && (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].lkd == 1)
        {
            int i_num = (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cfgm;
            this.panelMain.CaculateRecycleCards(DropType.HERO_OUTLOOK, i_num, this.txt_ExtraCardToRecycle.transform);
            PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cfgm = 0;
            this.Refresh((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].ID);
            this.panelMain.gamemanager.rabbitmqclientmanager.WriteSkinInfo((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].ID, (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].lkd, (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].clvl, (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cbtln, (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[this.heroskinarraylistindex].cfgm);
        }
    }
}
