/*
 * Fills in one revealed-card panel for a dropped hero, weapon, hero outlook, coin or diamond card,
 * reading the drop, the catalog data on CC_GameManager and the player's saved progress in
 * PlayerGameDataSingleton. Each ShowCardDetails_ method re-enables the CardAnim tweeners, hides
 * the coin-conversion panel, writes the name, level, rarity and fragment texts, and clones the
 * effect's VFX under the given parent. For hero, weapon and outlook cards it caps the saved
 * fragment count and hands any surplus to UIPanel_CardConvertToCoin. SliderGrowingUp stores a
 * start and a target, and Update then eases the fragment slider toward that target each frame.
 * Outlook cards also send the changed skin record through the rabbitmq client manager, which calls
 * back into OnWriteSkinInfo_Success or OnWriteSkinInfo_Failed.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class UIPanel_ShowACard : MonoBehaviour , IWriteSkinInfo
{
    public GameObject panel_CardConvertToCoin;
    /// <summary>
    /// Every ShowCardDetails_ call enables these tweeners, and Bttn_ResetCardAnim puts their
    /// transforms back to rest.
    /// </summary>
    public CydaLin.Tweener[] CardAnim;//卡牌动画
    public Image icon;
    public Image iconColor;
    public Text txt_name;
    public Text currentlevel;
    public Text cardRarity;
    public Text getNum;
    public Slider fragmentSlider;
    public Text framentCrrt;
    public Text fragmentTop;
    /// <summary>
    /// Update shows this marker while the animated slider is at or above 1, meaning the held
    /// fragments reach the next upgrade's cost.
    /// </summary>
    public GameObject canLevelUp;
    public Text dropType;
    public GameObject vipDrop;
    public GameObject possibleDrop;
    public GameObject panel_New;
    /// <summary>
    /// Found in Start and found again at the top of each ShowCardDetails_ call, so a call that
    /// arrives before Start still has it.
    /// </summary>
    CC_GameManager gamemanager;

    /// <summary>
    /// Animation state shared by SliderGrowingUp and Update. The slider field stays set only while
    /// an animation runs, and clearing it to null stops Update from touching the UI.
    /// </summary>
    bool sliderGrowing;

    float start;
    float to;
    Slider slider;
    void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
    }

    /// <summary>
    /// Sets the slider to _start, the fill before this drop was added, and lets Update ease it
    /// toward _to. Example: with a cost of 20, 15 fragments after a drop of 5 gives a start of 0.5
    /// and a target of 0.75.
    /// </summary>
    void SliderGrowingUp(float _start, float _to,Slider _slider)
    {
        start = _start;
        to = _to;
        slider = _slider;
        slider.value = _start;
        sliderGrowing = true;
    }
    void Update()
    {
        // Does nothing unless SliderGrowingUp has set a slider that has not yet been released.
        if (slider)
        {
            if (canLevelUp)
                canLevelUp.SetActive(slider.value >= 1);
            // Once the value is within 0.1 of the target, and only when neither endpoint is 0, it
            // is set exactly to the target and the slider is released, so later frames skip this
            // block.
            if (Mathf.Abs(slider.value - to) < 0.1f && start != 0 && to != 0)
            {
                sliderGrowing = false;
                slider.value = to;
                slider = null;
            }
            
                
            // Each frame closes a fixed share of the remaining gap, which gives an ease-out. With
            // a fixedDeltaTime of 0.02 the share is 0.1, so a gap of 0.25 becomes 0.225 after one
            // frame.
            if (sliderGrowing)
                slider.value = Mathf.Lerp(slider.value, to, Time.fixedDeltaTime * 5);
        }

    }


    /// <summary>
    /// These record which catalog hero and which heroskin save entry the last outlook write used.
    /// OnWriteSkinInfo_Failed resends the record at writeskininfo_listindex.
    /// </summary>
    int writeheroinfo_listindex;
    int writeskininfo_listindex;


    /// <summary>
    /// Two indexes come from the card's _uniqueIndex: crrt_cpidx points into gamemanager.characters
    /// and crrt_ppidx into the player's hero save array. If the hero is not in the catalog, only
    /// the reset steps before the lookup run.
    /// </summary>
    public void ShowCardDetails_Hero(Drops card, CardEffectBase effect, Transform vfxparent)
    {
        // Reset first, so a reused panel does not keep the previous card's fill before the
        // branches below set it.
        fragmentSlider.value = 0;

        for (int i = 0; i < CardAnim.Length; i++)
            CardAnim[i].enabled = true;
        panel_CardConvertToCoin.SetActive(false);
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        int crrt_cpidx = gamemanager.CharacterIndex_To_ListIndex(card._uniqueIndex);
        int crrt_ppidx = gamemanager.CharacterIndex_To_ArrayListIndex(card._uniqueIndex);
        if (crrt_cpidx != -1)
        {
            if (iconColor)
                iconColor.color = GamePlaySingleton.color_level[PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].clvl];
            icon.sprite = gamemanager.characters[crrt_cpidx]._characterBase.FullBodyIcon;
            txt_name.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[crrt_cpidx]._characterBase.FormalName);
            currentlevel.text = StrUtil.GetText(FileType.Common, "当前等级") + (PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].clvl + 1);
            cardRarity.text = StrUtil.GetText(FileType.Common, gamemanager.characters[crrt_cpidx]._characterCardRarity.ToString());
            possibleDrop.SetActive(card.b_possibleLoot);
            int r_num = 0;
            // An unlocked hero shows progress toward its next upgrade, and a locked hero shows
            // progress toward its unlock cost.
            if (PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].unlckd)
            {
                panel_New.SetActive(false);

                // Upgrade entry clvl + 1 holds the fragment cost of the next level, so this branch
                // requires that a next level exists. At the last level the else branch treats the
                // hero as maxed.
                if (PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].clvl < gamemanager.characters[crrt_cpidx]._characterUpgrade.Length - 1)
                {
                    // cfgm already includes this drop, so subtracting m_dropNum gives the fill
                    // before the drop. Example: with a cost of 20, cfgm 15 and a drop of 5, the
                    // slider grows from 0.5 to 0.75.
                    SliderGrowingUp((PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].cfgm - card.m_dropNum) * 1f / gamemanager.characters[crrt_cpidx]._characterUpgrade[PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].clvl + 1].fragmentNum,
                        PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].cfgm * 1f / gamemanager.characters[crrt_cpidx]._characterUpgrade[PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].clvl + 1].fragmentNum, fragmentSlider);
                    fragmentTop.text = " / " + gamemanager.characters[crrt_cpidx]._characterUpgrade[PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].clvl + 1].fragmentNum;
                    // This applies only when the next level is the final one, because fragments
                    // above that cost can never be spent. The excess moves into r_num and the
                    // saved cfgm is capped at the cost. Example: a cost of 30 and cfgm 36 give
                    // r_num 6 and cfgm 30.
                    if (PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].clvl == gamemanager.characters[crrt_cpidx]._characterUpgrade.Length - 2 
                        && PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].cfgm > gamemanager.characters[crrt_cpidx]._characterUpgrade[PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].clvl + 1].fragmentNum)
                    {
                        r_num = PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].cfgm - gamemanager.characters[crrt_cpidx]._characterUpgrade[PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].clvl + 1].fragmentNum;
                        PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].cfgm = gamemanager.characters[crrt_cpidx]._characterUpgrade[PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].clvl + 1].fragmentNum;
                    }
                    framentCrrt.text = PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].cfgm.ToString();
                }
                else
                {
                    // At max level every fragment held is surplus, so all of cfgm moves into r_num
                    // and the saved count drops to 0.
                    fragmentSlider.value = 1;
                    fragmentTop.text = StrUtil.GetText(FileType.Common, "满级");
                    r_num = PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].cfgm;
                    PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].cfgm = 0;
                    framentCrrt.text = string.Empty;
                }
            }
            else
            {
                // The New badge appears once enough fragments are held to unlock. The fill is set
                // directly, without the growing animation.
                panel_New.SetActive(PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].cfgm >= gamemanager.characters[crrt_cpidx]._characterUnlockCost.fragmentNum);
                fragmentSlider.value = PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].cfgm * 1f / gamemanager.characters[crrt_cpidx]._characterUnlockCost.fragmentNum;
                fragmentTop.text = " / " + gamemanager.characters[crrt_cpidx]._characterUnlockCost.fragmentNum;
                framentCrrt.text = PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].cfgm.ToString();
            }

            getNum.text = "x " + card.m_dropNum.ToString();
            dropType.text = StrUtil.GetText(FileType.Common, card._cardDropRarity.ToString());
            // The effect prefab is cloned with worldPositionStays false so it takes on vfxparent's
            // local space. Each call that has a vfx adds another CardFX object.
            if (effect.vfx)
            {
                GameObject go = Instantiate(effect.vfx) as GameObject;
                go.SetActive(true);
                go.transform.localScale = Vector3.one;
                go.transform.SetParent(vfxparent, false);
                go.transform.name = "CardFX";
            }
            // This only hides the VIP marker. A non-zero VIP level leaves it in whatever state it
            // already had.
            if (card.m_VIPlevel == 0)
                vipDrop.SetActive(false);
            // Surplus fragments are priced at the hero-card coin rate and passed to the conversion
            // panel. Example: 6 surplus fragments at a rate of 10 give 60.
            if (r_num > 0)
            {
                panel_CardConvertToCoin.SetActive(true);
                var checkout = r_num * CurrencySingleton.recycleSystem.equalsCoin_HeroCard;
                panel_CardConvertToCoin.GetComponent<UIPanel_CardConvertToCoin>().Initial(checkout, r_num);
            }
        }
    }


    /// <summary>
    /// Follows the same flow as ShowCardDetails_Hero, but uses gamemanager.weapons, the weapon save
    /// array and the weapon coin rate. It returns right after the reset steps if either index is
    /// -1, leaving the texts from the previous card in place.
    /// </summary>
    public void ShowCardDetails_Weapon(Drops card, CardEffectBase effect, Transform vfxparent)
    {
        fragmentSlider.value = 0;

        for (int i = 0; i < CardAnim.Length; i++)
            CardAnim[i].enabled = true;
        int r_num = 0;
        panel_CardConvertToCoin.SetActive(false);
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        int crrt_cpidx = gamemanager.WeaponIndex_To_ListIndex(card._uniqueIndex);
        int crrt_ppidx = gamemanager.WeaponIndex_To_ArrayListIndex(card._uniqueIndex);
        if (crrt_cpidx == -1 || crrt_ppidx == -1)
            return;

        icon.sprite = gamemanager.weapons[crrt_cpidx]._weaponBase.FullBodyIcon;

        if (iconColor)
            iconColor.color = GamePlaySingleton.color_level[PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].clvl];
        txt_name.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[crrt_cpidx]._weaponBase.FormalName);
        currentlevel.text = StrUtil.GetText(FileType.Common, "当前等级") + (PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].clvl + 1);
        cardRarity.text = StrUtil.GetText(FileType.Common, gamemanager.weapons[crrt_cpidx]._weaponCardRarity.ToString());
        possibleDrop.SetActive(card.b_possibleLoot);

        if (PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].unlckd)
        {
            panel_New.SetActive(false);

            if (PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].clvl < gamemanager.weapons[crrt_cpidx]._weaponUpgrade.Length - 1)
            {
                SliderGrowingUp((PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].cfgm - card.m_dropNum) * 1f / gamemanager.weapons[crrt_cpidx]._weaponUpgrade[PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].clvl + 1].fragmentNum,
                       PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].cfgm * 1f / gamemanager.weapons[crrt_cpidx]._weaponUpgrade[PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].clvl + 1].fragmentNum, fragmentSlider);
                fragmentTop.text = " / " + gamemanager.weapons[crrt_cpidx]._weaponUpgrade[PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].clvl + 1].fragmentNum;
                // This is the same final-level cap as in the hero path: fragments beyond the last
                // cost become r_num.
                if (PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].clvl == gamemanager.weapons[crrt_cpidx]._weaponUpgrade.Length - 2 
                    && PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].cfgm > gamemanager.weapons[crrt_cpidx]._weaponUpgrade[PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].clvl + 1].fragmentNum)
                {
                    r_num = PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].cfgm - gamemanager.weapons[crrt_cpidx]._weaponUpgrade[PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].clvl + 1].fragmentNum;
                    PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].cfgm = gamemanager.weapons[crrt_cpidx]._weaponUpgrade[PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].clvl + 1].fragmentNum;
                }
                framentCrrt.text = PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].cfgm.ToString();
            }
            else
            {
                // A weapon at max level turns its whole fragment count into surplus for
                // conversion.
                fragmentSlider.value = 1;
                fragmentTop.text = StrUtil.GetText(FileType.Common, "满级");
                r_num = PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].cfgm;
                PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].cfgm = 0;
                framentCrrt.text = string.Empty;
            }
        }
        else
        {
            panel_New.SetActive(PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].cfgm >= gamemanager.weapons[crrt_cpidx]._weaponUnlockCost.fragmentNum);
            fragmentSlider.value = PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].cfgm * 1f / gamemanager.weapons[crrt_cpidx]._weaponUnlockCost.fragmentNum;
            fragmentTop.text = " / " + gamemanager.weapons[crrt_cpidx]._weaponUnlockCost.fragmentNum;
            framentCrrt.text = PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].cfgm.ToString();
        }

        getNum.text = "x " + card.m_dropNum.ToString();
        dropType.text = StrUtil.GetText(FileType.Common, card._cardDropRarity.ToString());
        if (effect.vfx)
        {
            GameObject go = Instantiate(effect.vfx) as GameObject;
            go.SetActive(true);
            go.transform.localScale = Vector3.one;
            go.transform.SetParent(vfxparent, false);
            go.transform.name = "CardFX";
        }
        if (card.m_VIPlevel == 0)
            vipDrop.SetActive(false);
        if (r_num > 0)
        {
            panel_CardConvertToCoin.SetActive(true);
            var checkout = r_num * CurrencySingleton.recycleSystem.equasCoin_WeaponCard;
            panel_CardConvertToCoin.GetComponent<UIPanel_CardConvertToCoin>().Initial(checkout, r_num);
        }
    }

    /// <summary>
    /// Coin cards have no fragment progress. The slider is zeroed only if one is assigned, and
    /// currentlevel shows the player's coin balance instead of a level.
    /// </summary>
    public void ShowCardDetails_Coin(Drops card, CardEffectBase effect, Transform vfxparent)
    {
        if (fragmentSlider)
            fragmentSlider.value = 0;

        for (int i = 0; i < CardAnim.Length; i++)
            CardAnim[i].enabled = true;
        panel_CardConvertToCoin.SetActive(false);
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        getNum.text = "x " + card.m_dropNum.ToString();
        currentlevel.text = StrUtil.GetText(FileType.Common, "当前金币:") + CurrencySingleton.antyScurrency.coin;

        possibleDrop.SetActive(card.b_possibleLoot);
        dropType.text = StrUtil.GetText(FileType.Common, card._cardDropRarity.ToString());
        if (effect.vfx)
        {
            GameObject go = Instantiate(effect.vfx) as GameObject;
            go.SetActive(true);
            go.transform.localScale = Vector3.one;
            go.transform.SetParent(vfxparent, false);
            go.transform.name = "CardFX";
        }

        // Unlike the hero, weapon and outlook paths, this sets the VIP marker both on and off.
        if (card.m_VIPlevel == 0)
            vipDrop.SetActive(false);
        else
            vipDrop.SetActive(true);
    }


    /// <summary>
    /// Mirrors ShowCardDetails_Coin, but shows the player's diamond balance.
    /// </summary>
    public void ShowCardDetails_Diamond(Drops card, CardEffectBase effect, Transform vfxparent)
    {
        if (fragmentSlider)
            fragmentSlider.value = 0;

        for (int i = 0; i < CardAnim.Length; i++)
            CardAnim[i].enabled = true;
        panel_CardConvertToCoin.SetActive(false);
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        getNum.text = "x " + card.m_dropNum.ToString();
        currentlevel.text = StrUtil.GetText(FileType.Common, "当前钻石:") + CurrencySingleton.antyScurrency.diamond;
        possibleDrop.SetActive(card.b_possibleLoot);
        dropType.text = StrUtil.GetText(FileType.Common, card._cardDropRarity.ToString());
        if (effect.vfx)
        {
            GameObject go = Instantiate(effect.vfx) as GameObject;
            go.SetActive(true);
            go.transform.localScale = Vector3.one;
            go.transform.SetParent(vfxparent, false);
            go.transform.name = "CardFX";
        }

        if (card.m_VIPlevel == 0)
            vipDrop.SetActive(false);
        else
            vipDrop.SetActive(true);
    }





    /// <summary>
    /// The hero id is the card's _uniqueIndex divided by 100; for example, 1203 gives hero 12. The
    /// outlook is then looked up both in that hero's _characterOutlook list and in the player's
    /// heroskin save array.
    /// </summary>
    public void ShowCardDetails_HeroOutlook(Drops card, CardEffectBase effect, Transform vfxparent)
    {
        fragmentSlider.value = 0;

        for (int i = 0; i < CardAnim.Length; i++)
            CardAnim[i].enabled = true;
        int r_num = 0;
        panel_CardConvertToCoin.SetActive(false);
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        int cpid = card._uniqueIndex / 100;
        int crrt_cpidx = gamemanager.CharacterIndex_To_ListIndex(cpid);

        if (crrt_cpidx != -1)
        {
            int crrt_otidx = gamemanager.OutlookIndex_To_ListIndex(cpid, card._uniqueIndex);
            int crrt_ppidx = gamemanager.CharacterIndex_To_ArrayListIndex(cpid);
            int crrt_ppotidx = gamemanager.OutlookIndex_To_ArrayListIndex(card._uniqueIndex);


            if (crrt_otidx != -1)
            {
                if (iconColor)
                    iconColor.color = GamePlaySingleton.color_level[PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].clvl];
                icon.sprite = gamemanager.characters[crrt_cpidx]._characterOutlook[crrt_otidx].Avatar;
                txt_name.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[crrt_cpidx]._characterOutlook[crrt_otidx].FormalName);
                cardRarity.text = gamemanager.characters[crrt_cpidx]._characterOutlook[crrt_otidx].outlookRarity.ToString();
                possibleDrop.SetActive(card.b_possibleLoot);


                // An lkd of 1 means the outlook is already owned. The slider is hidden, every
                // fragment held becomes surplus, and the zeroed record is sent through
                // WriteSkinInfo with this panel registered as the callback target.
                if ((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].lkd==1)
                {
                    panel_New.SetActive(false);

                    fragmentSlider.gameObject.SetActive(false);


                    r_num = PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].cfgm;
                    PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].cfgm = 0;


                    // Kept so that OnWriteSkinInfo_Failed can resend the same save entry.
                    writeheroinfo_listindex = crrt_cpidx;
                    writeskininfo_listindex = crrt_ppotidx;
                    gamemanager.rabbitmqclientmanager.iWriteSkinInfo = this;
                    gamemanager.rabbitmqclientmanager.WriteSkinInfo((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].ID,
                           (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].lkd,
                           (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].clvl,
                           (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].cbtln,
                           (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].cfgm);
                }
                else
                {
                    panel_New.SetActive(true);
                    // The fragment cost comes from the outlooklists entry for this outlook's
                    // rarity, not from the outlook itself.
                    var fragmentcost = gamemanager.outlooklists[gamemanager.OutlookRarity_To_ListIndex(gamemanager.characters[crrt_cpidx]._characterOutlook[crrt_otidx].outlookRarity)].unlockCost.fragmentCost;
                    // Fragments beyond the cost move into r_num and the capped record is written.
                    // At or below the cost, nothing is sent.
                    if (PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].cfgm> fragmentcost)
                    {
                        r_num = PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].cfgm- fragmentcost;
                        PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].cfgm = (ObscuredInt)fragmentcost;


                        writeskininfo_listindex = crrt_ppotidx;
                        gamemanager.rabbitmqclientmanager.iWriteSkinInfo = this;
                        gamemanager.rabbitmqclientmanager.WriteSkinInfo((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].ID,
                               (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].lkd,
                               (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].clvl,
                               (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].cbtln,
                               (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].cfgm);
                    }
                    // The fill is held fragments divided by cost; for example, 8 of 10 gives 0.8.
                    fragmentSlider.value = PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].cfgm * 1f / fragmentcost;
                    fragmentTop.text = " / " + fragmentcost;
                }
                framentCrrt.text = PlayerGameDataSingleton.antiplayergamedata_heroskin[crrt_ppotidx].cfgm.ToString();
            }
        }
        // These steps run even when the hero or outlook lookup failed, so the quantity, drop
        // rarity and VFX still appear.
        getNum.text = "x " + card.m_dropNum.ToString();
        dropType.text = StrUtil.GetText(FileType.Common, card._cardDropRarity.ToString());
        if (effect.vfx)
        {
            GameObject go = Instantiate(effect.vfx) as GameObject;
            go.SetActive(true);
            go.transform.localScale = Vector3.one;
            go.transform.SetParent(vfxparent, false);
            go.transform.name = "CardFX";
        }
        if (card.m_VIPlevel == 0)
            vipDrop.SetActive(false);
        if (r_num > 0)
        {
            panel_CardConvertToCoin.SetActive(true);
            var checkout = r_num * CurrencySingleton.recycleSystem.equalsCoin_HeroOutlookCard;
            panel_CardConvertToCoin.GetComponent<UIPanel_CardConvertToCoin>().Initial(checkout, r_num);
        }
    }



    /// <summary>
    /// The save record was already changed before the write was sent, so success needs no further
    /// step.
    /// </summary>
    public void OnWriteSkinInfo_Success()
    {
        ;
    }

    /// <summary>
    /// Resends the heroskin record at writeskininfo_listindex, using its current values. It returns
    /// false without resending once this component has been destroyed, since Unity's bool test on a
    /// destroyed object is false, and returns true after resending.
    /// </summary>
    public bool OnWriteSkinInfo_Failed()
    {
        if (!this)
            return false;
        gamemanager.rabbitmqclientmanager.WriteSkinInfo((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[writeskininfo_listindex].ID,
                           (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[writeskininfo_listindex].lkd,
                           (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[writeskininfo_listindex].clvl,
                           (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[writeskininfo_listindex].cbtln,
                           (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[writeskininfo_listindex].cfgm);
        return true;
    }


    /// <summary>
    /// Puts every CardAnim transform back to unit scale and no rotation, undoing the pose the
    /// tweens left behind.
    /// </summary>
    [SkipRename]
    public void Bttn_ResetCardAnim()
    {
        for (int i = 0; i < CardAnim.Length; i++)
        {
            CardAnim[i].transform.localScale = Vector3.one;
            CardAnim[i].transform.localRotation = Quaternion.identity;
        }
    }
}
