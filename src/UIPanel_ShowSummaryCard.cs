/*
 * Collects drops across calls and then shows them once as summary tiles. AddDrops appends to
 * dropslist and creates it on first use. ShowCards runs only on its first call: it clones the
 * cardShow template under cardsParent for each collected drop, fills it, and then shows the
 * player's current cup tier name and icon.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIPanel_ShowSummaryCard : MonoBehaviour
{
    public List<Drops> dropslist;
    public Transform cardsParent;
    public UIPanel_ShowSummaryACard cardShow;
    public GameObject background;
    public Text txt_CrrtCupTierName;
    public Image img_CrrtCupTierIcon;
    /// <summary>
    /// Set by the first ShowCards call so later calls return at once. Start clears it and hides the
    /// background.
    /// </summary>
    bool b_show;
    void Start()
    {
        b_show = false;
        background.SetActive(false);
    }
    public void AddDrops(List<Drops> drops)
    {
        if(dropslist==null)
            dropslist = new System.Collections.Generic.List<Drops>();
        for (int i = 0; i < drops.Count; i++)
            dropslist.Add(drops[i]);
    }
    public void ShowCards(CC_GameManager gamemanager)
    {
        if (b_show)
            return;
        b_show = true;

        background.SetActive(true);

        if (dropslist != null)
        {
            for (int i = 0; i < dropslist.Count; i++)
            {
                UIPanel_ShowSummaryACard card = Instantiate(cardShow,cardsParent.transform.position,Quaternion.identity) as UIPanel_ShowSummaryACard;
                card.transform.SetParent(cardsParent);
                card.gameObject.SetActive(true);
                card.Show(dropslist[i], gamemanager);
                // Scale is reset after parenting because SetParent keeps the world transform by
                // default.
                card.transform.localScale = Vector3.one;
            }
        }
        // Here crrtcuptie indexes cupTies directly, while CheckOverLevel maps it through
        // CupTier_To_SharedCupTier.
        txt_CrrtCupTierName.text = gamemanager.cupTies[(int)PlayerSingleton.antiplayerbasedata.crrtcuptie].CupTieName;
        img_CrrtCupTierIcon.sprite = gamemanager.cupTies[(int)PlayerSingleton.antiplayerbasedata.crrtcuptie].CupIcon;
    }
}
