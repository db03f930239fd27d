/*
 * A test screen whose buttons each forward one request to the message-queue client held by the
 * game manager. The requests cover account registration and login, reading and writing each block
 * of player data, and payment tests. The screen also receives the login and purchase-check
 * callbacks. Login results go only to the debug log. Purchase results go through OverrideStatus,
 * which shows the newest line in txt_Status and adds every line to a running log that OnGUI draws.
 * The game manager is looked up in Start, so any button that uses it needs Start to have run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RabbitMQConnectTest : MonoBehaviour, IRegisterLogin, IPurchaseValidate
{
    public CC_GameManager gamemanager;
    /// <summary>
    /// Shows only the newest status line, and may be left unassigned.
    /// </summary>
    public Text txt_Status;
    public InputField input_checkUun;
    /// <summary>
    /// Opened as a popup by BttnClick_OpenTestWindow.
    /// </summary>
    public GameObject panel_TestWindow;

    /// <summary>
    /// A running log of every status line, joined with newlines and never cleared; OnGUI draws it
    /// each frame.
    /// </summary>
    private string status;
    void Start()
    {
        // Replaces any manager assigned in the Inspector with the first one found in the scene.
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
    }



    void OnGUI()
    {
        // Drawn at (100, 100) in a box 400 wide and 1000 tall, so a long enough log runs past the
        // bottom of the box.
        GUI.Label(new Rect(100, 100, 400, 1000), status);
    }

    public void OnRegisterLoginSuccess(ActionEnum action, string result)
    {
        // The login callbacks write a fixed line to the debug log and do nothing else with their
        // arguments.
        Debug.Log("测试关卡：注册、登录成功");
    }

    public void OnRegisterLoginFailed(ActionEnum action, int code)
    {
        Debug.Log("测试关卡：登录失败");
    }

    public void OnSubscribeSuccess_InitialUserGamedata()
    {
        Debug.Log("测试关卡：订阅成功");
    }



    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OpenTestWindow()
    {
        UIMethods.OpenPopUp(panel_TestWindow, null, false);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Register()
    {
        // Replaces the stored player base with a new empty object before the request, so nothing
        // from an earlier account is left in PlayerSingleton.pPlayerBase.
        PlayerSingleton.pPlayerBase = new ServeData_PlayerBase();

        PlayerSingleton.player_UUN = "testuser01";
        PlayerSingleton.player_PSW = "<password>";
        // Sends ActionEnum.Login with the stored nickname and sign type, the same request
        // BttnClick_Login sends.
        gamemanager.rabbitmqclientmanager.RegisterAndLogin(PlayerSingleton.player_UUN, PlayerSingleton.player_PSW,
            PlayerSingleton.player_NickName, null,  PlayerSingleton.m_SignType, ActionEnum.Login);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Login()
    {
        PlayerSingleton.pPlayerBase = new ServeData_PlayerBase();

        PlayerSingleton.player_UUN = "testuser01";
        PlayerSingleton.player_PSW = "<password>";
        gamemanager.rabbitmqclientmanager.RegisterAndLogin(PlayerSingleton.player_UUN, PlayerSingleton.player_PSW,
            PlayerSingleton.player_NickName, null, PlayerSingleton.m_SignType, ActionEnum.Login);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Logout()
    {
        gamemanager.rabbitmqclientmanager.LogOut();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_TouristRegister()
    {
        PlayerSingleton.pPlayerBase = new ServeData_PlayerBase();

        // The device ID serves as the account name, and the request goes out as a tourist
        // registration with no nickname.
        PlayerSingleton.player_UUN = PlayerSingleton.player_DeviceID;
        PlayerSingleton.player_PSW = "<tourist-password>";
        gamemanager.rabbitmqclientmanager.RegisterAndLogin(PlayerSingleton.player_UUN, PlayerSingleton.player_PSW,
            null, null, SignType.Tourist, ActionEnum.Register);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Subscribe()
    {
        // Calls ConnectRabbit with a fixed user ID and key.
        gamemanager.rabbitmqclientmanager.ConnectRabbit("<user-id>", "<access-key>");
    }


    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ConnectRMQLocalHost()
    {
        // This button calls Subscribe, while BttnClick_Subscribe calls ConnectRabbit.
        gamemanager.rabbitmqclientmanager.Subscribe();
    }


    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CheckUun()
    {
        // Sends whatever text is in the input field, an empty field included.
        gamemanager.rabbitmqclientmanager.CheckUun(input_checkUun.text);
    }

    #region BaseInfo
    /// <summary>
    /// Each data block below has a button that writes it through the manager and another that reads
    /// it back; none of them takes values from this screen.
    /// </summary>
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialPlayerBaseInfo()
    {
        gamemanager.rabbitmqclientmanager.WriteBaseInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadPlayerBaseInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadBaseInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_UpdatePlayerBaseInfo()
    {
        // One argument is random, drawn from -100 to 99 because the int overload of Range excludes
        // its upper bound; every other argument is a fixed test value.
        gamemanager.rabbitmqclientmanager.UpdateBaseInfo(null,1,3,0,4,102,0,2,1,2,3,1,2,2,UnityEngine.Random.Range(-100,100),2,32,1,5,0,0,0,0,11,null);
    }


    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void InitialAllGameData()
    {
        // The singletons are reset first, and the manager is then found again and told to refresh,
        // so the refresh runs only after every singleton is initialized.
        CurrencySingleton.Initial();
        PlayerSingleton.Initial();
        PlayerGameDataSingleton.Initial();
        GameTimeSingleton.Initial();
        SystemMessageSingleton.Initial();
        gamemanager = (CC_GameManager)GameObject.FindObjectOfType(typeof(CC_GameManager));
        gamemanager.RefreshGameDataOnDataLoaded(false);
    }
    #endregion BaseInfo


    #region HeroWeaponSkinInfo
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialAllHeroInfo()
    {
        gamemanager.rabbitmqclientmanager.WriteAllHeroInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadAllHeroInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadHeroInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialAllWeaponInfo()
    {
        gamemanager.rabbitmqclientmanager.WriteAllWeaponInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadAllWeaponInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadWeaponInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialAllSkinInfo()
    {
        // The skin write is the only call here that is handed the game manager itself.
        gamemanager.rabbitmqclientmanager.WriteAllSkinInfo(gamemanager);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadAllSkinInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadSkinInfo();
    }
    #endregion HeroWeaponSkinInfo


    #region Mission

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialMissionSummaryInfo()
    {
        gamemanager.rabbitmqclientmanager.WriteMissionSummary();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadMissionSummaryInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadMissionSummary();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialAllMissionInfo()
    {
        gamemanager.rabbitmqclientmanager.WriteAllMissionInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadMissionInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadMissionInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialAllAchievementInfo()
    {
        gamemanager.rabbitmqclientmanager.WriteAllArchievementInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadAchievementInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadArchievementInfo();
    }
    #endregion Mission


    #region ClaimCareerInfo
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialAllClaimInfo()
    {
        gamemanager.rabbitmqclientmanager.WriteAllClaimInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadClaimInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadClaimInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialAllCareerInfo()
    {
        gamemanager.rabbitmqclientmanager.WriteAllCareerInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadCareerInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadCareerInfo();
    }
    #endregion ClaimCareerInfo


    #region Cup_GamePlay_InfoUpdate
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialCupInfo()
    {
        // Writes the cup data with both flags set to false.
        gamemanager.rabbitmqclientmanager.WriteCupInfo(false, false);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadCupInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadCupInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialGamePlay2v1Info()
    {
        // The 2v1 and boss write buttons differ only in the mode they pass, while both read
        // buttons make the same parameterless ReadGamePlayInfo call.
        gamemanager.rabbitmqclientmanager.WriteGamePlayInfo(GamePlayType.LANDLORD);//冠军赛 
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadGamePlay2v1Info()
    {
        gamemanager.rabbitmqclientmanager.ReadGamePlayInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialGamePlayBossInfo()
    {
        gamemanager.rabbitmqclientmanager.WriteGamePlayInfo(GamePlayType.BOSS);//王座赛 
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadGamePlayBossInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadGamePlayInfo();
    }

    #endregion Cup_GamePlay_InfoUpdate


    #region FriendID
    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialFriendListInfo()
    {
        gamemanager.rabbitmqclientmanager.WriteFriendListInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadFriendInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadFriendListInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadFriendBaseInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadFriendListWithBaseInfo();
    }
    #endregion FriendID
    



    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_InitialShopInfo()
    {
        gamemanager.rabbitmqclientmanager.WriteUserShopInfo_CardsRandomShop();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadShopInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadUserShopInfo();
    }



    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadActivityInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadActivePromotionInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_WriteActivityInfo()
    {
        gamemanager.rabbitmqclientmanager.WriteActivityInfo(0, 0, 0);
    }





    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_ReadUserPurchaseInfo()
    {
        gamemanager.rabbitmqclientmanager.ReadPurchaseInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_WriteUserPurchaseInfo()
    {
        // Writes one purchase record with fixed values through the manager.
        gamemanager.rabbitmqclientmanager.WritePurchaseInfo(1, "chimmando.80_diamonds", 80, PayChannel.HaoXin);
    }


    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_IOSPayValidate()
    {
        // Makes the same ReadPurchaseInfo call as BttnClick_ReadUserPurchaseInfo.
        gamemanager.rabbitmqclientmanager.ReadPurchaseInfo();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_3rdLogin()
    {
        // Looks up the SDK component in the scene on every press, and uses whichever instance is
        // found first.
        SDKMain sdk = (SDKMain)FindObjectOfType(typeof(SDKMain));
        sdk.Login();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_3rdPay()
    {
        HaoXinMain haoxin = (HaoXinMain)FindObjectOfType(typeof(HaoXinMain));
        // Builds a purchase with fixed test values, one item and sandbox off, and hands it to the
        // payment component found in the scene.
        UserPurchaseDto purchasedto = new UserPurchaseDto();
        purchasedto.uid = 950;
        purchasedto.sandbox = false;
        purchasedto.productid = "oddchicken.80_diamonds";
        purchasedto.cbi = "cbi1";
        purchasedto.purchasenum = 1;
        purchasedto.fee = 1;
        purchasedto.paychannel = 7;//易接测试
        haoxin.Pay(purchasedto);
    }


    public void OnPurchaseValideSuccess(PurchaseReturnDto purchaseinfo)
    {
        // The purchase-check callbacks all report through OverrideStatus, so each result appears
        // both in the text box and in the on-screen log.
        OverrideStatus("RMQ服务器返回成功，准备正式内购  cbi: " + purchaseinfo.result);
    }
    public void OnPurchaseValideFailed()
    {
        OverrideStatus("RMQ服务器返回失败");
    }
    public void OnYiPayResult(string type)
    {
        // The result type string is appended exactly as it arrives.
        OverrideStatus("易接内购返回：" + type);
    }
    public void OnRequestPurchaseValideSuccess()
    {
        OverrideStatus("RMQ服务器返回:发送ios内购信息成功" );
    }
    public void OnRequestPurchaseValideError()
    {
        OverrideStatus("RMQ服务器返回:发送ios内购信息错误");
    }

    public void OverrideStatus(string status)
    {
        // Unity's object test is false for an unassigned or destroyed Text, so the label is
        // skipped in that case, while the log below is still updated.
        if (txt_Status)
        {
            txt_Status.text = status;
        }
        // Only the newest line stays in txt_Status, but the log keeps every line. After "A" and
        // then "B", the log holds "\nA\nB", and the leading newline comes from the first append
        // onto a null string.
        this.status = this.status + "\n" + status;
    }






}
