/*
 * Fills one small summary tile for a drop. Show stores the given CC_GameManager, works out the
 * drop type from _uniqueIndex, turns on the hero, weapon or skin sub-panel with its icon and name,
 * and sets the New badge from the player's save data. For hero and weapon drops, CheckOverLevel
 * compares the cup tier that unlocks the item with the player's current shared tier, and that
 * result picks the normal or over-tier background.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class UIPanel_ShowSummaryACard : MonoBehaviour
{
    public GameObject panel_Hero;
    public GameObject panel_Weapon;
    public GameObject panel_Skin;
    public Text txt_Name;
    public Text txt_GetNum;
    public Text txt_Rarity;
    public Image img_Icon_H;
    public Image img_Icon_W;
    public Image img_Icon_Skin;
    public GameObject panel_New;
    public GameObject Background_NormalTier_H;
    public GameObject Background_OverTier_H;
    public GameObject Background_NormalTier_W;
    public GameObject Background_OverTier_W;
    CC_GameManager gamemanager;

    public void Show(Drops drop, CC_GameManager gamemanager)
    {
        this.gamemanager = gamemanager;
        txt_GetNum.text = drop.m_dropNum.ToString();
        txt_Rarity.text = drop._cardDropRarity.ToString();
        // Both background pairs are reset to normal first, so a skin drop, or a tile whose lookup
        // fails, keeps the normal look.
        Background_NormalTier_H.SetActive(true);
        Background_OverTier_H.SetActive(false);
        Background_NormalTier_W.SetActive(true);
        Background_OverTier_W.SetActive(false);
        // _dropType is overwritten with the type derived from _uniqueIndex before branching,
        // whatever value the drop carried in.
        drop._dropType = gamemanager.ProductID_To_DropType(drop._uniqueIndex);
        if (drop._dropType == DropType.HERO)
        {
            int crrt_cpidx = gamemanager.CharacterIndex_To_ListIndex(drop._uniqueIndex);
            int crrt_ppidx = gamemanager.CharacterIndex_To_ArrayListIndex(drop._uniqueIndex);

            if (crrt_cpidx != -1)
            {
                txt_Name.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[crrt_cpidx]._characterBase.FormalName);


                panel_Weapon.gameObject.SetActive(false);
                panel_Skin.gameObject.SetActive(false);

                panel_Hero.gameObject.SetActive(true);
                img_Icon_H.sprite = gamemanager.characters[crrt_cpidx]._characterBase.FullBodyIcon;

                // New appears for a locked hero whose fragments already meet the unlock cost. The
                // negated comparison means cfgm >= cost.
                panel_New.SetActive(!PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].unlckd &&
                    !(PlayerGameDataSingleton.antiplayergamedata_hero[crrt_ppidx].cfgm < gamemanager.characters[crrt_cpidx]._characterUnlockCost.fragmentNum));
                // A positive result means the hero is unlocked at a higher shared tier than the
                // player's, which selects the over-tier background.
                var levelovers=CheckOverLevel(true, drop._uniqueIndex);
                Background_NormalTier_H.SetActive(levelovers <= 0);
                Background_OverTier_H.SetActive(levelovers > 0);
            }
        }
        else if (drop._dropType == DropType.WEAPON)
        {
            int crrt_cpidx = gamemanager.WeaponIndex_To_ListIndex(drop._uniqueIndex);
            int crrt_ppidx = gamemanager.WeaponIndex_To_ArrayListIndex(drop._uniqueIndex);
            if (crrt_cpidx != -1)
            {
                txt_Name.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[crrt_cpidx]._weaponBase.FormalName);

                panel_Hero.gameObject.SetActive(false);
                panel_Skin.gameObject.SetActive(false);
                panel_Weapon.gameObject.SetActive(true);
                img_Icon_W.sprite = gamemanager.weapons[crrt_cpidx]._weaponBase.FullBodyIcon;
                panel_New.SetActive(!PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].unlckd &&
                    !(PlayerGameDataSingleton.antiplayergamedata_weapon[crrt_ppidx].cfgm < gamemanager.weapons[crrt_cpidx]._weaponUnlockCost.fragmentNum));



                var levelovers = CheckOverLevel(false, drop._uniqueIndex);
                Background_NormalTier_W.SetActive(levelovers <= 0);
                Background_OverTier_W.SetActive(levelovers > 0);
            }

        }
        else if (drop._dropType == DropType.HERO_OUTLOOK)
        {
            // Outlook ids carry the hero id in the hundreds, so 1203 maps to hero 12.
            int cpid = drop._uniqueIndex / 100;
            int crrt_cpidx = gamemanager.CharacterIndex_To_ListIndex(cpid);
            if (crrt_cpidx != -1)
            {
               int crrt_otidx = gamemanager.OutlookIndex_To_ListIndex(cpid, drop._uniqueIndex);

                if (crrt_otidx != -1)
                {
                    txt_Name.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[crrt_cpidx]._characterOutlook[crrt_otidx].FormalName);

                    panel_Hero.gameObject.SetActive(false);
                    panel_Weapon.gameObject.SetActive(false);
                    panel_Skin.gameObject.SetActive(true);
                    img_Icon_Skin.sprite = gamemanager.characters[crrt_cpidx]._characterOutlook[crrt_otidx].Avatar;
                    var ppotid = gamemanager.OutlookIndex_To_ArrayListIndex(drop._uniqueIndex);
                    // New appears for any skin that is not yet owned (lkd 0), whatever its
                    // fragment count.
                    panel_New.SetActive((int)PlayerGameDataSingleton.antiplayergamedata_heroskin[ppotid].lkd == 0);
                }
            }
        }
    }

    /// <summary>
    /// Finds the first cup tier whose unlock list for heroes or weapons contains the id, and
    /// returns that tier's sharedCupTier minus the player's current shared tier. An id found in no
    /// list counts from 0. Example: unlocked at shared tier 4 with the player at 2 gives 2.
    /// </summary>
    private int CheckOverLevel(bool hero,int uniqueindex)
    {
        if (hero)
        {
            var overs = 0;
            for (int i = 0, length = gamemanager.cupTies.Length; i < length; i++)
            {
                if (gamemanager.cupTies[i].UnlockHeroID.Contains(uniqueindex))
                {
                    overs = gamemanager.cupTies[i].sharedCupTier;
                    break;
                }
            }
            return overs - gamemanager.CupTier_To_SharedCupTier(PlayerSingleton.antiplayerbasedata.crrtcuptie);
        }
        else 
        {
            var overs = 0;
            for (int i = 0, length = gamemanager.cupTies.Length; i < length; i++)
            {
                if (gamemanager.cupTies[i].UnlockWeaponID.Contains(uniqueindex))
                {
                    overs = gamemanager.cupTies[i].sharedCupTier;
                    break;
                }
            }
            return overs - gamemanager.CupTier_To_SharedCupTier(PlayerSingleton.antiplayerbasedata.crrtcuptie);
        }
    }
}
