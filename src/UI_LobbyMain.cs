/*
 * Drives the matchmaking lobby screen. It shows the slot panel that fits the room size, fills or
 * clears player slots as players join or leave, and shows connection status, elapsed time and a
 * countdown to a target wait time. Start clears everything, and InitialPlayerPositionUI must then
 * choose the slot set from PUNSingleton.maxPlayer, because PlayerConnected and both reset methods
 * index the list it builds. The cheat buttons rewrite the selected game play in PUNSingleton, call
 * the room manager and refresh the mode label. Status and timer updates are ignored in Cup_AI
 * battles, which show the cup intro panel instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using Beebyte.Obfuscator;
using System;

public class UI_LobbyMain : MonoBehaviour
{
    /// <summary>
    /// Each cheat button calls its ChangeMyRoomProperties after it rewrites the selected game play.
    /// </summary>
    public JoinRoomManager roommanager;

    //手动增加一个测试功能，用到的JJC门票数量和 使用效果
    public Text txt_JJCTicket;
    public GameObject tweener_UseTicket;

    public Text txt_CrrtConnectStatus;
    public Text txt_CrrtMode;
    public Text txt_timer;      //连接房间的时间
    public Text txt_TargetWaitTime;     //目标匹配玩家等待时间
    /// <summary>
    /// Absolute Time.time at which the target wait ends, not a duration; zero means no countdown
    /// was started, so Update leaves the label alone.
    /// </summary>
    private float targetWaitSeconds;

    //各种配对玩家的信息面板
    public GameObject panel_1v1;
    public GameObject panel_3v3;
    public GameObject panel_2v2;

    //1v1,3v3,2v2已经按正确的位置加入了playerPosition中的8个位置。
    public UILobbyBase[] players_1v1;
    public UILobbyBase[] players_3v3;
    public UILobbyBase[] players_2v2;

    /// <summary>
    /// The slots in use. InitialPlayerPositionUI rebuilds it from one of the three arrays, and the
    /// indices passed to PlayerConnected and PlayerDisconnectedReset refer to this list. At Initial
    /// it still holds whatever list was serialized on the component.
    /// </summary>
    public List<UILobbyBase> mCrrtPlayers;

    public CC_GameManager gamemanager;

    public Text txt_IntroText_1;
    public Text txt_IntroText_2;

    public GameObject button_Back;

    public GameObject panel_loading;

    public GameObject panel_tipsMaxCcuReached;
    public GameObject panel_tipsFriendExist;
    public GameObject panel_tipsConnectFailed;

    //杯赛的界面
    public GameObject panel_CupAIIntro;

    private int tempTicket;

    void Awake()
    {
        // Runs before any Start, so gamemanager is set by the time Initial reads IntroTextKeyNum
        // through Refresh_GameIntroText.
        gamemanager = (CC_GameManager)GameObject.FindObjectOfType(typeof(CC_GameManager));
    }

    void Start()
    {
        Initial();
    }


    /// <summary>
    /// Puts the lobby into its empty state: all slot panels hidden, mode text blank, new random
    /// intro texts, ticket widgets hidden and every current slot cleared.
    /// </summary>
    private void Initial()
    {
            if (panel_1v1)
                panel_1v1.SetActive(false);
            if (panel_3v3)
                panel_3v3.SetActive(false);
            if (panel_2v2)
                panel_2v2.SetActive(false);
            if (panel_CupAIIntro)
            {
                panel_CupAIIntro.SetActive(PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_AI);
                // The connect timer is blanked only when the cup intro panel is assigned.
                txt_timer.text = string.Empty;
            }

            // Any guide step other than Guide5_Finished hides the back button, which matches the
            // check in BttnClick_BackToHome when the guide is enabled.
            button_Back.SetActive(PlayerGuideSingleton.playerGuideStep == NewPlayerGuide.Guide5_Finished);

            txt_CrrtMode.text = string.Empty;
            Refresh_GameIntroText(txt_IntroText_1);
            Refresh_GameIntroText(txt_IntroText_2);

            if(txt_JJCTicket)
            {
                //默认不打开，只有创建JJC房间时才打开
                txt_JJCTicket.transform.parent.gameObject.SetActive(false);
            }
            if(tweener_UseTicket)
            {
                tweener_UseTicket.SetActive(false);
            }

        // Clears the icon and name and hides both placeholder and colour frame, so a slot shows
        // nothing at all until InitialPlayerPositionUI or PlayerConnected runs.
        for (int i = 0; i < mCrrtPlayers.Count; i++)
        {
            mCrrtPlayers[i].heroPlaceholder.SetActive(false);
            mCrrtPlayers[i].img_HeroColor.gameObject.SetActive(false);
            mCrrtPlayers[i].img_HeroIcon.sprite = null;
            mCrrtPlayers[i].txt_PlayerName.text = string.Empty;
        }
    }

    void RefreshBattleType()
    {
        string battlemode = string.Empty;
        if (txt_CrrtMode)
        {
            // The battle type enum name is itself the lookup key in the Common text file, so a new
            // BattleNameType value needs a matching entry there.
            battlemode = StrUtil.GetText(FileType.Common, PUNSingleton.selectedGamePlay.battlenameType.ToString());
            txt_CrrtMode.text = StrUtil.GetText(FileType.Common, "即将进入战斗:") + battlemode;
        }
    }

    public void InitialPlayerPositionUI()
    {
        // A fresh list on each call, so calling again replaces the slot set instead of appending
        // to it.
        mCrrtPlayers = new List<UILobbyBase>();

        // Example: maxPlayer 6 or more uses the 3v3 slots, 3 or 4 the 2v2 slots, 2 the 1v1 slots.
        // Values 5, 1 or 0 show no panel and leave the list empty, so later slot calls do nothing.
        if (PUNSingleton.maxPlayer >= 6)
        {
            if (panel_3v3)
                panel_3v3.SetActive(true);
            mCrrtPlayers.AddRange(players_3v3);
        }
        else if (PUNSingleton.maxPlayer == 4 || PUNSingleton.maxPlayer == 3)
        {
            if (panel_2v2)
                panel_2v2.SetActive(true);
            mCrrtPlayers.AddRange(players_2v2);
        }
        else if (PUNSingleton.maxPlayer == 2)
        {
            if (panel_1v1)
                panel_1v1.SetActive(true);
            mCrrtPlayers.AddRange(players_1v1);
        }

        // Starts every chosen slot in the waiting state: placeholder shown, name empty, colour
        // frame hidden.
        PlayerDisconnectedResetAll();
    }

    /// <summary>
    /// Indices at or past the slot count are skipped, but the mode label is still refreshed.
    /// Example: playerindex 3 in a 1v1 room with 2 slots changes no slot. heroId is mapped to a
    /// position in gamemanager.characters through CharacterIndex_To_ListIndex, and herolevel
    /// indexes GamePlaySingleton.color_level to tint the frame.
    /// </summary>
    public void PlayerConnected(int playerindex, int heroId, int herolevel, string playername)
    {
        if (mCrrtPlayers.Count > playerindex)
        {
            mCrrtPlayers[playerindex].heroPlaceholder.SetActive(false);

            mCrrtPlayers[playerindex].img_HeroColor.gameObject.SetActive(true);
            mCrrtPlayers[playerindex].img_HeroIcon.sprite = gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(heroId)]._characterBase.Icon;
            mCrrtPlayers[playerindex].img_HeroColor.color = GamePlaySingleton.color_level[herolevel];
            mCrrtPlayers[playerindex].txt_PlayerName.text = playername;
        }

        RefreshBattleType();
    }

    /// <summary>
    /// Unlike Initial, this keeps the last hero icon sprite and shows the placeholder instead of
    /// hiding it.
    /// </summary>
    public void PlayerDisconnectedResetAll()
    {
        for (int n = 0; n < mCrrtPlayers.Count; n++)
        {
            mCrrtPlayers[n].txt_PlayerName.text = string.Empty;
            mCrrtPlayers[n].heroPlaceholder.SetActive(true);
            mCrrtPlayers[n].img_HeroColor.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same reset as PlayerDisconnectedResetAll for one slot; ids at or past the slot count are
    /// ignored.
    /// </summary>
    public void PlayerDisconnectedReset(int id)
    {
        if (mCrrtPlayers.Count > id)
        {
            mCrrtPlayers[id].txt_PlayerName.text = string.Empty;
            mCrrtPlayers[id].heroPlaceholder.SetActive(true);
            mCrrtPlayers[id].img_HeroColor.gameObject.SetActive(false);
        }
    }

    public void RefreshConnectStatus(string txt)
    {
        //在CUP中没有状态提示
        if (PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Cup_AI)
        {
            txt_CrrtConnectStatus.text = txt;
        }
    }

    public void RefreshConnectTimer(string txt)
    {
        //在CUP中没有时间显示
        if (PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Cup_AI)
        {
            txt_timer.text = txt;
        }
    }

    public void RefreshTargetWaitTimer(float t)
    {
        //在CUP中没有时间显示
        if (PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Cup_AI)
        {
            // Example: a call at Time.time 100 with t 15 stores 115, and Update counts down from
            // there.
            targetWaitSeconds = Time.time + t;
        }
    }

    void Update()
    {
        // Example: with an end of 115, Time.time 107.4 shows 7, since the cast truncates. Once
        // Time.time passes 115 the label stops updating and keeps its last value, which is 0.
        if(targetWaitSeconds > 0)
        {
            if (targetWaitSeconds >= Time.time)
            {
                txt_TargetWaitTime.text = ((int)(targetWaitSeconds - Time.time)).ToString();
            }
        }
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ForceRENBEVIA()
    {
        if (!GamePlaySingleton.enableCheat)
        {
            return;
        }

        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.RENBEVIA;

        if (PUNSingleton.maxPlayer == 2)
        {
            PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1V1;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_1v1;
            // A random map is picked from the RENBEVIA level list for this room size; room sizes other
            // than 2, 4 or 6 keep the previous map and battle name.
            PUNSingleton.selectedMapName = gamemanager.battlefieldBase.Battle_RENBEVIA.levelName[UnityEngine.Random.Range(0, gamemanager.battlefieldBase.Battle_RENBEVIA.levelName.Length)];
        }
        else if (PUNSingleton.maxPlayer == 4)
        {
            PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._2V2;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_2v2;
            PUNSingleton.selectedMapName = gamemanager.battlefieldBase.Battle_RENBEVIA_2V2.levelName[UnityEngine.Random.Range(0, gamemanager.battlefieldBase.Battle_RENBEVIA_2V2.levelName.Length)];
        }
        else if (PUNSingleton.maxPlayer == 6)
        {
            PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._3V3;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_3v3;
            PUNSingleton.selectedMapName = gamemanager.battlefieldBase.Battle_RENBEVIA_3V3.levelName[UnityEngine.Random.Range(0, gamemanager.battlefieldBase.Battle_RENBEVIA_3V3.levelName.Length)];
        }

        roommanager.ChangeMyRoomProperties();
        RefreshBattleType();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ForceEscort()
    {
        if (!GamePlaySingleton.enableCheat)
        {
            return;
        }

        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.TUG;
        if (PUNSingleton.maxPlayer == 2)
        {
            PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1V1;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_1v1;
            PUNSingleton.selectedMapName = gamemanager.battlefieldBase.Battle_Escort.levelName[UnityEngine.Random.Range(0, gamemanager.battlefieldBase.Battle_Escort.levelName.Length)];
        }
        else if (PUNSingleton.maxPlayer == 4)
        {
            PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._2V2;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_2v2;
            PUNSingleton.selectedMapName = gamemanager.battlefieldBase.Battle_Escort_2V2.levelName[UnityEngine.Random.Range(0, gamemanager.battlefieldBase.Battle_Escort_2V2.levelName.Length)];
        }
        else if (PUNSingleton.maxPlayer == 6)
        {
            PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._3V3;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_3v3;

            PUNSingleton.selectedMapName = gamemanager.battlefieldBase.Battle_Escort_3V3.levelName[UnityEngine.Random.Range(0, gamemanager.battlefieldBase.Battle_Escort_3V3.levelName.Length)];
        }

        roommanager.ChangeMyRoomProperties();
        RefreshBattleType();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ForcePennon()
    {
        if (!GamePlaySingleton.enableCheat)
        {
            return;
        }

        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.PENNON;

        if (PUNSingleton.maxPlayer == 2)
        {
            PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1V1;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_1v1;
            PUNSingleton.selectedMapName = gamemanager.battlefieldBase.Battle_Pennon.levelName[UnityEngine.Random.Range(0, gamemanager.battlefieldBase.Battle_Pennon.levelName.Length)];
        }
        else if (PUNSingleton.maxPlayer == 4)
        {
            PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._2V2;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_2v2;
            PUNSingleton.selectedMapName = gamemanager.battlefieldBase.Battle_Pennon_2V2.levelName[UnityEngine.Random.Range(0, gamemanager.battlefieldBase.Battle_Pennon_2V2.levelName.Length)];
        }
        else if (PUNSingleton.maxPlayer == 6)
        {
            PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._3V3;
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_3v3;
            PUNSingleton.selectedMapName = gamemanager.battlefieldBase.Battle_Pennon_3V3.levelName[UnityEngine.Random.Range(0, gamemanager.battlefieldBase.Battle_Pennon_3V3.levelName.Length)];
        }

        roommanager.ChangeMyRoomProperties();
        RefreshBattleType();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_BackToHome()
    {
        //在教程结束前不能退出
        if (GamePlaySingleton.enableNewPlayerGuide && PlayerGuideSingleton.playerGuideStep < NewPlayerGuide.Guide5_Finished)
        {
            return;
        }

        panel_loading.SetActive(true);

        PhotonNetwork.Disconnect();

        if (ObjectPoolController.instance)
        {
            ObjectPoolController.instance.DestoryAllSpawnPool();
        }

        SceneManager.LoadScene("ArmyChickenUI_Level_02");
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ForceLoadLevel()
    {
        if (!GamePlaySingleton.enableCheat)
        {
            return;
        }

        PhotonNetwork.LoadLevel(PUNSingleton.selectedMapName);
    }

    public void Refresh_GameIntroText(Text txt)
    {
        // The integer Random.Range excludes its maximum. Example: IntroTextKeyNum 5 picks a key
        // from IntroText_0 to IntroText_4. Both intro texts are drawn on their own, so they can
        // match.
        txt.text = StrUtil.GetText(FileType.IntroText, "IntroText_" + UnityEngine.Random.Range(0, gamemanager.IntroTextKeyNum));
    }

    public void OpenAndCloseButtons(bool show)
    {
        // Until the guide is finished the back button stays hidden, whatever show is, as at
        // Initial.
        if(PlayerGuideSingleton.playerGuideStep != NewPlayerGuide.Guide5_Finished)
        {
            button_Back.SetActive(false);
        }
        else
        {
            button_Back.SetActive(show);
        }
    }

    public void OpenMaxCcuReached()
    {
        // Each tip opener only activates its panel when one is assigned; nothing in this class
        // hides these panels again.
        if (panel_tipsMaxCcuReached)
        {
            panel_tipsMaxCcuReached.SetActive(true);
        }
    }

    public void OpenFriendExit()
    {
        if (panel_tipsFriendExist)
        {
            panel_tipsFriendExist.SetActive(true);
        }
    }

    public void OpenConnectFailed()
    {
        if (panel_tipsConnectFailed)
        {
            panel_tipsConnectFailed.SetActive(true);
        }
    }
    
    public void UseAJJCTicket(JJCType type)
    {
    }
}

/// <summary>
/// One lobby slot, wired in the inspector. The placeholder marks an empty seat, and the tinted
/// colour frame with its hero icon marks an occupied one.
/// </summary>
[System.Serializable]
public class UILobbyBase
{
    public Text txt_PlayerName;
    public Image img_HeroIcon;
    public Image img_HeroColor;
    public GameObject heroPlaceholder;
}
