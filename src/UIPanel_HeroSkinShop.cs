/*
 * Builds a hero selection strip from the game manager's character list, shows the chosen hero's
 * model on a spin stage, and lists that hero's outlooks (skins) with lock state, cost, name and
 * rarity. Start or ForceOpen runs Inz once; Inz clones a template item for each character that has
 * a prefab and selects the current hero through BttnClick_SelectHero. Selecting a hero may reset
 * its saved outlook to the default id, rebuild the skin items through RefreshHeroOutlook and
 * replace the model. ChangeHeroOutlook restyles the live model, and BttnClick_PurchaseOutlook
 * opens a confirm pop-up. Every method reads gamemanager, m_crrtHeroID and m_crrtHeroOutlookID, so
 * Inz must have found the game manager first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CydaLin;

public class UIPanel_HeroSkinShop : MonoBehaviour
{
    /// <summary>
    /// Warning tween: enabled when a purchase is tried on a hero that is not unlocked, and shown or
    /// hidden by ChangeHeroOutlook for the free-claim hero.
    /// </summary>
    public Tweener tweener_PleaseUnlockHeroFirst;
    public GameObject panel_ConfirmPurchaseOutlook;
    public Tweener panel_HeroUnlockedInfo;
    public Text txt_UnlockHeroName;
    public Image img_HeroSelectedBackground;
    public Image img_HeroSelectedIcon;
    #region HeroSelect
    public UIPanel_HeroSpin Model_HeroSpin;
    public UIScrollItem_SelectWeapon heroitemcopy;
    public GameObject panel_HeroLocked;
    /// <summary>
    /// Clones made by Inz, one per character with a prefab; the template heroitemcopy itself is
    /// never added.
    /// </summary>
    List<UIScrollItem_SelectWeapon> heroitems;
    /// <summary>
    /// Update follows this item's position with the selection highlight.
    /// </summary>
    UIScrollItem_SelectWeapon m_crrtHeroItem;
    CC_GameManager gamemanager;
    GameObject m_crrtModel;
    /// <summary>
    /// 0 means no hero was requested; Inz replaces it with 1001.
    /// </summary>
    int m_crrtHeroID = 0;
    /// <summary>
    /// Outlook ids embed the hero id as heroId * 100 + n, with n = 1 as the default outlook, e.g.
    /// hero 1001 gives 100101.
    /// </summary>
    int m_crrtHeroOutlookID;
    #endregion
    #region HeroSkinSelect 
    public UIItem_HeroSkinShop_HeroSkin skinitemcopy;
    public GameObject panel_LockedOutlook;
    public Text txt_CostUnlockOutlook, txt_OutlookName, txt_OutlookRarity;
    List<UIItem_HeroSkinShop_HeroSkin> skinitems;
    #endregion

    /// <summary>
    /// Set at the start of Inz, so Start and ForceOpen build the strip only once between them.
    /// </summary>
    private bool initials;
    private void Start()
    {
        if (!initials)
        {
            Inz();
        }
    }
    /// <summary>
    /// Sets the hero to select before building; once built, the strip is not rebuilt and the
    /// matching hero item is reselected instead.
    /// </summary>
    public void ForceOpen(int heroid)
    {
        if (!initials)
        {
            // Stored before Inz so that the build loop's ID match selects this hero.
            m_crrtHeroID = heroid;
            Inz();
        }
        else
        {
            // If no item carries heroid, nothing changes.
            for (int i = 0; i < heroitems.Count; i++)
            {
                if (heroitems[i] != null && heroitems[i].ID == heroid)
                {
                    // The toggle is set so the strip shows the selection; the handler then
                    // refreshes the rest of the panel.
                    heroitems[i].m_toggle.isOn = true;
                    BttnClick_SelectHero(heroitems[i]);
                    break;
                }
            }
        }
    }

    #region HeroSelect
    private void Inz()
    {
        initials = true;
        if (m_crrtHeroID == 0)
        {
            m_crrtHeroID = 1001;
        }

        // Destroys clones left from an earlier build before the list is replaced.
        if (heroitems != null)
        {
            if (heroitems.Count > 0)
            {
                for (int i = 0; i < heroitems.Count; i++)
                {
                    if (heroitems[i] != null)
                    {
                        GameObject.Destroy(heroitems[i].gameObject);
                    }
                }
            }
        }
        heroitems = new List<UIScrollItem_SelectWeapon>();
        // Every other method here dereferences gamemanager, which is first assigned at this point.
        if (!gamemanager)
        {
            gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        }
        // Replaces the AI manager singleton with a fresh one holding an empty AI list.
        AIManagerSingleton.AI = new AIManager();
        AIManagerSingleton.AI.AIs = new List<AIBehaviourBase>();



        // Strip order follows gamemanager.characters; entries without a prefab get no item.
        for (int i = 0; i < gamemanager.characters.Count; i++)
        {
            if (gamemanager.characters[i]._characterBase.prefab != null)
            {
                // The clone is placed under the template's parent and activated, so it appears
                // even when the template object is inactive.
                GameObject g = GameObject.Instantiate(heroitemcopy.gameObject, heroitemcopy.transform.position, Quaternion.identity) as GameObject;
                g.SetActive(true);
                g.transform.SetParent(heroitemcopy.transform.parent);
                g.transform.localScale = Vector3.one;
                UIScrollItem_SelectWeapon item = g.GetComponent<UIScrollItem_SelectWeapon>();
                item.ID = gamemanager.characters[i]._characterIndex;
                // Children are looked up by the names "Icon", "SelectIcon", "locked" and
                // "IconColor"; if any is renamed in the template, Find returns null and the
                // following GetComponent call throws.
                item.transform.Find("Icon").GetComponent<Image>().sprite = gamemanager.characters[i]._characterBase.Icon;
                item.transform.Find("SelectIcon").GetComponent<Image>().sprite = gamemanager.characters[i]._characterBase.Icon;
                // Position in the player's save arrays, which can differ from the position in
                // gamemanager.characters.
                int inHeroIndex = gamemanager.CharacterIndex_To_ArrayListIndex(gamemanager.characters[i]._characterIndex);
                // The lock overlay shows when the saved hero entry's unlckd is false.
                item.transform.Find("locked").gameObject.SetActive((!PlayerGameDataSingleton.antiplayergamedata_hero[inHeroIndex].unlckd) || gamemanager.characters[i]._characterBase.prefab == null);

                heroitems.Add(item);
                if (GamePlaySingleton.color_level != null)
                {
                    // The tint is picked by using the hero's saved clvl as an index into
                    // color_level.
                    item.transform.Find("IconColor").GetComponent<Image>().color = GamePlaySingleton.color_level[(int)PlayerGameDataSingleton.antiplayergamedata_hero[inHeroIndex].clvl];
                }


                // Runs during the build, so BttnClick_SelectHero relies on gamemanager having been
                // found above.
                if (m_crrtHeroID == item.ID)
                {
                    item.m_toggle.isOn = true;
                    BttnClick_SelectHero(item);
                }
            }
        }


    }
    private void Update()
    {
        // Moves the highlight onto the selected item every frame, so it stays in place while the
        // strip moves.
        if (m_crrtHeroItem && img_HeroSelectedIcon)
        {
            img_HeroSelectedIcon.transform.position = m_crrtHeroItem.transform.position;
        }
    }
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_SelectHero(UIScrollItem_SelectWeapon hero)
    {
        // Stored first because RefreshHeroOutlook, ShowOutlookDetails and
        // BttnClick_HeroUnlockedInfo read m_crrtHeroID.
        m_crrtHeroID = hero.ID;
        m_crrtHeroItem = hero;

        // HeroIndex points into gamemanager.characters and inHeroIndex into the save data; when
        // HeroIndex is -1, none of the selection work runs.
        int HeroIndex = gamemanager.CharacterIndex_To_ListIndex(m_crrtHeroID);
        int inHeroIndex = gamemanager.CharacterIndex_To_ArrayListIndex(m_crrtHeroID);
        if (HeroIndex != -1)
        {
            m_crrtHeroOutlookID = (int)PlayerGameDataSingleton.antiplayergamedata_hero[inHeroIndex].cOlkIdx;
            int inSkinIndex = gamemanager.OutlookIndex_To_ArrayListIndex(m_crrtHeroOutlookID);
            // When the saved outlook has no skin save entry, or that entry's lkd is 0 (shown as
            // locked by ShowOutlookDetails), the hero falls back to its default outlook, e.g. 1001
            // * 100 + 1 = 100101. The changed hero fields are then passed to
            // rabbitmqclientmanager.WriteHeroInfo.
            if (inSkinIndex == -1 || (PlayerGameDataSingleton.antiplayergamedata_heroskin[inSkinIndex].lkd == 0))
            {
                PlayerGameDataSingleton.antiplayergamedata_hero[inHeroIndex].cOlkIdx = m_crrtHeroID * 100 + 1;
                m_crrtHeroOutlookID = (int)PlayerGameDataSingleton.antiplayergamedata_hero[inHeroIndex].cOlkIdx;

                gamemanager.rabbitmqclientmanager.WriteHeroInfo(m_crrtHeroID,
                                                                PlayerGameDataSingleton.antiplayergamedata_hero[inHeroIndex].unlckd,
                                                                (int)PlayerGameDataSingleton.antiplayergamedata_hero[inHeroIndex].clvl,
                                                                (int)PlayerGameDataSingleton.antiplayergamedata_hero[inHeroIndex].cfgm,
                                                                (int)PlayerGameDataSingleton.antiplayergamedata_hero[inHeroIndex].cOlkIdx,
                                                                (int)PlayerGameDataSingleton.antiplayergamedata_hero[inHeroIndex].usdN);

            }
            // Rebuilt before the model is spawned, so the skin list and details already use the
            // new hero and outlook.
            RefreshHeroOutlook();

            // Earlier models carry the UIObjects marker added below, and every such object under
            // Model_HeroSpin is destroyed, so only one hero model remains.
            if (Model_HeroSpin.target.GetComponentInChildren<UIObjects>())
            {
                UIObjects[] uiobjs = Model_HeroSpin.GetComponentsInChildren<UIObjects>();
                for (int i = 0; i < uiobjs.Length; i++)
                {
                    GameObject.Destroy(uiobjs[i].gameObject);
                }
            }
            if (gamemanager.characters[HeroIndex]._characterBase.prefab)
            {
                m_crrtModel = GameObject.Instantiate(gamemanager.characters[HeroIndex]._characterBase.prefab, Model_HeroSpin.target.transform.position, Model_HeroSpin.target.transform.rotation) as GameObject;

                m_crrtModel.transform.parent = Model_HeroSpin.target.transform;
                m_crrtModel.transform.localScale = Vector3.one;
                m_crrtModel.transform.localPosition = Vector3.one;
                Model_HeroSpin.crrtHeroModel = m_crrtModel.transform;

                // Applies the current outlook to the new model, using "MESH_Player_" as the mesh
                // name prefix.
                if (Outlook_Manager.instance && m_crrtModel != null) Outlook_Manager.instance.Change(m_crrtHeroID, m_crrtHeroOutlookID, m_crrtModel.transform, "MESH_Player_");

                // Marks the model so that the next selection can find and remove it.
                m_crrtModel.AddComponent<UIObjects>();
                Model_HeroSpin.InitialRot(true);
            }

            if (hero.block)
            {
                // The item's block object shows when MenuTips.ShowHeroTip returns true for this
                // hero.
                hero.block.SetActive(MenuTips.ShowHeroTip(m_crrtHeroID, gamemanager));                
            }
            // The locked panel shows only when the hero is not unlocked and is not the hero named
            // by antiUserClaimInfo.freeId.
            panel_HeroLocked.SetActive((!PlayerGameDataSingleton.antiplayergamedata_hero[inHeroIndex].unlckd) && (PlayerGameDataSingleton.antiUserClaimInfo == null || PlayerGameDataSingleton.antiUserClaimInfo.freeId != m_crrtHeroID));

            // Each selection plays the hero-info tween forward.
            BttnClick_HeroUnlockedInfo();
            if(txt_UnlockHeroName)
                txt_UnlockHeroName.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.characters[HeroIndex]._characterBase.FormalName);
            if(img_HeroSelectedBackground)
                img_HeroSelectedBackground.sprite = gamemanager.characters[HeroIndex]._characterBase.FullBodyIcon;
        }

    }
    #endregion

    #region HeroSkinSelect 
    /// <summary>
    /// Destroys the previous skin items and creates one per entry in the current hero's
    /// _characterOutlook array; each receives this panel, its outlook entry and the game manager
    /// through Initial. It assumes m_crrtHeroID is in gamemanager.characters, which
    /// BttnClick_SelectHero checks before calling it.
    /// </summary>
    public void RefreshHeroOutlook()
    {
        if (skinitems == null)
        {
            skinitems = new List<UIItem_HeroSkinShop_HeroSkin>();
        }
        else
        {
            for (int i = 0; i < skinitems.Count; i++)
            {
                GameObject.Destroy(skinitems[i].gameObject);
            }
        }
        skinitems.Clear();


        int HeroIndex = gamemanager.CharacterIndex_To_ListIndex(m_crrtHeroID);
        for (int i = 0; i < gamemanager.characters[HeroIndex]._characterOutlook.Length; i++)
        {
            // Instantiating the component returns the clone's UIItem_HeroSkinShop_HeroSkin
            // component directly.
            var g = GameObject.Instantiate(skinitemcopy, skinitemcopy.transform.position, skinitemcopy.transform.rotation) as UIItem_HeroSkinShop_HeroSkin;
            g.transform.SetParent(skinitemcopy.transform.parent);
            g.transform.localScale = skinitemcopy.transform.localScale;
            g.gameObject.SetActive(true);
            g.Initial(this, gamemanager.characters[HeroIndex]._characterOutlook[i], gamemanager);
            skinitems.Add(g);
        }
        // The details reflect m_crrtHeroOutlookID, which is not necessarily the id of the item
        // created last.
        ShowOutlookDetails();
    }
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void ChangeHeroOutlook(UIItem_HeroSkinShop_HeroSkin item)
    {
        // Becomes current before the details and the model are updated from it.
        m_crrtHeroOutlookID = item.skinId;

        // For the free-claim hero, the warning shows for any non-default outlook: 100102 % 100 = 2
        // shows it, and 100101 % 100 = 1 hides it.
        if ((PlayerGameDataSingleton.antiUserClaimInfo != null && PlayerGameDataSingleton.antiUserClaimInfo.freeId == m_crrtHeroID))
        {
            tweener_PleaseUnlockHeroFirst.gameObject.SetActive(!(m_crrtHeroOutlookID % 100 == 1));
        }

        ShowOutlookDetails();
        if (Outlook_Manager.instance && m_crrtModel != null) Outlook_Manager.instance.Change(m_crrtHeroID, m_crrtHeroOutlookID, m_crrtModel.transform, "MESH_Player_");
    }
    /// <summary>
    /// Fills the outlook details only when both the hero and the outlook are found in the game
    /// manager's lists; the lock state comes from the save array, and the cost comes from the
    /// rarity's outlooklists entry.
    /// </summary>
    private void ShowOutlookDetails()
    {
        int HeroIndex = gamemanager.CharacterIndex_To_ListIndex(m_crrtHeroID);
        int OutlookListIndex = gamemanager.OutlookIndex_To_ListIndex(m_crrtHeroID, m_crrtHeroOutlookID);
        int OutlookArrayListIndex = gamemanager.OutlookIndex_To_ArrayListIndex(m_crrtHeroOutlookID);

        if (HeroIndex != -1 && OutlookListIndex != -1)
        {
            // Locked when the outlook has no skin save entry or its lkd is 0.
            panel_LockedOutlook.SetActive(OutlookArrayListIndex == -1 || PlayerGameDataSingleton.antiplayergamedata_heroskin[OutlookArrayListIndex].lkd == 0);
            OutlookBase crrt = gamemanager.characters[HeroIndex]._characterOutlook[OutlookListIndex];
            // The diamond cost depends only on the outlook's rarity, so every outlook of one
            // rarity shows the same price.
            txt_CostUnlockOutlook.text = gamemanager.outlooklists[gamemanager.OutlookRarity_To_ListIndex(crrt.outlookRarity)].unlockCost.diamondCost.ToString();

            txt_OutlookName.text = crrt.FormalName;
            txt_OutlookRarity.text = (crrt.outlookRarity).ToString();
        }
    }
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_PurchaseOutlook()
    {
        int inHeroIndex = gamemanager.CharacterIndex_To_ArrayListIndex(m_crrtHeroID);
        // Heroes that are not unlocked, including the free-claim hero, only get the warning tween
        // and no pop-up.
        if (!PlayerGameDataSingleton.antiplayergamedata_hero[inHeroIndex].unlckd)
        {
            tweener_PleaseUnlockHeroFirst.enabled = true;
            return;
        }


        // The confirm pop-up is set up for the currently shown outlook id, which may be the
        // default.
        UIMethods.OpenPopUp(panel_ConfirmPurchaseOutlook, null, false).GetComponent<UITips_ConfirmPurchaseSkin>().Initial(gamemanager, m_crrtHeroOutlookID, null, null);
    }
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_HeroUnlockedInfo()
    {
        // Enabling the tweener with isForward true plays it forward;
        // BttnClick_CloseHeroUnlockedInfo plays it backward.
        panel_HeroUnlockedInfo.enabled = true;
        panel_HeroUnlockedInfo.isForward = true;

        int inHeroIndex = gamemanager.CharacterIndex_To_ArrayListIndex(m_crrtHeroID);
        // The name is written here only for locked heroes; BttnClick_SelectHero writes it again
        // afterwards for every hero.
        if (!PlayerGameDataSingleton.antiplayergamedata_hero[inHeroIndex].unlckd)
        {
            int HeroIndex = gamemanager.CharacterIndex_To_ListIndex(m_crrtHeroID);
            txt_UnlockHeroName.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.characters[HeroIndex]._characterBase.FormalName);
        }
    }
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CloseHeroUnlockedInfo()
    {
        panel_HeroUnlockedInfo.enabled = true;
        panel_HeroUnlockedInfo.isForward = false;
    }
    #endregion   




}
