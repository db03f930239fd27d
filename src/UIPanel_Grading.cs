/*
 * Builds a scrolling list of cup tiers and, about half a second after it starts or after
 * MoveToTargetTier is called, scrolls it to a target tier. Initial gathers one cup entry per
 * shared tier name from the game manager. Start then either clones a template item for each tier
 * or uses child items already in the panel, and records the player's current tier index. Update
 * turns the target index into a scrollbar value when the timer expires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_Grading : MonoBehaviour
{
    public Scrollbar _scrollbar;
    public GridLayoutGroup content;

    public UIItem_Grading uiitemcopy;
    private float timer = 0f;
    public UIItem_Grading[] uiitems;
    private CC_GameManager gamemanager;
    private List<CupListBase> cuplist;
    private int maxtier;
    private bool initialized;
    public bool b_autoLoadTiers = true;
    private int targettier = -1;
    private int mytier = -1;

    void Start()
    {
        if(!initialized)
            Initial();

        if(b_autoLoadTiers)
        {
            maxtier = cuplist.Count;
            uiitemcopy.gameObject.SetActive(false);
            for (int i = 0; i < cuplist.Count; i++)
            {
                // The player's tier is found by matching the shared tier name, so it is set before
                // the Refresh call for the same index.
                if(gamemanager.cupTies[(int)PlayerSingleton.antiplayerbasedata.crrtcuptie].sharedCupTierName == cuplist[i].sharedCupTierName)
                {
                    mytier = i;
                }
                UIItem_Grading uiitm = Instantiate(uiitemcopy, uiitemcopy.transform.position, uiitemcopy.transform.rotation);
                uiitm.transform.SetParent(uiitemcopy.transform.parent);
                uiitm.transform.localScale = Vector3.one;                
                uiitm.gameObject.SetActive(true);
                uiitm.Refresh(cuplist[i], mytier == i, targettier == i, gamemanager);
            }
        }
        else
        {
            uiitems = transform.GetComponentsInChildren<UIItem_Grading>();
            for (int i = 0; i < uiitems.Length; i++)
            {
                uiitems[i].panel_YourCup.SetActive(false);
                // Without auto-loading, the player's item is identified by its icon sprite.
                if(uiitems[i].img_CupIcon.sprite == gamemanager.cupTies[(int)PlayerSingleton.antiplayerbasedata.crrtcuptie].CupIcon)
                {
                    uiitems[i].panel_YourCup.SetActive(true);
                    mytier = i;
                }
            }
            maxtier = uiitems.Length;
        }

        // A nonzero timer means MoveToTargetTier has already scheduled a scroll, so its target is
        // kept; otherwise the panel scrolls to the player's own tier.
        if(this.timer == 0)
        {
            this.timer = Time.time + 0.5f;
            targettier = mytier;
        }
    }

    void Initial()
    {
        initialized = true;
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        cuplist = new List<CupListBase>();
        for (int i = 0; i < gamemanager.cupTies.Length; i++)
        {
            // The flag is set when cuplist already holds an entry with this tier name, so only the
            // first cup tie of each name is added.
            bool unique = false;
            for (int j = i; j < gamemanager.cupTies.Length; j++)
            {
                if(gamemanager.cupTies[i].sharedCupTierName == gamemanager.cupTies[j].sharedCupTierName)
                {
                    for (int k = 0; k < cuplist.Count; k++)
                    {
                        if (cuplist[k].sharedCupTierName == gamemanager.cupTies[i].sharedCupTierName)
                        {
                            unique = true;
                            break;
                        }
                    }
                }
            }
            if(!unique)
                cuplist.Add(gamemanager.cupTies[i]);
        }
    }

    public void MoveToTargetTier(int productid)
    {
        if (!initialized)
            Initial();

        // Arms the delayed scroll that Update performs, and stops Start from replacing targettier.
        timer = Time.time + 0.5f;


        if (cuplist != null)
        {
            for (int i = 0; i < cuplist.Count; i++)
            {
                for (int j = 0; j < cuplist[i].UnlockHeroID.Length; j++)
                {
                    if (cuplist[i].UnlockHeroID[j] == productid)
                    {
                        // Break leaves only the inner loop, so when several tiers list the id, the
                        // last matching tier wins.
                        targettier = i;
                        break;
                    }
                }
                for (int j = 0; j < cuplist[i].UnlockWeaponID.Length; j++)
                {
                    if (cuplist[i].UnlockWeaponID[j] == productid)
                    {
                        targettier = i;
                        break;
                    }
                }
            }
        }        
    }

    void Update()
    {
        // A timer of zero means no scroll is pending.
        if (Time.time >= timer && timer != 0)
        {
            timer = 0;
            // Tier 0 maps to 1, the top of the scrollbar. With 5 tiers and target 2, the value is
            // 1 - 2/4 = 0.5.
            _scrollbar.value = 1 - targettier * 1f / (maxtier - 1);
        }
    }
}
