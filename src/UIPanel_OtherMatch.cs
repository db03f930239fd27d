/*
 * Fills the weekly-schedule labels for each extra mode and opens a mode's panel only when its
 * PlayerGuideSingleton open flag is set; otherwise it shows a not-yet-open tip. Training needs no
 * flag: it writes the training selection into PUNSingleton.selectedGamePlay and then opens the
 * play panel under this panel's parent.
 */
using DayOfWeek = System.DayOfWeek;
using UnityEngine;
using UnityEngine.UI;
using System;
using Beebyte.Obfuscator;

public class UIPanel_OtherMatch : MonoBehaviour
{
    public Popup m_pop;

    public GameObject panel_Career;
    public GameObject panel_2v1;
    public GameObject panel_boss;
    public GameObject panel_Tug;
    public GameObject panel_Pennon;
    public GameObject panel_Play;

    public Text txt_RecommandThisWeek_Career;
    public Text txt_RecommandThisWeek_Boss;
    public Text txt_RecommandThisWeek_Landlord;
    public Text txt_RecommandThisWeek_Pennon;
    public Text txt_RecommandThisWeek_Tug;

    void Start()
    {
        // Each schedule value is decoded the same way: 0 means paused and 8 means daily. Otherwise
        // each decimal digit is a System.DayOfWeek whose name is localized through StrUtil.
        // Example: 35 gives DayOfWeek 3 (Wednesday) and 5 (Friday), joined before the open suffix.
        // A single digit such as 6 gives only Saturday.
        txt_RecommandThisWeek_Boss.text = (SystemSingleton.bossOpen == 0) ? "暂停开放" : SystemSingleton.bossOpen == 8 ? "每日开放" :(((SystemSingleton.bossOpen > 10) ? StrUtil.GetText(FileType.Common, ((DayOfWeek)(SystemSingleton.bossOpen / 10)).ToString()) : string.Empty) + StrUtil.GetText(FileType.Common, ((DayOfWeek)(SystemSingleton.bossOpen % 10)).ToString())) + "开放";
        txt_RecommandThisWeek_Career.text = (SystemSingleton.careerOpen == 0) ? "暂停开放" : SystemSingleton.careerOpen == 8 ? "每日开放" : (((SystemSingleton.careerOpen > 10) ? StrUtil.GetText(FileType.Common, ((DayOfWeek)(SystemSingleton.careerOpen / 10)).ToString()) : string.Empty) + StrUtil.GetText(FileType.Common, ((DayOfWeek)(SystemSingleton.careerOpen % 10)).ToString())) + "开放";
        txt_RecommandThisWeek_Landlord.text = (SystemSingleton.lordOpen == 0) ? "暂停开放" : SystemSingleton.lordOpen == 8 ? "每日开放" : (((SystemSingleton.lordOpen > 10) ? StrUtil.GetText(FileType.Common, ((DayOfWeek)(SystemSingleton.lordOpen / 10)).ToString()) : string.Empty) + StrUtil.GetText(FileType.Common, ((DayOfWeek)(SystemSingleton.lordOpen % 10)).ToString())) + "开放";
        txt_RecommandThisWeek_Pennon.text = (SystemSingleton.flagOpen == 0) ? "暂停开放" : SystemSingleton.flagOpen == 8 ? "每日开放" : (((SystemSingleton.flagOpen > 10) ? StrUtil.GetText(FileType.Common, ((DayOfWeek)(SystemSingleton.flagOpen / 10)).ToString()) : string.Empty) + StrUtil.GetText(FileType.Common, ((DayOfWeek)(SystemSingleton.flagOpen % 10)).ToString())) + "开放";
        txt_RecommandThisWeek_Tug.text = (SystemSingleton.riverOpen == 0) ? "暂停开放" : SystemSingleton.riverOpen == 8 ? "每日开放" : (((SystemSingleton.riverOpen > 10) ? StrUtil.GetText(FileType.Common, ((DayOfWeek)(SystemSingleton.riverOpen / 10)).ToString()) : string.Empty) + StrUtil.GetText(FileType.Common, ((DayOfWeek)(SystemSingleton.riverOpen % 10)).ToString())) + "开放";
    }

    [SkipRename]
    public void BttnClick_Open2v1()
    {
        if (!PlayerGuideSingleton.b_GamePlayOpen_Landlord)
        {
            TipsCenterManager.instance.ShowTips("未到开放时间");
            return;
        }
        UIMethods.OpenPopUp(panel_2v1, null, true);
    }

    [SkipRename]
    public void BttnClick_OpenBoss()
    {
        if (!PlayerGuideSingleton.b_GamePlayOpen_Boss)
        {
            TipsCenterManager.instance.ShowTips("未到开放时间");
            return;
        }
        UIMethods.OpenPopUp(panel_boss, null, true);
    }

    [SkipRename]
    public void BttnClick_OpenTug()
    {
        if (!PlayerGuideSingleton.b_GamePlayOpen_Tug)
        {
            TipsCenterManager.instance.ShowTips("未到开放时间");
            return;
        }
        UIMethods.OpenPopUp(panel_Tug, null, true);
    }

    [SkipRename]
    public void BttnClick_OpenPennon()
    {
        if (!PlayerGuideSingleton.b_GamePlayOpen_Pennon)
        {
            TipsCenterManager.instance.ShowTips("未到开放时间");
            return;
        }
        UIMethods.OpenPopUp(panel_Pennon, null, true);
    }

    [SkipRename]
    public void BttnClick_OpenPanel_Career()
    {
        if (!PlayerGuideSingleton.b_GamePlayOpen_Career)
        {
            TipsCenterManager.instance.ShowTips("未到开放时间");
            return;
        }
        UIMethods.OpenPopUp(panel_Career, null, true);
    }

    [SkipRename]
    public void BttnClick_Training()
    {
        // The selection is filled in before the play panel opens, so the panel sees the training
        // setup.
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Casual_Training;
        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.TRAINING;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1P;
        UIMethods.OpenPopUp(panel_Play, transform.parent, true);
    }

    [SkipRename]
    public void BttnClick_Close()
    {
        m_pop.Close_AutoOpenOtherCanvas();
    }
}
