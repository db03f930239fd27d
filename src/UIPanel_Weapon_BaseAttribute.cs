/*
 * Shows one weapon's details: a spinning model, its name and descriptions, its lock or upgrade
 * status, a card progress bar and five stat bars that compare the current level with the next
 * level and the top level. Initial must run first, because it stores the game manager and main
 * panel and caches the slider width. RefreshAttributes(id) then rebuilds every widget from the
 * gamemanager.weapons config and the PlayerGameDataSingleton save entry, and keeps both indexes
 * for the button handlers. An upgrade runs from BttnClick_WeaponUpgrade through a coin-cost popup
 * to OnDiamondCoinCostSuccess and PurchaseSuccess, which edits the save entry and sends it through
 * rabbitmqclientmanager. The write and currency callbacks then play effects, retry, or refresh the
 * view.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_Weapon_BaseAttribute : CurrencyChangeBase, IWriteWeaponInfo, IUpdateBaseInfo
{
    /// <summary>
    /// Popup prefab opened to confirm a coin payment when an upgrade or unlock costs coins and
    /// cards are sufficient.
    /// </summary>
    public GameObject panel_confirmCost;
    /// <summary>
    /// Holds the name, icon, status, description and progress widgets that RefreshAttributes writes
    /// for the selected weapon.
    /// </summary>
    public WeaponAttributeBase wp_Info;

    public GameObject panel_CupInfo;
    public GameObject button_Recover;
    /// <summary>
    /// Coin animation prefab spawned at the recover button after a card-recycle currency update
    /// succeeds.
    /// </summary>
    public GameObject anim_AddCoin;
    public GameObject VFX_LevelUp;
    /// <summary>
    /// Cached once in Initial from VFX_LevelUp's children; stopped there and played after a
    /// successful weapon write or a cheat level-up.
    /// </summary>
    ParticleSystem[] lvlUpParticles;
    public GameObject tips_notEnoughCoin;

    /// <summary>
    /// Each stat item is null-checked in RefreshAttributes, so any of the five can be left
    /// unassigned in the scene and its bar is then skipped.
    /// </summary>
    public UIItem_WeaponBaseAttribute uiitem_Damage;
    public UIItem_WeaponBaseAttribute uiitem_Ammo;
    public UIItem_WeaponBaseAttribute uiitem_ReloadTime;
    public UIItem_WeaponBaseAttribute uiitem_FireRate;
    public UIItem_WeaponBaseAttribute uiitem_Force;


    /// <summary>
    /// Explanation bubble for the stat bars: isForward true plays it in, false plays it back out.
    /// </summary>
    public CydaLin.Tweener tweener_Explain;
    public Text txt_Explain;

    public GameObject background_LvlUp;
    public GameObject Button_LvlUp;
    public Text txt_LvlUpCost;

    /// <summary>
    /// Its absolute width, read once in Initial, is the base length that every stat bar's width is
    /// scaled from.
    /// </summary>
    public RectTransform initialSlider;
    float initialSliderWidth;

    /// <summary>
    /// Set by Initial; every handler below dereferences it, so none may run before Initial.
    /// </summary>
    CC_GameManager gamemanager;
    UIPanel_Weapon_Main panelmain;
    /// <summary>
    /// Index into gamemanager.weapons (config), while m_arraylistindex indexes
    /// PlayerGameDataSingleton.antiplayergamedata_weapon (save data); both are derived from m_wpId
    /// on each refresh and must always be used as a pair.
    /// </summary>
    public int m_listindex;
    public int m_arraylistindex;
    public int m_wpId;
    /// <summary>
    /// Cards and coins for the pending unlock or upgrade, set by BttnClick_WeaponUpgrade and read
    /// later by PurchaseSuccess and the not-enough-coin popup.
    /// </summary>
    int deltaFragment = 0;
    int deltaCoin = 0;

    /// <summary>
    /// Stores the manager and main panel, caches the base slider width, and leaves the level-up
    /// effect stopped and hidden so it only appears when a level-up is played.
    /// </summary>
    public void Initial(CC_GameManager gamemanager, UIPanel_Weapon_Main panel)
    {
        panelmain = panel;

        this.gamemanager = gamemanager;

        AchievementSingleton.Check_Achievement_60_to_63(gamemanager);

        // Abs keeps the cached base width non-negative whichever way the RectTransform's sizeDelta
        // is signed.
        initialSliderWidth = Mathf.Abs(initialSlider.sizeDelta.x);

        lvlUpParticles = VFX_LevelUp.GetComponentsInChildren<ParticleSystem>();
        if (lvlUpParticles != null)
        {
            for (int i = 0; i < lvlUpParticles.Length; i++)
            {
                lvlUpParticles[i].Stop();
            }
        }
        // Deactivated after stopping every particle system so reactivating it later starts from a
        // clean state.
        VFX_LevelUp.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the whole view for weapon id. It first closes any open stat explanation, then hides
    /// both status labels so that only the branch matching the weapon's current status turns one
    /// back on. Every later step reads the config at listIndex and the save entry at
    /// m_arraylistindex.
    /// </summary>
    public void RefreshAttributes(int id)
    {
        BttnClick_CloseExplain();

        m_wpId = id;
        // Config and save data are stored in different orders, so the same weapon id maps to two
        // separate indexes.
        int listIndex = gamemanager.WeaponIndex_To_ListIndex(id);
        m_arraylistindex = gamemanager.WeaponIndex_To_ArrayListIndex(id);

        m_listindex = listIndex;

        // 1.boolInfo;
        wp_Info.img_Icon.gameObject.SetActive(false);
        wp_Info.txt_UnlockSt.gameObject.SetActive(false);
        wp_Info.txt_LockSt.transform.parent.gameObject.SetActive(false);

        // Reuses the preview model when the child under the spin target already carries this
        // weapon's ID; otherwise the old one is destroyed and the prefab is instantiated, so
        // switching weapons never leaves two models. With a null prefab no model is shown.
        wp_Info.Model_Spin.InitialRot(false);
        bool needToRecreatemodel = true;
        if (wp_Info.Model_Spin.target.GetComponentInChildren<UIScrollItem_SelectWeapon>())
        {
            UIScrollItem_SelectWeapon aim = wp_Info.Model_Spin.target.GetComponentInChildren<UIScrollItem_SelectWeapon>();
            if (aim.ID != m_wpId)
            {
                GameObject.DestroyObject(aim.gameObject);
            }
            else
            {
                needToRecreatemodel = false;
            }
        }

        if (needToRecreatemodel)
        {
            if (gamemanager.weapons[listIndex]._weaponBase.prefab != null)
            {
                GameObject hero = GameObject.Instantiate(gamemanager.weapons[listIndex]._weaponBase.prefab, wp_Info.Model_Spin.target.position, wp_Info.Model_Spin.target.rotation);
                hero.transform.parent = wp_Info.Model_Spin.target;
                hero.transform.localScale = Vector3.one;
                hero.transform.localPosition = Vector3.zero;
                // Parented first, then reset to a unit scale and zero offset, with a fixed tilt of
                // 5 degrees about z, so the model sits at the spin target regardless of the
                // prefab's own transform.
                hero.transform.localRotation = Quaternion.Euler(0, 0, 5);
                wp_Info.Model_Spin.crrtHeroModel = hero.transform;
                // Tags the new instance so the next refresh can recognise it and skip recreating
                // it.
                hero.GetComponent<UIScrollItem_SelectWeapon>().ID = m_wpId;
            }
        }

        // The recover button appears only when cards remain and the level has reached the last
        // upgrade index; for example, with 5 upgrade entries it needs clvl of 4 or more.
        // BttnClick_Recycle checks the same condition.
        bool btnRecoverEnable = PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cfgm > 0
            && PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl >= gamemanager.weapons[listIndex]._weaponUpgrade.Length - 1;
        button_Recover.SetActive(btnRecoverEnable);

        // TIPS:名称
        if (wp_Info.txt_Name)
        {
            wp_Info.txt_Name.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[listIndex]._weaponBase.FormalName);
        }
        //Tips:本局碎片
        if (wp_Info.txt_CurrentFragment)
        {
            wp_Info.txt_CurrentFragment.text = StrUtil.GetText(FileType.Common, "当前拥有卡牌数：") + PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cfgm;
        }
        if (wp_Info.img_CurrentFragmentIcon)
        {
            wp_Info.img_CurrentFragmentIcon.sprite = gamemanager.weapons[listIndex]._weaponBase.FullBodyIcon;
        }

        if (wp_Info.txt_LevelSt)
        {
            // clvl is zero-based, so a stored level of 0 is displayed as 1.
            wp_Info.txt_LevelSt.text = StrUtil.GetText(FileType.Common, string.Empty) + ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1);
        }

        // 1.2稀有度
        if (wp_Info.txt_Rarity)
        {
            wp_Info.txt_Rarity.text = gamemanager.weapons[listIndex]._weaponCardRarity.ToString();
        }
        if (wp_Info.txt_Description)
        {
            wp_Info.txt_Description.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[listIndex]._weaponBase.Description);
        }
        if (wp_Info.txt_DescriptionAdv)
        {
            wp_Info.txt_DescriptionAdv.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[listIndex]._weaponBase.SkillDescription);
        }
        if (wp_Info.txt_DescriptionDisadv)
        {
            wp_Info.txt_DescriptionDisadv.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[listIndex]._weaponBase.BigSkillDescription);
        }

        // 1.3颜色背景
        wp_Info.img_IconColor.color = GamePlaySingleton.color_level[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl];

        // 2.UIImage;
        wp_Info.img_Icon.gameObject.SetActive(true);
        wp_Info.img_Icon.sprite = gamemanager.weapons[listIndex]._weaponBase.FullBodyIcon;

        // 2.2携带杯赛Icon
        if (wp_Info.img_unlockCupTierIcon)
        {
            for (int i = 0; i < gamemanager.cupTies.Length; i++)
            {
                if (gamemanager.cupTies[i].UnlockWeaponID != null && gamemanager.cupTies[i].UnlockWeaponID.Length > 0)
                {
                    for (int j = 0; j < gamemanager.cupTies[i].UnlockWeaponID.Length; j++)
                    {
                        if (gamemanager.cupTies[i].UnlockWeaponID[j] == m_wpId)
                        {
                            wp_Info.img_unlockCupTierIcon.sprite = gamemanager.cupTies[i].CupIcon;
                            if (wp_Info.txt_unlockCuptierName)
                            {
                                wp_Info.txt_unlockCuptierName.text = gamemanager.cupTies[i].sharedCupTierName;
                            }
                            break;
                        }

                    }
                }
            }
        }

        // 3.类型列表;
        for (int i = 0; i < wp_Info.keyWords.Length; i++)
        {
            wp_Info.keyWords[i].gameObject.SetActive(false);
            for (int j = 0; j < gamemanager.weapons[listIndex]._weaponKeyWords.Length; j++)
            {
                if (wp_Info.keyWords[i].index == (int)gamemanager.weapons[listIndex]._weaponKeyWords[j])
                {
                    wp_Info.keyWords[i].gameObject.SetActive(true);
                }
            }
        }

        // 4.武器当前状态;
        int wpStatus = MenuTips.DetectCrrtWeaponStatus(listIndex, gamemanager);


        if (wpStatus == 1)
        {
            Button_LvlUp.SetActive(true);
            background_LvlUp.SetActive(true);

            if (txt_LvlUpCost)
            {
                // The price comes from _weaponUpgrade[clvl + 1]; a zero price shows a confirm
                // label instead of "0".
                int cost = (int)gamemanager.weapons[listIndex]._weaponUpgrade[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].cost;
                txt_LvlUpCost.text = cost == 0 ? "确定" : cost.ToString();
            }

            // 价格显示颜色
            if ((int)CurrencySingleton.antyScurrency.coin >= (int)gamemanager.weapons[listIndex]._weaponUpgrade[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].cost)
            {
                txt_LvlUpCost.color = Color.white;
            }
            else
            {
                txt_LvlUpCost.color = Color.red;
            }

            // 可升级状态;
            wp_Info.txt_UnlockSt.gameObject.SetActive(true);
            wp_Info.txt_UnlockSt.color = Color.green;
            wp_Info.txt_UnlockSt.text = StrUtil.GetText(FileType.Common, "可升级");
        }
        else if (wpStatus == 2)
        {
            Button_LvlUp.SetActive(true);
            background_LvlUp.SetActive(true);

            // This branch has no txt_LvlUpCost null check, unlike status 1, and also prices from
            // the next upgrade entry.
            int cost = (int)gamemanager.weapons[listIndex]._weaponUpgrade[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].cost;
            txt_LvlUpCost.text = cost == 0 ? "确定" : cost.ToString();
            // 价格显示颜色
            if ((int)CurrencySingleton.antyScurrency.coin >= cost)
            {
                txt_LvlUpCost.color = Color.white;
            }
            else
            {
                txt_LvlUpCost.color = Color.red;
            }

            // 可解锁状态;
            wp_Info.txt_UnlockSt.gameObject.SetActive(true);
            wp_Info.txt_UnlockSt.color = Color.green;
            wp_Info.txt_UnlockSt.text = StrUtil.GetText(FileType.Common, "可解锁");
        }
        else if (wpStatus == 100)
        {
            Button_LvlUp.SetActive(false);
            background_LvlUp.SetActive(false);

            // 已满级进度条满
            wp_Info.sliderBase_CurrentFragment.status.text = StrUtil.GetText(FileType.Common, "满级");
            // Set to 1 here; the progress block below is skipped for this status, so it stays
            // full.
            wp_Info.sliderBase_CurrentFragment.slider.value = 1;
        }
        else if (wpStatus == -1)
        {
            wp_Info.txt_LockSt.transform.parent.gameObject.SetActive(true);
            // 锁定状态;
            wp_Info.txt_LockSt.text = StrUtil.GetText(FileType.Common, "未解锁");
            wp_Info.txt_LockSt.color = Color.white;


            Button_LvlUp.SetActive(false);
            background_LvlUp.SetActive(false);
        }
        else
        {
            wp_Info.txt_UnlockSt.gameObject.SetActive(false);

            Button_LvlUp.SetActive(false);
            background_LvlUp.SetActive(false);
        }


        // Unlocked weapons measure cards against the next upgrade's fragmentNum, locked ones
        // against the unlock fragmentNum. For example, 3 cards toward a need of 10 shows "3/10"
        // and a fill of 0.3.
        if (wpStatus != 100)
        {
            // 进度条;
            if ((bool)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].unlckd)
            {
                wp_Info.sliderBase_CurrentFragment.status.text = PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cfgm
                    + "/" + gamemanager.weapons[listIndex]._weaponUpgrade[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].fragmentNum;
                wp_Info.sliderBase_CurrentFragment.slider.value = (int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cfgm * 1f
                    / (int)gamemanager.weapons[listIndex]._weaponUpgrade[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].fragmentNum;
            }
            else
            {
                wp_Info.sliderBase_CurrentFragment.status.text = PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cfgm
                    + "/" + gamemanager.weapons[listIndex]._weaponUnlockCost.fragmentNum;
                wp_Info.sliderBase_CurrentFragment.slider.value = (int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cfgm * 1f
                    / (int)gamemanager.weapons[listIndex]._weaponUnlockCost.fragmentNum;
            }
           
        }


        // Gates the next-level preview bar (slider_UP) on every stat; it is only shown in the two
        // states that offer the level-up button.
        bool upgradeEnable = (wpStatus == 1 || wpStatus == 2);
        // 5.数值UISlider;
        if (uiitem_Damage)
        {
            // Each stat bar shows the top-level value (the last _baseWeaponDesignerList entry) as
            // its max, fills at current/top, and has width base × (top × 0.7 / global max + 0.3),
            // so every bar is at least 30% long. For example, a top damage of 50 with maxDamage
            // 100 gives 0.65 of the base width, and a current damage of 20 fills 0.4. A current
            // value of 0 shows "n/a" and a zero-width bar instead.
            uiitem_Damage.txt_Max.text = gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].BulletDamage.ToString();

            if (gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].BulletDamage != 0)
            {

                uiitem_Damage.slider.status.text = gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].BulletDamage.ToString();
                uiitem_Damage.slider.slider.value = gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].BulletDamage
                    * 1f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].BulletDamage;
                uiitem_Damage.slider.sliderRect.sizeDelta = new Vector2(initialSliderWidth *
                    (gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].BulletDamage
                    * 0.7f / gamemanager.weaponMaxAttribute.maxDamage + 0.3f), uiitem_Damage.slider.sliderRect.sizeDelta.y);

                // The preview is shown only when upgrading is offered and the clvl + 1 entry
                // differs from the current one, so _baseWeaponDesignerList must have an entry past
                // clvl whenever upgradeEnable is true.
                if (upgradeEnable && gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].BulletDamage !=
                        gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].BulletDamage)
                {// 升级状态;
                    uiitem_Damage.slider_UP.slider.gameObject.SetActive(true);
                    uiitem_Damage.slider_UP.status.text = gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].BulletDamage.ToString();
                    uiitem_Damage.slider_UP.slider.value = gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].BulletDamage
                        * 1f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].BulletDamage;
                    uiitem_Damage.slider_UP.sliderRect.sizeDelta = new Vector2(initialSliderWidth *
                        (gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].BulletDamage
                        * 0.7f / gamemanager.weaponMaxAttribute.maxDamage + 0.3f), uiitem_Damage.slider_UP.sliderRect.sizeDelta.y);
                }
                else
                {
                    uiitem_Damage.slider_UP.slider.gameObject.SetActive(false);
                }
            }
            else
            {
                uiitem_Damage.slider.status.text = "n/a";
                uiitem_Damage.txt_Max.text = "n/a";
                uiitem_Damage.slider.sliderRect.sizeDelta = new Vector2(0, uiitem_Damage.slider.sliderRect.sizeDelta.y);
                uiitem_Damage.slider_UP.slider.gameObject.SetActive(false);
            }
        }


        if (uiitem_ReloadTime)
        {
            uiitem_ReloadTime.txt_Max.text = gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].ReloadTime.ToString();
            if (gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].ReloadTime != 0)
            {
                uiitem_ReloadTime.slider.status.text = gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].ReloadTime.ToString();
                // The fill is inverted, top / current, so it reaches 1 at the top-level value when
                // reload time falls with level; for example, top 1.0 and current 2.0 fill 0.5.
                uiitem_ReloadTime.slider.slider.value = gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].ReloadTime
                    * 1f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].ReloadTime;
                // The width uses only the global minReloadTime, so every weapon's reload bar has
                // the same length; with minReloadTime 0.5 it is 0.35 / 0.8, about 0.44 of the base
                // width.
                uiitem_ReloadTime.slider.sliderRect.sizeDelta = new Vector2(initialSliderWidth
                    * (gamemanager.weaponMaxAttribute.minReloadTime * 0.7f / (gamemanager.weaponMaxAttribute.minReloadTime + 0.3f)), uiitem_ReloadTime.slider.sliderRect.sizeDelta.y); // 武器时间有最大值;


                if (upgradeEnable && gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].ReloadTime !=
                        gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].ReloadTime)
                {// 升级状态;
                    uiitem_ReloadTime.slider_UP.slider.gameObject.SetActive(true);
                    uiitem_ReloadTime.slider_UP.status.text = gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].ReloadTime.ToString();
                    // The preview uses the same inverted ratio, with the next level's reload time
                    // as the divisor.
                    uiitem_ReloadTime.slider_UP.slider.value = gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].ReloadTime * 1f
                        / (gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].ReloadTime * 1f);
                    uiitem_ReloadTime.slider_UP.sliderRect.sizeDelta = new Vector2(initialSliderWidth
                        * (gamemanager.weaponMaxAttribute.minReloadTime * 0.7f / (gamemanager.weaponMaxAttribute.minReloadTime + 0.3f)), uiitem_ReloadTime.slider_UP.sliderRect.sizeDelta.y);
                }
                else
                {
                    uiitem_ReloadTime.slider_UP.slider.gameObject.SetActive(false);
                }
            }
            else
            {
                uiitem_ReloadTime.slider.status.text = "n/a";
                uiitem_ReloadTime.txt_Max.text = "n/a";
                uiitem_ReloadTime.slider.sliderRect.sizeDelta = new Vector2(0, uiitem_ReloadTime.slider.sliderRect.sizeDelta.y);
                uiitem_ReloadTime.slider_UP.slider.gameObject.SetActive(false);
            }
        }



        if (uiitem_Ammo)
        {
            // Ammo follows the damage pattern, scaled against the global maxAmmo.
            uiitem_Ammo.txt_Max.text = gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].AmmoMax.ToString();
            if (gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].AmmoMax != 0)
            {
                uiitem_Ammo.slider.status.text = gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].AmmoMax.ToString();
                uiitem_Ammo.slider.slider.value = gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].AmmoMax * 1f
                    / gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].AmmoMax;
                uiitem_Ammo.slider.sliderRect.sizeDelta = new Vector2(initialSliderWidth *
                    (gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].AmmoMax
                    * 0.7f / gamemanager.weaponMaxAttribute.maxAmmo + 0.3f), uiitem_Ammo.slider.sliderRect.sizeDelta.y);


                if (upgradeEnable && gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].AmmoMax !=
                        gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].AmmoMax)
                {// 升级状态;
                    uiitem_Ammo.slider_UP.slider.gameObject.SetActive(true);
                    uiitem_Ammo.slider_UP.status.text = gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].AmmoMax.ToString();
                    uiitem_Ammo.slider_UP.slider.value = gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].AmmoMax * 1f
                        / gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].AmmoMax;
                    uiitem_Ammo.slider_UP.sliderRect.sizeDelta = new Vector2(initialSliderWidth *
                        (gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].AmmoMax
                        * 0.7f / gamemanager.weaponMaxAttribute.maxAmmo + 0.3f), uiitem_Ammo.slider_UP.sliderRect.sizeDelta.y);
                }
                else
                {
                    uiitem_Ammo.slider_UP.slider.gameObject.SetActive(false);
                }
            }
            else
            {
                uiitem_Ammo.slider.status.text = "n/a";
                uiitem_Ammo.txt_Max.text = "n/a";
                uiitem_Ammo.slider.sliderRect.sizeDelta = new Vector2(0, uiitem_Ammo.slider.sliderRect.sizeDelta.y);
                uiitem_Ammo.slider_UP.slider.gameObject.SetActive(false);
            }
        }

        if (uiitem_FireRate)
        {
            // The displayed value is 10 / FireRate truncated to one decimal; for example, FireRate
            // 0.3 gives 33.33, which truncates to 33 and displays as 3.3.
            uiitem_FireRate.txt_Max.text = ((int)(10f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].FireRate) / 10f).ToString();
            if (gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].FireRate != 0)
            {
                uiitem_FireRate.slider.status.text = ((int)(10f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].FireRate) / 10f).ToString();
                // Reciprocals make the fill top / current, so a smaller FireRate fills more of the
                // bar.
                uiitem_FireRate.slider.slider.value = (1f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].FireRate)
                    / (1f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].FireRate);
                // Simplifies to minFireRate / top × 0.7 + 0.3 of the base width.
                uiitem_FireRate.slider.sliderRect.sizeDelta = new Vector2(initialSliderWidth *
                    (1f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].FireRate
                    * 0.7f / (1f / gamemanager.weaponMaxAttribute.minFireRate) + 0.3f), uiitem_FireRate.slider.sliderRect.sizeDelta.y); // ((1f / gamemanager.weaponMaxAttribute.minFireRate)是以"1为频率最大值"计算百分比


                // Compares the reciprocals of the next and current FireRate; the preview is shown
                // only when they differ.
                if (upgradeEnable && 1f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].FireRate !=
                        1f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].FireRate)
                {// 升级状态;
                    uiitem_FireRate.slider_UP.slider.gameObject.SetActive(true);
                    uiitem_FireRate.slider_UP.status.text = ((int)(10f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].FireRate) / 10f).ToString();
                    uiitem_FireRate.slider_UP.slider.value = (1f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].FireRate)
                        / (1f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].FireRate);
                    uiitem_FireRate.slider_UP.sliderRect.sizeDelta = new Vector2(initialSliderWidth *
                    (1f / gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].FireRate
                    * 0.7f / (1f / gamemanager.weaponMaxAttribute.minFireRate) + 0.3f), uiitem_FireRate.slider_UP.sliderRect.sizeDelta.y);
                }
                else
                {
                    uiitem_FireRate.slider_UP.slider.gameObject.SetActive(false);
                }
            }
            else
            {
                uiitem_FireRate.slider.status.text = "n/a";
                uiitem_FireRate.txt_Max.text = "n/a";
                uiitem_FireRate.slider.sliderRect.sizeDelta = new Vector2(0, uiitem_FireRate.slider.sliderRect.sizeDelta.y);
                uiitem_FireRate.slider_UP.slider.gameObject.SetActive(false);
            }
        }


        if (uiitem_Force)
        {

            // Top-level and current ForceShoot, scaled together so that their ratio and the n/a
            // check use the same units.
            float forceGM = gamemanager.weapons[listIndex]._baseWeaponDesignerList[gamemanager.weapons[listIndex]._baseWeaponDesignerList.Count - 1].ForceShoot;
            float crrtForce = gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl].ForceShoot;
            if (gamemanager.weapons[listIndex]._weaponIndex == 13001)// 电空武器速度在设计时整体翻了十倍,此处在调用数值时缩小十倍
            {
                forceGM = forceGM / 10f;
                crrtForce = crrtForce / 10f;
            }


            // Displayed as ForceShoot / 100; for example, 3000 shows "30".
            uiitem_Force.txt_Max.text = (forceGM / 100f).ToString();
            if (crrtForce != 0)
            {
                uiitem_Force.slider.status.text = (crrtForce / 100f).ToString();
                uiitem_Force.slider.slider.value = crrtForce * 1f / forceGM;
                uiitem_Force.slider.sliderRect.sizeDelta = new Vector2(initialSliderWidth *
                    (forceGM * 0.7f / gamemanager.weaponMaxAttribute.maxForce + 0.3f), uiitem_Force.slider.sliderRect.sizeDelta.y); // 武器速度有最大值(maxForce);


                if (upgradeEnable)
                {
                    // Scaled the same way as crrtForce for this weapon index, so the change check
                    // compares like values.
                    float forceAfterUp = gamemanager.weapons[listIndex]._baseWeaponDesignerList[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].ForceShoot;
                    if (gamemanager.weapons[listIndex]._weaponIndex == 13001)// 电空武器速度在设计时整体翻了十倍,此处在调用数值时缩小十倍
                    {
                        forceAfterUp = forceAfterUp / 10f;
                    }


                    if (upgradeEnable && forceAfterUp != crrtForce)
                    {
                        uiitem_Force.slider_UP.slider.gameObject.SetActive(true);
                        uiitem_Force.slider_UP.status.text = (forceAfterUp / 100f).ToString();
                        uiitem_Force.slider_UP.slider.value = forceAfterUp * 1f / forceGM;
                        uiitem_Force.slider_UP.sliderRect.sizeDelta = new Vector2(initialSliderWidth *
                            (forceGM * 0.7f / gamemanager.weaponMaxAttribute.maxForce + 0.3f), uiitem_Force.slider_UP.sliderRect.sizeDelta.y);
                    }
                    else
                    {
                        uiitem_Force.slider_UP.slider.gameObject.SetActive(false);
                    }
                }
                else
                {
                    uiitem_Force.slider_UP.slider.gameObject.SetActive(false);
                }
            }
            else
            {
                uiitem_Force.slider.status.text = "n/a";
                uiitem_Force.txt_Max.text = "n/a";
                uiitem_Force.slider.sliderRect.sizeDelta = new Vector2(0, uiitem_Force.slider.sliderRect.sizeDelta.y);
                uiitem_Force.slider_UP.slider.gameObject.SetActive(false);
            }
        }

    }


    /// <summary>
    /// Works out the cost of the next step: locked weapons use _weaponUnlockCost, and unlocked ones
    /// below the last upgrade index use the clvl + 1 upgrade entry. At the last index, or with too
    /// few cards, it only refreshes. With enough cards and coins it opens the confirm popup only
    /// when the coin cost is nonzero and b_useRabbitMQ is set; otherwise that branch opens nothing.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_WeaponUpgrade()
    {
        // 没解锁的情况
        if (!PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].unlckd)
        {
            deltaFragment = (int)gamemanager.weapons[m_listindex]._weaponUnlockCost.fragmentNum;
            deltaCoin = (int)gamemanager.weapons[m_listindex]._weaponUnlockCost.cost;
        }
        else if ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl < gamemanager.weapons[m_listindex]._weaponUpgrade.Length - 1)
        {
            deltaFragment = (int)gamemanager.weapons[m_listindex]._weaponUpgrade[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].fragmentNum;
            deltaCoin = (int)gamemanager.weapons[m_listindex]._weaponUpgrade[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl + 1].cost;
        }
        else
        {
            RefreshAttributes(m_wpId);
            return;
        }

        // 碎片不够
        if ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cfgm < deltaFragment)
        {
            RefreshAttributes(m_wpId);
            return;
        }

        // 碎片够，金币够
        if ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cfgm >= deltaFragment
            && (int)CurrencySingleton.antyScurrency.coin >= deltaCoin)
        {
            // 弹出确认窗口来消耗金币;
            if (deltaCoin != 0 && ServerSingleton.b_useRabbitMQ)
            {
                GameObject tipConfirmCost = UIMethods.OpenPopUp_Tips(panel_confirmCost, null);
                // The product id is the enum name followed by the weapon id, for example
                // "Upgarde_Weapon_13001". The popup is handed this panel, whose
                // OnDiamondCoinCostSuccess continues into PurchaseSuccess.
                tipConfirmCost.GetComponent<UITips_ConfirmCost>().Initial_CostCoin(deltaCoin, 1, GameProductId.Upgarde_Weapon_.ToString() + m_wpId.ToString(), gamemanager, this);
            }
        }
        else if ((int)CurrencySingleton.antyScurrency.coin < deltaCoin)
        {
            // 弹出金币不足窗口;
            GameObject tipNotEnough = UIMethods.OpenPopUp_Tips(tips_notEnoughCoin, null);
            // Reached only when cards are enough but coins are short, since the too-few-cards case
            // has already returned.
            tipNotEnough.GetComponent<UITips_NotEnoughCoin>().initials(deltaCoin, GameProductId.Upgarde_Weapon_.ToString() + m_wpId.ToString(), 1, this);
        }
    }

    /// <summary>
    /// Opens the grading panel scrolled to the tier tied to this weapon, then closes the main
    /// panel's popup.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void Bttn_WantToLevelUp()
    {
        // 跳转到对应杯赛;
        GameObject panelCupInfo = UIMethods.OpenPopUp(panel_CupInfo, null, false);
        panelCupInfo.GetComponent<UIPanel_Grading>().MoveToTargetTier(m_wpId);

        panelmain.m_pop.Close();
    }

    /// <summary>
    /// Save index captured when a weapon write is sent, so the failure callback resends that same
    /// entry even if a later refresh has changed m_arraylistindex.
    /// </summary>
    int writeweaponinfo_listindex = 0;
    /// <summary>
    /// Coins granted by the last recycle, reused by the success animation and by the retry on
    /// failure.
    /// </summary>
    int updatebaseinfo_deltacoin = 0;
    /// <summary>
    /// Rechecks the cards, which may have changed since the click. It then unlocks or raises clvl
    /// by one, subtracts deltaFragment, and sends the whole entry. The local save data changes
    /// before the server replies, and OnWriteWeaponInfo_Success or _Failed follows.
    /// </summary>
    void PurchaseSuccess()
    {
        if ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cfgm >= deltaFragment)
        {
            if (!PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].unlckd)
            {
                PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].unlckd = true;
                gamemanager.trackingManager.CustomEvent_WeaponNum(StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[m_listindex]._weaponBase.FormalName));

                if (gamemanager.weapons[m_listindex]._weaponUnlockLevel > 0)
                {
                    // An unlock starts the weapon at _weaponUnlockLevel - 1 when that is positive;
                    // an unlock level of 3 stores clvl 2, which displays as level 3.
                    PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl = gamemanager.weapons[m_listindex]._weaponUnlockLevel - 1;
                }

                AchievementSingleton.Check_Achievement_60_to_63(gamemanager);
            }
            else
            {
                PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl += 1;
            }

            PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cfgm -= deltaFragment;


            // 上传Server;
            writeweaponinfo_listindex = m_arraylistindex;
            // Registers this panel as the write listener; BttnClick_Recycle sets it to null
            // instead.
            gamemanager.rabbitmqclientmanager.iWriteWeaponInfo = this;
            gamemanager.rabbitmqclientmanager.WriteWeaponInfo(
                   gamemanager.weapons[m_listindex]._weaponIndex,
                   (bool)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].unlckd,
                   (int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl,
                   (int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cfgm,
                   (int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cOlkIdx,
                   (int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].usdN);
        }
        else
        {
            RefreshAttributes(m_wpId);
        }
    }
    /// <summary>
    /// The `!this` check uses Unity's destroyed-object comparison, so nothing runs if the panel was
    /// destroyed while the write was pending. Experience is taken from expGet_WeaponLevelUp at the
    /// new clvl, so that table needs an entry for every reachable level.
    /// </summary>
    public void OnWriteWeaponInfo_Success()
    {
        if (!this)
        {
            return;
        }

        // 玩家经验值添加;
        CurrencySingleton.tempExp += gamemanager.expGet.expGet_WeaponLevelUp[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl];
        CurrencySingleton.SetTempExp();

        VFX_LevelUp.SetActive(true);
        if (lvlUpParticles != null)
        {
            for (int i = 0; i < lvlUpParticles.Length; i++)
            {
                lvlUpParticles[i].Play();
            }
        }

        // The main panel is refreshed before this panel, so both show the new level.
        panelmain.ForceRefresh(m_listindex);
        RefreshAttributes(m_wpId);        
    }

    /// <summary>
    /// Resends the recorded entry as it stands locally, using its id field as the weapon index. It
    /// returns true when it resent, and false when the panel no longer exists.
    /// </summary>
    public bool OnWriteWeaponInfo_Failed()
    {
        if (!this)
        {
            return false;
        }

        //回滚
        gamemanager.rabbitmqclientmanager.WriteWeaponInfo(
            (int)PlayerGameDataSingleton.antiplayergamedata_weapon[writeweaponinfo_listindex].id,
            (bool)PlayerGameDataSingleton.antiplayergamedata_weapon[writeweaponinfo_listindex].unlckd,
            (int)PlayerGameDataSingleton.antiplayergamedata_weapon[writeweaponinfo_listindex].clvl,
            (int)PlayerGameDataSingleton.antiplayergamedata_weapon[writeweaponinfo_listindex].cfgm,
            (int)PlayerGameDataSingleton.antiplayergamedata_weapon[writeweaponinfo_listindex].cOlkIdx,
            (int)PlayerGameDataSingleton.antiplayergamedata_weapon[writeweaponinfo_listindex].usdN);
        return true;
    }

    /// <summary>
    /// Spawns the coin animation under this panel's parent, starting at the recover button,
    /// carrying the recycled coin amount.
    /// </summary>
    public void OnUpdateBaseInfo_Success()
    {
        if (!this)
        {
            return;
        }

        GameObject animAddCoin = UIMethods.OpenPopUp(anim_AddCoin, transform.parent, false);
        animAddCoin.transform.position = button_Recover.transform.position;
        animAddCoin.GetComponent<UITweenAnimControl>().Initial(button_Recover.transform, null, 1, updatebaseinfo_deltacoin, null);
    }

    /// <summary>
    /// Retries the currency update with the same recycled amount and reason key; it returns false
    /// only when the panel is gone.
    /// </summary>
    public bool OnUpdateBaseInfo_Failed()
    {
        if (!this)
        {
            return false;
        }

        gamemanager.rabbitmqclientmanager.ReUpdateBaseInfo_AfterFailed(0, null, updatebaseinfo_deltacoin, "武器卡牌回收");
        return true;
    }

    /// <summary>
    /// Reuses the deltaCoin from the last upgrade click for the shortfall popup.
    /// </summary>
    public override void OnDiamondCoinCostFailed()
    {
        // 弹出金币不足窗口;
        GameObject tipNotEnough = UIMethods.OpenPopUp_Tips(tips_notEnoughCoin, null);
        tipNotEnough.GetComponent<UITips_NotEnoughCoin>().initials(deltaCoin, GameProductId.Upgarde_Weapon_.ToString() + m_wpId.ToString(), 1, this);
    }

    /// <summary>
    /// The coin payment for the pending upgrade succeeded, so it moves on to the card check and
    /// data write.
    /// </summary>
    public override void OnDiamondCoinCostSuccess()
    {
        PurchaseSuccess();
    }

    #region 属性点击事件
    /// <summary>
    /// Plays the explanation bubble back out; RefreshAttributes calls it first so a bubble never
    /// stays open over a different weapon.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_CloseExplain()
    {
        tweener_Explain.enabled = true;
        tweener_Explain.isForward = false;
    }

    /// <summary>
    /// Each stat button plays the bubble forward, moves it onto that stat's slider and sets the
    /// localized explanation, so one bubble serves all five stats.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Damage()
    {
        tweener_Explain.enabled = true;
        tweener_Explain.isForward = true;
        tweener_Explain.transform.position = uiitem_Damage.slider.slider.transform.position;
        txt_Explain.text = StrUtil.GetText(FileType.Common, "伤害值");
    }

    /// <summary>
    /// Same bubble pattern, placed on the ammo slider.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_MaxAmmo()
    {
        tweener_Explain.enabled = true;
        tweener_Explain.isForward = true;
        tweener_Explain.transform.position = uiitem_Ammo.slider.slider.transform.position;
        txt_Explain.text = StrUtil.GetText(FileType.Common, "弹夹容量");
    }

    /// <summary>
    /// Same bubble pattern, placed on the reload-time slider.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_ReloadTime()
    {
        tweener_Explain.enabled = true;
        tweener_Explain.isForward = true;
        tweener_Explain.transform.position = uiitem_ReloadTime.slider.slider.transform.position;
        txt_Explain.text = StrUtil.GetText(FileType.Common, "上膛时间（秒）");
    }

    /// <summary>
    /// Same bubble pattern, placed on the fire-rate slider.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_FireRate()
    {
        tweener_Explain.enabled = true;
        tweener_Explain.isForward = true;
        tweener_Explain.transform.position = uiitem_FireRate.slider.slider.transform.position;
        txt_Explain.text = StrUtil.GetText(FileType.Common, "射击频率（秒/次）");
    }

    /// <summary>
    /// Same bubble pattern, placed on the force slider.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Force()
    {
        tweener_Explain.enabled = true;
        tweener_Explain.isForward = true;
        tweener_Explain.transform.position = uiitem_Force.slider.slider.transform.position;
        txt_Explain.text = StrUtil.GetText(FileType.Common, "子弹速度");
    }
    #endregion

    #region 废弃专用方法
    /// <summary>
    /// Computes its own indexes from m_wpId. When cards remain at the last upgrade index it grants
    /// cards × equasCoin_WeaponCard coins through a currency update, for example 12 cards × 5
    /// giving 60, with this panel as listener. The card count is then set to 0 and written whether
    /// or not that condition held, with iWriteWeaponInfo cleared, unlike PurchaseSuccess.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Recycle()
    {
        int tempWeaponIndex = gamemanager.WeaponIndex_To_ListIndex(m_wpId);
        int tempArrayListIndex = gamemanager.WeaponIndex_To_ArrayListIndex(m_wpId);
        int tempCrrtLvl = (int)PlayerGameDataSingleton.antiplayergamedata_weapon[tempArrayListIndex].clvl;

        // 只有卡片数量大于0且满等级的情况下才可被回收
        if (PlayerGameDataSingleton.antiplayergamedata_weapon[tempArrayListIndex].cfgm > 0
            && tempCrrtLvl >= gamemanager.weapons[tempWeaponIndex]._weaponUpgrade.Length - 1)
        {
            // Stored in the field so OnUpdateBaseInfo_Success and _Failed can reuse the amount.
            updatebaseinfo_deltacoin = PlayerGameDataSingleton.antiplayergamedata_weapon[tempArrayListIndex].cfgm * (int)CurrencySingleton.recycleSystem.equasCoin_WeaponCard;

            gamemanager.rabbitmqclientmanager.iUpdateBaseInfo = this;
            gamemanager.rabbitmqclientmanager.UpdateBaseInfo_Currency(null, 0, updatebaseinfo_deltacoin, "武器卡牌回收");
        }

        PlayerGameDataSingleton.antiplayergamedata_weapon[tempArrayListIndex].cfgm = 0;
        gamemanager.rabbitmqclientmanager.iWriteWeaponInfo = null;
        gamemanager.rabbitmqclientmanager.WriteWeaponInfo(
            gamemanager.weapons[tempWeaponIndex]._weaponIndex,
            (bool)PlayerGameDataSingleton.antiplayergamedata_weapon[tempArrayListIndex].unlckd,
            (int)PlayerGameDataSingleton.antiplayergamedata_weapon[tempArrayListIndex].clvl,
            (int)PlayerGameDataSingleton.antiplayergamedata_weapon[tempArrayListIndex].cfgm,
            (int)PlayerGameDataSingleton.antiplayergamedata_weapon[tempArrayListIndex].cOlkIdx,
            (int)PlayerGameDataSingleton.antiplayergamedata_weapon[tempArrayListIndex].usdN);

        // Refreshes so the recover button and card bar reflect the zeroed count.
        RefreshAttributes(m_wpId);
    }

    /// <summary>
    /// Returns at once unless GamePlaySingleton.enableCheat is set. It raises clvl by one only
    /// while below the last upgrade index, yet always writes the entry and plays the effect. It
    /// leaves iWriteWeaponInfo as it was and refreshes only through panelmain.ForceRefresh, not
    /// RefreshAttributes.
    /// </summary>
    public void Bttn_CheatLevelUp()
    {
        if (!GamePlaySingleton.enableCheat)
        {
            return;
        }

        // 已解锁的情况
        if ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl < gamemanager.weapons[m_listindex]._weaponUpgrade.Length - 1)
        {
            PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl += 1;
        }


        // 上传Server;
        gamemanager.rabbitmqclientmanager.WriteWeaponInfo(
            gamemanager.weapons[m_listindex]._weaponIndex,
            (bool)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].unlckd,
            (int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].clvl,
            (int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cfgm,
            (int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].cOlkIdx,
            (int)PlayerGameDataSingleton.antiplayergamedata_weapon[m_arraylistindex].usdN);

        VFX_LevelUp.SetActive(true);
        if (lvlUpParticles != null)
        {
            for (int i = 0; i < lvlUpParticles.Length; i++)
            {
                lvlUpParticles[i].Play();
            }
        }

        panelmain.ForceRefresh(m_listindex);
    }

    #endregion
}
