/*
 * Drives the hero roster popup. It builds one card per character from the game manager, shows the
 * selected hero's 3D model, stats, skins and recommended weapons, and handles unlocking, levelling
 * up, choosing skins and recycling surplus fragments. Hero progress lives in
 * PlayerGameDataSingleton.antiplayergamedata_hero, reached through the manager's index helpers,
 * and every change is written back through rabbitmqclientmanager. A level-up goes from
 * Bttn_HeroLevelUp through a cost popup to OnDiamondCoinCostSuccess and PurchaseSuccess, and ends
 * in OnWriteHeroInfo_Success or OnWriteHeroInfo_Failed when the write returns. SelectAnOutlook
 * indexes the skin items that RefreshHeroAttribute creates, so a hero must be shown before a skin
 * is selected.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Implements IUpdateBaseInfo and IWriteHeroInfo so the panel can register itself on
/// rabbitmqclientmanager and receive the result callbacks near the end of the class.
/// CurrencyChangeBase supplies the coin-cost and shop hooks that are overridden in the Open shop
/// region.
/// </summary>
public class UIPanel_AllCharacterList : CurrencyChangeBase, IUpdateBaseInfo, IWriteHeroInfo
{
    /// <summary>
    /// Popup that Bttn_WantToLevelUp closes once the cup tier panel has been opened.
    /// </summary>
    public Popup m_pop;
    /// <summary>
    /// Popup prefabs opened through UIMethods.OpenPopUp_Tips: the first asks the player to confirm
    /// a coin spend, and the second is tips_notEnoughCoin, which reports too few coins.
    /// </summary>
    public GameObject panel_confirmCost;
    public GameObject tips_notEnoughCoin;
    /// <summary>
    /// Popup prefab for the cup tier panel, which Bttn_WantToLevelUp scrolls to the tier tied to
    /// the current hero.
    /// </summary>
    public GameObject panel_CupInfo;
    /// <summary>
    /// ShowDetailAfterSelectHero hides this panel when the character has no prefab, so that only
    /// the placeholder object temp stays visible.
    /// </summary>
    [Header("------------------ 当出现“敬请期待”的时候，隐藏全部英雄的信息---------------"), SerializeField]
    public GameObject panel_HeroInfo;
    /// <summary>
    /// Holds every detail-view widget that RefreshHeroAttribute and RefreshAllHeroList write into.
    /// Many of its members are optional and are null-checked before use, while panel_Locked,
    /// txt_UnlockSt, img_UpgradableFX and heroLevelUpBttn are used without a check.
    /// </summary>
    public HeroAttributeBase heroAttributeBase;
    /// <summary>
    /// Its target transform parents the spawned hero model, and its crrtHeroModel field is the
    /// model that SelectAnOutlook reskins.
    /// </summary>
    public UIPanel_HeroSpin Model_HeroSpin;
    [Header("敬请期待"), SerializeField]
    public GameObject temp;
    public Image img_HeroSelectedIcon;

    /// <summary>
    /// Inactive template that is cloned once for each skin of the hero on display. The clones go
    /// under the template's parent.
    /// </summary>
    [Header("------------------ 英雄服装显示---------------"), SerializeField]
    public UIItem_HeroOutlook outlookItemBase;

    /// <summary>
    /// Live skin items for the current hero, in the same order as the character's _characterOutlook
    /// array. SelectAnOutlook relies on that order and that count.
    /// </summary>
    List<UIItem_HeroOutlook> outlookitemlist;
    public RectTransform content;
    /// <summary>
    /// Size of content captured in Inz. Its width is used as the width of one skin slot when the
    /// scroll content is resized.
    /// </summary>
    Vector2 contentSize;
    /// <summary>
    /// Tween that is replayed by setting enabled each time b_switcherShow flips.
    /// </summary>
    public CydaLin.Tweener panelFX_PreviewHeroOutlook;

    /// <summary>
    /// Inactive template cloned for each recommended weapon of the hero on display.
    /// </summary>
    [Header("------------------ 英雄推荐武器显示---------------"), SerializeField]
    public UIScrollItem_SelectWeapon weaponItemBase;

    /// <summary>
    /// Recommended weapon items for the current hero. They are destroyed and rebuilt on every
    /// RefreshHeroAttribute.
    /// </summary>
    List<UIScrollItem_SelectWeapon> recomWPitemlist;

    /// <summary>
    /// Switched on, with its particles played, after a level-up write succeeds.
    /// ShowDetailAfterSelectHero switches it off and stops the particles.
    /// </summary>
    [Header("------------------ 英雄升级特效---------------"), SerializeField]
    public GameObject VFX_LevelUp;

    [Header("------------------ 英雄换服装特效---------------"), SerializeField]
    public GameObject VFX_ChangeSkin;

    [Header("------------------ 英雄底下信息栏---------------"), SerializeField]
    public GameObject button_Basic;
    public GameObject button_Intro;
    public GameObject button_Recover;
    public GameObject button_IwantToLevelUp;
    /// <summary>
    /// Tween played when a skin purchase is tried on a hero that is still locked.
    /// </summary>
    public CydaLin.Tweener tweener_PleaseUnlockHeroFirst;
    public GameObject panel_ConfirmPurchaseOutlook;
    public GameObject panel_ShopMain;
    public GameObject button_PurchaseOutlook;
    public Text txt_CostPurchseOutlook;
    public Text txt_SkinName;
    public GameObject panel_Basic;
    public GameObject panel_Intro;
    public GameObject anim_AddCoin;

    /// <summary>
    /// Fixed set of keyword badges. RefreshHeroAttribute compares each badge's index field with the
    /// character's keyword enum values to decide whether it shows.
    /// </summary>
    public UIScrollItem_SelectWeapon[] heroKeyWords;

    /// <summary>
    /// Particle systems under the two effect roots, cached once in Inz so they can be played and
    /// stopped without searching again.
    /// </summary>
    ParticleSystem[] lvlUpParticles;
    ParticleSystem[] ChangeSkinParticles;
    /// <summary>
    /// Coin price and fragment cost worked out by Bttn_HeroLevelUp. They are kept as fields because
    /// the confirmation popup sits between that method and PurchaseSuccess, which spends them.
    /// </summary>
    ObscuredInt coinCost = 0;
    ObscuredInt deltaFragment = 0;
    /// <summary>
    /// ID of the hero in the detail view. Update and RefreshAllHeroList compare every card's ID
    /// with it to mark the selection.
    /// </summary>
    int crrtHeroID;
    /// <summary>
    /// Position in heroItemList, stepped by the next and previous buttons.
    /// </summary>
    int crrtHeroListIndex;
    /// <summary>
    /// Skin ID currently applied to the displayed model. It is seeded from save data when a hero is
    /// shown and changed by SelectAnOutlook.
    /// </summary>
    int crrtHeroOutlookID;

    /// <summary>
    /// initialized guards the one-time setup in Inz, while initial makes Initial ignore any call
    /// after the first.
    /// </summary>
    bool initialized;
    bool initial;

    /// <summary>
    /// Hides the tutorial hand, then shows the hero with ID 1001 as the first selection.
    /// </summary>
    void Start()
    {
        guide_hand.SetActive(false);
        Initial(1001);
    }

    /// <summary>
    /// Runs once. The cards are built through RefreshAllHeroList, and then the requested hero is
    /// shown in the detail view.
    /// </summary>
    public void Initial(int heroid)
    {
        if (initial)
        {
            return;
        }
        // Must be read before the first RefreshHeroAttribute, because that method resizes the bars
        // based on this stored width. Mathf.Abs keeps the width positive when the rect's sizeDelta
        // is negative, as stretched rects can have.
        initialSliderWidth = Mathf.Abs(initialSlider.sizeDelta.x);
        RefreshAllHeroList();
        crrtHeroListIndex = 0;
        ShowDetailAfterSelectHero(heroid);

        initial = true;
    }

    /// <summary>
    /// Inactive card template that Inz clones once per character.
    /// </summary>
    public UIScrollItem_SelectWeapon heroItemCopy;

    /// <summary>
    /// Cards in the same order as gamemanager.characters. Each card's index field stores its
    /// position, which BttnClick_OpenHeroPanel copies into crrtHeroListIndex.
    /// </summary>
    private List<UIScrollItem_SelectWeapon> heroItemList;

    /// <summary>
    /// Re-marks the selected card every frame, so the highlight follows crrtHeroID whichever method
    /// changed it.
    /// </summary>
    void Update()
    {
        if (heroItemList != null && heroItemList.Count > 0)
        {
            for (int i = 0; i < heroItemList.Count; i++)
            {
                heroItemList[i].select.SetActive(crrtHeroID == heroItemList[i].ID);
            }
        }
    }
    /// <summary>
    /// Public hook that rebuilds every card from the current save data.
    /// </summary>
    public void ForceRefresh()
    {
        RefreshAllHeroList();
    }
    /// <summary>
    /// Public hook that re-evaluates, through MenuTips, the level-up button and, when present, the
    /// skin-unlock button for the current hero, without redrawing the rest of the view.
    /// </summary>
    public void ForceRefreshUpgradeButton()
    {
        bool isShowBttn = MenuTips.ShowHeroTip(crrtHeroID, gamemanager);
        heroAttributeBase.heroLevelUpBttn.SetActive(isShowBttn);

        bool isShowBttn2 = MenuTips.ShowHeroOutlookTip(crrtHeroID, gamemanager);
        if (heroAttributeBase.heroOutlookUnlockBttn)
        {
            heroAttributeBase.heroOutlookUnlockBttn.SetActive(isShowBttn2);
        }
    }
    /// <summary>
    /// Re-applies the current skin through SelectAnOutlook with unlocked false. That replays the
    /// skin effect and refreshes the skin items and purchase button, but writes nothing to the
    /// server. The heroid argument is not read.
    /// </summary>
    public void ForceRefreshHeroAttribute(int heroid)
    {
        SelectAnOutlook(crrtHeroOutlookID, false);
    }

    UIScrollItem_SelectWeapon[] items;
    [HideInInspector]
    public CC_GameManager gamemanager;
    /// <summary>
    /// Reference bar whose full width, stored in initialSliderWidth, is the 100 percent length for
    /// every attribute bar.
    /// </summary>
    public RectTransform initialSlider;
    float initialSliderWidth;
    /// <summary>
    /// Tutorial pointer. It is shown over the level-up button during the Guide4_Upgrade step and
    /// hidden again in PurchaseSuccess.
    /// </summary>
    public GameObject guide_hand;
    /// <summary>
    /// Save-array index of the hero last written by PurchaseSuccess. The write callbacks read it
    /// because they take no arguments.
    /// </summary>
    int writeheroinfo_listindex;
    /// <summary>
    /// True while the preview tween is in the state used for skins whose ID ends above 01, as set
    /// in SelectAnOutlook. RefreshHeroAttribute flips it back when a hero is shown.
    /// </summary>
    bool b_switcherShow;

    /// <summary>
    /// One-time setup, reached from RefreshAllHeroList. It clones one card per character, caches
    /// particle systems, creates the skin and weapon lists, opens the basic tab and records the
    /// skin slot size.
    /// </summary>
    void Inz()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        // Re-evaluates the hero-related achievements against the current save data before the list
        // is built. PurchaseSuccess repeats the check after an unlock.
        AchievementSingleton.Check_Achievement_56_to_59(gamemanager);

        heroItemList = new List<UIScrollItem_SelectWeapon>();
        for (int i = 0; i < gamemanager.characters.Count; i++)
        {
            // Clones go under the template's parent with worldPositionStays false, so they take
            // the layout group's local placement.
            UIScrollItem_SelectWeapon newHero_Scroll = Instantiate(heroItemCopy, heroItemCopy.transform.parent, false);
            newHero_Scroll.gameObject.SetActive(true);
            newHero_Scroll.name = "heroItem_" + gamemanager.characters[i]._characterIndex;
            newHero_Scroll.ID = gamemanager.characters[i]._characterIndex;
            // The locked overlay and level-up tip are found by child name. If either child is
            // missing, Find returns null and reading gameObject throws.
            newHero_Scroll.block = newHero_Scroll.transform.Find("LockedPanel").gameObject;
            newHero_Scroll.upgrade = newHero_Scroll.transform.Find("LevelUpTip").gameObject;
            // Remembers the card's position so that clicking it can sync crrtHeroListIndex for the
            // next and previous buttons.
            newHero_Scroll.index = i;

            // Shows the free badge only on the card whose ID equals the player's claimed free hero
            // ID.
            newHero_Scroll.free.SetActive(PlayerGameDataSingleton.antiUserClaimInfo.freeId == newHero_Scroll.ID);

            newHero_Scroll.img_Icon.sprite = gamemanager.characters[i]._characterBase.Avatar;

            // The level label is optional. It shows the 1-based level for unlocked heroes, so clvl
            // 0 reads "1", and it is blank while the hero is locked.
            if (newHero_Scroll.txt_Level)
            {
                int arrayListIndex = gamemanager.CharacterIndex_To_ArrayListIndex(
                    gamemanager.characters[i]._characterIndex);
                newHero_Scroll.txt_Level.text = PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd ?
                    ((int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl + 1).ToString() :
                    string.Empty;
            }

            newHero_Scroll.img_SelectIcon.sprite = gamemanager.characters[i]._characterBase.Icon;

            heroItemList.Add(newHero_Scroll);
        }

        // Both effect roots are optional, and the particle arrays stay null when a root is
        // missing. The play and stop loops check for that.
        if (VFX_LevelUp)
        {
            lvlUpParticles = VFX_LevelUp.GetComponentsInChildren<ParticleSystem>();
        }

        if (VFX_ChangeSkin)
        {
            ChangeSkinParticles = VFX_ChangeSkin.GetComponentsInChildren<ParticleSystem>();
        }

        outlookitemlist = new List<UIItem_HeroOutlook>();
        recomWPitemlist = new List<UIScrollItem_SelectWeapon>();

        // Opens the basic tab first, so the intro tab starts hidden.
        BttnClick_OpenPanelBasic();

        contentSize = content.sizeDelta;

        initialized = true;

    }

    /// <summary>
    /// Updates every card from save data. It also drives the shared status widgets for the selected
    /// hero, so it resets panel_Locked and txt_UnlockSt first and lets the selected card's branch
    /// turn them back on.
    /// </summary>
    void RefreshAllHeroList()
    {
        if (!initialized)
        {
            Inz();
        }
        heroAttributeBase.panel_Locked.SetActive(false);
        heroAttributeBase.txt_UnlockSt.gameObject.SetActive(false);
        heroAttributeBase.img_UpgradableFX.gameObject.SetActive(true);
        for (int i = 0; i < heroItemList.Count; i++)
        {
            // Two lookups are needed: listIndex points into gamemanager.characters for static
            // config, and arrayListIndex points into the save array. A listIndex of -1 skips the
            // card without touching it.
            int listIndex = gamemanager.CharacterIndex_To_ListIndex(
                heroItemList[i].ID);
            int arrayListIndex = gamemanager.CharacterIndex_To_ArrayListIndex(
                heroItemList[i].ID);

            if (listIndex != -1)
            {
                // A negative fragment count is repaired by giving back levels. Each step adds the
                // fragment cost of the current level and drops one level. For example, clvl 3,
                // cfgm -5 and _characterUpgrade[3].fragmentNum 20 give cfgm 15 and clvl 2, which
                // ends the loop.
                if (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm < 0)
                {
                    while (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm < 0 &&
                        PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl > 0)
                    {
                        PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm +=
                            gamemanager.characters[listIndex]._characterUpgrade[PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl].fragmentNum;
                        PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl -= 1;
                    }
                    // If level 0 is reached and fragments are still negative, the hero is locked
                    // again and its fragments are set to 0.
                    if (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl == 0 &&
                        PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm < 0)
                    {
                        PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd = false;
                        PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm = 0;
                    }

                    // The repaired record is written with iWriteHeroInfo cleared, so this panel is
                    // not set as the receiver for this write, unlike in PurchaseSuccess.
                    gamemanager.rabbitmqclientmanager.iWriteHeroInfo = null;
                    gamemanager.rabbitmqclientmanager.WriteHeroInfo(
                        heroItemList[i].ID,
                        PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd,
                        PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl,
                        PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm,
                        PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cOlkIdx,
                        PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].usdN);
                }

                int level = PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl;

                // Card children are located by path under the card transform. The prefab must keep
                // these names, or Find returns null and GetComponent throws.
                heroItemList[i].transform.
                    Find("Name").GetComponent<Text>().text =
                    StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[listIndex]._characterBase.FormalName);
                heroItemList[i].transform.
                    Find("Image_V/Text_V").GetComponent<Text>().text =
                    gamemanager.characters[listIndex]._characterCardRarity.ToString();
                heroItemList[i].transform.
                    Find("CurrentLevelGrp/CurrentLevel").GetComponent<Text>().text =
                    (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl + 1).ToString();
                // The card's tip shows when either a level-up or a skin unlock is available for
                // that hero.
                heroItemList[i].upgrade.SetActive(
                    MenuTips.ShowHeroTip(heroItemList[i].ID, gamemanager) ||
                    MenuTips.ShowHeroOutlookTip(heroItemList[i].ID, gamemanager)
                    );
                heroItemList[i].select.SetActive(crrtHeroID == heroItemList[i].ID);

                // Unlocked heroes lose the lock overlay, and their bar tracks progress toward the
                // next level.
                if (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd)
                {
                    heroItemList[i].block.SetActive(false);

                    // Below the last level, the bar shows fragments against the next level's cost.
                    // For example, cfgm 15 against _characterUpgrade[level + 1].fragmentNum 20
                    // gives a value of 0.75 and the text "15 / 20".
                    if (level < gamemanager.characters[listIndex]._characterUpgrade.Length - 1)
                    {
                        heroItemList[i].transform.
                        Find("SliderFragment").GetComponent<Slider>().value =
                        (float)PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm /
                        (float)gamemanager.characters[listIndex]._characterUpgrade[level + 1].fragmentNum;
                        heroItemList[i].transform.
                        Find("SliderFragment/FragmentSt").GetComponent<Text>().text =
                        PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm.ToString() + " / " +
                        gamemanager.characters[listIndex]._characterUpgrade[level + 1].fragmentNum.ToString();

                        // Only the selected hero's card may set the shared status text, here in
                        // green, once its fragments cover the next level.
                        if (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm >=
                            gamemanager.characters[listIndex]._characterUpgrade[level + 1].fragmentNum
                            && crrtHeroID == heroItemList[i].ID)
                        {
                            heroAttributeBase.txt_UnlockSt.gameObject.SetActive(true);
                            heroAttributeBase.txt_UnlockSt.text = StrUtil.GetText(FileType.Common, "可升级");
                            heroAttributeBase.txt_UnlockSt.color = Color.green;
                        }
                    }
                    else
                    {
                        // At the last level the bar is pinned full and the localized max-level
                        // text replaces the count. For the selected hero the upgrade glow is
                        // hidden and the status turns red.
                        heroItemList[i].transform.
                        Find("SliderFragment").GetComponent<Slider>().value = 1;
                        heroItemList[i].transform.
                        Find("SliderFragment/FragmentSt").GetComponent<Text>().text = StrUtil.GetText(FileType.Common, "满级");

                        if (crrtHeroID == heroItemList[i].ID)
                        {
                            heroAttributeBase.txt_UnlockSt.gameObject.SetActive(true);
                            heroAttributeBase.txt_UnlockSt.text = StrUtil.GetText(FileType.Common, "满级");
                            heroAttributeBase.img_UpgradableFX.gameObject.SetActive(false);
                            heroAttributeBase.txt_UnlockSt.color = Color.red;
                        }

                    }

                }
                else
                {
                    // Locked heroes keep the overlay, and their bar measures fragments against the
                    // unlock cost instead of a level cost.
                    heroItemList[i].block.SetActive(true);

                    // With enough fragments to unlock, the selected hero gets the green status
                    // text. Otherwise the shared locked panel is shown for it.
                    if (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm >=
                        gamemanager.characters[listIndex]._characterUnlockCost.fragmentNum)
                    {
                        if (crrtHeroID == heroItemList[i].ID)
                        {
                            heroAttributeBase.txt_UnlockSt.gameObject.SetActive(true);
                            heroAttributeBase.txt_UnlockSt.text = StrUtil.GetText(FileType.Common, "可解锁");
                            heroAttributeBase.txt_UnlockSt.color = Color.green;
                        }
                    }
                    else
                    {
                        if (crrtHeroID == heroItemList[i].ID)
                        {
                            heroAttributeBase.panel_Locked.SetActive(true);
                        }
                    }

                    heroItemList[i].transform.
                        Find("SliderFragment").GetComponent<Slider>().value =
                        (float)PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm /
                        (float)(gamemanager.characters[listIndex]._characterUnlockCost.fragmentNum);
                    heroItemList[i].transform.
                        Find("SliderFragment/FragmentSt").GetComponent<Text>().text =
                        PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm.ToString() + " / " +
                        gamemanager.characters[listIndex]._characterUnlockCost.fragmentNum.ToString();
                }

                // The card tint is picked from color_level by clvl, so color_level needs an entry
                // for every level a hero can reach.
                heroItemList[i].transform.
                    Find("Card/HeroColor").GetComponent<Image>().color =
                    GamePlaySingleton.color_level[(int)(PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl)];
                heroItemList[i].transform.
                    Find("Card/HeroIcon").GetComponent<Image>().sprite =
                    gamemanager.characters[listIndex]._characterBase.Icon;
            }
        }
    }

    /// <summary>
    /// Fills the detail view for one hero: keywords, attribute bars, texts, cup tier, fragment
    /// progress, upgrade preview and costs. It then rebuilds the skin and recommended weapon items.
    /// Its button checks read crrtHeroID instead of heroid, so callers set crrtHeroID first.
    /// </summary>
    void RefreshHeroAttribute(int heroid)
    {
        // Lets this method run even before Inz has found the manager.
        if (!gamemanager)
        {
            gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        }
        int listIndex = gamemanager.CharacterIndex_To_ListIndex(heroid);
        int arrayListIndex = gamemanager.CharacterIndex_To_ArrayListIndex(heroid);

        if (listIndex != -1)
        {
            int level = (int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl;

            // The shared status widgets are reset here and set again below according to unlock and
            // level state.
            heroAttributeBase.txt_UnlockSt.gameObject.SetActive(false);
            heroAttributeBase.panel_Locked.SetActive(false);
            heroAttributeBase.img_UpgradableFX.gameObject.SetActive(true);

            if (img_HeroSelectedIcon)
            {
                img_HeroSelectedIcon.sprite = gamemanager.characters[listIndex]._characterBase.Icon;
            }

            // A badge stays hidden unless some keyword of the character equals its index. Several
            // matching keywords just enable it more than once.
            for (int j = 0; j < heroKeyWords.Length; j++)
            {
                heroKeyWords[j].gameObject.SetActive(false);

                for (int k = 0; k < gamemanager.characters[listIndex]._characterKeywords.Length; k++)
                {
                    if (heroKeyWords[j].index == (int)gamemanager.characters[listIndex]._characterKeywords[k])
                    {
                        heroKeyWords[j].gameObject.SetActive(true);
                    }
                }
            }


            // Bar length is the stat's share of the game-wide maximum, mapped to between 30 and
            // 100 percent of the reference width. For example, a max-level HP of 700 against maxHP
            // 1000 gives 0.7 × 0.7 + 0.3 = 0.79 of initialSliderWidth.
            heroAttributeBase._HP.sliderRect.sizeDelta =
                new Vector2(initialSliderWidth * (((float)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].HP * 0.7f / gamemanager.characterMaxAttribute.maxHP) + 0.3f),
                heroAttributeBase._HP.sliderRect.sizeDelta.y);
            heroAttributeBase._MS.sliderRect.sizeDelta =
                new Vector2(
                    initialSliderWidth * ((float)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].MoveSpeed * 0.7f / gamemanager.characterMaxAttribute.maxMoveSpeed + 0.3f),
                    heroAttributeBase._MS.sliderRect.sizeDelta.y);
            // The skill bar is inverted, so a smaller SkillBasePoint draws a longer bar, and it
            // uses the current level rather than the last one. For example, minSkillBasePoint 2
            // against SkillBasePoint 4 gives 2 × 0.7 / 4 + 0.3 = 0.65 of the width.
            heroAttributeBase._CD.sliderRect.sizeDelta =
                new Vector2(
                    initialSliderWidth * (gamemanager.characterMaxAttribute.minSkillBasePoint * 0.7f / (int)gamemanager.characters[listIndex]._characterLevel[level].SkillBasePoint + 0.3f),
                    heroAttributeBase._CD.sliderRect.sizeDelta.y);

            // The preview bars get the same lengths as the base bars, so a preview slider lines up
            // with the one it overlays.
            heroAttributeBase._HP_UP.sliderRect.sizeDelta =
                new Vector2(initialSliderWidth * (((float)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].HP * 0.7f / gamemanager.characterMaxAttribute.maxHP) + 0.3f),
                heroAttributeBase._HP_UP.sliderRect.sizeDelta.y);
            heroAttributeBase._MS_UP.sliderRect.sizeDelta =
                new Vector2(
                    initialSliderWidth * ((float)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].MoveSpeed * 0.7f / gamemanager.characterMaxAttribute.maxMoveSpeed + 0.3f),
                    heroAttributeBase._MS_UP.sliderRect.sizeDelta.y);
            heroAttributeBase._CD_UP.sliderRect.sizeDelta =
                new Vector2(
                    initialSliderWidth * (gamemanager.characterMaxAttribute.minSkillBasePoint * 0.7f / (int)gamemanager.characters[listIndex]._characterLevel[level].SkillBasePoint + 0.3f),
                    heroAttributeBase._CD_UP.sliderRect.sizeDelta.y);

            // The recycle button appears only at the last level with leftover fragments, the same
            // test that BttnClick_Recycle applies. The button that points to the cup tiers appears
            // only below the last level.
            button_Recover.SetActive(
                PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm > 0 &&
                level >= gamemanager.characters[listIndex]._characterUpgrade.Length - 1);
            button_IwantToLevelUp.SetActive(level < gamemanager.characters[listIndex]._characterUpgrade.Length - 1);

            if (heroAttributeBase.txt_Name)
            {
                heroAttributeBase.txt_Name.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[listIndex]._characterBase.FormalName);
            }

            if (heroAttributeBase.txt_CurrentFragment)
            {
                heroAttributeBase.txt_CurrentFragment.text =
                    PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm.ToString();
            }

            if (heroAttributeBase.img_CurrentFragmentIcon)
            {
                heroAttributeBase.img_CurrentFragmentIcon.sprite = gamemanager.characters[listIndex]._characterBase.Icon;
            }

            if (heroAttributeBase.txt_Description)
            {
                heroAttributeBase.txt_Description.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[listIndex]._characterBase.Description);
            }

            if (heroAttributeBase.txt_SkillDescription)
            {
                heroAttributeBase.txt_SkillDescription.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[listIndex]._characterBase.SkillDescription);
            }

            if (heroAttributeBase.txt_BigSkillDescription)
            {
                heroAttributeBase.txt_BigSkillDescription.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[listIndex]._characterBase.BigSkillDescription);
            }

            if (heroAttributeBase.img_IconColor)
            {
                heroAttributeBase.img_IconColor.color =
                    GamePlaySingleton.color_level[level];
            }

            if (heroAttributeBase.img_SkillIcon)
            {
                heroAttributeBase.img_SkillIcon.sprite = gamemanager.characters[listIndex]._characterBase.SkillIcon;
            }

            if (heroAttributeBase.img_BigSkillIcon)
            {
                heroAttributeBase.img_BigSkillIcon.sprite = gamemanager.characters[listIndex]._characterBase.BigSkillIcon;
            }

            // Searches every cup tier's unlock list for this hero. The break leaves only the inner
            // loop, so when several tiers list the hero, the last one found sets the icon and
            // name.
            if (heroAttributeBase.img_unlockCupTierIcon)
            {
                for (int i = 0; i < gamemanager.cupTies.Length; i++)
                {
                    if (gamemanager.cupTies[i].UnlockHeroID != null && gamemanager.cupTies[i].UnlockHeroID.Length > 0)
                    {
                        for (int j = 0; j < gamemanager.cupTies[i].UnlockHeroID.Length; j++)
                        {
                            if (gamemanager.cupTies[i].UnlockHeroID[j] == heroid)
                            {
                                heroAttributeBase.img_unlockCupTierIcon.sprite = gamemanager.cupTies[i].CupIcon;
                                if (heroAttributeBase.txt_unlockCuptierName)
                                {
                                    heroAttributeBase.txt_unlockCuptierName.text = gamemanager.cupTies[i].sharedCupTierName;
                                }
                                break;
                            }
                        }
                    }
                }
            }

            // Update FragmentSt of Current Character Upgrade_Cost.
            if (heroAttributeBase._FragmentSt != null)
            {
                // A locked hero's fragment widget shows progress toward the unlock cost, in the
                // form "cfgm/fragmentNum".
                if (!PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd)
                {
                    if (heroAttributeBase._FragmentSt.slider)
                    {
                        heroAttributeBase._FragmentSt.slider.value =
                            (float)PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm /
                            (float)gamemanager.characters[listIndex]._characterUnlockCost.fragmentNum;
                    }
                    if (heroAttributeBase._FragmentSt.status)
                    {
                        heroAttributeBase._FragmentSt.status.text =
                            PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm.ToString() + "/" +
                            gamemanager.characters[listIndex]._characterUnlockCost.fragmentNum.ToString();
                    }
                }
                else
                {
                    // An unlocked hero below the last level shows progress toward the next level.
                    // At the last level the widget shows the max-level text with a full slider.
                    if (level < gamemanager.characters[listIndex]._characterUpgrade.Length - 1)
                    {
                        if (heroAttributeBase._FragmentSt.slider)
                        {
                            heroAttributeBase._FragmentSt.slider.value =
                                (float)PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm /
                                (float)gamemanager.characters[listIndex]._characterUpgrade[level + 1].fragmentNum;
                        }
                        if (heroAttributeBase._FragmentSt.status)
                        {
                            heroAttributeBase._FragmentSt.status.text =
                                PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm.ToString() + "/" +
                                gamemanager.characters[listIndex]._characterUpgrade[level + 1].fragmentNum.ToString();
                        }
                    }
                    else
                    {
                        if (heroAttributeBase._FragmentSt.status)
                        {
                            heroAttributeBase._FragmentSt.status.text = StrUtil.GetText(FileType.Common, "满级");
                        }
                        if (heroAttributeBase._FragmentSt.slider)
                        {
                            heroAttributeBase._FragmentSt.slider.value = 1;
                        }
                    }

                }
            }

            // If the skin preview was left in its alternate state, the tween is replayed and the
            // flag is cleared, so the newly shown hero starts in the default state.
            if (b_switcherShow)
            {
                panelFX_PreviewHeroOutlook.enabled = true;
                b_switcherShow = false;
            }

            // These labels always show the last level's values, whatever level the hero has
            // reached.
            if (heroAttributeBase.txt_MaxHP)
            {
                heroAttributeBase.txt_MaxHP.text =
                    gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].HP.ToString();
            }
            if (heroAttributeBase.txt_MaxMS)
            {
                heroAttributeBase.txt_MaxMS.text =
                    gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].MoveSpeed.ToString();
            }
            if (heroAttributeBase.txt_MaxCD)
            {
                heroAttributeBase.txt_MaxCD.text =
                    gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].SkillBasePoint.ToString();
            }

            // Unlocked path: the status text, level label and stat labels reflect the hero's
            // current level.
            if (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd)
            {
                if (level < gamemanager.characters[listIndex]._characterUpgrade.Length - 1)
                {
                    if (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm >=
                        gamemanager.characters[listIndex]._characterUpgrade[level + 1].fragmentNum)
                    {
                        heroAttributeBase.txt_UnlockSt.gameObject.SetActive(true);
                        heroAttributeBase.txt_UnlockSt.text = StrUtil.GetText(FileType.Common, "可升级");
                        heroAttributeBase.txt_UnlockSt.color = Color.green;
                    }
                }
                else
                {
                    heroAttributeBase.txt_UnlockSt.gameObject.SetActive(true);
                    heroAttributeBase.txt_UnlockSt.text = StrUtil.GetText(FileType.Common, "满级");
                    heroAttributeBase.img_UpgradableFX.gameObject.SetActive(false);
                    heroAttributeBase.txt_UnlockSt.color = Color.red;
                }

                if (heroAttributeBase.txt_LevelSt)
                {
                    heroAttributeBase.txt_LevelSt.text =
                        StrUtil.GetText(FileType.Common,string.Empty) + (level + 1).ToString();
                }

                if (heroAttributeBase.txt_Type)
                {
                    heroAttributeBase.txt_Type.text =
                        gamemanager.characters[listIndex]._characterCardRarity.ToString();
                }

                if (heroAttributeBase._HP.status)
                {
                    heroAttributeBase._HP.status.text =
                        gamemanager.characters[listIndex]._characterLevel[level].HP.ToString();
                }

                if (heroAttributeBase._MS.status)
                {
                    heroAttributeBase._MS.status.text =
                        gamemanager.characters[listIndex]._characterLevel[level].MoveSpeed.ToString();
                }

                if (heroAttributeBase._CD.status)
                {
                    heroAttributeBase._CD.status.text =
                        gamemanager.characters[listIndex]._characterLevel[level].SkillBasePoint.ToString();
                }

                // Stat sliders are filled as the current value over the last level's value. For
                // example, HP 600 against a max-level HP of 1000 gives 0.6.
                if (heroAttributeBase._HP.slider)
                {
                    heroAttributeBase._HP.slider.value =
                        (float)gamemanager.characters[listIndex]._characterLevel[level].HP /
                        (float)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].HP;
                }

                if (heroAttributeBase._MS.slider)
                {
                    heroAttributeBase._MS.slider.value =
                        (float)gamemanager.characters[listIndex]._characterLevel[level].MoveSpeed /
                        (float)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].MoveSpeed;
                }

                // The skill slider is inverted: the last level's SkillBasePoint is divided by the
                // current one, so a max-level value of 3 against a current 5 gives 0.6. It reaches
                // 1 once the values match.
                if (heroAttributeBase._CD.slider)
                {
                    heroAttributeBase._CD.slider.value =
                        ((int)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].SkillBasePoint * 1f) /
                        (int)gamemanager.characters[listIndex]._characterLevel[level].SkillBasePoint;
                }

                // MenuTips decides both buttons from the save data and the manager's config for
                // crrtHeroID.
                bool isShowBttn = MenuTips.ShowHeroTip(crrtHeroID, gamemanager);
                heroAttributeBase.heroLevelUpBttn.SetActive(isShowBttn);

                bool isShowBttn2 = MenuTips.ShowHeroOutlookTip(crrtHeroID, gamemanager);
                if (heroAttributeBase.heroOutlookUnlockBttn)
                {
                    heroAttributeBase.heroOutlookUnlockBttn.SetActive(isShowBttn2);
                }

                #region Upgrading System

                // All preview sliders are hidden first, so only the stats that change at the next
                // level reappear below.
                if (heroAttributeBase._HP_UP.slider)
                {
                    heroAttributeBase._HP_UP.slider.gameObject.SetActive(false);
                }
                if (heroAttributeBase._MS_UP.slider)
                {
                    heroAttributeBase._MS_UP.slider.gameObject.SetActive(false);
                }
                if (heroAttributeBase._CD_UP.slider)
                {
                    heroAttributeBase._CD_UP.slider.gameObject.SetActive(false);
                }

                // When the level-up button shows, each stat that changes at level + 1 gets its
                // preview value and bar. This reads _characterLevel[level + 1], so the array needs
                // an entry beyond the current level.
                if (isShowBttn)
                {
                    if (gamemanager.characters[listIndex]._characterLevel[level + 1].HP >
                        gamemanager.characters[listIndex]._characterLevel[level].HP)
                    {
                        if (heroAttributeBase._HP_UP.status)
                        {
                            heroAttributeBase._HP_UP.status.text =
                                gamemanager.characters[listIndex]._characterLevel[level + 1].HP.ToString();
                        }
                        if (heroAttributeBase._HP_UP.slider)
                        {
                            heroAttributeBase._HP_UP.slider.gameObject.SetActive(true);
                            heroAttributeBase._HP_UP.slider.value =
                                (float)gamemanager.characters[listIndex]._characterLevel[level + 1].HP /
                                (float)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].HP;
                        }
                    }
                    if (gamemanager.characters[listIndex]._characterLevel[level + 1].MoveSpeed >
                        gamemanager.characters[listIndex]._characterLevel[level].MoveSpeed)
                    {
                        if (heroAttributeBase._MS_UP.slider)
                        {
                            heroAttributeBase._MS_UP.slider.gameObject.SetActive(true);
                            heroAttributeBase._MS_UP.slider.value =
                                (float)gamemanager.characters[listIndex]._characterLevel[level + 1].MoveSpeed /
                                (float)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].MoveSpeed;
                        }

                        if (heroAttributeBase._MS_UP.status)
                        {
                            heroAttributeBase._MS_UP.status.text =
                                gamemanager.characters[listIndex]._characterLevel[level + 1].MoveSpeed.ToString();
                        }
                    }

                    // This test uses != because the skill value can move either way between
                    // levels, while HP and speed are shown only when they rise.
                    if (gamemanager.characters[listIndex]._characterLevel[level + 1].SkillBasePoint !=
                        gamemanager.characters[listIndex]._characterLevel[level].SkillBasePoint)
                    {
                        if (heroAttributeBase._CD_UP.slider)
                        {
                            heroAttributeBase._CD_UP.slider.gameObject.SetActive(true);
                            heroAttributeBase._CD_UP.slider.value =
                                ((int)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].SkillBasePoint * 1f) /
                                (int)gamemanager.characters[listIndex]._characterLevel[level + 1].SkillBasePoint;
                        }

                        if (heroAttributeBase._CD_UP.status)
                        {
                            heroAttributeBase._CD_UP.status.text =
                                gamemanager.characters[listIndex]._characterLevel[level + 1].SkillBasePoint.ToString();
                        }
                    }

                    // A cost of 0 shows the localized confirm text instead of the number.
                    if (heroAttributeBase.txt_LvlUpCost)
                    {
                        heroAttributeBase.txt_LvlUpCost.text =
                            (int)gamemanager.characters[listIndex]._characterUpgrade[level + 1].cost == 0 ?
                            "确定" : gamemanager.characters[listIndex]._characterUpgrade[level + 1].cost.ToString();
                    }

                    // The cost text turns red when the player's coins fall short of the next
                    // level's cost.
                    if (CurrencySingleton.antyScurrency.coin >=
                            gamemanager.characters[listIndex]._characterUpgrade[level + 1].cost)
                    {
                        heroAttributeBase.txt_LvlUpCost.color = Color.white;
                    }
                    else
                    {
                        heroAttributeBase.txt_LvlUpCost.color = Color.red;
                    }
                }

                #endregion
            }
            else
            {
                // Locked path: the status shows that an unlock is possible or reveals the locked
                // panel, the level label is blanked, and the stats come from level 0.
                if (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm >=
                        gamemanager.characters[listIndex]._characterUnlockCost.fragmentNum)
                {
                    heroAttributeBase.txt_UnlockSt.gameObject.SetActive(true);
                    heroAttributeBase.txt_UnlockSt.text = StrUtil.GetText(FileType.Common, "可解锁");
                    heroAttributeBase.txt_UnlockSt.color = Color.green;
                }
                else
                {
                    heroAttributeBase.panel_Locked.SetActive(true);
                }

                if (heroAttributeBase.txt_LevelSt)
                {
                    heroAttributeBase.txt_LevelSt.text = string.Empty;
                }


                if (heroAttributeBase._HP.status)
                {
                    heroAttributeBase._HP.status.text =
                        gamemanager.characters[listIndex]._characterLevel[0].HP.ToString();
                }

                if (heroAttributeBase._MS.status)
                {
                    heroAttributeBase._MS.status.text =
                        gamemanager.characters[listIndex]._characterLevel[0].MoveSpeed.ToString();
                }

                if (heroAttributeBase._CD.status)
                {
                    heroAttributeBase._CD.status.text =
                        gamemanager.characters[listIndex]._characterLevel[0].SkillBasePoint.ToString();
                }

                if (heroAttributeBase._HP.slider)
                {
                    heroAttributeBase._HP.slider.value =
                        (float)gamemanager.characters[listIndex]._characterLevel[0].HP /
                        (float)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].HP;
                }

                if (heroAttributeBase._MS.slider)
                {
                    heroAttributeBase._MS.slider.value =
                        (float)gamemanager.characters[listIndex]._characterLevel[0].MoveSpeed /
                        (float)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].MoveSpeed;
                }

                if (heroAttributeBase._CD.slider)
                {
                    heroAttributeBase._CD.slider.value =
                        ((int)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].SkillBasePoint * 1f) /
                        (int)gamemanager.characters[listIndex]._characterLevel[0].SkillBasePoint;
                }

                // During the Guide4_Upgrade tutorial step, the hand points at the level-up button
                // whenever that button is visible.
                bool isShowBttn = MenuTips.ShowHeroTip(crrtHeroID, gamemanager);
                heroAttributeBase.heroLevelUpBttn.SetActive(isShowBttn);
                if (isShowBttn && PlayerGuideSingleton.playerGuideStep == NewPlayerGuide.Guide4_Upgrade)
                {
                    guide_hand.SetActive(true);
                }

                bool isShowBttn2 = MenuTips.ShowHeroOutlookTip(crrtHeroID, gamemanager);
                if (heroAttributeBase.heroOutlookUnlockBttn)
                {
                    heroAttributeBase.heroOutlookUnlockBttn.SetActive(isShowBttn2);
                }

                #region Upgrading System

                if (heroAttributeBase._HP_UP.slider)
                {
                    heroAttributeBase._HP_UP.slider.gameObject.SetActive(false);
                }
                if (heroAttributeBase._MS_UP.slider)
                {
                    heroAttributeBase._MS_UP.slider.gameObject.SetActive(false);
                }
                if (heroAttributeBase._CD_UP.slider)
                {
                    heroAttributeBase._CD_UP.slider.gameObject.SetActive(false);
                }

                // In the locked view the preview widgets show the level 0 values, while the change
                // tests still compare level + 1 with level.
                if (isShowBttn)
                {
                    if (gamemanager.characters[listIndex]._characterLevel[level + 1].HP >
                        gamemanager.characters[listIndex]._characterLevel[level].HP)
                    {
                        if (heroAttributeBase._HP_UP.status)
                        {
                            heroAttributeBase._HP_UP.status.text =
                                gamemanager.characters[listIndex]._characterLevel[0].HP.ToString();
                        }
                        if (heroAttributeBase._HP_UP.slider)
                        {
                            heroAttributeBase._HP_UP.slider.gameObject.SetActive(true);
                            heroAttributeBase._HP_UP.slider.value =
                                (float)gamemanager.characters[listIndex]._characterLevel[0].HP /
                                (float)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].HP;
                        }
                    }
                    if (gamemanager.characters[listIndex]._characterLevel[level + 1].MoveSpeed >
                        gamemanager.characters[listIndex]._characterLevel[level].MoveSpeed)
                    {
                        if (heroAttributeBase._MS_UP.status)
                        {
                            heroAttributeBase._MS_UP.status.text =
                                gamemanager.characters[listIndex]._characterLevel[0].MoveSpeed.ToString();
                        }
                        if (heroAttributeBase._MS_UP.slider)
                        {
                            heroAttributeBase._MS_UP.slider.gameObject.SetActive(true);
                            heroAttributeBase._MS_UP.slider.value =
                                (float)gamemanager.characters[listIndex]._characterLevel[0].MoveSpeed /
                                (float)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].MoveSpeed;
                        }
                    }
                    if (gamemanager.characters[listIndex]._characterLevel[level + 1].SkillBasePoint !=
                        gamemanager.characters[listIndex]._characterLevel[level].SkillBasePoint)
                    {
                        if (heroAttributeBase._CD_UP.status)
                        {
                            heroAttributeBase._CD_UP.status.text =
                                gamemanager.characters[listIndex]._characterLevel[0].SkillBasePoint.ToString();
                        }
                        if (heroAttributeBase._CD_UP.slider)
                        {
                            heroAttributeBase._CD_UP.slider.gameObject.SetActive(true);
                            heroAttributeBase._CD_UP.slider.value =
                                ((int)gamemanager.characters[listIndex]._characterLevel[gamemanager.characters[listIndex]._characterLevel.Length - 1].SkillBasePoint * 1f) /
                                (int)gamemanager.characters[listIndex]._characterLevel[0].SkillBasePoint;
                        }
                    }

                    // The locked view prices the unlock instead of a level, with white or red text
                    // depending on whether the coins cover it. A cost of 0 shows the confirm text.
                    if (CurrencySingleton.antyScurrency.coin >=
                            gamemanager.characters[listIndex]._characterUnlockCost.cost)
                    {
                        if (heroAttributeBase.txt_LvlUpCost)
                        {
                            heroAttributeBase.txt_LvlUpCost.text =
                                (int)gamemanager.characters[listIndex]._characterUnlockCost.cost == 0 ?
                                "确定" : gamemanager.characters[listIndex]._characterUnlockCost.cost.ToString();
                            heroAttributeBase.txt_LvlUpCost.color = Color.white;
                        }
                    }
                    else
                    {
                        if (heroAttributeBase.txt_LvlUpCost)
                        {
                            heroAttributeBase.txt_LvlUpCost.text =
                                (int)gamemanager.characters[listIndex]._characterUnlockCost.cost == 0 ?
                                "确定" : gamemanager.characters[listIndex]._characterUnlockCost.cost.ToString();
                            heroAttributeBase.txt_LvlUpCost.color = Color.red;
                        }
                    }
                }

                #endregion
            }


            // OUT LOOK
            ///////////////////////////////////////////////////////////////////

            #region Out Look
            // Out Look
            if (outlookitemlist != null)
            {
                // Skin items from the previous hero are destroyed and the list is cleared before
                // new ones are created.
                foreach (UIItem_HeroOutlook outlookitem in outlookitemlist)
                {
                    Destroy(outlookitem.gameObject);
                }
                outlookitemlist.Clear();
            }
            else
            {
                outlookitemlist = new List<UIItem_HeroOutlook>();
            }

            if (gamemanager.characters[listIndex]._characterOutlook != null &&
                gamemanager.characters[listIndex]._characterOutlook.Length > 0)
            {
                foreach (OutlookBase subitem in gamemanager.characters[listIndex]._characterOutlook)
                {
                    GameObject newSKinItem = Instantiate(outlookItemBase.gameObject, outlookItemBase.transform.parent);
                    newSKinItem.SetActive(true);
                    newSKinItem.transform.localScale = Vector3.one;

                    UIItem_HeroOutlook uiitemprvitem = newSKinItem.GetComponent<UIItem_HeroOutlook>();

                    newSKinItem.name = "Button_Outlook_" + subitem.ID;

                    // Each item receives the hero's stored skin index, its OutlookBase and this
                    // panel, so it can mark itself as current and report clicks back.
                    uiitemprvitem.Initial(
                        (int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cOlkIdx,
                        subitem, this);

                    // For refresh.
                    outlookitemlist.Add(uiitemprvitem);

                }
            }

            // The scroll content is sized to one slot per skin. For example, a slot width of 200
            // with 3 skins gives a width of 600.
            content.sizeDelta =
                new Vector2(contentSize.x * outlookitemlist.Count,
                contentSize.y);
            #endregion

            #region Week Point
            ///////////////////////////////////////////////////////////////////
            // Week Point
            if (recomWPitemlist != null)
            {
                // Old weapon items are destroyed before the list is rebuilt. The Clear call runs
                // outside the null check because Inz always creates the list.
                foreach (UIScrollItem_SelectWeapon subitem in recomWPitemlist)
                {
                    Destroy(subitem.gameObject);
                }
            }
            recomWPitemlist.Clear();

            if (gamemanager.characters[listIndex]._characterRecommanWeapon != null &&
                gamemanager.characters[listIndex]._characterRecommanWeapon.Length > 0)
            {
                foreach (int subitem in gamemanager.characters[listIndex]._characterRecommanWeapon)
                {
                    // The weapon item is spawned at the template's world pose and then reparented.
                    // SetParent keeps the world position, and the scale is reset to one
                    // afterwards.
                    GameObject newWPiem = Instantiate(
                        weaponItemBase.gameObject,
                        weaponItemBase.transform.position,
                        weaponItemBase.transform.rotation);
                    newWPiem.SetActive(true);

                    newWPiem.transform.SetParent(weaponItemBase.transform.parent);
                    newWPiem.transform.localScale = Vector3.one;

                    UIScrollItem_SelectWeapon recomWPitem =
                        newWPiem.GetComponent<UIScrollItem_SelectWeapon>();

                    // Override without exchange.
                    recomWPitem.ID = subitem;

                    // The weapon icon is set only when the weapon ID exists in the manager.
                    // Otherwise the clone keeps the template's sprite.
                    int listweaponIndex = gamemanager.WeaponIndex_To_ListIndex(recomWPitem.ID);
                    if (listweaponIndex != -1)
                    {
                        newWPiem.transform.Find("Icon").GetComponent<Image>().sprite =
                            gamemanager.weapons[listweaponIndex]._weaponBase.Icon;
                    }

                    recomWPitemlist.Add(recomWPitem);
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// Shows one hero. It swaps the 3D model, clears the effects, records the hero as current and
    /// redraws the detail view. If the model under the spin target already belongs to heroId, it
    /// returns early and nothing after that point runs, including the attribute refresh.
    /// </summary>
    void ShowDetailAfterSelectHero(int heroId)
    {
        panel_HeroInfo.SetActive(true);
        if (gamemanager)
        {
            Model_HeroSpin.InitialRot(true);
            // The spawned model carries the hero ID on its own UIScrollItem_SelectWeapon. That ID
            // is the only way this check recognises the model.
            if (Model_HeroSpin.target.GetComponentInChildren<UIScrollItem_SelectWeapon>())
            {
                UIScrollItem_SelectWeapon oldHeroModel = Model_HeroSpin.target.GetComponentInChildren<UIScrollItem_SelectWeapon>();
                if (oldHeroModel.ID == heroId)
                {
                    return;
                }
                else
                {
                    temp.SetActive(false);
                    // The old model is destroyed before the new one is created, so only one model
                    // sits under the spin target.
                    DestroyObject(oldHeroModel.gameObject);
                }
            }

            int listIndex = gamemanager.CharacterIndex_To_ListIndex(heroId);
            int arrayListIndex = gamemanager.CharacterIndex_To_ArrayListIndex(heroId);

            if (listIndex != -1)
            {
                // A character without a prefab shows the placeholder instead of a model, and the
                // hero info panel is hidden.
                if (gamemanager.characters[listIndex]._characterBase.prefab != null)
                {
                    temp.SetActive(false);
                    GameObject newHeroModel = Instantiate(
                        gamemanager.characters[listIndex]._characterBase.prefab,
                        Model_HeroSpin.target.position,
                        Model_HeroSpin.target.rotation);

                    // The model is parented to the spin target with its local position and scale
                    // reset, so it sits exactly at the pivot that UIPanel_HeroSpin rotates.
                    newHeroModel.transform.parent = Model_HeroSpin.target;
                    newHeroModel.transform.localScale = Vector3.one;
                    newHeroModel.transform.localPosition = Vector3.zero;

                    // Used for spin the hero model.
                    Model_HeroSpin.crrtHeroModel = newHeroModel.transform;
                    // The stored skin index is applied at once, so the model appears in the skin
                    // the player last chose.
                    crrtHeroOutlookID = (int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cOlkIdx;

                    if (Outlook_Manager.instance)
                    {
                        Outlook_Manager.instance.Change(heroId, crrtHeroOutlookID, newHeroModel.transform, "MESH_Player_");
                    }

                    // Tags the new model with the hero ID, which the early-return check reads on
                    // the next call.
                    newHeroModel.GetComponent<UIScrollItem_SelectWeapon>().ID =
                        heroId;

                    // 购买外表按钮
                    button_PurchaseOutlook.SetActive(false);
                }
                else
                {
                    temp.SetActive(true);
                    panel_HeroInfo.SetActive(false);
                }
            }
        }

        #region Clear Effect

        // Level-up and skin-change effects from the previous hero are switched off and their
        // particles stopped.
        if (VFX_LevelUp)
        {
            VFX_LevelUp.SetActive(false);
        }


        if (lvlUpParticles != null)
        {
            for (int i = 0; i < lvlUpParticles.Length; i++)
            {
                lvlUpParticles[i].Stop();
            }
        }

        if (VFX_ChangeSkin)
        {
            VFX_ChangeSkin.SetActive(false);
        }

        if (ChangeSkinParticles != null)
        {
            for (int i = 0; i < ChangeSkinParticles.Length; i++)
            {
                ChangeSkinParticles[i].Stop();
            }
        }
        #endregion

        // crrtHeroID must be set before RefreshHeroAttribute, because that method reads it for its
        // MenuTips checks and tutorial hand.
        crrtHeroID = heroId;
        RefreshHeroAttribute(heroId);
    }



    /// <summary>
    /// Opens the cup tier popup scrolled to the tier linked to the current hero, then closes this
    /// panel.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void Bttn_WantToLevelUp()
    {
        UIMethods.OpenPopUp(
            panel_CupInfo,
            null, false).GetComponent<UIPanel_Grading>().MoveToTargetTier(crrtHeroID);
        m_pop.Close();
    }

    /// <summary>
    /// Works out the price of the next step. For a locked hero that is the unlock cost, and for a
    /// hero below the last level it is the next level's upgrade cost. If fragments are short, it
    /// only refreshes the view. Otherwise it opens either the coin confirmation or the
    /// not-enough-coin popup. A successful spend comes back through OnDiamondCoinCostSuccess.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void Bttn_HeroLevelUp()
    {
        int listIndex = gamemanager.CharacterIndex_To_ListIndex(crrtHeroID);
        int arrayListIndex = gamemanager.CharacterIndex_To_ArrayListIndex(crrtHeroID);

        if (listIndex != -1)
        {
            // Calculate the coin cost.
            if (!PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd)
            {
                // For the hero with ID 1002 only, the tracking manager records the unlock click.
                if (crrtHeroID == 1002)
                {
                    gamemanager.trackingManager.CustomEvent_UpdateHero("点击解锁");
                    gamemanager.trackingManager.CustomEvent_AntiFakePlayer_UpgradeHeroUpgradeClick();
                }
                coinCost = gamemanager.characters[listIndex]._characterUnlockCost.cost;
                deltaFragment = gamemanager.characters[listIndex]._characterUnlockCost.fragmentNum;
            }
            else if (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl <
                gamemanager.characters[listIndex]._characterUpgrade.Length - 1)
            {
                coinCost = gamemanager.characters[listIndex]._characterUpgrade[
                    PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl + 1].cost;
                deltaFragment = gamemanager.characters[listIndex]._characterUpgrade[
                    PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl + 1].fragmentNum;
            }

            // 如果碎片数量不足，则直接刷新界面
            if (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm < deltaFragment)
            {
                RefreshHeroAttribute(crrtHeroID);
                return;
            }

            // Calculate the coin.
            if (CurrencySingleton.antyScurrency.coin >= coinCost)
            {
                // The confirmation popup opens only when b_useRabbitMQ is set. Otherwise nothing
                // happens even with enough coins.
                if (ServerSingleton.b_useRabbitMQ)
                {
                    // The product ID joins the enum name and the hero ID, so hero 1003 gives
                    // "Upgrade_Hero_1003". A count of 1 and this panel are passed so the popup can
                    // report the result back here.
                    UIMethods.OpenPopUp_Tips(
                        panel_confirmCost,
                        null).GetComponent<UITips_ConfirmCost>().Initial_CostCoin(
                            (int)coinCost,
                            1,
                            GameProductId.Upgrade_Hero_.ToString() + crrtHeroID.ToString()
                            , gamemanager
                            , this
                            );
                }

            }
            else
            {
                UIMethods.OpenPopUp_Tips(
                    tips_notEnoughCoin,
                    null).GetComponent<UITips_NotEnoughCoin>().initials(
                        (int)coinCost,
                        GameProductId.Upgrade_Hero_.ToString() + crrtHeroID.ToString(),
                       1,
                       this);
            }

        }
    }

    /// <summary>
    /// Applies a paid unlock or level-up to save data and writes it to the server with this panel
    /// registered for the result. It re-checks fragments, because save data may have changed while
    /// the popup was open.
    /// </summary>
    void PurchaseSuccess()
    {
        guide_hand.SetActive(false);
        int listIndex = gamemanager.CharacterIndex_To_ListIndex(crrtHeroID);
        int arrayListIndex = gamemanager.CharacterIndex_To_ArrayListIndex(crrtHeroID);

        if (listIndex != -1)
        {
            // Stored for OnWriteHeroInfo_Success and OnWriteHeroInfo_Failed, which take no
            // arguments.
            writeheroinfo_listindex = arrayListIndex;

            if (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm < deltaFragment)
            {
                RefreshHeroAttribute(crrtHeroID);
                return;
            }


            // 判断是解锁英雄还是升级英雄
            if (!PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd)
            {
                PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd = true;
                if (crrtHeroID == 1002)
                {
                    gamemanager.trackingManager.CustomEvent_UpdateHero("完成解锁");
                }

                // 默认赠送该英雄的普通皮肤
                int skinlistIndex = gamemanager.OutlookIndex_To_ArrayListIndex(crrtHeroID * 100 + 1);
                PlayerGameDataSingleton.antiplayergamedata_heroskin[skinlistIndex].lkd =
                    1;
                gamemanager.rabbitmqclientmanager.WriteSkinInfo(
                    (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[skinlistIndex].ID,

                    (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[skinlistIndex].lkd,
                    (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[skinlistIndex].clvl,
                    (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[skinlistIndex].cbtln,
                    (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[skinlistIndex].cfgm);

                gamemanager.trackingManager.CustomEvent_HeroNum(
                    StrUtil.GetText(FileType.HeroIntro,
                    gamemanager.characters[listIndex]._characterBase.FormalName));

                // A positive _characterUnlockLevel starts the hero above level 0. Because clvl is
                // 0-based, an unlock level of 3 stores clvl 2, which is shown as level 3.
                if (gamemanager.characters [listIndex]._characterUnlockLevel > 0)
                {
                    PlayerGameDataSingleton.antiplayergamedata_hero [arrayListIndex].clvl =
                        gamemanager.characters [listIndex]._characterUnlockLevel - 1;
                }

                AchievementSingleton.Check_Achievement_56_to_59(gamemanager);
            }
            else
            {
                // An unlocked hero gains exactly one level. The cap was already enforced when
                // Bttn_HeroLevelUp picked the cost.
                PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl += 1;
            }

            // 扣除碎片数量
            PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm -= deltaFragment;

            // This write registers this panel as the receiver, so the success callback grants
            // experience and plays the level-up effect.
            gamemanager.rabbitmqclientmanager.iWriteHeroInfo = this;
            gamemanager.rabbitmqclientmanager.WriteHeroInfo(crrtHeroID,
                PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd,
                PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl,
                PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm,
                PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cOlkIdx,
                PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].usdN);
        }
    }

    /// <summary>
    /// The write succeeded. The check on this returns early once the Unity object has been
    /// destroyed. Experience comes from expGet_HeroLevelUp at the hero's new level, so that table
    /// needs an entry for every reachable level. The effects play before both views are redrawn.
    /// </summary>
    public void OnWriteHeroInfo_Success()
    {
        if (!this)
        {
            return;
        }

        // 英雄升级获得经验
        CurrencySingleton.tempExp += gamemanager.expGet.expGet_HeroLevelUp[(int)(PlayerGameDataSingleton.antiplayergamedata_hero[writeheroinfo_listindex].clvl)];
        CurrencySingleton.SetTempExp();

        // 播放完成动画
        if (VFX_LevelUp)
        {
            VFX_LevelUp.SetActive(true);
        }

        if (lvlUpParticles != null)
        {
            for (int i = 0; i < lvlUpParticles.Length; i++)
            {
                lvlUpParticles[i].Play();
            }
        }


        RefreshHeroAttribute(crrtHeroID);

        // Refresh the list.
        RefreshAllHeroList();
    }
    /// <summary>
    /// Sends the same record again from save data and returns true. It returns false only when the
    /// panel has already been destroyed.
    /// </summary>
    public bool OnWriteHeroInfo_Failed()
    {
        if (!this)
        {
            return false;
        }
        // Reconnect
        gamemanager.rabbitmqclientmanager.iWriteHeroInfo = this;
        gamemanager.rabbitmqclientmanager.WriteHeroInfo(
            (int)PlayerGameDataSingleton.antiplayergamedata_hero[writeheroinfo_listindex].id,
            (bool)PlayerGameDataSingleton.antiplayergamedata_hero[writeheroinfo_listindex].unlckd,
            (int)PlayerGameDataSingleton.antiplayergamedata_hero[writeheroinfo_listindex].clvl,
            (int)PlayerGameDataSingleton.antiplayergamedata_hero[writeheroinfo_listindex].cfgm,
            (int)PlayerGameDataSingleton.antiplayergamedata_hero[writeheroinfo_listindex].cOlkIdx,
            (int)PlayerGameDataSingleton.antiplayergamedata_hero[writeheroinfo_listindex].usdN);

        return true;
    }

    #region Open shop
    /// <summary>
    /// Called when a coin spend fails, and reopens the not-enough-coin popup with the same price
    /// and product ID.
    /// </summary>
    public override void OnDiamondCoinCostFailed()
    {
        UIMethods.OpenPopUp_Tips(
            tips_notEnoughCoin,
            null).GetComponent<UITips_NotEnoughCoin>().initials(
                (int)coinCost,
                GameProductId.Upgrade_Hero_.ToString() + crrtHeroID.ToString(),
            1,
            this);
    }

    /// <summary>
    /// The coin spend went through, so the unlock or level-up is applied.
    /// </summary>
    public override void OnDiamondCoinCostSuccess()
    {
        PurchaseSuccess();
    }

    /// <summary>
    /// Closes this popup before the base class opens the shop, so the two are not stacked.
    /// </summary>
    public override void OnOpenShop()
    {
        GetComponent<Popup>().Close();
        base.OnOpenShop();
    }
    #endregion

    /// <summary>
    /// Steps forward through the cards with wrap-around. With 5 cards, index 4 becomes 5 % 5 = 0.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_NextHero()
    {
        crrtHeroListIndex++;
        crrtHeroListIndex = crrtHeroListIndex % heroItemList.Count;
        crrtHeroID = heroItemList[crrtHeroListIndex].ID;
        ShowDetailAfterSelectHero(crrtHeroID);
    }
    /// <summary>
    /// Steps back with wrap-around. Adding Count before the modulo keeps the result non-negative,
    /// so from index 0 with 5 cards, (5 - 1) % 5 = 4.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_PrevHero()
    {
        crrtHeroListIndex--;
        crrtHeroListIndex = (heroItemList.Count + crrtHeroListIndex) % heroItemList.Count;
        crrtHeroID = heroItemList[crrtHeroListIndex].ID;
        ShowDetailAfterSelectHero(crrtHeroID);
    }

    /// <summary>
    /// Card click handler. It syncs crrtHeroListIndex with the card's position so the next and
    /// previous buttons continue from there.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenHeroPanel(UIScrollItem_SelectWeapon item)
    {
        crrtHeroListIndex = item.index;
        item.select.SetActive(true);
        ShowDetailAfterSelectHero(item.ID);
    }

    /// <summary>
    /// Debug level-up that works only when GamePlaySingleton.enableCheat is set. It adds one level
    /// without spending fragments or coins, capped at the last level, writes without a receiver and
    /// redraws both views.
    /// </summary>
    public void Bttn_CheatHeroLevelUp()
    {
        if (!GamePlaySingleton.enableCheat)
        {
            return;
        }
        int listIndex = gamemanager.CharacterIndex_To_ListIndex(crrtHeroID);
        int arrayListIndex = gamemanager.CharacterIndex_To_ArrayListIndex(crrtHeroID);
        if (listIndex != -1)
        {
            if (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl <
                gamemanager.characters[listIndex]._characterUpgrade.Length - 1)
            {
                PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl += 1;
            }

            gamemanager.rabbitmqclientmanager.iWriteHeroInfo = null;
            gamemanager.rabbitmqclientmanager.WriteHeroInfo(
            crrtHeroID,
            PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd,
            PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl,
            PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm,
            PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cOlkIdx,
            PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].usdN);

            RefreshAllHeroList();

            RefreshHeroAttribute(crrtHeroID);
        }
    }

    /// <summary>
    /// Asks MenuTips to recompute its guides, tip markers and flying animations.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_RefreshTips()
    {
        MenuTips.RefreshGuides();
        MenuTips.RefreshTips();
        MenuTips.RefreshFlyingAnim();
    }

    /// <summary>
    /// Shows the basic tab and hides the intro tab, and resets both tab buttons to unit scale.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenPanelBasic()
    {
        button_Basic.transform.localScale = Vector3.one;
        button_Intro.transform.localScale = Vector3.one * 1.0f;
        panel_Basic.SetActive(true);
        panel_Intro.SetActive(false);
    }

    /// <summary>
    /// Shows the intro tab and hides the basic tab, and resets both tab buttons to unit scale.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenPanelIntro()
    {
        button_Basic.transform.localScale = Vector3.one * 1.0f;
        button_Intro.transform.localScale = Vector3.one;
        panel_Basic.SetActive(false);
        panel_Intro.SetActive(true);
    }

    /// <summary>
    /// Applies a skin to the displayed model. It saves the choice only when unlocked is true and
    /// the skin differs from the stored one. It plays the skin effect, updates every skin item, the
    /// preview tween and the purchase button with its cost and name.
    /// </summary>
    public void SelectAnOutlook(int outlookid, bool unlocked)
    {
        int listIndex = gamemanager.CharacterIndex_To_ListIndex(crrtHeroID);
        int arrayListIndex = gamemanager.CharacterIndex_To_ArrayListIndex(crrtHeroID);
        if (listIndex != -1)
        {
            // Locked skins can be previewed, because with unlocked false nothing is saved and
            // nothing is sent to the server.
            if (unlocked && outlookid != (int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cOlkIdx)
            {
                PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cOlkIdx = outlookid;
                gamemanager.rabbitmqclientmanager.iWriteHeroInfo = null;
                gamemanager.rabbitmqclientmanager.WriteHeroInfo(
                    crrtHeroID,
                    PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd,
                    PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl,
                    PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm,
                    PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cOlkIdx,
                    PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].usdN);
            }

            crrtHeroOutlookID = outlookid;

            // Play changing skin FX.
            if (VFX_ChangeSkin)
            {
                VFX_ChangeSkin.SetActive(true);
            }


            if (ChangeSkinParticles != null)
            {
                for (int i = 0; i < ChangeSkinParticles.Length; i++)
                {
                    ChangeSkinParticles[i].Play();

                }
            }

            // outlookListIndex is the skin's position in the character's _characterOutlook. A
            // value of -1 skips the purchase button, cost and name updates below.
            int outlookListIndex = gamemanager.OutlookIndex_To_ListIndex(crrtHeroID, crrtHeroOutlookID);


            if (Outlook_Manager.instance)
            {
                Outlook_Manager.instance.Change(crrtHeroID, crrtHeroOutlookID,
                    Model_HeroSpin.crrtHeroModel, "MESH_Player_");
            }

            // Refresh
            for (int i = 0; i < gamemanager.characters[listIndex]._characterOutlook.Length; i++)
            {
                // outlookitemlist is indexed with the length of the character's skin array, which
                // matches only while RefreshHeroAttribute has built the items for this same hero.
                outlookitemlist[i].Refresh(crrtHeroOutlookID);
            }

            // The preview tween changes state when moving between skins whose ID ends in 01 and
            // skins with a higher suffix. For example, 100302 % 100 = 2 switches it on, and 100301
            // % 100 = 1 switches it back.
            if (crrtHeroOutlookID % 100 > 1)
            {
                if (!b_switcherShow)
                {
                    panelFX_PreviewHeroOutlook.enabled = true;
                    b_switcherShow = true;
                }
            }
            else
            {
                if (b_switcherShow)
                {
                    panelFX_PreviewHeroOutlook.enabled = true;
                    b_switcherShow = false;
                }
            }

            if (outlookListIndex != -1)
            {
                int arrayListIndex__ = gamemanager.OutlookIndex_To_ArrayListIndex(crrtHeroOutlookID);
                // The purchase button shows only for a skin the caller marked as not unlocked,
                // whose save-array index is not 0 and whose stored fragment count is below 100.
                button_PurchaseOutlook.SetActive(!unlocked && arrayListIndex__ != 0 &&
                    PlayerGameDataSingleton.antiplayergamedata_heroskin[arrayListIndex__].cfgm < 100);

                // The diamond price shown comes from the outlook list entry that matches this
                // skin's rarity.
                OutlookRarity rarity =
                    gamemanager.characters[listIndex]._characterOutlook[outlookListIndex].outlookRarity;

                if (txt_CostPurchseOutlook)
                {
                    txt_CostPurchseOutlook.text =
                        gamemanager.outlooklists[
                            gamemanager.OutlookRarity_To_ListIndex(rarity)].unlockCost.diamondCost.ToString();
                }

                if (txt_SkinName)
                {
                    txt_SkinName.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[listIndex]._characterOutlook[outlookListIndex].FormalName);
                }
            }
        }
    }

    /// <summary>
    /// A locked hero cannot buy skins, so only the reminder tween plays. Otherwise the skin
    /// purchase confirmation opens for the current skin, with this panel passed in.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_PurchaseOutlook()
    {
        int listIndex = gamemanager.CharacterIndex_To_ListIndex(crrtHeroID);
        int arrayListIndex = gamemanager.CharacterIndex_To_ArrayListIndex(crrtHeroID);
        if (listIndex != -1)
        {
            if (!PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd)
            {
                tweener_PleaseUnlockHeroFirst.enabled = true;
                return;
            }

            UIMethods.OpenPopUp(panel_ConfirmPurchaseOutlook, null, false).GetComponent<UITips_ConfirmPurchaseSkin>().Initial(gamemanager, crrtHeroOutlookID, this);
        }
    }

    /// <summary>
    /// At the last level with leftover fragments, those fragments are converted to coins through
    /// CaculateRecycleCards. In every case the hero's fragments are then set to 0, written without
    /// a receiver, and the view is redrawn.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Recycle()
    {
        int listIndex = gamemanager.CharacterIndex_To_ListIndex(crrtHeroID);
        int arrayListIndex = gamemanager.CharacterIndex_To_ArrayListIndex(crrtHeroID);
        if (listIndex != -1)
        {
            int level = PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl;
            if (PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm > 0 &&
                level >= gamemanager.characters[listIndex]._characterUpgrade.Length - 1)
            {
                CaculateRecycleCards(DropType.HERO,
                    PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm,
                    button_Recover.transform);
            }
            PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm = 0;

            gamemanager.rabbitmqclientmanager.iWriteHeroInfo = null;
            gamemanager.rabbitmqclientmanager.WriteHeroInfo(
            crrtHeroID,
            PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd,
            PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl,
            PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cfgm,
            PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].cOlkIdx,
            PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].usdN);
            RefreshHeroAttribute(crrtHeroID);
        }
    }

    /// <summary>
    /// Amount, animation source and reason of the last currency update. They are kept for
    /// OnUpdateBaseInfo_Success and OnUpdateBaseInfo_Failed, which take no arguments.
    /// </summary>
    int updatebaseinfo_delta;
    Transform updatebaseinfo_animfrom;
    string updatebaseinfo_reason;

    /// <summary>
    /// Converts a card count into coins at the recycle rate for the card type. For example, 12 hero
    /// fragments at a rate of 5 give 60 coins. A delta of zero or less does nothing, and a type
    /// other than HERO or HERO_OUTLOOK sends a delta of 0.
    /// </summary>
    public void CaculateRecycleCards(DropType type, int delta, Transform anim_From)
    {
        if (delta > 0)
        {
            int curencyDelta = 0;
            if (type == DropType.HERO_OUTLOOK)
            {
                curencyDelta = delta * (int)CurrencySingleton.recycleSystem.equalsCoin_HeroOutlookCard;
                updatebaseinfo_reason = "英雄卡牌回收";
            }
            else if (type == DropType.HERO)
            {
                curencyDelta = delta * (int)CurrencySingleton.recycleSystem.equalsCoin_HeroCard;
                updatebaseinfo_reason = "皮肤卡牌回收";
            }

            updatebaseinfo_delta = curencyDelta;
            updatebaseinfo_animfrom = anim_From;

            // The currency update is sent only when b_useRabbitMQ is set, with this panel
            // registered so the coin animation follows a confirmed success.
            if (ServerSingleton.b_useRabbitMQ)
            {
                gamemanager.rabbitmqclientmanager.iUpdateBaseInfo = this;
                gamemanager.rabbitmqclientmanager.UpdateBaseInfo_Currency(
                null,
                0,
                curencyDelta,
                updatebaseinfo_reason);
            }
        }
    }

    #region Coin Animation
    /// <summary>
    /// On a confirmed coin update it releases the registration if this panel still holds it, then
    /// spawns the coin animation at the recycle button's position with the granted amount.
    /// </summary>
    public void OnUpdateBaseInfo_Success()
    {
        if (!this)
        {
            return;
        }
        if (gamemanager.rabbitmqclientmanager.iUpdateBaseInfo == this)
        {
            gamemanager.rabbitmqclientmanager.iUpdateBaseInfo = null;
        }


        GameObject flyObj = UIMethods.OpenPopUp(anim_AddCoin, transform.parent, false);

        flyObj.transform.position = updatebaseinfo_animfrom.position;

        flyObj.GetComponent<UITweenAnimControl>().Initial
            (updatebaseinfo_animfrom,
            null,
            1,
            updatebaseinfo_delta);
    }
    /// <summary>
    /// Retries the currency update with the stored amount and reason and returns true. It returns
    /// false once the panel has been destroyed.
    /// </summary>
    public bool OnUpdateBaseInfo_Failed()
    {
        if (!this)
        {
            return false;
        }
        gamemanager.rabbitmqclientmanager.ReUpdateBaseInfo_AfterFailed(0, null,
            updatebaseinfo_delta,
            updatebaseinfo_reason);
        return true;
    }

    #endregion
}
