/*
 * Builds a selectable weapon grid from gamemanager.weapons and keeps the current selection in step
 * with a scrollbar and the main weapon panel. InitialList clones a template item for each weapon,
 * then selects the starting weapon. SelectAWeapon, PreviousWeapon and NextWeapon all move the
 * highlight and report the weapon id to UIPanel_Weapon_Main. Each item carries a weapon id (ID)
 * and a list position (index), and the label buttons filter the grid by preferred range.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class UIPanel_Weapon_AllWeaponList : MonoBehaviour {
    public GridLayoutGroup content;
    public RectTransform m_content;
    public Scrollbar m_scrollbar;
    public UIItem_WeaponList uiitemCopy;

    /// <summary>
    /// Items are kept in weapons-list order, so an item's position here equals the matching
    /// gamemanager.weapons position.
    /// </summary>
    List<UIItem_WeaponList> uiitemlist;
    UIItem_WeaponList[] uiitems;

    /// <summary>
    /// crrtWpID is a weapon id, while crrtWpIndex is a position in uiitemlist that the previous and
    /// next buttons wrap around.
    /// </summary>
    int crrtWpID;
    public int crrtWpIndex;
    public UIPanel_HeroSpin Model_HeroSpin;
    UIPanel_Weapon_Main panelmain;

    CC_GameManager gamemanager;

    public void InitialList(CC_GameManager gamemanager, UIPanel_Weapon_Main panel, int crrtwpid)
    {
        panelmain = panel;
        this.gamemanager = gamemanager;

        if (uiitemlist == null)
        {
            uiitemlist = new List<UIItem_WeaponList>();
        }

        for (int i = 0; i < gamemanager.weapons.Count; i++)
        {
            // Clones are placed beside the template under its parent and keep their local layout;
            // the template itself is not added to the list.
            UIItem_WeaponList uiitem = Instantiate<UIItem_WeaponList>(uiitemCopy, uiitemCopy.transform.parent, false);

            uiitem.name = "item_" + gamemanager.weapons[i]._weaponIndex;
            uiitem.ID = gamemanager.weapons[i]._weaponIndex;

            uiitem.gameObject.SetActive(true);
            // Each item gets its list position i, which SelectAWeapon later copies into
            // crrtWpIndex.
            uiitem.Initial(gamemanager, this, i);

            uiitemlist.Add(uiitem);
        }

        crrtWpID = crrtwpid;
        crrtWpIndex = 0;
        uiitemlist[gamemanager.WeaponIndex_To_ListIndex(crrtWpID)].select.SetActive(true);
        SelectAWeapon(crrtWpID);
    }

    public void RefreshList(int id)
    {
        for (int i = 0; i < uiitemlist.Count; i++)
        {
            if (uiitemlist[i].ID == id)
            {
                uiitemlist[i].Refresh();
            }
        }
    }

    public void SelectAWeapon(int id)
    {
        // Every highlight is cleared and only items whose ID matches are marked again. With no
        // match, crrtWpIndex keeps its old value, but the id is still passed on to the main panel.
        for (int i = 0; i < uiitemlist.Count; i++)
        {
            uiitemlist[i].select.SetActive(false);
            if (uiitemlist[i].ID == id)
            {
                uiitemlist[i].select.SetActive(true);
                crrtWpIndex = uiitemlist[i].index;
            }
        }
        crrtWpID = id;
        panelmain.SelectedAWeapon(crrtWpID);
    }

    public void UpgradeAWeapon(int index)
    {
        
    }

    [Beebyte.Obfuscator.SkipRename]
    public void PreviousWeapon()
    {
        crrtWpIndex -= 1;
        // Adding the count before the modulo keeps the position non-negative: with 5 items, moving
        // back from 0 gives (-1 + 5) % 5 = 4.
        crrtWpIndex = (crrtWpIndex + uiitemlist.Count) % uiitemlist.Count;
        // The position maps to a scrollbar value running from 1 at the first item to 0 at the
        // last. With 5 items, position 1 gives 1 - 1/4 = 0.75.
        m_scrollbar.value = 1 - crrtWpIndex / (uiitemlist.Count - 1.0f);
        crrtWpID = uiitemlist[crrtWpIndex].ID;
        SelectAWeapon(crrtWpID);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void NextWeapon()
    {
        crrtWpIndex += 1;
        // With 5 items, moving on from 4 wraps to 0, which puts the scrollbar back at 1.
        crrtWpIndex = crrtWpIndex % uiitemlist.Count;
        // The scroll position follows the same mapping as PreviousWeapon across the whole list.
        m_scrollbar.value = 1 - crrtWpIndex / (uiitemlist.Count - 1.0f);
        crrtWpID = uiitemlist[crrtWpIndex].ID;
        SelectAWeapon(crrtWpID);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Label_All()
    {
        if (uiitemlist != null)
        {
            int num = 0;
            for (int i = 0; i < uiitemlist.Count; i++)
            {
                uiitemlist[i].gameObject.SetActive(true);
                num++;
            }
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Label_Near()
    {
        if (uiitemlist != null)
        {
            int num = 0;
            for (int i = 0; i < uiitemlist.Count; i++)
            {
                // Item IDs are weapon ids, so they are mapped to list positions before the weapon
                // data is read.
                int index = gamemanager.WeaponIndex_To_ListIndex(uiitemlist[i].ID);

                if (gamemanager.weapons[index]._weaponGoodAt == GoodAtDistance.NEAR)
                {
                    uiitemlist[i].gameObject.SetActive(true);
                    num++;
                }
                else
                {
                    uiitemlist[i].gameObject.SetActive(false);
                }
            }
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Label_Middle()
    {
        if (uiitemlist != null)
        {
            int num = 0;
            for (int i = 0; i < uiitemlist.Count; i++)
            {
                int index = gamemanager.WeaponIndex_To_ListIndex(uiitemlist[i].ID);
                if (gamemanager.weapons[index]._weaponGoodAt == GoodAtDistance.MIDDLE)
                {
                    uiitemlist[i].gameObject.SetActive(true);
                    num++;
                }
                else
                {
                    uiitemlist[i].gameObject.SetActive(false);
                }
            }
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Label_Far()
    {
        if (uiitemlist != null)
        {
            int num = 0;
            for (int i = 0; i < uiitemlist.Count; i++)
            {
                int index = gamemanager.WeaponIndex_To_ListIndex(uiitemlist[i].ID);
                if (gamemanager.weapons[index]._weaponGoodAt == GoodAtDistance.FAR)
                {
                    uiitemlist[i].gameObject.SetActive(true);
                    num++;
                }
                else
                {
                    uiitemlist[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
