/*
 * Serves as the account scene's server listener. Awake writes demo or live endpoint URLs into
 * ServerSingleton, and Start points seven inherited listener fields at this object. When saving on
 * the server, Start then requests the public trigger, which leads on to the public system message
 * list. The login, guest and signup callbacks check the reply held in an inherited result_ field,
 * store identity through PlayerSingleton, and then fetch or create player data. OnGetPlayerData
 * spreads the loaded data over the singletons, starts chat and loads the next scene once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ServeMain_InnerTest : ServerConnectManager
, ServerConnectInterface_GetPlayerData
, ServerConnectInterface_Account
, ICheckUid
, ServerConnectInterface_PublicImportantSystemMessage
, ServerConnectInterface_PublicEmailSystemMessage
, ServerConnectInterface_PublicSystemMessage
, ServerConnectInterface_PublicTrigger
{

    /// <summary>
    /// Selects which base URL Awake puts in front of every endpoint path: url_DemoBase when true,
    /// url_Base otherwise.
    /// </summary>
    public bool b_demo;

    public string url_Base;
    public string url_DemoBase;
    /// <summary>
    /// Each path part is joined to the chosen base by plain concatenation, so the base must carry
    /// any separator. Base "B/" with path "x" gives "B/x".
    /// </summary>
    public string php_Account;
    public string php_Baseinfo;
    public string php_AddFriend;
    public string php_publicMessage;
    public string php_privateMessage;
    public string php_publicTrigger;
    public string php_Activity;
    public string php_SaveAndLoad;
    public string php_PublicSystemMessage;
    public string php_PrivateSystemMessage;
    public string php_RankingList;
    public string php_ReportPlayer;
    public string php_sendValidationCodeToEmail;
    public string php_JJCRankingList;
    public string php_IosIapValidation;
    public string php_YijieLogin;
    public string php_YijieIapValidation;

    UIMenu_Account_Main uimenumain;
    /// <summary>
    /// Although public, this field is replaced in Start by the result of FindObjectOfType, so a
    /// value set in the inspector is not kept.
    /// </summary>
    public CC_GameManager gamemanager;

    void Awake()
    {

        // Runs in Awake, so every URL is set before Start sends the first request. The two
        // branches differ only in the base, and both fill the same seventeen ServerSingleton
        // fields.
        if (b_demo)
        {
            ServerSingleton.url_account = url_DemoBase + php_Account;
            ServerSingleton.url_baseinfo = url_DemoBase + php_Baseinfo;
            ServerSingleton.url_addFriend = url_DemoBase + php_AddFriend;
            ServerSingleton.url_publicmessage = url_DemoBase + php_publicMessage;
            ServerSingleton.url_privatemessage = url_DemoBase + php_privateMessage;
            ServerSingleton.url_activity = url_DemoBase + php_Activity;
            ServerSingleton.url_saveAndLoad = url_DemoBase + php_SaveAndLoad;
            ServerSingleton.url_publicSystemMessage = url_DemoBase + php_PublicSystemMessage;
            ServerSingleton.url_privateSystemMessage = url_DemoBase + php_PrivateSystemMessage;
            ServerSingleton.url_publictrigger = url_DemoBase + php_publicTrigger;
            ServerSingleton.url_sendValidationCodeToEmail = url_DemoBase + php_sendValidationCodeToEmail;
            ServerSingleton.url_rankList = url_DemoBase + php_RankingList;
            ServerSingleton.url_reportPlayer = url_DemoBase + php_ReportPlayer;
            ServerSingleton.url_IosIapValidation = url_DemoBase + php_IosIapValidation;
            ServerSingleton.url_YijieIapValidation = url_DemoBase + php_YijieIapValidation;
            ServerSingleton.url_YijieLogin = url_DemoBase + php_YijieLogin;
            ServerSingleton.url_jjcRankList = url_DemoBase + php_JJCRankingList;
        }
        else
        {
            ServerSingleton.url_account = url_Base + php_Account;
            ServerSingleton.url_baseinfo = url_Base + php_Baseinfo;
            ServerSingleton.url_addFriend = url_Base + php_AddFriend;
            ServerSingleton.url_publicmessage = url_Base + php_publicMessage;
            ServerSingleton.url_privatemessage = url_Base + php_privateMessage;
            ServerSingleton.url_activity = url_Base + php_Activity;
            ServerSingleton.url_saveAndLoad = url_Base + php_SaveAndLoad;
            ServerSingleton.url_publicSystemMessage = url_Base + php_PublicSystemMessage;
            ServerSingleton.url_privateSystemMessage = url_Base + php_PrivateSystemMessage;
            ServerSingleton.url_publictrigger = url_Base + php_publicTrigger;
            ServerSingleton.url_sendValidationCodeToEmail = url_Base + php_sendValidationCodeToEmail;
            ServerSingleton.url_rankList = url_Base + php_RankingList;
            ServerSingleton.url_reportPlayer = url_Base + php_ReportPlayer;
            ServerSingleton.url_IosIapValidation = url_Base + php_IosIapValidation;
            ServerSingleton.url_YijieIapValidation = url_Base + php_YijieIapValidation;
            ServerSingleton.url_YijieLogin = url_Base + php_YijieLogin;
            ServerSingleton.url_jjcRankList = url_Base + php_JJCRankingList;
        }
    }

    // use this for initialization
    void Start()
    {
        // Both objects must exist in the scene. Almost every callback below calls uimenumain
        // without a null check.
        uimenumain = (UIMenu_Account_Main)FindObjectOfType(typeof(UIMenu_Account_Main));
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        // Points the seven inherited listener fields at this object, one for each interface it
        // implements.
        serverlistener_account = this;
        serverlistener_getplayerdata = this;
        serverlistener_checkuid = this;
        serverlistener_publicimportantsystemmessage = this;
        serverlistener_publicemailsystemmessage = this;
        serverlistener_publicsystemmessage = this;
        serverlistener_publictrigger = this;

        // Set before any request is made, so the system message code sees that the player came
        // from the account scene.
        SystemMessageSingleton.b_comeFromAccountLevel = true;

        // Without server saves, no request is made here and the public message panel opens at
        // once. Otherwise the public trigger request starts the chain that OnGetPublicTrigger
        // continues.
        if (!PlayerSingleton.b_SaveOnServer)
        {
            uimenumain.panel_PublicMessage.SetActive(true);
        }
        else
        {
            GetPublicTriggerFromServer();
        }
    }

    //重新连接服务器
    public void ReconnectServer()
    {
        // Same branch as Start, so a reconnect repeats only the first request. It does not
        // register the listeners or look up the scene objects again.
        if (!PlayerSingleton.b_SaveOnServer)
        {
            uimenumain.panel_PublicMessage.SetActive(true);
        }
        else
        {
            GetPublicTriggerFromServer();
        }
    }

    //登录失败
    public void OnPlayerLoginFailed()
    {
        uimenumain.Show_OnPlayerLoginNotAvailableUID("登录失败，请检查网络重试！");
        return;
    }

    //登录
    public void OnPlayerLogin()
    {
        // result_login is tested against fixed replies in order. "00000" shows ShowForbitPanel,
        // while "0" and "01" each show a login failure with its own text. Any other reply is
        // treated as a login payload.
        if (result_login == "00000")
        {
            uimenumain.ShowForbitPanel();
            return;
        }

        if (result_login == "0")
        {
            uimenumain.Show_OnPlayerLoginNotAvailableUID("登录失败\n没有该用户");
            return;
        }

        if (result_login=="01")
        {
            uimenumain.Show_OnPlayerLoginNotAvailableUID("登录失败\n密码不正确");
            return;
        }

        else
        {
            //new UID
            try
            {
                string loginContent = result_login;
                // When m_version is "1.1.06", the payload is parsed as it arrives. Any other
                // version decodes it first with IOHelper.deCodeContent.
                if (ServerSingleton.m_version != "1.1.06")
                {
                    loginContent = IOHelper.deCodeContent(result_login);
                }

                // A failure in decoding, in deserializing or in long.Parse of the uid falls into
                // the catch below and shows a login failure.
                ValiCurrency vc = PublicFunctions.DeserializeObject<ValiCurrency>(loginContent);

                // player_UID and player_Email are assigned before the key check, so a reply
                // rejected there still leaves them set in memory.
                PlayerSingleton.player_UID = long.Parse(vc.uid);

                PlayerSingleton.player_Email = vc.email;
                int diamondNum = 0;
                int coinNum = 0;
                int eggNum = 0;

                if (!int.TryParse(vc.diamond, out diamondNum))
                {
                    print(diamondNum);
                }
                if (!int.TryParse(vc.egg, out eggNum))
                {
                    print(eggNum);
                }
                if (!int.TryParse(vc.coin, out coinNum))
                {
                    print(coinNum);
                }

                // For versions other than "1.1.06", the reply's key must equal
                // IOHelper.GetMdMdCode of the uid string and the saved password. On a mismatch the
                // method returns before any SetPlayer_ call.
                if (ServerSingleton.m_version != "1.1.06" && vc.key != IOHelper.GetMdMdCode(PlayerSingleton.player_UID.ToString(), PlayerSingleton.player_PSW))
                {
                    uimenumain.Show_OnPlayerLoginNotAvailableUID("登录失败");
                    return;
                }
            }

            catch
            {
                uimenumain.Show_OnPlayerLoginNotAvailableUID("登录失败");
                return;
            }
            // Reached only when the try block completes. The three SetPlayer_ calls store the
            // identity before GetPlayerData requests the player's data.
            uimenumain.Show_OnPlayerLogin();
            PlayerSingleton.SetPlayer_UID();
            PlayerSingleton.SetPlayer_NickName();
            PlayerSingleton.SetPlayer_PSW();
            GetPlayerData();
        }
    }
    //设置玩家数据
    public void OnGetPlayerData()
    {
        // Shows progress text first. When server saves are on, a non-empty result_GetData is
        // parsed and each section is handed to its singleton. An empty reply resets the singletons
        // and sends fresh data back with SetDataToServer.
        uimenumain.ShowResult(StrUtil.GetText(FileType.Common, "正在解压游戏数据"));

        //请求数据开始对战时间归零
        PUNSingleton.crrtBattleNum = 0;

        if (PlayerSingleton.b_SaveOnServer)
        {
            if (!string.IsNullOrEmpty(result_GetData))
            {
                PlayerGameData pgd = new PlayerGameData();

                // No catch surrounds this parse, so an exception here ends the method before the
                // chat client is set up and before the scene loads.
                pgd = JsonUtility.FromJson<PlayerGameData>(result_GetData);

                CurrencySingleton.GetDataToServe_Currency(pgd.pCurrency);

                CurrencySingleton.GetDataToServe_ValidatedProduct(pgd.pValidatedProduct);

                CurrencySingleton.GetDataToServe_ValidateProduct(pgd.pValidateProduct);

                PlayerSingleton.GetDataToServe_PlayerBase(pgd.pPlayerBase);

                PlayerSingleton.GetDataToServe_PlayerBackconsole(pgd.pBck);

                // The hero, weapon and outlook loaders also receive gamemanager, unlike the other
                // sections.
                PlayerGameDataSingleton.GetDataToServe_GameData_Hero(pgd.pHeroInfo, gamemanager);

                PlayerGameDataSingleton.GetDataToServe_GameData_Weapon(pgd.pWeaponInfo, gamemanager);

                PlayerGameDataSingleton.GetDataToServe_GameData_HeroOutlook(pgd.pHeroOutlookInfo, gamemanager);

                PlayerGameDataSingleton.GetDataToServe_GameData_Careerlevel_100(pgd.pCareer_100);

                PlayerGameDataSingleton.GetDataToServe_GameData_Careerlevel_200(pgd.pCareer_200);

                PlayerGameDataSingleton.GetDataToServe_GameData_Careerlevel_300(pgd.pCareer_300);

                PlayerGameDataSingleton.GetDataToServe_GameData_JJC2v2Ranking(pgd.pJJC2v2Ranking);

                PlayerGameDataSingleton.GetDataToServe_GameData_JJC1v2Ranking(pgd.pJJC1v2Ranking);

                PlayerGameDataSingleton.GetDataToServe_GameData_lastJJC2v2Ranking(pgd.plastJJC2v2Ranking);

                PlayerGameDataSingleton.GetDataToServe_GameData_lastJJC1v2Ranking(pgd.plastJJC1v2Ranking);

                PlayerGameDataSingleton.GetDataToServe_GameData_JJC1v1Ranking(pgd.pJJC1v1Ranking);

                PlayerGameDataSingleton.GetDataToServe_GameData_JJCBossRanking(pgd.pJJCBossRanking);

                PlayerGameDataSingleton.GetDataToServe_GameData_lastJJC1v1Ranking(pgd.plastJJC1v1Ranking);

                PlayerGameDataSingleton.GetDataToServe_GameData_lastJJCBossRanking(pgd.plastJJCBossRanking);

                PlayerGameDataSingleton.GetDataToServe_GameData_EventReward_XiuXian(pgd.pReward_XiuXian);

                PlayerGameDataSingleton.GetDataToServe_GameData_EventReward_Cup(pgd.pReward_Cup);

                PlayerGameDataSingleton.GetDataToServe_GameData_EventReward_JJC(pgd.pReward_JJC);

                PlayerGameDataSingleton.GetDataToServe_GameData_CupSeason(pgd.pCupSeason);

                PlayerGameDataSingleton.GetDataToServe_GameData_lastCupSeason(pgd.plastCupSeason);

                PlayerGameDataSingleton.GetDataToServe_GameData_2v1Match(pgd.p2v1Match);

                PlayerGameDataSingleton.GetDataToServe_GameData_BossMatch(pgd.pBossMatch);

                CurrencySingleton.GetPurchasePendingData(pgd.pPPData);

                AchievementSingleton.GetDataToServe_GameData_Achievement(pgd.pAchievement);

                DailyMissionSingleton.GetDataToServe_GameData_DailyMission(pgd.pDailyMission);

                CurrencySingleton.GetDataToServe_RandomProduct(pgd.pRandomProduct);

                CurrencySingleton.GetDataToServe_RandomSkinProduct(pgd.pRandomSkinProduct);

                CurrencySingleton.GetDataToServe_DiamondPromotion(pgd.pDiamondPromotion);

                // The List constructor copies the array, so later changes to pgd do not touch the
                // friend list. A null pFriendUidList makes this constructor throw
                // ArgumentNullException.
                SocialSingleton._friendUidList = new List<string>(pgd.pFriendUidList);

                //系统信息
                SystemMessageSingleton.Initial();

                SystemMessageSingleton.responedMsg.AddRange(pgd.pResponedMsg);

                //载入游戏 

                gamemanager.RefreshGameDataOnDataLoaded(false);

                // Called only in the branch where data was loaded, after
                // RefreshGameDataOnDataLoaded. The empty-reply branch does not call it.
                PUNSingleton.GetTakingWeaponList();
            }
            else
            { //如果没有数据时获取数据时

                // An empty reply is handled as a new player. Five singletons are initialized, the
                // game manager is refreshed, and the result is pushed to the server.
                CurrencySingleton.Initial();
                PlayerSingleton.Initial();
                PlayerGameDataSingleton.Initial();
                GameTimeSingleton.Initial();
                SystemMessageSingleton.Initial();

                gamemanager.RefreshGameDataOnDataLoaded(false);

                //新玩家的钻石发送到服务器上
                gamemanager.SetDataToServer();
            }

            // These guide checks run for both branches, after the data is in place, and only when
            // server saves are on.
            PlayerGuideSingleton.CheckNewEventReward();
            PlayerGuideSingleton.CheckGameplayUnlocked(gamemanager);
            PlayerGuideSingleton.CheckDailyMissionAvailable(null);
            PlayerGuideSingleton.CheckRandomShopRefresh(gamemanager);
            PlayerGuideSingleton.CheckNewCupSeasonAvailable(gamemanager);

        }

        // Runs whether or not server saves are on. A ChatManager must be in the scene, or the next
        // line throws.
        ChatManager chatManager = (ChatManager)FindObjectOfType(typeof(ChatManager));
        chatManager.InitialChatClient();

        ActiveEventSingleton.FakeStart();

        // StartCoroutine runs loadScene up to its first yield at once. b_SceneLoading is therefore
        // already true when this call returns, and any later OnGetPlayerData skips the load.
        if (!b_SceneLoading)
        {
            StartCoroutine(loadScene(gamemanager));
        }
    }


    //获取玩家数据失败
    public void OnGetPlayerDataFailed()
    {
        uimenumain.ServerDisconnect();
        uimenumain.ShowWarning(StrUtil.GetText(FileType.Common, "获取用户信息失败，请检查检查网络，并重启游戏"));
    }

    //获取好友申请
    public void OnGetFriendRequest()
    {
    }

    public void OnGetFriendRequestFailed()
    {

    }

    public void OnPlayerSignup()
    {
        // Fixed replies are tested before the reply is used as a uid. "FFFF" shows the
        // registration limit, "0" marks the name as unavailable, and "00000" shows
        // ShowForbitPanel. Any other reply must parse as a long, or long.Parse throws here.
        if (result_Signup == "FFFF")
        {
            uimenumain.Show_OnRegisterLimitation();
            return;
        }

        if (result_Signup == "0")
        {
            uimenumain.signPanel.ShowCheckUIDResult(StrUtil.GetText(FileType.Common, "用户名不可用"), Color.red);
            uimenumain.signPanel.ShowResult(StrUtil.GetText(FileType.Common, "用户名突然不可用了"));
            return;
        }

        if (result_Signup == "00000")
        {
            uimenumain.ShowForbitPanel();
            return;
        }

        // ResetAll runs before the new uid is stored, and CreateNewPlayerData runs last, after the
        // three SetPlayer_ calls.
        SystemSingleton.ResetAll();
        uimenumain.Show_OnPlayerSignup();

        PlayerSingleton.player_UID = long.Parse(result_Signup);

        PlayerSingleton.SetPlayer_UID();
        PlayerSingleton.SetPlayer_NickName();
        PlayerSingleton.SetPlayer_PSW();

        CreateNewPlayerData();
    }

    public void OnPlayerSignupFailed()
    {
        uimenumain.Show_OnPlayerSignupFailed();
    }


    public void OnPlayerCheckUid()
    {
        uimenumain.Show_OnPlayerCheckUid(result_CheckUid);
    }

    public void OnPlayerCheckUidFailed()
    {
        uimenumain.Show_OnPlayerCheckUidFailed();
    }

    public void OnGuestLoginOrSign()
    {
        // Only a reply of "0" returns before the saved nickname and password are cleared. Every
        // other reply, including "FFFF" and "00000", clears them first.
        if (result_GuestLoginOrSign == "0")
        {
            uimenumain.ShowWarning(StrUtil.GetText(FileType.Common, "用户名不存在"));
            uimenumain.tips_GuestToFormal.SetActive(false);
            return;
        }

        PlayerSingleton.player_NickName = null;
        PlayerSingleton.SetPlayer_NickName();
        PlayerSingleton.player_PSW = null;
        PlayerSingleton.SetPlayer_PSW();

        if (result_GuestLoginOrSign == "FFFF")
        {
            uimenumain.Show_OnRegisterLimitation();
            return;
        }

        if (result_GuestLoginOrSign == "00000")
        {
            uimenumain.ShowForbitPanel();
            return;
        }

        // The first three characters pick the outcome, and the rest is the payload. A reply
        // shorter than three characters makes Substring throw ArgumentOutOfRangeException. A
        // prefix other than the four handled below does nothing further.
        string guestLoginOrSignState = result_GuestLoginOrSign.Substring(0, 3);

        //1.登录成功
        if (guestLoginOrSignState == "111")
        {
            try
            {
                // Remove(0, 3) drops the prefix, so for "111abc" the content is "abc". On versions
                // other than "1.1.06", that remainder is decoded before parsing.
                string guestContent = result_GuestLoginOrSign.Remove(0, 3);
                if (ServerSingleton.m_version != "1.1.06")
                {
                    guestContent = IOHelper.deCodeContent(result_GuestLoginOrSign.Remove(0, 3));
                }

                ValiCurrency vc = PublicFunctions.DeserializeObject<ValiCurrency>(guestContent);

                PlayerSingleton.player_UID = long.Parse(vc.uid);
                PlayerSingleton.player_Email = vc.email;


                // Guest keys are checked against the device id, where OnPlayerLogin uses the
                // password.
                if (ServerSingleton.m_version != "1.1.06" && vc.key != IOHelper.GetMdMdCode(PlayerSingleton.player_UID.ToString(), PlayerSingleton.player_DeviceID))
                {
                    uimenumain.ShowWarning(StrUtil.GetText(FileType.Common, "登录失败"));
                    return;
                }
            }
            catch
            {
                // On other versions, a parse failure stops with a login failure. On "1.1.06" the
                // payload is read as a plain numeric uid instead, and if that parse also fails,
                // the exception leaves this method.
                if (ServerSingleton.m_version != "1.1.06")
                {
                    uimenumain.ShowWarning(StrUtil.GetText(FileType.Common, "登录失败"));
                    return;
                }
                PlayerSingleton.player_UID = long.Parse(result_GuestLoginOrSign.Remove(0, 3));
            }
            uimenumain.ShowResult(StrUtil.GetText(FileType.Common, "欢迎回来，正在获取游戏信息"));
            uimenumain.Show_OnPlayerLogin();

            // Only the uid is stored here, because the nickname and password were cleared above.
            PlayerSingleton.SetPlayer_UID();
            //获取新数据
            GetPlayerData();
        }

        //2。注册成功
        else if (guestLoginOrSignState == "101")
        {
            // For a registration reply, ResetAll runs before the uid is stored, as in
            // OnPlayerSignup. A reply of "10142" yields uid 42, and CreateNewPlayerData then
            // builds that player's data.
            SystemSingleton.ResetAll();

            uimenumain.ShowResult(StrUtil.GetText(FileType.Common, "游客注册成功"));
            uimenumain.Show_OnPlayerLogin();
            PlayerSingleton.player_UID = long.Parse(result_GuestLoginOrSign.Remove(0, 3));

            //新的PlayerData
            PlayerSingleton.SetPlayer_UID();
            CreateNewPlayerData();
        }

        //3。注册失败
        else if (guestLoginOrSignState == "100")
        {
            uimenumain.ShowWarning(StrUtil.GetText(FileType.Common, "游客注册失败，请检查网络重试"));
        }

        //4。没有该用户
        else if (guestLoginOrSignState == "000")
        {
            uimenumain.ShowWarning(StrUtil.GetText(FileType.Common, "没有该用户"));
            uimenumain.tips_GuestToFormal.SetActive(false);
        }
    }

    public void OnGuestLoginOrSignFailed()
    {
        uimenumain.ShowWarning(StrUtil.GetText(FileType.Common, "游客登录失败，请检查检查网络，并重启游戏"));
    }

    public void OnGetPublicImportantSystemMessage()
    {
        // Marks the server as reachable, then parses the important message. Without content, the
        // chain moves straight on to the public email message.
        uimenumain.ServerConnected();

        SystemMessageSingleton.publicImportantMsg = JsonUtility.FromJson<MessageBase>(result_publicImportantMsg);

        if (SystemMessageSingleton.publicImportantMsg != null &&
            !string.IsNullOrEmpty(SystemMessageSingleton.publicImportantMsg.msgContent.content))
        {
            bool b_show_msg = true;

            // An extra value that starts with "T2v2" forces 2v2 open and stores the remainder as
            // the close time. For "T2v2X", Force2v2_CloseTime becomes "X", and the forbid check is
            // skipped.
            if (!string.IsNullOrEmpty(SystemMessageSingleton.publicImportantMsg.msgContent.extra) && SystemMessageSingleton.publicImportantMsg.msgContent.extra.StartsWith("T2v2"))
            {
                GameTimeSingleton.Force2v2_CloseTime = SystemMessageSingleton.publicImportantMsg.msgContent.extra.Substring("T2v2".Length);
                GameTimeSingleton.b_ForceOpen_2v2 = true;
            }
            else if (SystemMessageSingleton.publicImportantMsg.b_ForbitContine)
            {
                // Versions are compared as integers after their dots are removed. For a server
                // "1.1.07" against a client "1.1.06", the values are 1107 and 1106, so login is
                // blocked. A server version that is not higher hides the message and fetches the
                // email message. A non-numeric version makes int.Parse throw.
                int server_ver = -1;

                if (!string.IsNullOrEmpty(SystemMessageSingleton.publicImportantMsg.msgContent.extra))
                {
                    server_ver = int.Parse(SystemMessageSingleton.publicImportantMsg.msgContent.extra.Replace(".", string.Empty));
                    int client_ver = int.Parse(ServerSingleton.m_version.Replace(".", string.Empty));

                    if (server_ver > client_ver)
                    {
                        ServerSingleton.b_ForbiteLogin = true;
                    }
                    else
                    {
                        b_show_msg = false;
                        ServerSingleton.b_ForbiteLogin = false;
                        GetSystemMessage_PublicEmailMsg();
                    }
                }
                else
                {
                    // With no version in extra, b_ForbitContine, which is true on this branch,
                    // sets the login block directly.
                    ServerSingleton.b_ForbiteLogin = SystemMessageSingleton.publicImportantMsg.b_ForbitContine;
                }
            }

            // The important panel is shown unless the version check cleared b_show_msg. The T2v2
            // case still shows it.
            if (b_show_msg)
            {
                uimenumain.ShowPublicMessage_Important();
            }

        }
        else
        {
            GetSystemMessage_PublicEmailMsg();
        }
    }

    /// <summary>
    /// An empty important-message reply still counts as connected, and the email message is
    /// requested next.
    /// </summary>
    public void NoPublicImportantSystemMessage()
    {
        uimenumain.ServerConnected();
        GetSystemMessage_PublicEmailMsg();
    }

    public void OnGetPublicImportantSystemMessageError()
    {
        uimenumain.ServerDisconnect();
    }


    public void OnGetPublicEmailSystemMessage()
    {
        SystemMessageSingleton.publicEmailMsg = JsonUtility.FromJson<MessageBase>(result_publicEmailMsg);

        // Shows the email panel only when the parsed message has content. Otherwise nothing
        // further happens.
        if (SystemMessageSingleton.publicEmailMsg != null &&
            !string.IsNullOrEmpty(SystemMessageSingleton.publicEmailMsg.msgContent.content))
        {
            uimenumain.ShowPublicMessage_Email();
        }
    }

    public void NoPublicEmailSystemMessage()
    {

    }

    public void OnGetPublicSystemMessage()
    {
        // Both lists are replaced before parsing, so each reply rebuilds them from nothing and
        // earlier entries are dropped.
        SystemMessageSingleton.publicNormalMsgList = new PublicNormalMessageList();
        SystemMessageSingleton.publicNormalMsgList.msgList = new List<MessageNewBase>();

        SystemMessageSingleton.msgForPlayerResponNewList = new PrivateNewMessageListSimp();
        SystemMessageSingleton.msgForPlayerResponNewList.msgList = new List<MessageNewBaseSimp>();

        // The reply is decoded in place. An empty result, or the literal "[]", means no messages,
        // and the email panel is still shown.
        result_publicMsg = IOHelper.deCodeContent(result_publicMsg);

        if (string.IsNullOrEmpty(result_publicMsg) || result_publicMsg == "[]")
        {
            uimenumain.ShowPublicMessage_Email();
            return;
        }
        MessageNewBase[] msgArray = PublicFunctions.DeserializeObject<MessageNewBase[]>(result_publicMsg);

        // Null entries are skipped. A message is kept unless its extra names a platform other than
        // the player's: "ios" is kept only on ios, "android" only on android, and any other extra
        // is always kept.
        for (int x = 0; x < msgArray.Length; x++)
        {
            bool b_addMsgToList = true;

            if (msgArray[x] != null)
            {
                if (!string.IsNullOrEmpty(msgArray[x].extra))
                {
                    if (msgArray[x].extra == "ios")
                    {
                        if (PlayerSingleton.player_Platform != PlayerPlatform.ios)
                        {
                            b_addMsgToList = false;
                        }
                    }
                    else if (msgArray[x].extra == "android")
                    {
                        if (PlayerSingleton.player_Platform != PlayerPlatform.android)
                        {
                            b_addMsgToList = false;
                        }
                    }
                }

                if (b_addMsgToList)
                {
                    SystemMessageSingleton.publicNormalMsgList.msgList.Add(msgArray[x]);

                    // A message with id "0" follows the same T2v2 and version-gated login rules as
                    // OnGetPublicImportantSystemMessage. Every other kept message shows the email
                    // panel and is copied into the response list.
                    if (msgArray[x].id == "0")
                    {
                        bool b_show_msg = true;

                        if (!string.IsNullOrEmpty(msgArray[x].extra) && msgArray[x].extra.StartsWith("T2v2"))
                        {
                            GameTimeSingleton.Force2v2_CloseTime = msgArray[x].extra.Substring("T2v2".Length);
                            GameTimeSingleton.b_ForceOpen_2v2 = true;
                        }
                        else if (msgArray[x].forbit_c == "1")
                        {
                            int server_ver = -1;

                            if (!string.IsNullOrEmpty(msgArray[x].extra))
                            {
                                // The same dot-free integer comparison as above applies, for
                                // example "1.1.07" becomes 1107. A non-numeric extra throws here.
                                server_ver = int.Parse(msgArray[x].extra.Replace(".", string.Empty));
                                int client_ver = int.Parse(ServerSingleton.m_version.Replace(".", string.Empty));

                                if (server_ver > client_ver)
                                {
                                    ServerSingleton.b_ForbiteLogin = true;
                                }
                                else
                                {
                                    b_show_msg = false;
                                    ServerSingleton.b_ForbiteLogin = false;
                                    GetSystemMessage_PublicEmailMsg();
                                }
                            }
                            else
                            {
                                ServerSingleton.b_ForbiteLogin = msgArray[x].forbit_c == "1" ? true : false;
                            }
                        }

                        if (b_show_msg)
                        {
                            uimenumain.ShowPublicMessage_Important();
                        }
                        else
                        {
                            uimenumain.ShowPublicMessage_Email();
                        }

                    }
                    else
                    {
                        uimenumain.ShowPublicMessage_Email();

                        // The copy prefixes the id with "n_", so id "7" becomes "n_7". Every
                        // numeric field goes through int.Parse, which throws on an empty or
                        // non-numeric value.
                        MessageNewBaseSimp msgSimp = new MessageNewBaseSimp
                        {
                            id = "n_" + msgArray[x].id,
                            uid = msgArray[x].uid,
                            type = msgArray[x].type,
                            title = msgArray[x].title,
                            content = msgArray[x].content,
                            extra = msgArray[x].extra,
                            forbit_c = int.Parse(msgArray[x].forbit_c),
                            pop = int.Parse(msgArray[x].pop),
                            have_r = int.Parse(msgArray[x].have_r),
                            n_c = int.Parse(msgArray[x].n_c),
                            n_d = int.Parse(msgArray[x].n_d),
                            n_e = int.Parse(msgArray[x].n_e),
                            n_h = int.Parse(msgArray[x].n_h),
                            n_ho = int.Parse(msgArray[x].n_ho),
                            n_w = int.Parse(msgArray[x].n_w),
                            r_h = int.Parse(msgArray[x].r_h),
                            r_ho = int.Parse(msgArray[x].r_ho),
                            r_w = int.Parse(msgArray[x].r_w),
                        };

                        // Contains compares with MessageNewBaseSimp's Equals, so whether repeated
                        // messages are filtered depends on how that type defines equality.
                        if (!SystemMessageSingleton.msgForPlayerResponNewList.msgList.Contains(msgSimp))
                        {
                            SystemMessageSingleton.msgForPlayerResponNewList.msgList.Add(msgSimp);
                        }
                    }
                }
            }
        }
    }

    public void NoPublicSystemMessage()
    {
    }

    /// <summary>
    /// Marks the server as reachable. Unless old data is being loaded, a non-empty decoded trigger
    /// reply leads to the public system message request. An empty reply, or "[]", ends the chain
    /// here.
    /// </summary>
    public void OnGetPublicTrigger()
    {
        uimenumain.ServerConnected();

        if (GamePlaySingleton.loadDataWithOld)
        {
            return;
        }

        result_publicTrigger = IOHelper.deCodeContent(result_publicTrigger);

        if (string.IsNullOrEmpty(result_publicTrigger) || result_publicTrigger == "[]")
        {
            return;
        }

        GetSystemMessage_PublicMsg();
    }

    /// <summary>
    /// A missing trigger reply counts as a lost connection, whereas NoPublicImportantSystemMessage
    /// counts its empty reply as connected.
    /// </summary>
    public void NoPublicTrigger()
    {
        uimenumain.ServerDisconnect();
    }

    /// <summary>
    /// Sets b_SceneLoading first so that OnGetPlayerData starts only one load. It also records
    /// now() as the friend-message request time before choosing the scene.
    /// </summary>
    IEnumerator loadScene(CC_GameManager gamemanager)
    {
        b_SceneLoading = true;

        GameTimeSingleton.requestFriendMessageTime = GameTimeSingleton.now();

        if (GamePlaySingleton.enableCheatStartNewPlayerGuide)
        {
            PlayerGuideSingleton.playerGuideStep = NewPlayerGuide.Guide1_Freshman;
        }

        // The tutorial scene loads only while the guide is enabled and playerGuideStep is
        // Guide0_NULL. Any other step, including the Guide1_Freshman set just above, loads the
        // main UI scene.
        if (GamePlaySingleton.enableNewPlayerGuide && PlayerGuideSingleton.playerGuideStep == NewPlayerGuide.Guide0_NULL)
        {
            ControllerSingleton.b_AttackMethod_ManuFire = true;
            ControllerSingleton.SaveAttackMethod();
            PlayerSingleton.player_ShowingUserName = PlayerSingleton.GetPlayerShowingName();

            // The tutorial battle is set up by hand as a 1P training match with hero 1001, outlook
            // 100101, level 0 and three weapons by fixed index. Stats come from the first
            // character's first level entry, and move speed is divided by 10, so a stored 45 gives
            // 4.5.
            PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Casual_Training;
            PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.TRAINING;
            PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1P;
            PUNSingleton.ObtakingHero = 1001;
            PUNSingleton.ObtakingHeroOutlookId = 100101;
            PUNSingleton.takingHeroAttribute = new TakingHeroAttribute();
            PUNSingleton.takingHeroAttribute.ObHeroLevel = 0;
            PUNSingleton.takingHeroAttribute.ObHP = gamemanager.characters[0]._characterLevel[0].HP;
            PUNSingleton.takingHeroAttribute.ObMoveSpeed = (float)gamemanager.characters[0]._characterLevel[0].MoveSpeed / 10;
            PUNSingleton.takingHeroAttribute.ObSkillBasePoint = gamemanager.characters[0]._characterLevel[0].SkillBasePoint;

            PUNSingleton.takingWeaponList = new List<TakingWeaponAttribute>();
            PUNSingleton.takingWeaponList.Add(new TakingWeaponAttribute { ObIndex = 21001 });
            PUNSingleton.takingWeaponList.Add(new TakingWeaponAttribute { ObIndex = 11001 });
            PUNSingleton.takingWeaponList.Add(new TakingWeaponAttribute { ObIndex = 41001 });

            async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("PVE_normal_JiaoCheng");
        }
        else
        {
            async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("ArmyChickenUI_Level_02");
        }

        // progress is read once, right after the load starts, so uimenumain receives only that
        // starting value and not later updates.
        uimenumain.asyncprogress = async.progress;

        // Yielding the AsyncOperation resumes the coroutine when loading finishes. Nothing
        // follows, so the coroutine then ends.
        yield return async;
    }

    /// <summary>
    /// Set only inside loadScene and never reset in this class, so the scene load can start once
    /// per instance.
    /// </summary>
    bool b_SceneLoading;
    AsyncOperation async = null;
}
