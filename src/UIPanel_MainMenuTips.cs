/*
 * Drives the main menu's badges and automatic pop-ups. Start caches the CC_GameManager, runs the
 * PlayerGuideSingleton availability checks, sets the badges, hides the exit button on iOS, handles
 * sign-in and free-today, opens queued messages, and finally opens at most one new-item pop-up.
 * Heroes take priority there: affordable weapons are only shown when no hero qualifies. When the
 * saved sign-in data is missing or stale, a new seven-entry-style claim list is built locally from
 * gamemanager.signUp and written through rabbitmqclientmanager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_MainMenuTips : MonoBehaviour
{
    public GameObject panel_PopUpMessage;
    public GameObject panel_SignUp;
    public GameObject panel_FreeToday;

    public GameObject tips_RandomShopRefreshed;
    public GameObject tip_Promotion;
    public GameObject tip_Weapon;
    public GameObject tip_Hero;
    public GameObject tip_NewItemAvailable;
    public GameObject tip_ActiveEvent;

    public Text txt_WorldChatShortCut;

    public GameObject button_exit;

    /// <summary>
    /// Set only in Start. BttnClick_RefreshTips passes it straight to MenuTips, whose loops
    /// dereference it, so refreshing before Start would throw.
    /// </summary>
    private CC_GameManager gamemanager;

    // Use this for initialization
    private void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        PlayerGuideSingleton.CheckNewEventReward();
        PlayerGuideSingleton.CheckGameplayUnlocked(gamemanager);
        PlayerGuideSingleton.CheckDailyMissionAvailable(gamemanager.rabbitmqclientmanager);
        PlayerGuideSingleton.CheckRandomShopRefresh(gamemanager);
        PlayerGuideSingleton.CheckNewCupSeasonAvailable(gamemanager);
        PlayerGuideSingleton.CheckActivityEventsAvailable(gamemanager);
        PUNSingleton.GrpBttle_pnum = 0;

        BttnClick_RefreshTips();

        if (PlayerSingleton.player_Platform == PlayerPlatform.ios)
        {
            button_exit.SetActive(false);
        }

        //检查是否签到和免费开箱    
        RefreshSignAndFreeToday();

        //主界面自动打开弹窗
        RefreshPopUpMessage();
        // The hero list is checked first, and the weapon list is only built when no hero
        // qualifies.
        int[] tmplist = MenuTips.UnlockedHeros(gamemanager);
        if (tmplist != null && tmplist.Length > 0)
        {
            GameObject newitem = UIMethods.OpenPopUp(tip_NewItemAvailable, null, false);
            newitem.GetComponent<UITips_NewItemAvailable>().Initial(tmplist, gamemanager);
        }
        else
        {
            tmplist = MenuTips.UnlockedWeapons(gamemanager);
            if (tmplist != null && tmplist.Length > 0)
            {
                GameObject newitem = UIMethods.OpenPopUp(tip_NewItemAvailable, null, false);
                newitem.GetComponent<UITips_NewItemAvailable>().Initial(tmplist, gamemanager);
            }
        }
    }

    /// <summary>
    /// Opens every queued message at once, one pop-up each. The list is not cleared here, so the
    /// messages open again on every Start.
    /// </summary>
    private void RefreshPopUpMessage()
    {
        if (ActiveEventSingleton.popUpMessageList != null && ActiveEventSingleton.popUpMessageList.Count > 0)
        {
            for (int i = 0; i < ActiveEventSingleton.popUpMessageList.Count; i++)
            {
                GameObject popup = UIMethods.OpenPopUp(panel_PopUpMessage, null, false);
                popup.GetComponent<UIMsg_PopupMessage>().Initial(ActiveEventSingleton.popUpMessageList[i], gamemanager);
            }
        }
    }

    /// <summary>
    /// Sign-in and free-today checks run only once the guide is finished or disabled, so they never
    /// interrupt the guide.
    /// </summary>
    public void RefreshSignAndFreeToday()
    {
        if ((GamePlaySingleton.enableNewPlayerGuide && PlayerGuideSingleton.playerGuideStep == NewPlayerGuide.Guide5_Finished)
            || !GamePlaySingleton.enableNewPlayerGuide)
        {
            //检查是否签到
            CheckSignUp();

            //检查是否免费开箱
            CheckFreeToday();
        }
    }

    private void CheckSignUp()
    {
        // With no claim data at all, a fresh list is generated.
        if (PlayerGameDataSingleton.antiUserClaimInfo == null || PlayerGameDataSingleton.antiUserClaimInfo.claims == null || PlayerGameDataSingleton.antiUserClaimInfo.claims.Count == 0)
        {
            GetNewSignList();
        }
        else if (PlayerGameDataSingleton.b_NewRegisterPlayer // 新礼包
        || PlayerGameDataSingleton.antiUserClaimInfo.claims[0].claimdayofyear == 0 // 从未签到
        || PlayerGameDataSingleton.antiUserClaimInfo.days - PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign < 0
        || PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign > 6
        )
        {
            // The flag is cleared so a new player's list is only regenerated once.
            PlayerGameDataSingleton.b_NewRegisterPlayer = false;
            GetNewSignList();
        }
    }

    private void CheckFreeToday()
    {
        // Applies when days equals deltaDaysFromFirstSign and got is 0; freeId is reset to 0
        // before the panel check.
        if (PlayerGameDataSingleton.antiUserClaimInfo != null
        && PlayerGameDataSingleton.antiUserClaimInfo.days == PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign
        && PlayerGameDataSingleton.antiUserClaimInfo.got == 0
        )
        {
            PlayerGameDataSingleton.antiUserClaimInfo.freeId = 0;
            CheckOpenSignUpPanel();
        }
    }

    public void CheckOpenSignUpPanel()
    {
        // A delta of -1 also opens the sign-in panel, in addition to the same days/got condition
        // used by CheckFreeToday.
        if (PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign == -1 ||
           (PlayerGameDataSingleton.antiUserClaimInfo != null
           && PlayerGameDataSingleton.antiUserClaimInfo.days == PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign
           && PlayerGameDataSingleton.antiUserClaimInfo.got == 0)
           )
        {
            UIMethods.OpenPopUp(panel_SignUp, null, false);
        }
    }

    /// <summary>
    /// Builds one claim for each gamemanager.signUp entry, in order, with claimid starting at 1.
    /// How rewardid is read depends on the drop type. For an egg, rewardnum is 1 and rewardid holds
    /// the configured num. tmpnum lives outside the loop, so an entry whose drop type matches no
    /// branch reuses the previous entry's count.
    /// </summary>
    private void GetNewSignList()
    {
        CC_GameManager gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        PlayerGameDataSingleton.antiUserClaimInfo = new AntiUserClaimInfo();
        PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign = 0;
        PlayerGameDataSingleton.antiUserClaimInfo.claims = new List<AntiUserClaimDto>();
        int lastheroid = 0;
        int tmpnum = 0;
        for (int i = 0; i < gamemanager.signUp.Length; i++)
        {
            AntiUserClaimDto tmpclaim = new AntiUserClaimDto();
            if (gamemanager.signUp[i].dropType == DropType.SCROLL) // 卷轴
            {
                tmpnum = gamemanager.signUp[i].num;
                tmpclaim.rewardid = 0; // coin
            }
            else if (gamemanager.signUp[i].dropType == DropType.DIAMOND) // 钻石
            {
                tmpnum = gamemanager.signUp[i].num;
                tmpclaim.rewardid = 1; // diamond
            }
            else if (gamemanager.signUp[i].dropType == DropType.EGG) // 蛋
            {
                tmpnum = 1;
                tmpclaim.rewardid = gamemanager.signUp[i].num;
            }
            else if (gamemanager.signUp[i].dropType == DropType.HERO) // 英雄
            {
                tmpnum = gamemanager.signUp[i].num;
                List<int> herolist = new List<int>();
                for (int j = 0; j < gamemanager.characters.Count; j++)
                {
                    if (gamemanager.characters[j]._characterBase.prefab != null)
                    {
                        herolist.Add(gamemanager.characters[j]._characterIndex);
                    }
                }
                // Random.Range with int bounds excludes the maximum, so any hero with a prefab can
                // be picked. The list must not be empty, or the indexing throws.
                tmpclaim.rewardid = herolist[UnityEngine.Random.Range(0, herolist.Count)];
                lastheroid = tmpclaim.rewardid;
            }
            else if (gamemanager.signUp[i].dropType == DropType.WEAPON) // 武器
            {
                tmpnum = gamemanager.signUp[i].num;
                List<int> weaponlist = new List<int>();
                for (int j = 0; j < gamemanager.weapons.Count; j++)
                {
                    weaponlist.Add(gamemanager.weapons[j]._weaponIndex);
                }
                tmpclaim.rewardid = weaponlist[UnityEngine.Random.Range(0, weaponlist.Count)];
            }
            else if (gamemanager.signUp[i].dropType == DropType.HERO_OUTLOOK) // 皮肤
            {
                tmpnum = gamemanager.signUp[i].num;
                // A skin entry that comes after a hero entry picks a skin of that same hero, so
                // the order of signUp matters. Range(1, Length) skips the hero's entry 0.
                if (lastheroid != 0
                && gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(lastheroid)]._characterOutlook != null
                && gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(lastheroid)]._characterOutlook.Length > 1)
                {
                    int herolistindex = gamemanager.CharacterIndex_To_ListIndex(lastheroid);
                    tmpclaim.rewardid = gamemanager.characters[herolistindex]._characterOutlook[UnityEngine.Random.Range(1, gamemanager.characters[herolistindex]._characterOutlook.Length)].ID;
                }
                else
                {
                    List<int> skinlist = new List<int>();
                    for (int j = 0; j < gamemanager.characters.Count; j++)
                    {
                        if (gamemanager.characters[j]._characterBase.prefab != null && gamemanager.characters[j]._characterOutlook != null
                        && gamemanager.characters[j]._characterOutlook.Length > 1)
                            for (int t = 1; t < gamemanager.characters[j]._characterOutlook.Length; t++)
                            {
                                skinlist.Add(gamemanager.characters[j]._characterOutlook[t].ID);
                            }
                    }
                    // Without an earlier hero, the skin is drawn from every non-default skin of
                    // heroes that have a prefab.
                    tmpclaim.rewardid = skinlist[UnityEngine.Random.Range(0, skinlist.Count)];
                }
            }
            tmpclaim.claimid = i + 1;
            tmpclaim.rewardnum = tmpnum;
            tmpclaim.rewardstatus = 0;
            tmpclaim.claimdayofyear = 0;
            PlayerGameDataSingleton.antiUserClaimInfo.claims.Add(tmpclaim);
        }
        // Every generated claim starts unclaimed, with rewardstatus 0 and claimdayofyear 0, before
        // the whole list is written.
        gamemanager.rabbitmqclientmanager.WriteAllClaimInfo();
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_RefreshTips()
    {
        // The promotion badge is optional (Unity null check). The other badge objects must be
        // assigned, since they are used without a check.
        if (tip_Promotion)
        {
            tip_Promotion.SetActive(MenuTips.ShowPromotionTips());
        }
        tip_Weapon.SetActive(MenuTips.ShowWeaponTip(gamemanager));
        tip_Hero.SetActive(MenuTips.ShowHeroTip(gamemanager));
        tip_ActiveEvent.SetActive(PlayerGuideSingleton.CheckActivityEventsAvailable(gamemanager));
        // An open hero-selection panel is also forced to refresh so that it stays consistent with
        // the badges.
        if ((bool)FindObjectOfType(typeof(UIPanel_SelectHero)))
        {
            UIPanel_SelectHero heropanel = (UIPanel_SelectHero)FindObjectOfType(typeof(UIPanel_SelectHero));
            heropanel.ForceRefresh();
        }           
    }
}
