/*
 * Builds one cup tier row on the grading screen. Refresh stores the tier, toggles the optional
 * marker and tip panels, and fills the name, minimum cup count and icon. It then clones the hidden
 * hero and weapon card templates once for each unlock ID the game manager knows. Each clone gets
 * its index in the tier's unlock array, so UIItem_GradingCard reads the matching ID itself, while
 * child UIItem_GradingEgg components show the egg rewards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class UIItem_Grading : MonoBehaviour
{
    public UIItem_GradingCard cardcopy_H;
    public UIItem_GradingCard cardcopy_W;
    public Image img_CupIcon;
    public Text txt_CupName;
    public Text txt_CupRange;
    public GameObject panel_YourCup;
    public GameObject panel_Tip;
    private UIItem_GradingCard[] cardItems;
    private UIItem_GradingEgg[] eggItems;
    private CupListBase m_cupbase;
    
    public void Refresh(CupListBase m_cupbase, bool isMyTier, bool showTip, CC_GameManager gamemanager)
    {
        this.m_cupbase = m_cupbase;
        // Each UI reference is optional and is tested through Unity's object-to-bool conversion
        // before use.
        if ((bool)this.panel_YourCup)
        {
            this.panel_YourCup.SetActive(isMyTier);
        }
        if ((bool)this.panel_Tip)
        {
            this.panel_Tip.SetActive(showTip);
        }
        // The templates stay hidden; only the clones made below become visible.
        this.cardcopy_H.gameObject.SetActive(false);
        this.cardcopy_W.gameObject.SetActive(false);
        if ((bool)this.txt_CupName)
        {
            this.txt_CupName.text = StrUtil.GetText(FileType.Common, m_cupbase.sharedCupTierName);
        }
        if ((bool)this.txt_CupRange)
        {
            this.txt_CupRange.text = m_cupbase.CupRange.min.ToString();
        }
        if ((bool)this.img_CupIcon)
        {
            this.img_CupIcon.sprite = m_cupbase.CupIcon;
        }
        for (int i = 0; i < m_cupbase.UnlockHeroID.Length; i++)
        {
            // IDs with no list entry get no card, and i stays the original array index, so a
            // skipped ID does not shift the IDs later cards read.
            if (gamemanager.CharacterIndex_To_ListIndex(m_cupbase.UnlockHeroID[i]) != -1)
            {
                UIItem_GradingCard heroCard = UnityEngine.Object.Instantiate<UIItem_GradingCard>(this.cardcopy_H, this.cardcopy_H.transform.position, this.cardcopy_H.transform.rotation);
                // Parenting to the template's parent puts the clone in the same layout, and the
                // scale is reset to one after reparenting.
                heroCard.transform.SetParent(this.cardcopy_H.transform.parent);
                heroCard.transform.localScale = Vector3.one;
                heroCard.gameObject.SetActive(true);
                heroCard.Refresh(m_cupbase, i, true, gamemanager, false);
            }
        }
        for (int i = 0; i < m_cupbase.UnlockWeaponID.Length; i++)
        {
            if (gamemanager.WeaponIndex_To_ListIndex(m_cupbase.UnlockWeaponID[i]) != -1)
            {
                UIItem_GradingCard weaponCard = UnityEngine.Object.Instantiate<UIItem_GradingCard>(this.cardcopy_W, this.cardcopy_W.transform.position, this.cardcopy_W.transform.rotation);
                weaponCard.transform.SetParent(this.cardcopy_W.transform.parent);
                weaponCard.transform.localScale = Vector3.one;
                weaponCard.gameObject.SetActive(true);
                weaponCard.Refresh(m_cupbase, i, false, gamemanager, false);
            }
        }
        // Egg items are gathered and refreshed only while eggItems is null, that is on the first
        // Refresh. Child order gives each egg its index into the tier's egg rewards.
        if (this.eggItems == null)
        {
            this.eggItems = base.transform.GetComponentsInChildren<UIItem_GradingEgg>();
            for (int i = 0; i < this.eggItems.Length; i++)
            {
                this.eggItems[i].Refresh(m_cupbase, i, gamemanager, false);
            }
        }
    }
}
