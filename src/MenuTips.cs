/*
 * Decides whether main-menu badges and pop-ups should show by comparing the player's saved weapon,
 * hero and skin progress in PlayerGameDataSingleton with the costs configured on the scene's
 * CC_GameManager. Each check turns a configured weapon, hero or skin ID into a slot of the
 * saved-data arrays through the manager's index-conversion methods, then compares the saved
 * fragment count with the unlock cost or the next level's cost. The Refresh methods look up a live
 * UI object in the scene and ask it to redraw, and do nothing when none exists. The promotion
 * check depends only on the promotion time window and the purchase flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuTips
{
    /// <summary>
    /// Does nothing when no UIPanel_MainMenuTips is active in the scene; otherwise the scene is
    /// searched a second time to get the instance.
    /// </summary>
    public static void RefreshTips()
    {
        if ((bool)UnityEngine.Object.FindObjectOfType(typeof(UIPanel_MainMenuTips)))
        {
            UIPanel_MainMenuTips mainTip = (UIPanel_MainMenuTips)UnityEngine.Object.FindObjectOfType(typeof(UIPanel_MainMenuTips));
            mainTip.BttnClick_RefreshTips();
        }
    }

    public static void RefreshGuides()
    {
        // Guide steps are only rechecked while the new-player guide is enabled and has not reached
        // Guide5_Finished.
        if (GamePlaySingleton.enableNewPlayerGuide && PlayerGuideSingleton.playerGuideStep != NewPlayerGuide.Guide5_Finished)
        {
            if ((bool)UnityEngine.Object.FindObjectOfType(typeof(PlayerGuideManager)))
            {
                PlayerGuideManager guide = (PlayerGuideManager)UnityEngine.Object.FindObjectOfType(typeof(PlayerGuideManager));
                guide.CheckGuideStep();
            }
        }
    }

    public static void RefreshFlyingAnim()
    {
        
        if ((bool)UnityEngine.Object.FindObjectOfType(typeof(UIPanel_PlayerInfo)))
        {
            UIPanel_PlayerInfo flyanim = (UIPanel_PlayerInfo)UnityEngine.Object.FindObjectOfType(typeof(UIPanel_PlayerInfo));
            flyanim.RefreshFlyingAnim();
        }
    }

    /// <summary>
    /// Returns true if any configured weapon is locked with enough fragments to unlock, or unlocked
    /// below max level with enough fragments for the next level. Example: with
    /// _weaponUpgrade.Length 5 and clvl 3, 3 &lt; 4 holds and cfgm is compared with
    /// _weaponUpgrade[4].fragmentNum; at clvl 4 the weapon is at max and never counts. Coins are
    /// not checked here. The loop does not stop at the first match.
    /// </summary>
    public static bool ShowWeaponTip(CC_GameManager gamemanager)
    {
        bool result = false;
        for (int i = 0; i < gamemanager.weapons.Count; i++)
        {
            int arrayindex = gamemanager.WeaponIndex_To_ArrayListIndex(gamemanager.weapons[i]._weaponIndex);
            if (((int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].cfgm >= (int)gamemanager.weapons[i]._weaponUnlockCost.fragmentNum
              && !(bool)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].unlckd)
              || ((bool)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].unlckd
                && ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].clvl < gamemanager.weapons[i]._weaponUpgrade.Length - 1
                  && (int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].cfgm >= (int)gamemanager.weapons[i]._weaponUpgrade[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].clvl + 1].fragmentNum)))
            {
                result = true;
            }
        }

        return result;
    }

    public static bool ShowWeaponTip(int weaponId)
    {
        // Each call searches the scene for the manager.
        CC_GameManager gamemanager = (CC_GameManager)UnityEngine.Object.FindObjectOfType(typeof(CC_GameManager));
        int listindex = gamemanager.WeaponIndex_To_ListIndex(weaponId);
        int arrayindex = gamemanager.WeaponIndex_To_ArrayListIndex(weaponId);
        bool result = false;
        // An ID that is not in the manager's weapons list gives false.
        if (listindex == -1) return result;
        if (((int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].cfgm >= (int)gamemanager.weapons[listindex]._weaponUnlockCost.fragmentNum
              && !(bool)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].unlckd)
              || ((bool)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].unlckd
                && ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].clvl < gamemanager.weapons[listindex]._weaponUpgrade.Length - 1
                  && (int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].cfgm >= (int)gamemanager.weapons[listindex]._weaponUpgrade[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].clvl + 1].fragmentNum)))
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Returns weapon IDs (_weaponIndex), not list positions, of weapons that are locked, have
    /// enough fragments and can be paid for with the current coin balance. When nothing qualifies,
    /// the array is empty, never null.
    /// </summary>
    public static int[] UnlockedWeapons(CC_GameManager gamemanager)
    {
        List<int> unlockedlist = new List<int>();

        for (int i = 0; i < gamemanager.weapons.Count; i++)
        {
            int arrayindex = gamemanager.WeaponIndex_To_ArrayListIndex(gamemanager.weapons[i]._weaponIndex);
            if ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].cfgm >= (int)gamemanager.weapons[i]._weaponUnlockCost.fragmentNum
              && !(bool)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].unlckd
              && (int)CurrencySingleton.antyScurrency.coin >= (int)gamemanager.weapons[i]._weaponUnlockCost.cost)
            {
                unlockedlist.Add(gamemanager.weapons[i]._weaponIndex);
            }
        }
        return unlockedlist.ToArray();
    }

    /// <summary>
    /// wpindex is a position in gamemanager.weapons, not a weapon ID. An unlocked weapon below max
    /// level without enough fragments for the next level keeps the default 0. Example: Length 3 and
    /// clvl 2 gives 100, while clvl 1 with enough fragments for level 2 gives 1.
    /// </summary>
    public static int DetectCrrtWeaponStatus(int wpindex, CC_GameManager gamemanager)
    {
        int result = 0;
        int arrayindex = gamemanager.WeaponIndex_To_ArrayListIndex(gamemanager.weapons[wpindex]._weaponIndex);
        if ((bool)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].unlckd)
        {
            if ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].clvl < gamemanager.weapons[wpindex]._weaponUpgrade.Length - 1
                  && (int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].cfgm >= (int)gamemanager.weapons[wpindex]._weaponUpgrade[(int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].clvl + 1].fragmentNum)
            {
                result = 1; // 已解锁,可以升级
            }
            else if ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].clvl >= gamemanager.weapons[wpindex]._weaponUpgrade.Length - 1)
            {
                result = 100; // 已解锁,满级
            }
        }
        else
        {
            if ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].cfgm >= (int)gamemanager.weapons[wpindex]._weaponUnlockCost.fragmentNum)
            {
                result = 2; // 未解锁,可解锁
            }
            else
            {
                result = -1; // 未解锁,不可解锁
            }
        }
        return result;
    }

    /// <summary>
    /// Same rule as the weapon check, but it also requires a nonzero fragment count, so a hero with
    /// a zero fragment cost and no fragments does not raise the badge. Skins are only scanned when
    /// no hero already qualified.
    /// </summary>
    public static bool ShowHeroTip(CC_GameManager gamemanager)
    {
        bool result = false;
        for (int i = 0; i < gamemanager.characters.Count; i++)
        {
            int arrayindex = gamemanager.CharacterIndex_To_ArrayListIndex(gamemanager.characters[i]._characterIndex);
            if (((int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].cfgm >= (int)gamemanager.characters[i]._characterUnlockCost.fragmentNum
                  && (int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].cfgm != 0
                  && !(bool)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].unlckd)
                  || ((bool)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].unlckd
                    && ((int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].clvl < gamemanager.characters[i]._characterUpgrade.Length - 1
                    && (int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].cfgm != 0
                      && (int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].cfgm >= (int)gamemanager.characters[i]._characterUpgrade[(int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].clvl + 1].fragmentNum)))
            {
                result = true;
            }
        }

        if (!result && gamemanager.characters != null)
        {
            for (int i = 0; i < gamemanager.characters.Count; i++)
            {
                // Starts at 1, so outlook entry 0 is never considered. The skin cost comes from
                // outlooklists, picked by the skin's rarity. A skin counts when lkd is 0 and its
                // fragments cover that cost; a zero cost is not excluded here.
                for (int j = 1; j < gamemanager.characters[i]._characterOutlook.Length; j++)
                {
                    int cost = gamemanager.outlooklists[gamemanager.OutlookRarity_To_ListIndex(gamemanager.characters[i]._characterOutlook[j].outlookRarity)].unlockCost.fragmentCost;
                    int outlookArrayIndex = gamemanager.OutlookIndex_To_ArrayListIndex(gamemanager.characters[i]._characterOutlook[j].ID);
                    if ((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[outlookArrayIndex].lkd == 0
                        && (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[outlookArrayIndex].cfgm >= cost)
                    {
                        result = true;
                    }
                }
            }
        }

        return result;
    }

    public static bool ShowHeroTip(int heroId, CC_GameManager gamemanager)
    {
        // A null manager is replaced by a scene search.
        if (gamemanager == null)
        {
            gamemanager = (CC_GameManager)UnityEngine.Object.FindObjectOfType(typeof(CC_GameManager));
        }
        int listindex = gamemanager.CharacterIndex_To_ListIndex(heroId);
        int arrayindex = gamemanager.CharacterIndex_To_ArrayListIndex(heroId);
        bool result = false;
        if (listindex == -1) return result;        
        if (((int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].cfgm >= (int)gamemanager.characters[listindex]._characterUnlockCost.fragmentNum
                  && (int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].cfgm != 0
                  && !(bool)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].unlckd)
                  || ((bool)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].unlckd
                    && ((int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].clvl < gamemanager.characters[listindex]._characterUpgrade.Length - 1
                    && (int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].cfgm != 0
                      && (int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].cfgm >= (int)gamemanager.characters[listindex]._characterUpgrade[(int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].clvl + 1].fragmentNum)))
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Unlike the skin scan in ShowHeroTip, a skin only counts when its rarity cost is above zero,
    /// so free skins never raise this badge.
    /// </summary>
    public static bool ShowHeroOutlookTip(int heroId, CC_GameManager gamemanager)
    {
        bool result = false;
        int listIndex = gamemanager.CharacterIndex_To_ListIndex(heroId);
        for (int j = 1; j < gamemanager.characters[listIndex]._characterOutlook.Length; j++)
        {
            int cost = gamemanager.outlooklists[gamemanager.OutlookRarity_To_ListIndex(gamemanager.characters[listIndex]._characterOutlook[j].outlookRarity)].unlockCost.fragmentCost;
            int outlookArrayIndex = gamemanager.OutlookIndex_To_ArrayListIndex(gamemanager.characters[listIndex]._characterOutlook[j].ID);
            if ((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[outlookArrayIndex].lkd == 0
                && (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[outlookArrayIndex].cfgm >= cost && cost > 0)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns hero IDs that are locked, have enough fragments and whose coin cost the player can
    /// pay. There is no nonzero-fragment requirement here, unlike ShowHeroTip.
    /// </summary>
    public static int[] UnlockedHeros(CC_GameManager gamemanager)
    {
        List<int> unlockedlist = new List<int>();

        for (int i = 0; i < gamemanager.characters.Count; i++)
        {
            int arrayindex = gamemanager.CharacterIndex_To_ArrayListIndex(gamemanager.characters[i]._characterIndex);
            if ((int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].cfgm >= (int)gamemanager.characters[i]._characterUnlockCost.fragmentNum
              && !(bool)PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].unlckd
             && (int)CurrencySingleton.antyScurrency.coin >= (int)gamemanager.characters[i]._characterUnlockCost.cost)
            {
                unlockedlist.Add(gamemanager.characters[i]._characterIndex);
            }
        }
        return unlockedlist.ToArray();
    }

    public static bool ShowPromotionTips()
    {
        // Both comparisons are strict, so the badge is off at exactly the start or end time.
        if (DateTime.Compare(GameTimeSingleton.DiamondPromotion_StartTime, GameTimeSingleton.now()) < 0
            && DateTime.Compare(GameTimeSingleton.now(), GameTimeSingleton.DiamondPromotion_EndTime) < 0)
        {
            // Missing promotion data counts as not purchased, so inside the window the badge
            // shows.
            if (CurrencySingleton.AntiDiamondPromotion != null && (bool)CurrencySingleton.AntiDiamondPromotion.b_purchased)
            {
                return false;
            }

            return true;
        }

        return false;
    }
}
