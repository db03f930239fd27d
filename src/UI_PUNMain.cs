/*
 * Runs the in-battle HUD for both networked and offline matches. Start sets up mode-specific
 * panels from PUNSingleton.selectedGamePlay and the saved controller settings. Update then
 * refreshes, each frame, the kill/death/assist counters, the pre-game countdown, the ping
 * indicators, the traffic text and the idle warning. Update also samples Photon ping every 3
 * seconds into a ten-entry window and disconnects when too many samples are slow. Other code calls
 * the public methods to switch between the pre-game and game menus, show disconnect tips, play the
 * end-of-match cinematic and open summary panels. Button handlers write joystick, fire-mode and
 * layout choices into ControllerSingleton, save them and rebuild the control panels through
 * RefreshControlUI.
 */
using UnityEngine;
using Beebyte.Obfuscator;
using ArmyChickenUI_v3_1.Scripts_AC;

public class UI_PUNMain : MonoBehaviour {

    /// <summary>
    /// Bttn_Speeker reads its samples, and PlaySound takes its channel count and frequency for
    /// every clip it builds, so it must be assigned before either runs.
    /// </summary>
    public UnityEngine.AudioClip audiocliptest;

    /// <summary>
    /// Drives fireTargetMovingSpeed in OnSliderValueChanged; txt_ManuSecitive shows the resulting
    /// speed.
    /// </summary>
    public UnityEngine.UI.Slider slider_ManuSecitive;
    public UnityEngine.UI.Text txt_ManuSecitive;

    public UICanvas_Main canvas;
    public UIPanel_VFX uipanel_vfx;
    public UI_PUNMainMessage uipanel_message;
    public UIPanel_BattleKillStatus uipanel_BattleStatus;
    public UIPanel_Menu uipanel_controllers_manu;
    public UIPanel_Menu uipanel_controllers_auto;
    public GameObject panel_CreatePlayerFailed;
    public GameObject tips_Disconnected;
    public GameObject tips_OtherDisconnected;
    public GameObject tips_BadNetwork;
    public GameObject panel_Exit;
    public GameObject beforeGameMenu;
    public UnityEngine.UI.Text txt_BeforeGameCountDown;
    /// <summary>
    /// Time.time at which the pre-game countdown reaches zero, set to 10 seconds after Start.
    /// </summary>
    private float timer_beforeGame;
    public GameObject GameMenu;
    public GameObject panel_Boss;
    public GameObject panel_Pennon;
    public GameObject panel_Tug;
    public UIPanel_RENBEVIA panel_RENBEVIA;
    public UIPanel_Escape panel_Escape;
    public GameObject panel_2v1;
    public UnityEngine.UI.Text txt_2v1Coin;
    public UnityEngine.UI.Text UI_HeroKills;
    public UnityEngine.UI.Text UI_HeroDeaths;
    public UnityEngine.UI.Text UI_HeroAssist;
    public UnityEngine.UI.Text txt_TrafficStat;
    public GameObject Ping_Low;
    public GameObject Ping_Mid;
    public GameObject Ping_Mid2;
    public GameObject Ping_High;
    /// <summary>
    /// Delay handed to the camera's finishing cinematic by GameComplete; 10 unless the Inspector
    /// overrides it.
    /// </summary>
    [SerializeField]
    [HeaderAttribute("-------------延时显示总结页面")]
    public float t_delayToShowSummaryUI = 10f;
    public GameObject panel_summary_MVP;
    public GameObject FinishPanel_1V1;
    public GameObject FinishPanel_2V2;
    public GameObject FinishPanel_3V3;
    public GameObject FinishPanel_Career;
    public GameObject FinishPanel_Boss;
    public GameObject FinishPanel_Escape;
    public GameObject FinishPanel_ArenaTeam_2v2;
    public GameObject FinishPanel_ArenaLandlords_1v2;
    public GameObject Panel_Controls_BR;
    public GameObject Panel_Controls_New;
    public GameObject Panel_Joystics_BL;
    public GameObject panel_HangingWarning;
    public UIButtonSwitcher ButtonSwitcher_Joystics;
    public UIButtonSwitcher ButtonSwitcher_AutoFire;
    public GameObject Panel_Message;
    public GameObject buttonBack;
    public GameObject tips_SiwtchController;

    
    /// <summary>
    /// Looked up lazily on this GameObject the first time Bttn_OpenPUNStatus runs.
    /// </summary>
    private PhotonStatsGui PUNStatusGUI;

    /// <summary>
    /// Set by GameComplete so later calls return early instead of replaying the cinematic.
    /// </summary>
    private bool ShowFinishPanel = false;

    private CameraHandler_Main cameramain;

    /// <summary>
    /// Starting at -1, which no real count equals, makes Update write each text on its first pass
    /// even when the count is 0.
    /// </summary>
    private int deathNum = -1, killNum = -1, helpNum = -1;
    // Use this for initialization

    void Start()
    {
        // Clears the idle flag left from a previous match; Update sets it again after 70 timestamp
        // units without a joystick drag.
        PUNSingleton.b_Hanging = false;
        // The tip appears only in Cup_AI battles while achievements[1] has progress below 1, and
        // Bttn_SwitchAutoFire hides it once the player changes fire mode.
        if (tips_SiwtchController)
            tips_SiwtchController.SetActive(PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_AI && AchievementSingleton.achievement.achievements[1].progress.crrt < 1);

        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.TUG)
            panel_Tug.SetActive(true);

        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.PENNON)
            panel_Pennon.SetActive(true);

        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.BOSS)
            panel_Boss.SetActive(true);

        // The landlord mode shows its own panel with the accumulated coin total from PUNSingleton.
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2)
        {
            panel_2v1.SetActive(true);
            txt_2v1Coin.text = PUNSingleton.sumLandlordCoin.ToString();
        }

        // The && operators bind tighter than ||, so LANDLORD and RENBEVIA need a network connection
        // while _1vAI shows the panel regardless.
        panel_RENBEVIA.gameObject.SetActive(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.LANDLORD && GamePlaySingleton.b_ConnectNetwork ||
            PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.RENBEVIA && GamePlaySingleton.b_ConnectNetwork ||
            PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vAI);

        // initial() is called even when the escape panel has just been deactivated for other
        // modes.
        panel_Escape.gameObject.SetActive(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.ESCAPE);
        panel_Escape.initial();

        // The saved control index and joystick state must be loaded before RefreshControlUI reads
        // ControllerSingleton, or the panels would show stale values.
        ControllerSingleton.LoadCurrentUIControlIndex();
        ControllerSingleton.LoadcurrentUIJoysticsOpen();


        // GameComplete calls the cinematic on this camera handler, so the scene needs a
        // CameraHandler_Main.
        cameramain = (CameraHandler_Main)FindObjectOfType(typeof(CameraHandler_Main));

        RefreshControlUI();

        // Exit and disconnect tips always start hidden. ShowTipsDisconnected and
        // ShowTips_OtherDisconnect turn them on later.
        panel_Exit.SetActive(false);
        tips_Disconnected.SetActive(false);
        tips_OtherDisconnected.SetActive(false);
        // The back button shows in offline play and in the Cup_AI and Casual_Training battles. For
        // other networked battles it stays hidden.
        buttonBack.SetActive(!GamePlaySingleton.b_ConnectNetwork || PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_AI ||
            PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Training);
        // The countdown runs 10 seconds and the first ping sample comes 3 seconds after Start.
        // pingList must exist before Update's first sampling pass.
        timer_beforeGame = Time.time + 10;
        timer_GetPing = Time.time + 3;
        pingList = new System.Collections.Generic.List<int>();
        // Seeds the idle timer with the scene start, so a player who never touches the joystick is
        // warned 60 units later.
        PUNSingleton.latestMoveTime = GameTimeSingleton.GetTimeStamp();
        panel_HangingWarning.SetActive(false);
    }

    #region UIControl
    /// <summary>
    /// Rebuilds the control layout from ControllerSingleton. Exactly one of Panel_Controls_BR (auto
    /// fire) and Panel_Controls_New (manual fire) is active, and the joystick switcher button
    /// exists only on the editor platform.
    /// </summary>
    private void RefreshControlUI()
    {
        ButtonSwitcher_AutoFire.Refresh(ControllerSingleton.b_AttackMethod_ManuFire);
         
        uipanel_controllers_manu.InitialWeaponIcons();
        uipanel_controllers_auto.InitialWeaponIcons();
        Panel_Controls_BR.SetActive(!ControllerSingleton.b_AttackMethod_ManuFire);
        Panel_Controls_New.SetActive(ControllerSingleton.b_AttackMethod_ManuFire);
        ButtonSwitcher_Joystics.gameObject.SetActive(PlayerSingleton.player_Platform == PlayerPlatform.unityeditor);
        Panel_Joystics_BL.SetActive(ControllerSingleton.currentUIJoysticsOpen == UIJoysticsStatus.Open);
    }
    #endregion
    
    /// <summary>
    /// Debug keys, gated by GamePlaySingleton.enableCheat. T adds 200 skill power, R adds 10000 and
    /// H restores HP. mainplayerroot takes precedence, and m_baseRootManager is used only when it
    /// is absent.
    /// </summary>
    void CheatInput()
    {
        if (GamePlaySingleton.enableCheat)
        {
            if (GamePlaySingleton.mainplayerroot)
            {
                if (Input.GetKeyDown(KeyCode.T))
                {
                    GamePlaySingleton.mainplayerroot.characterskillhandler.ChargingSkillPower(200);
                }
                if (Input.GetKeyDown(KeyCode.R))
                {
                    GamePlaySingleton.mainplayerroot.characterskillhandler.ChargingSkillPower(10000);
                }
                if (Input.GetKeyDown(KeyCode.H))
                {
                    GamePlaySingleton.mainplayerroot.damagemanager.InitialHP();
                }
            }
            else if (GamePlaySingleton.m_baseRootManager)
            {
                if (Input.GetKeyDown(KeyCode.T))
                {
                    GamePlaySingleton.m_baseRootManager.skillController.ChargingActiveSkillPower(200);
                }
                if (Input.GetKeyDown(KeyCode.R))
                {
                    GamePlaySingleton.m_baseRootManager.skillController.ChargingActiveSkillPower(10000);
                }
                if (Input.GetKeyDown(KeyCode.H))
                {
                    GamePlaySingleton.m_baseRootManager.damageController.InitialHP();
                }
            }
        }
    }
    /// <summary>
    /// The next Time.time to sample ping; 0 permanently stops sampling after a bad-network
    /// disconnect.
    /// </summary>
    private float timer_GetPing;
    private int times_GetPing;
    /// <summary>
    /// Counts samples above 300 ms in the current ten-entry window. It is reset before each count.
    /// </summary>
    private int times_lowPing;
    /// <summary>
    /// A sliding window of the most recent ping samples, at most ten checked at a time.
    /// </summary>
    private System.Collections.Generic.List<int> pingList;
    // Update is called once per frame
    void Update () {
        CheatInput();
        // Shows whole seconds remaining, truncated, so 9.7 seconds left displays "9". After expiry
        // the text keeps its last value.
        if (timer_beforeGame > Time.time)
        {
            txt_BeforeGameCountDown.text = ((int)(timer_beforeGame - Time.time)).ToString();
        }

        // The same player-type precedence as CheatInput. Texts are rewritten only when a count
        // changes, to avoid rebuilding UI text every frame.
        if (GamePlaySingleton.mainplayerroot)
        {
            if (killNum != (int)GamePlaySingleton.mainplayerroot.playerFightStatus.playerstatus.Obm_Kills)
            {
                killNum = (int)GamePlaySingleton.mainplayerroot.playerFightStatus.playerstatus.Obm_Kills;
                UI_HeroKills.text = killNum.ToString();
            }

            if (deathNum != (int)GamePlaySingleton.mainplayerroot.playerFightStatus.playerstatus.Obm_Deaths)
            {
                deathNum = (int)GamePlaySingleton.mainplayerroot.playerFightStatus.playerstatus.Obm_Deaths;
                UI_HeroDeaths.text = deathNum.ToString();
            }

            if (helpNum != (int)GamePlaySingleton.mainplayerroot.playerFightStatus.playerstatus.Obm_helps)
            {
                helpNum = (int)GamePlaySingleton.mainplayerroot.playerFightStatus.playerstatus.Obm_helps;
                UI_HeroAssist.text = helpNum.ToString();
            }
        }
        else if (GamePlaySingleton.m_baseRootManager)
        {
            if (killNum != (int)GamePlaySingleton.m_baseRootManager.playerFightStatus.playerstatus.Obm_Kills)
            {
                killNum = (int)GamePlaySingleton.m_baseRootManager.playerFightStatus.playerstatus.Obm_Kills;
                UI_HeroKills.text = killNum.ToString();
            }

            if (deathNum != (int)GamePlaySingleton.m_baseRootManager.playerFightStatus.playerstatus.Obm_Deaths)
            {
                deathNum = (int)GamePlaySingleton.m_baseRootManager.playerFightStatus.playerstatus.Obm_Deaths;
                UI_HeroDeaths.text = deathNum.ToString();
            }

            if (helpNum != (int)GamePlaySingleton.m_baseRootManager.playerFightStatus.playerstatus.Obm_helps)
            {
                helpNum = (int)GamePlaySingleton.m_baseRootManager.playerFightStatus.playerstatus.Obm_helps;
                UI_HeroAssist.text = helpNum.ToString();
            }
        }


        // Once the match is finished, ping sampling, idle checks and ping indicators stop
        // updating, while the counters above keep refreshing.
        if (PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
            return;

        // Samples only in networked non-boss rooms with more than one player. The timer_GetPing !=
        // 0 test keeps sampling off after a bad-network exit.
        if (GamePlaySingleton.b_ConnectNetwork && PUNSingleton.selectedGamePlay.gameplayType != GamePlayType.BOSS && PhotonNetwork.playerList.Length > 1 && Time.time > timer_GetPing && timer_GetPing != 0)
        {
            timer_GetPing = Time.time + 3;
            times_GetPing++;
            // With ten samples collected, the window is judged before the new sample is added. For
            // example, ten samples with five above 300 trigger the disconnect, while four let the
            // oldest be dropped.
            if (pingList.Count >= 10)
            {
                times_lowPing = 0;
                foreach (int ping in pingList)
                {
                    if (ping > 300)
                        times_lowPing++;
                }

                if (times_lowPing >= 5)
                {
                    // Leaves the room before disconnecting, the same order Bttn_Exit uses.
                    if (PhotonNetwork.inRoom)
                        PhotonNetwork.LeaveRoom();
                    if (PhotonNetwork.connected)
                        PhotonNetwork.Disconnect();
                    tips_BadNetwork.SetActive(true);
                    // Zero fails the sampling condition above, so the bad-network tip is shown
                    // once and sampling never restarts in this scene.
                    timer_GetPing = 0;
                    return;
                }
                else
                {
                    // Removing the oldest sample before adding the new one keeps the window at ten
                    // entries.
                    pingList.RemoveAt(0);
                }
                
            }
            // The newest ping is appended on every sampling pass, including the first nine that
            // only fill the window.
            int nowPing = PhotonNetwork.GetPing();
            pingList.Add(nowPing);
        }
        
        // Idle detection skips offline play, Cup_AI and Friend_3v3, and is off while
        // latestMoveTime is 0. Only Bttn_JoysticsOnDrag refreshes latestMoveTime.
        if (GamePlaySingleton.b_ConnectNetwork && PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Cup_AI && PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Friend_3v3 && GameTimeSingleton.GetTimeStamp() - PUNSingleton.latestMoveTime >= 60 && PUNSingleton.latestMoveTime != 0)
        {
            // The hanging warning is suppressed while the disconnect tip is up so the two never
            // overlap.
            if (!tips_Disconnected.activeSelf)
                panel_HangingWarning.SetActive(true);
            else
                panel_HangingWarning.SetActive(false);
            // Ten units after the warning, at 70, the idle flag is raised for other code to read.
            if (GameTimeSingleton.GetTimeStamp() - PUNSingleton.latestMoveTime >= 70)
            {
                PUNSingleton.b_Hanging = true;
            }
        }
        else if (!tips_Disconnected.activeSelf)
        {
            // The warning clears once the player moves again, unless the disconnect tip is
            // showing, which keeps it off anyway.
            panel_HangingWarning.SetActive(false);
        }

        // Ping bands pick one indicator. Up to 100 ms shows Ping_High, up to 200 shows Ping_Mid2,
        // up to 300 shows Ping_Mid, and anything above shows Ping_Low. Each SetActive call is
        // skipped when the state already matches.
        if (GamePlaySingleton.b_ConnectNetwork)
        {
            if (PhotonNetwork.GetPing() <= 100)
            {
                if (Ping_Low.activeSelf)
                    Ping_Low.SetActive(false);
                if (Ping_Mid.activeSelf)
                    Ping_Mid.SetActive(false);
                if (Ping_Mid2.activeSelf)
                    Ping_Mid2.SetActive(false);
                if (!Ping_High.activeSelf)
                    Ping_High.SetActive(true);
            }
            else if (PhotonNetwork.GetPing() <= 200)
            {
                if (Ping_Low.activeSelf)
                    Ping_Low.SetActive(false);
                if (Ping_Mid.activeSelf)
                    Ping_Mid.SetActive(false);
                if (!Ping_Mid2.activeSelf)
                    Ping_Mid2.SetActive(true);
                if (Ping_High.activeSelf)
                    Ping_High.SetActive(false);
            }
            else if (PhotonNetwork.GetPing() <= 300)
            {
                if (Ping_Low.activeSelf)
                    Ping_Low.SetActive(false);
                if (!Ping_Mid.activeSelf)
                    Ping_Mid.SetActive(true);
                if (Ping_Mid2.activeSelf)
                    Ping_Mid2.SetActive(false);
                if (Ping_High.activeSelf)
                    Ping_High.SetActive(false);
            }
            else 
            {
                if (!Ping_Low.activeSelf)
                    Ping_Low.SetActive(true);
                if (Ping_Mid.activeSelf)
                    Ping_Mid.SetActive(false);
                if (Ping_Mid2.activeSelf)
                    Ping_Mid2.SetActive(false);
                if (Ping_High.activeSelf)
                    Ping_High.SetActive(false);
            }

            // Totals are scaled by 100 before truncation so two decimals survive. For example,
            // 2560 bytes gives 250, shown as "2.5 kb".
            if (txt_TrafficStat)
            {
                int inCount = (int)(PhotonNetwork.networkingPeer.TrafficStatsIncoming.TotalPacketBytes * 100/ 1024f);
                int outCount = (int)(PhotonNetwork.networkingPeer.TrafficStatsOutgoing.TotalPacketBytes * 100 / 1024f);
                txt_TrafficStat.text = "Incoming: " + (inCount/100f).ToString() + " kb  | Outgoing: " + (outCount/100f).ToString() + " kb";
            }
        }
        else
        {
            

            // Offline play hides every ping indicator and the traffic text.
            if (Ping_High.activeSelf)
                Ping_High.SetActive(false);
            if (Ping_Low.activeSelf)
                Ping_Low.SetActive(false);
            if (Ping_Mid.activeSelf)
                Ping_Mid.SetActive(false);
            if (Ping_Mid2.activeSelf)
                Ping_Mid2.SetActive(false);
            if (txt_TrafficStat && txt_TrafficStat.gameObject.activeSelf)
                txt_TrafficStat.gameObject.SetActive(false);
        }
    }

    #region 外部调用
    /// <summary>
    /// Keeps the pre-game menu and the game menu mutually exclusive, touching each only when its
    /// state must change.
    /// </summary>
    public void BeforeGame(bool isbeforegame)
    {
        if (beforeGameMenu.activeSelf != isbeforegame)
            beforeGameMenu.SetActive(isbeforegame);
        if (GameMenu.activeSelf != !isbeforegame)
            GameMenu.SetActive(!isbeforegame);
    }
    /// <summary>
    /// Switches to the game menu and hides the hanging warning; while this tip is active, Update
    /// keeps the warning off.
    /// </summary>
    public void ShowTipsDisconnected()
    {
        BeforeGame(false);
        tips_Disconnected.SetActive(true);
        panel_HangingWarning.SetActive(false);
    }

    /// <summary>
    /// Can safely be called repeatedly at match end. Only the first call starts the camera
    /// cinematic, with t_delayToShowSummaryUI as its delay.
    /// </summary>
    public void GameComplete()
    {
        if (ShowFinishPanel)
        {
            return;
        }
        cameramain.PlayCinematicWhileFinishGame(t_delayToShowSummaryUI);
        ShowFinishPanel = true;
        
    }
    /// <summary>
    /// Shown when another player drops. Unlike ShowTipsDisconnected, it leaves the hanging warning
    /// as it is.
    /// </summary>
    public void ShowTips_OtherDisconnect()
    {
        BeforeGame(false);
        tips_OtherDisconnected.SetActive(true);
    }

    /// <summary>
    /// Casual_Career and Escape_ChickenDinner skip the MVP pre-summary and go straight to
    /// ShowSummary2. Other battles open the pre-summary on the canvas_JS canvas with the first
    /// friend's MVP, help and max-streak values, passing this component along, and hide the game
    /// canvas.
    /// </summary>
    public void ShowSummary()
    {
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Career ||
            PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Escape_ChickenDinner )
              {
            ShowSummary2();
            return;
        }
        GameObject g = UIMethods.OpenPopUp(panel_summary_MVP, canvas.canvas_JS.transform);
        g.GetComponent<UIPanel_Summary_Presum>().ShowResult((PUNSingleton.crrtBattleResult.win),(bool)(PUNSingleton.crrtBattleResult.friends[0].Obm_isMVP),(bool)( PUNSingleton.crrtBattleResult.friends[0].Obm_isHelp),(int)(PUNSingleton.crrtBattleResult.friends[0].Obm_maxContinueKill),this);
        canvas.canvas_game.enabled = false;
    }
    /// <summary>
    /// Re-enables the game canvas that ShowSummary hid, then picks the finish panel. The
    /// multiplayer type sets a default, and the battle name overrides it.
    /// </summary>
    public void ShowSummary2()
    {
        canvas.canvas_game.enabled = true;
        GameObject panel = FinishPanel_Career;
        // 1v1 and 1vAI use the 1V1 panel. 2V2, 2P and 1vX use the 2V2 panel, 3V3 uses the 3V3
        // panel, and any other type keeps the career panel.
        if (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1v1 || PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vAI)
            panel = FinishPanel_1V1;
        else if (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._2V2 || PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._2P || PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1vX)
            panel = FinishPanel_2V2;
        else if (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._3V3)
            panel = FinishPanel_3V3;
        // Battle-name overrides win over the type choice above. For example, Arena_Landlords_1v2
        // opens FinishPanel_3V3 whatever its multiplayer type.
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Escape_ChickenDinner)
            panel = FinishPanel_Escape;
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Team_2v2)
            panel = FinishPanel_ArenaTeam_2v2;
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2)
            panel = FinishPanel_3V3;
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_BOSS_1P ||
            PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_BOSS_2P ||
            PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_1P ||
            PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_2P
            )
            panel = FinishPanel_Boss;
        // The finish panel is parented to this HUD, and both control panels are hidden so no input
        // buttons sit above it.
        UIMethods.OpenPopUp(panel, this.transform);
        Panel_Controls_BR.SetActive(false);
        Panel_Controls_New.SetActive(false);
    }
    /// <summary>
    /// Reuses a UIPanel_Message already under this HUD, passing true to Initial, or instantiates
    /// one from Panel_Message and passes false. GetComponentInChildren by default ignores inactive
    /// children, so a hidden panel leads to a new instance.
    /// </summary>
    public void ShowMessage(string txt, float time)
    {
        if (this.transform.GetComponentInChildren<UIPanel_Message>())
        {
            UIPanel_Message messPanel = this.GetComponentInChildren<UIPanel_Message>();
            messPanel.Initial(txt, time, true);
        }
        else
        {
            GameObject obj = UIMethods.OpenPopUp(Panel_Message, this.transform);
            obj.GetComponent<UIPanel_Message>().Initial(txt, time, false);
        }
    }
    #endregion


    #region 按钮_Exit   

    /// <summary>
    /// A switcher that is on opens the on-screen joystick and one that is off closes it. The choice
    /// is saved before the layout is rebuilt.
    /// </summary>
    [SkipRename]
    public void Bttn_JoysticsShowOrHide(UIButtonSwitcher switcher)
    {
        if (!switcher.isOn)
        {
            ControllerSingleton.currentUIJoysticsOpen = UIJoysticsStatus.Close;
        }
        else
        {
            ControllerSingleton.currentUIJoysticsOpen = UIJoysticsStatus.Open;
        }
        ControllerSingleton.SavecurrentUIJoysticsOpen();
        RefreshControlUI();
    }

    /// <summary>
    /// A switcher that is on selects manual fire, which swaps Panel_Controls_BR for
    /// Panel_Controls_New in RefreshControlUI. Changing the mode also dismisses the fire-mode tip.
    /// </summary>
    [SkipRename]
    public void Bttn_SwitchAutoFire(UIButtonSwitcher switcher)
    {
        ControllerSingleton.b_AttackMethod_ManuFire = switcher.isOn;
        ControllerSingleton.SaveAttackMethod();
        RefreshControlUI();
        if (tips_SiwtchController)
            tips_SiwtchController.SetActive(false);
    }
    
    /// <summary>
    /// The mapping is inverted: on stores index 0 and off stores index 1. The index is saved before
    /// the layout is refreshed.
    /// </summary>
    [SkipRename]
    public void Bttn_ControlLeftOrRight(UIButtonSwitcher switcher)
    {
        if (!switcher.isOn)
        {
            ControllerSingleton.currentUIControlIndex = 1;
        }
        else
        {
            ControllerSingleton.currentUIControlIndex = 0;
        }
        ControllerSingleton.SaveCurrentUIControlIndex();
        RefreshControlUI();
    }

    /// <summary>
    /// Leaves the room and disconnects, clears pooled objects, sends tracking events for the
    /// current battle type, shows the exit panel and loads the menu scene, which replaces the
    /// current scene.
    /// </summary>
    [SkipRename]
    public void Bttn_Exit()
    {
		if (PhotonNetwork.inRoom)
			PhotonNetwork.LeaveRoom ();
		if (PhotonNetwork.connected)
			PhotonNetwork.Disconnect ();

        if (ObjectPoolController.instance)
            ObjectPoolController.instance.DestoryAllSpawnPool();

        // trackingManager is read whenever the guide is unfinished or the battle type matches one
        // of the cases below, so a CC_GameManager must exist in the scene for those paths.
        CC_GameManager gameManager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        // Players who have not finished the new-player guide get the training-finish and
        // first-AI-level events whatever the battle type.
        if (PlayerGuideSingleton.playerGuideStep != NewPlayerGuide.Guide5_Finished)
        {
            //是新手，进入了人机战斗
            gameManager.trackingManager.CustomEvent_AITrainingFinish();
            gameManager.trackingManager.OnMissionBegin("人机训练");
            gameManager.trackingManager.CustomEvent_AntiFakePlayer_FirstAILevelFinish();
        }


        // Each listed battle type records a leave event and a failed mission with its own label.
        // Unlisted types send nothing here.
        if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
        {
            gameManager.trackingManager.CustomEvent_LeaveCup();
            gameManager.trackingManager.OnMissionFailed("杯赛战斗", "断线");
        }
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_AI)
        {
            gameManager.trackingManager.OnMissionFailed("人机训练", "断线");
            gameManager.trackingManager.CustomEvent_AntiFakePlayer_FirstAILevelFinish();
        }
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Pennon_3v3)
        {
            gameManager.trackingManager.CustomEvent_LeaveGamePlay("抢旗");
            gameManager.trackingManager.OnMissionFailed("抢旗", "断线");
        }
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Tug_3v3)
        {
            gameManager.trackingManager.CustomEvent_LeaveGamePlay("拔河");
            gameManager.trackingManager.OnMissionFailed("拔河", "断线");
        }
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2)
        {
            gameManager.trackingManager.CustomEvent_LeaveGamePlay("斗地主");
            gameManager.trackingManager.OnMissionFailed("斗地主", "断线");
        }
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_2P)
        {
            gameManager.trackingManager.CustomEvent_LeaveGamePlay("双人Boss");
            gameManager.trackingManager.OnMissionFailed("双人Boss", "断线");
        }
        else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Boss_1P)
        {
            gameManager.trackingManager.CustomEvent_LeaveGamePlay("单人Boss");
            gameManager.trackingManager.OnMissionFailed("单人Boss", "断线");
        }

        // The exit panel is shown just before the scene load that unloads this HUD.
        panel_Exit.SetActive(true);
        UnityEngine.SceneManagement.SceneManager.LoadScene("ArmyChickenUI_Level_02");
    }


    /// <summary>
    /// Toggles Photon's statistics overlay on this GameObject. If no PhotonStatsGui component is
    /// attached, the button does nothing.
    /// </summary>
    [SkipRename]
    public void Bttn_OpenPUNStatus()
    {
        if (!PUNStatusGUI)
        {
            PUNStatusGUI = this.transform.GetComponent<PhotonStatsGui>();
        }
        if (PUNStatusGUI)
        {
            PUNStatusGUI.enabled = !PUNStatusGUI.enabled;
        }
    }
    #endregion


    #region 按钮_不显示蒙版
    /// <summary>
    /// Sets the move handler first, so a dead player still counts as pressing the joystick.
    /// Direction is zeroed when either player root is dead.
    /// </summary>
    [SkipRename]
    public void Bttn_JoysticsOnBegin(Vector3 v)
    {
        CharacterHandlerBase.moveHandler = MoveHandler.JyostickPressing;

        if (GamePlaySingleton.mainplayerroot)
        {
            if (GamePlaySingleton.mainplayerroot.characterstatus == FightingCharacterStatus.DEAD)
            {
                ControllerSingleton.inputDirection = Vector3.zero;
                return;
            }
        }
        if (GamePlaySingleton.m_baseRootManager)
        {
            if (GamePlaySingleton.m_baseRootManager.characterstatus == FightingCharacterStatus.DEAD)
            {
                ControllerSingleton.inputDirection = Vector3.zero;
                return;
            }
        }

        // Dead zone. For example, (30,20,0) has magnitude about 36 and becomes zero, while
        // (60,80,0) becomes (0.6,0.8,0). Normalizing a zero vector yields zero.
        if (v.magnitude < 40)
            v = Vector3.zero;

        // While rolling, the previous direction is kept so the roll is not redirected.
        if (GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.b_inRolling)
            return;
        if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.b_inRolling)
            return;

        ControllerSingleton.inputDirection = v.normalized;
    }
    /// <summary>
    /// Same flow as Bttn_JoysticsOnBegin, except that drags also reset the idle timer.
    /// </summary>
    [SkipRename]
    public void Bttn_JoysticsOnDrag(Vector3 v)
    {
        CharacterHandlerBase.moveHandler = MoveHandler.JyostickPressing;

        if (GamePlaySingleton.mainplayerroot)
        {
            if (GamePlaySingleton.mainplayerroot.characterstatus == FightingCharacterStatus.DEAD)
            {
                ControllerSingleton.inputDirection = Vector3.zero;
                return;
            }
        }
        if (GamePlaySingleton.m_baseRootManager)
        {
            if (GamePlaySingleton.m_baseRootManager.characterstatus == FightingCharacterStatus.DEAD)
            {
                ControllerSingleton.inputDirection = Vector3.zero;
                return;
            }
        }

        if (v.magnitude < 40)
            v = Vector3.zero;


        if (GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.b_inRolling)
            return;
        if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.b_inRolling)
            return;

        // Only drags that pass the dead and rolling checks count as activity. A tiny drag inside
        // the dead zone still refreshes the timer.
        PUNSingleton.latestMoveTime = GameTimeSingleton.GetTimeStamp();
        ControllerSingleton.inputDirection = v.normalized;
    }
    /// <summary>
    /// Only clears the move handler; inputDirection keeps its last value.
    /// </summary>
    [SkipRename]
    public void Bttn_JoysticsOnEnd()
    {
        CharacterHandlerBase.moveHandler = MoveHandler.None;
    }
    /// <summary>
    /// Debug shortcut, gated by enableCheat. It marks all three flags as owned by side 1 and sets
    /// boss HP to zero, then sets the match to Finished, clears pools and leaves the network.
    /// </summary>
    public void Bttn_CheatFinishLevel()
    {
        if (GamePlaySingleton.enableCheat)
        {
            if (FindObjectOfType(typeof(GamePlayManager)))
            {
                GamePlayManager gameplaymanager = (GamePlayManager)FindObjectOfType(typeof(GamePlayManager));
                gameplaymanager.Obm_flagBelong = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] { 1, 1, 1 };
            }
            if (FindObjectOfType(typeof(ROOTBossManager)))
            {
                ROOTBossManager bossmanager = (ROOTBossManager)FindObjectOfType(typeof(ROOTBossManager));
                bossmanager.characterdamagecontroller.ObHP = 0f;
                bossmanager.playerFightStatus.playerstatus.Obm_CrrtHP = 0f;
            }
            // Setting Finished also makes Update return early from then on.
            PUNSingleton.multipleGameStatus = FightingGameStatus.Finished;
            if (ObjectPoolController.instance)
                ObjectPoolController.instance.DestoryAllSpawnPool();
            if (PhotonNetwork.inRoom)
                PhotonNetwork.LeaveRoom();
            if (PhotonNetwork.connected)
                PhotonNetwork.Disconnect();
        }
    }
    #endregion

    /// <summary>
    /// Shows the create-player-failed popup as a child of this HUD.
    /// </summary>
    public void CreatePlayerFailed()
    {
        UIMethods.OpenPopUp(panel_CreatePlayerFailed, this.transform);
    }


    #region SliderMoveTest
    /// <summary>
    /// Speed is 5 plus 10 times the slider value, so 0.5 gives 10. It goes to mainplayerroot when
    /// present, otherwise to m_baseRootManager's input detector.
    /// </summary>
    public void OnSliderValueChanged()
    {
        if (slider_ManuSecitive)
        {
            if (GamePlaySingleton.mainplayerroot)
            {
                GamePlaySingleton.mainplayerroot.charactertargethandler.fireTargetMovingSpeed = 5 + 10 * slider_ManuSecitive.value;
            }
            else
            {
                GamePlaySingleton.m_baseRootManager.playerInputDetector.fireTargetMovingSpeed = 5 + 10 * slider_ManuSecitive.value;
            }
            txt_ManuSecitive.text = (5+10 * slider_ManuSecitive.value).ToString();
        }
    }
    #endregion

    #region 语音
    /// <summary>
    /// Reads all interleaved samples of audiocliptest and copies their raw 4-byte float
    /// representation into a byte array.
    /// </summary>
    [SkipRename]
    public void Bttn_Speeker()
    {
        float[] samples = new float[audiocliptest.samples * audiocliptest.channels];
        audiocliptest.GetData(samples, 0);
        byte[] bits = new byte[samples.Length * 4];
        System.Buffer.BlockCopy(samples, 0, bits, 0, bits.Length);
    }

    /// <summary>
    /// Builds a clip using the test clip's channel count and frequency, with samples.Length divided
    /// by channels as the per-channel length. It plays the clip once at the world origin through a
    /// temporary AudioSource.
    /// </summary>
    public void PlaySound(byte[] bytes)
    {
        float [] samples = new float[bytes.Length];
        System.Buffer.BlockCopy(bytes, 0, samples, 0, samples.Length);

        AudioClip clip = AudioClip.Create("clip", samples.Length / audiocliptest.channels, audiocliptest.channels, audiocliptest.frequency, false);
        clip.SetData(samples, 0);
        AudioSource.PlayClipAtPoint(clip, Vector3.zero);
        
    }

    [SkipRename]
    public void Bttn_Listener()
    {

    }
    #endregion
}
