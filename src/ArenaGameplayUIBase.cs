/*
 * Holds the arena screen's panels, tip objects, text fields, tier icon and pop-up references in
 * one serializable group, so Unity can store them together as a single field of another object.
 */
using UnityEngine;
using System;
using CydaLin;
using UnityEngine.UI;

[Serializable]
public class ArenaGameplayUIBase {
    public GameObject panel_locked;
    public GameObject panel_CanUnlock;
    public GameObject panel_Ranklist;
    public GameObject panel_confirmRegister;
    public GameObject panel_CanGetRankReward;
	public GameObject tips_HaveTicket;
	public GameObject tips_timeNotOpen;
    public Text txt_UnlockPlayerLevel;
    public Text txt_OpenTime, txt_closeTime;
    public Text txt_TicketNum;
	public Text txt_MaxCoinGet;
    public Image img_TierIcon;
    public Tweener popTip_GameplayInfo;
    public UIItem_ArenaTierInfo popItem_TierInfo;
	
}
