/*
 * Main start panel: it shows the selected hero model, the recommended game mode and guide tips,
 * and it opens match popups. Start finds the game manager and calls Refresh. Refresh hides every
 * mode panel and tip, then shows one random tip once the guide is finished or disabled, plus the
 * panel for GamePlaySingleton.recommandGameplayType. Each frame, Update sets the join-room button
 * by the same guide rule and rebuilds the hero model when PUNSingleton.ObtakingHero changes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI panel_Start
/// </summary>
public class UIPanel_Start : MonoBehaviour {

    //角色展示
    public UIPanel_HeroSpin Model_HeroSpin;

    public GameObject tips_NewCupSeasonAvailable;

    /// <summary>
    /// Hero id last drawn; it starts at 0, so any other selected id is built on the first Update.
    /// </summary>
    private int crrtHeroId;
    private int crrtSkinId;

    public GameObject button_JoinRoom;

    public GameObject openPanel_CupMatch;
    public GameObject openPanel_Boss;
    public GameObject openPanel_Landlord;
    public GameObject openPanel_Pennon;
    public GameObject openPanel_Tug;

    public GameObject openPanel_OtherMatchs;
    public GameObject openPanel_Career;

    public GameObject panel_BossType;
    public GameObject panel_LandlordType;
    public GameObject panel_PennonType;
    public GameObject panel_TugType;

    public GameObject[] tips_YinDao;

    CC_GameManager gamemanager;

    void Start()
    {
        if (!gamemanager)
        {
            gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        }
        Refresh();
    }

    void Update()
    {
        // The button is shown when the guide is enabled and finished, or when it is disabled; with
        // the guide disabled the test is always true, so SetActive runs every frame.
        if (button_JoinRoom.activeSelf != (GamePlaySingleton.enableNewPlayerGuide && PlayerGuideSingleton.playerGuideStep == NewPlayerGuide.Guide5_Finished) || !GamePlaySingleton.enableNewPlayerGuide)
            button_JoinRoom.SetActive(GamePlaySingleton.enableNewPlayerGuide && PlayerGuideSingleton.playerGuideStep == NewPlayerGuide.Guide5_Finished || !GamePlaySingleton.enableNewPlayerGuide);

        RefreshCurrentHero();
    }

    public void RefreshCurrentHero()
    {
        //champion
        if (crrtHeroId != (int)PUNSingleton.ObtakingHero)
        {//如果play panel current hero与local 当前所选hero id 不同则刷新

            // The id is stored before building, so a failed lookup is not retried until the
            // selection changes again.
            crrtHeroId = (int)PUNSingleton.ObtakingHero;
            Model_HeroSpin.InitialRot(true);

            // A model already under the target with this id is kept and the method stops; any
            // other is destroyed before the new one is made.
            if (Model_HeroSpin.target.GetComponentInChildren<UIScrollItem_SelectWeapon>())
            {
                UIScrollItem_SelectWeapon _uisw = Model_HeroSpin.target.GetComponentInChildren<UIScrollItem_SelectWeapon>();
                if (_uisw.ID == crrtHeroId)
                    return;
                else
                {
                    GameObject.DestroyObject(_uisw.gameObject);
                }
            }

            // One index finds the prefab in gamemanager.characters, the other finds the hero's
            // save data holding the chosen skin index; a -1 from the first skips building.
            int crrtIndex = gamemanager.CharacterIndex_To_ListIndex(crrtHeroId);
            int crrtDataIndex = gamemanager.CharacterIndex_To_ArrayListIndex(crrtHeroId);

            if (crrtIndex != -1 && gamemanager.characters[crrtIndex]._characterBase.prefab != null)
            {
                GameObject _tmp = Instantiate<GameObject>(gamemanager.characters[crrtIndex]._characterBase.prefab, Model_HeroSpin.target.position, Model_HeroSpin.target.rotation);
                // Parenting and then resetting local scale and position puts the model exactly on
                // the target, whatever the prefab's own transform.
                _tmp.transform.parent = Model_HeroSpin.target;
                _tmp.transform.localScale = Vector3.one;
                _tmp.transform.localPosition = Vector3.zero;
                Model_HeroSpin.crrtHeroModel = _tmp.transform;

                crrtSkinId = PlayerGameDataSingleton.antiplayergamedata_hero[crrtDataIndex].cOlkIdx;

                if(Outlook_Manager.instance != null)
                {
                    // The skin is applied only when an Outlook_Manager instance exists; otherwise
                    // the prefab's default look stays.
                    Outlook_Manager.instance.Change(crrtHeroId, crrtSkinId, _tmp.transform, "MESH_Player_");
                }

                // The prefab must carry UIScrollItem_SelectWeapon; tagging it with the hero id
                // lets the check above recognise this model later.
                _tmp.GetComponent<UIScrollItem_SelectWeapon>().ID = crrtHeroId;
            }
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void CloseAllNewTips()
    {
    }

    /// <summary>
    /// 刷新提示
    /// </summary>
    public void Refresh()
    {
        // Refresh is public and looks the manager up itself, so it works even if called before
        // Start.
        if(!gamemanager)
        {
            gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        }
        tips_NewCupSeasonAvailable.SetActive(PlayerGuideSingleton.b_NewCupSeasonAvailable);

        panel_BossType.SetActive(false);
        panel_LandlordType.SetActive(false);
        panel_PennonType.SetActive(false);
        panel_TugType.SetActive(false);

        foreach (GameObject o in tips_YinDao)
        {
            o.SetActive(false);
        }

        if (PlayerGuideSingleton.playerGuideStep == NewPlayerGuide.Guide5_Finished && GamePlaySingleton.enableNewPlayerGuide || !GamePlaySingleton.enableNewPlayerGuide)
        {
            // Random.Range with ints excludes the upper bound, so the index runs 0 to Length-1;
            // tips_YinDao must not be empty here.
            tips_YinDao[Random.Range(0, tips_YinDao.Length)].SetActive(true);
        }

        // Any other recommended type shows no mode panel.
        if (GamePlaySingleton.recommandGameplayType == GamePlayType.BOSS)
        {
            panel_BossType.SetActive(true);
        }
        else if (GamePlaySingleton.recommandGameplayType == GamePlayType.TUG)
        {
            panel_TugType.SetActive(true);
        }
        else if (GamePlaySingleton.recommandGameplayType == GamePlayType.PENNON)
        {
            panel_PennonType.SetActive(true);
        }
        else if (GamePlaySingleton.recommandGameplayType == GamePlayType.LANDLORD)
        {
            panel_LandlordType.SetActive(true);
        }

        PlayerGuideSingleton.CheckArenaAvailableStatus();
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_OpenPanel_CupMatch()
    {
        // Clearing the new-season flag stops Refresh from showing that tip again.
        PlayerGuideSingleton.b_NewCupSeasonAvailable = false;
        UIMethods.OpenPopUp(openPanel_CupMatch, null, true);

        foreach (GameObject o in tips_YinDao)
        {
            o.SetActive(false);
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_OpenPanel_TodayMatch()
    {
        // Opens the popup for the same recommended type that Refresh highlighted; other types open
        // nothing but still hide the tips.
        if (GamePlaySingleton.recommandGameplayType == GamePlayType.BOSS)
        {
            UIMethods.OpenPopUp(openPanel_Boss, null, true);
        }
        else if (GamePlaySingleton.recommandGameplayType == GamePlayType.TUG)
        {
            UIMethods.OpenPopUp(openPanel_Tug, null, true);
        }
        else if (GamePlaySingleton.recommandGameplayType == GamePlayType.PENNON)
        {
            UIMethods.OpenPopUp(openPanel_Pennon, null, true);
        }
        else if (GamePlaySingleton.recommandGameplayType == GamePlayType.LANDLORD)
        {
            UIMethods.OpenPopUp(openPanel_Landlord, null, true);
        }

        foreach (GameObject o in tips_YinDao)
        {
            o.SetActive(false);
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_OpenPanel_OtherMatch()
    {
        UIMethods.OpenPopUp(openPanel_OtherMatchs, null, true);
        foreach (GameObject o in tips_YinDao)
        {
            o.SetActive(false);
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_OpenPanel_Career()
    {
        UIMethods.OpenPopUp(openPanel_Career, null, true);
    }
   
}
