/*
 * Implements TrackingManagerBase by forwarding gameplay, payment and account events to the
 * TalkingData game analytics SDK. Start calls Initial, which opens the SDK session and logs app
 * start, and OnDestroy closes the session. The account setters share the account field, so
 * SetAccount must run before SetAccountInfo and SetLevel. Most custom events build a fresh
 * dictionary of label/value pairs and send it with TalkingDataGA.OnEvent, so steps under one event
 * name are told apart by their label or value. Paired start/finish timing methods share float
 * fields that hold Time.realtimeSinceStartup at the start, and each finish reports the moment and
 * the elapsed whole seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using Beebyte.Obfuscator;

public class TrackingManager_TD : TrackingManagerBase
{
    /// <summary>
    /// Handle returned by TDGAAccount.SetAccount. It stays null until SetAccount runs, and
    /// SetAccountInfo and SetLevel call methods on it, so both depend on SetAccount having been
    /// called first.
    /// </summary>
    TDGAAccount account;

    /// <summary>
    /// Start moments, in real seconds since startup, for the paired timing events. Each is written
    /// by its start method and read by the matching finish method. Each begins at 0, so a finish
    /// call with no earlier start measures the whole time since application startup.
    /// </summary>
    float timer_loginclick = 0F;
    float timer_newplayerlevelstart = 0F;
    float timer_firstAIlevelstart = 0F;
    float timer_upgradetipclick = 0F;
    /// <summary>
    /// Also acts as a flag: CustomEvent_AntiFakePlayer_QuitTimer reports only when this is nonzero,
    /// which means StartTimer has run at least once.
    /// </summary>
    float timer_gamestart = 0F;

    #region 测试
    /// <summary>
    /// Unity calls Start once, before this component's first Update, so the session is opened and
    /// the app-start event sent as soon as the object is active.
    /// </summary>
    void Start()
    {
        Initial();       
    }

    [SkipRename]
    public override void Initial()
    {
        // Opens the SDK session and passes the user channel's string form as the channel. The
        // app-start event below is sent only after the session exists.
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", PlayerSingleton.m_UserChannel.ToString());
        CustomEvent_StartApp();
    }


  
    void Update()
    {
        // GetKey is true on every frame the key is held, so holding Escape quits the application.
        // In Unity on Android the back button also maps to Escape.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }


    void OnDestroy()
    {
        // Closes the SDK session when this object is destroyed, pairing with OnStart in Initial.
        TalkingDataGA.OnEnd();
    }

    private void Awake()
    {

    }

    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }

    //1.玩家注册
    [SkipRename]
    public override void SetAccount()//玩家唯一标识
    {
        // Registers the player's UID string as the analytics account and keeps the returned handle
        // for the later setters.
        account = TDGAAccount.SetAccount(PlayerSingleton.player_UID.ToString());
    }

    //2.设置玩家账号类型
    [SkipRename]
    public override void SetAccountInfo()
    {
        // The name is always set. Only four channel values are matched, and each branch passes the
        // same value it compared. Any other channel leaves the account type untouched.
        account.SetAccountName(PlayerSingleton.player_NickName);
        if (PlayerSingleton.m_UserChannel == AccountType.HaoXin)
        {
            account.SetAccountType(AccountType.HaoXin);
        }
        else if (PlayerSingleton.m_UserChannel == AccountType.TapTap)
        {
            account.SetAccountType(AccountType.TapTap);
        }
        else if (PlayerSingleton.m_UserChannel == AccountType.AppStore)
        {
            account.SetAccountType(AccountType.AppStore);
        }
        else if (PlayerSingleton.m_UserChannel == AccountType.InnerTest)
        {
            account.SetAccountType(AccountType.InnerTest);
        }
    }

    //3.玩家等级
    [SkipRename]
    public override void SetLevel()
    {
        // The level is cast to int because the SDK setter takes an int. It is read at call time,
        // so call this again after the level changes.
        account.SetLevel((int)PlayerSingleton.antiplayerbasedata.plevel);
    }

    //4.玩家游戏区服
    [SkipRename]
    public override void SetGameServer()
    {
    }


    //5.玩家付费请求
    [SkipRename]
    public override void OnChargeRequest(string orderid, string productid, double fee, string currencyType, double getnum, string paymentType)
    {
        // Forwards the order unchanged. OnChargeSuccess later receives the same orderid to mark
        // this order as paid, so both calls need matching ids.
        TDGAVirtualCurrency.OnChargeRequest(orderid, productid, fee, currencyType, getnum, paymentType);
    }

    //6.充值成功
    [SkipRename]
    public override void OnChargeSuccess(string orderid)
    {
        // Only the order id is sent. The amounts come from the earlier OnChargeRequest with that
        // id.
        TDGAVirtualCurrency.OnChargeSuccess(orderid);
    }

    //7.玩家获得钻石奖励
    [SkipRename]
    public override void OnRewardDiamond(double getnum, string reason)
    {
        // Records diamonds granted without payment, with the reason string attached.
        TDGAVirtualCurrency.OnReward(getnum, reason);
    }

    //8.关卡
    [SkipRename]
    public override void OnMissionBegin(string missionid)
    {
        // Begin, complete and fail are matched by missionid, so the same id must be used at both
        // ends of a mission.
        TDGAMission.OnBegin(missionid);
    }

    [SkipRename]
    public override void OnMissionComplete(string missionid)
    {
        TDGAMission.OnCompleted(missionid);
    }

    [SkipRename]
    public override void OnMissionFailed(string missionid, string reason)
    {
        // The failure reason string is sent along with the id.
        TDGAMission.OnFailed(missionid, reason);
    }

    //9.玩家购买物品
    [SkipRename]
    public override void OnPurchaseItem(string productid, int getnum, double cost)
    {
        // Sends the product id, the quantity gained and the cost unchanged.
        TDGAItem.OnPurchase(productid, getnum, cost);
    }

    //10.玩家使用物品
    [SkipRename]
    public override void OnUseItem()
    {

    }
    //CustomEvent+

    //11新手教程三个引导
    [SkipRename]
    public override void CustomEvent_NewPlayerGuide()
    {

    }

    //12每日签到
    [SkipRename]
    public override void CustomEvent_Claim()
    {
        // The claim day count is read at call time and sent as a string under one label.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("完成天数", PlayerGameDataSingleton.antiUserClaimInfo.days.ToString());
        TalkingDataGA.OnEvent("签到天数", dic);
    }

    [SkipRename]
    public override void CustomEvent_NewPlayer_Register()
    {
        // Registration and tutorial entry share one event name. The numbered prefix in each label
        // orders the steps, and the value is always "1".
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("1-注册成功", "1");
        TalkingDataGA.OnEvent("新玩家", dic);
    }

    [SkipRename]
    public override void CustomEvent_NewPlayer_IntoNewPlayerLevel()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("2-进入教程", "1");
        TalkingDataGA.OnEvent("新玩家", dic);
    }



    [SkipRename]
    public override void CustomEvent_StartApp()
    {
        // Step 1 of a six-step login funnel under one event name. The next five methods send steps
        // 2 to 6, each with the next numbered prefix in its label.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("1-进入App", "1");
        TalkingDataGA.OnEvent("玩家注册登陆", dic);
    }

    [SkipRename]
    public override void CustomEvent_IntoSDK()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Step 2, sent when the SDK flow is entered.
        dic.Add("2-进入SDK", "1");
        TalkingDataGA.OnEvent("玩家注册登陆", dic);
    }

    [SkipRename]
    public override void CustomEvent_FinishSDK()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Step 3, sent after the SDK login completes.
        dic.Add("3-完成SDK登陆", "1");
        TalkingDataGA.OnEvent("玩家注册登陆", dic);
    }

    [SkipRename]
    public override void CustomEvent_FinishGameServeLogin()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Step 4, sent after the game server login.
        dic.Add("4-完成游戏服务器登陆", "1");
        TalkingDataGA.OnEvent("玩家注册登陆", dic);
    }

    [SkipRename]
    public override void CustomEvent_FinishDownloadGameData()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Step 5, sent after the game data download.
        dic.Add("5-完成游戏数据下载", "1");
        TalkingDataGA.OnEvent("玩家注册登陆", dic);
    }

    [SkipRename]
    public override void CustomEvent_IntoGame()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Step 6 and the last of the funnel.
        dic.Add("6-进入游戏", "1");
        TalkingDataGA.OnEvent("玩家注册登陆", dic);
    }
    //13.通关第一第二副本---新手引导1,2
    [SkipRename]
    public override void CustomEvent_IntoGuideLevel()
    {
        // Unlike the funnels above, this tutorial event keeps one fixed label and puts the
        // numbered step in the value. The sequence runs from 1 (click to enter) to 15 (all guides
        // passed).
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "1-点击进入");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_Start()
    {
        // Value step 2, sent when the guide level actually starts.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "2-进入");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_StepMove_1()
    {
        // Steps 3 to 5 are the three movement guides.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "3-通过移动引导");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_StepMove_2()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "4-通过移动引导2");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_StepMove_3()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "5-通过移动引导3");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_StepShoot_1()
    {
        // Steps 6 to 10 are the five shooting guides.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "6-通过射击引导1");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_StepShoot_2()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "7-通过射击引导2");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_StepShoot_3()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "8-通过射击引导3");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_StepShoot_4()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "9-通过射击引导4");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_StepShoot_5()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "10-通过射击引导5");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_DeploySkill_1()
    {
        // Steps 11 to 14 are the four skill guides.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "11-通过技能引导1");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_DeploySkill_2()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "12-通过技能引导2");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_DeploySkill_3()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "13-通过技能引导3");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_DeploySkill_4()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "14-通过技能引导4");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_GuideLevel_StepFinishGO()
    {
        // Step 15 closes the sequence after every guide step.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("第一副本", "15-通过全部引导");
        TalkingDataGA.OnEvent("新手引导1", dic);
    }

    [SkipRename]
    public override void CustomEvent_AITrainingStart()
    {
        // The second tutorial event uses one label with two values, one for entering the training
        // and one for finishing it.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("人机训练", "进入");
        TalkingDataGA.OnEvent("新手引导2", dic);
    }

    [SkipRename]
    public override void CustomEvent_AITrainingFinish()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("人机训练", "完成");
        TalkingDataGA.OnEvent("新手引导2", dic);
    }

    [SkipRename]
    public override void CustomEvent_UpdateHero(string step)
    {
        // The step text comes from the caller and is sent unchanged, so its format is set at the
        // call sites.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("英雄升级引导", step);
        TalkingDataGA.OnEvent("新手引导3", dic);
    }

    //14.进入杯赛活动副本
    [SkipRename]
    public override void CustomEvent_IntoGamePlay(string gameplayname)
    {
        // Enter, leave and finish share one event name and differ only by label. The game mode
        // name is the value.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("进入活动副本", gameplayname);
        TalkingDataGA.OnEvent("游戏玩法", dic);
    }

    [SkipRename]
    public override void CustomEvent_LeaveGamePlay(string gameplayname)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("离开活动副本", gameplayname);
        TalkingDataGA.OnEvent("游戏玩法", dic);
    }

    [SkipRename]
    public override void CustomEvent_FinishGamePlay(string gameplayname)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("完成活动副本", gameplayname);
        TalkingDataGA.OnEvent("游戏玩法", dic);
    }

    [SkipRename]
    public override void CustomEvent_IntoCup()
    {
        // Cup entry, exit and completion share the same event name as the modes above, with a
        // constant value of "1".
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("进入杯赛", "1");
        TalkingDataGA.OnEvent("游戏玩法", dic);
    }

    [SkipRename]
    public override void CustomEvent_LeaveCup()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("退出杯赛", "1");
        TalkingDataGA.OnEvent("游戏玩法", dic);
    }

    [SkipRename]
    public override void CustomEvent_FinishCup()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("完成杯赛", "1");
        TalkingDataGA.OnEvent("游戏玩法", dic);
    }

    [SkipRename]
    public override void CustomEvent_DailyCup(string cuptiername,int battlewin, bool win, int? num = null)
    {
        // Three pairs go in one event: a plain win/loss, and two whose labels embed cuptiername
        // and battlewin. For example, tier "A" with battlewin 5 and a win yields labels ending in
        // "A" and "5", both valued with the win text. Every distinct tier or win count therefore
        // gets its own label.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("杯赛胜负", win ? "胜" : "负");
        dic.Add("杯赛段位胜负" + cuptiername, win ? "胜利" : "失败");
        dic.Add("杯赛胜率胜负" + battlewin, win ? "胜利" : "失败");
        TalkingDataGA.OnEvent("每日游玩", dic);

        // The count event is sent only when num is given and at most 10. For example, num 4 sends
        // the boxed int 4, while num 11 or null sends nothing extra. Zero and negative values pass
        // the check.
        if(num != null)
        {
            if (num <= 10)
            {
                Dictionary<string, object> dic2 = new Dictionary<string, object>();
                dic2.Add("场次", num);
                TalkingDataGA.OnEvent("参与杯赛次数", dic2);
            }
        }
           
    }

    [SkipRename]
    public override void CustomEvent_DailyBoss(bool win, int? num = null)
    {
        // Same pattern as the cup method but without the tier labels: one win/loss pair, then an
        // optional count capped at 10.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("Boss胜负", win ? "胜" : "负");
        TalkingDataGA.OnEvent("每日游玩", dic);

        if (num != null)
        {
            if (num <= 10)
            {
                Dictionary<string, object> dic2 = new Dictionary<string, object>();
                dic2.Add("场次", num);
                TalkingDataGA.OnEvent("参与Boss次数", dic2);
            }
        }
    }

    [SkipRename]
    public override void CustomEvent_DailyLandlord(bool win, int? num = null)
    {
        // Same win/loss plus capped optional count pattern, with its own label and count event
        // name.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("斗地主胜负", win ? "胜" : "负");
        TalkingDataGA.OnEvent("每日游玩", dic);

        if (num != null)
        {
            if (num <= 10)
            {
                Dictionary<string, object> dic2 = new Dictionary<string, object>();
                dic2.Add("场次", num);
                TalkingDataGA.OnEvent("参与斗地主次数", dic2);
            }
        }
    }

    [SkipRename]
    public override void CustomEvent_DailyPennon(bool win, int? num = null)
    {
        // Same pattern again, with its own label and count event name.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("抢旗胜负", win ? "胜" : "负");
        TalkingDataGA.OnEvent("每日游玩", dic);

        if (num != null)
        {
            if (num <= 10)
            {
                Dictionary<string, object> dic2 = new Dictionary<string, object>();
                dic2.Add("场次", num);
                TalkingDataGA.OnEvent("参与抢旗次数", dic2);
            }
        }
    }

    [SkipRename]
    public override void CustomEvent_DailyTug(bool win, int? num = null)
    {
        // Same pattern, with its own label and count event name.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("拔河胜负", win ? "胜" : "负");
        TalkingDataGA.OnEvent("每日游玩", dic);

        if (num != null)
        {
            if(num<=10) 
            {
                Dictionary<string, object> dic2 = new Dictionary<string, object>();
                dic2.Add("场次", num);
                TalkingDataGA.OnEvent("参与拔河次数", dic2);
            }
        }
    }

    [SkipRename]
    public override void CustomEvent_DailyCareer(int careerid, bool win)
    {
        // The label embeds careerid, so career 3 gets a label ending in "_3". Unlike the other
        // daily modes, the count event always sends 1, with no cap and no caller-supplied number.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("生涯_" + careerid.ToString(), win ? "胜" : "负");
        TalkingDataGA.OnEvent("每日游玩", dic);

        Dictionary<string, object> dic2 = new Dictionary<string, object>();
        dic2.Add("场次", 1);
        TalkingDataGA.OnEvent("参与生涯次数", dic2);

    }

    [SkipRename]
    public override void CustomEvent_DailyPurchaseEgg_1()
    {
        // The three egg purchase methods send a fixed value under different labels, so each call
        // counts as one purchase of that egg type.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("巨蛋蛋购买量", "1个");
        TalkingDataGA.OnEvent("每日购买量", dic);
    }

    [SkipRename]
    public override void CustomEvent_DailyPurchaseEgg_2()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("神奇蛋购买量", "1个");
        TalkingDataGA.OnEvent("每日购买量", dic);
    }

    [SkipRename]
    public override void CustomEvent_DailyPurchaseEgg_3()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("超级神秘蛋购买量", "1个");
        TalkingDataGA.OnEvent("每日购买量", dic);
    }

    [SkipRename]
    public override void CustomEvent_DailyActiveEgg()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Same fixed value as the three methods above, under a separate label for event eggs.
        dic.Add("活动新增蛋购买量", "1个");
        TalkingDataGA.OnEvent("每日购买量", dic);

    }

    [SkipRename]
    public override void CustomEvent_DailyTiggerMachine(int num)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // The count is appended to a suffix in the value. For example, num 5 gives "5" followed by
        // the suffix.
        dic.Add("老虎机购买量", num.ToString() + "个");
        TalkingDataGA.OnEvent("每日购买量", dic);

    }

    [SkipRename]
    public override void CustomEvent_DailyDiscoundShop(string productid)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // The product id itself is the value, so each product shows as a separate value under one
        // label.
        dic.Add("促销优惠栏购买量",productid);
        TalkingDataGA.OnEvent("每日购买量", dic);
    }


    [SkipRename]
    public override void CustomEvent_DailyDiscoundShopRandomEgg(string productid, string productnum)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // The label embeds productid and the value is productnum plus a suffix. Each product
        // therefore gets its own label with its outcomes as values.
        dic.Add("促销宝箱开出结果" + productid, productnum + "个");
        TalkingDataGA.OnEvent("每日购买量", dic);
    }

    [SkipRename]
    public override void CustomEvent_DailyCostDiamond(string reason, int num)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // The label is built from the reason. The value joins the UID, the amount and a timestamp
        // with underscores; for example, UID 1001 and num 50 give "1001_50_" followed by the
        // timestamp. Because the timestamp differs between calls, repeated spends rarely produce
        // identical values.
        dic.Add("钻石消耗_" + reason, PlayerSingleton.player_UID.ToString() + "_" + num.ToString() + "_" + GameTimeSingleton.GetTimeStamp());
        TalkingDataGA.OnEvent("每日消耗", dic);
    }

    [SkipRename]
    public override void CustomEvent_DailyCostCoin(string reason, int num)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Same construction as the diamond cost method, under a coin-specific label prefix.
        dic.Add("金币消耗_" + reason, PlayerSingleton.player_UID.ToString() + "_" + num.ToString() + "_" + GameTimeSingleton.GetTimeStamp());
        TalkingDataGA.OnEvent("每日消耗", dic);
    }

    [SkipRename]
    public override void CustomEvent_DailyGetDiamond(string reason, int num)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Same UID_amount_timestamp value as the cost methods, but sent under the gain event name.
        dic.Add("钻石获取_" + reason, PlayerSingleton.player_UID.ToString() + "_" + num.ToString() + "_" + GameTimeSingleton.GetTimeStamp());
        TalkingDataGA.OnEvent("每日获取", dic);
    }

    [SkipRename]
    public override void CustomEvent_DailyGetCoin(string reason, int num)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Coin counterpart of the diamond gain method, using the same value format.
        dic.Add("金币获取_" + reason, PlayerSingleton.player_UID.ToString() + "_" + num.ToString() + "_" + GameTimeSingleton.GetTimeStamp());
        TalkingDataGA.OnEvent("每日获取", dic);
    }

    [SkipRename]
    public override void CustomEvent_RentHero(string heroid)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Hero and weapon rentals share one event name. The id passed in is the value.
        dic.Add("租用英雄", heroid);
        TalkingDataGA.OnEvent("租用", dic);
    }

    [SkipRename]
    public override void CustomEvent_RentWeapon(string weaponid)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("租用武器", weaponid);
        TalkingDataGA.OnEvent("租用", dic);
    }

    [SkipRename]
    public override void CustomEvent_SkinNum(string name)
    {
        // Skin, hero and weapon ownership share one event name and differ by label. The name
        // passed in is the value.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("皮肤名称", name);
        TalkingDataGA.OnEvent("玩家拥有", dic);
    }

    [SkipRename]
    public override void CustomEvent_HeroNum(string name)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("英雄名称", name);
        TalkingDataGA.OnEvent("玩家拥有", dic);
    }

    [SkipRename]
    public override void CustomEvent_WeaponNum(string name)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("武器名称", name);
        TalkingDataGA.OnEvent("玩家拥有", dic);
    }

    [SkipRename]
    public override void CustomEvent_DiamondNum(int skinid)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // The skinid argument's string form is sent as the value of the diamond-holding label.
        dic.Add("钻石拥有量", skinid.ToString());
        TalkingDataGA.OnEvent("玩家拥有", dic);

    }

    [SkipRename]
    public override void CustomEvent_BattleWinNum(string cuptiername,int num)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // The tier name itself is the label and the win count string is the value, so each tier
        // has its own label.
        dic.Add(cuptiername, num.ToString());
        TalkingDataGA.OnEvent("每日玩家胜率统计", dic);
    }

    [SkipRename]
    public override void CustomEvent_AskForPlayAd()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Ad playback is tracked as one label with four values in order: request, SDK start, then
        // either complete or failed.
        dic.Add("播放广告状态", "请求播放");
        TalkingDataGA.OnEvent("游道易广告统计", dic);
    }

    [SkipRename]
    public override void CustomEvent_SDKPlayAd()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("播放广告状态", "SDK开始播放");
        TalkingDataGA.OnEvent("游道易广告统计", dic);
    }

    [SkipRename]
    public override void CustomEvent_SDKPlayAdComplete()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("播放广告状态", "播放完成");
        TalkingDataGA.OnEvent("游道易广告统计", dic);
    }

    [SkipRename]
    public override void CustomEvent_SDKPlayAdFailed()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("播放广告状态", "播放失败");
        TalkingDataGA.OnEvent("游道易广告统计", dic);
    }

    //账号异常检验
    [SkipRename]
    public override void CustomEvent_AntiFakePlayer_LoginClick()//登陆按钮点击
    {
        // Stores the click moment for the finish method to read, then reports the same clock
        // rounded by "f0" (for example 12.6 becomes "13"). realtimeSinceStartup is unaffected by
        // Time.timeScale and pauses, so the durations are wall-clock.
        timer_loginclick = Time.realtimeSinceStartup;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("点击登陆按钮", Time.realtimeSinceStartup.ToString("f0"));
        TalkingDataGA.OnEvent("时间点-登陆时间", dic);
    }

    [SkipRename]
    public override void CustomEvent_AntiFakePlayer_FinishLoginClick()//登陆完成时间
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("登陆完成", Time.realtimeSinceStartup.ToString("f0"));
        TalkingDataGA.OnEvent("时间点-登陆时间", dic);

        Dictionary<string, object> dic2 = new Dictionary<string, object>();
        // Elapsed time is now minus the stored click. For example, a click at 12.3 s and a finish
        // at 20.7 s give 8.4, sent as "8". The field is not cleared afterwards, so a second finish
        // without a new click measures from the same click.
        dic2.Add("点击登陆to登陆完成", (Time.realtimeSinceStartup - timer_loginclick).ToString("f0"));
        TalkingDataGA.OnEvent("时间差-登陆", dic2);
    }

    [SkipRename]
    public override void CustomEvent_AntiFakePlayer_NewplayerLevelStart()//新手教程进入和退出
    {
        // Starts the tutorial timer that CustomEvent_AntiFakePlayer_NewplayerLevelFinish reads.
        timer_newplayerlevelstart = Time.realtimeSinceStartup;

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("进入时间", Time.realtimeSinceStartup.ToString("f0"));
        TalkingDataGA.OnEvent("时间点-新手教程时间", dic);
    }

    [SkipRename]
    public override void CustomEvent_AntiFakePlayer_NewplayerLevelFinish()//新手教程进入和退出
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("完成时间", Time.realtimeSinceStartup.ToString("f0"));
        TalkingDataGA.OnEvent("时间点-新手教程时间", dic);

        Dictionary<string, object> dic2 = new Dictionary<string, object>();
        // The duration from tutorial entry to completion, rounded to whole seconds.
        dic2.Add("进入to完成", (Time.realtimeSinceStartup - timer_newplayerlevelstart).ToString("f0"));
        TalkingDataGA.OnEvent("时间差-新手教程", dic2);

    }

    [SkipRename]
    public override void CustomEvent_AntiFakePlayer_FirstAILevelStart()
    {
        // Starts the timer read by CustomEvent_AntiFakePlayer_FirstAILevelFinish.
        timer_firstAIlevelstart = Time.realtimeSinceStartup;

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("进入时间", Time.realtimeSinceStartup.ToString("f0"));
        TalkingDataGA.OnEvent("时间点-人机训练时间", dic);
    }

    [SkipRename]
    public override void CustomEvent_AntiFakePlayer_FirstAILevelFinish()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("离开时间", Time.realtimeSinceStartup.ToString("f0"));
        TalkingDataGA.OnEvent("时间点-人机训练时间", dic);

        Dictionary<string, object> dic2 = new Dictionary<string, object>();
        // The time spent in the first AI training, from entry to leaving, in whole seconds.
        dic2.Add("进入to离开", (Time.realtimeSinceStartup - timer_firstAIlevelstart).ToString("f0"));
        TalkingDataGA.OnEvent("时间差-人机训练", dic2);
    }

    [SkipRename]
    public override void CustomEvent_AntiFakePlayer_UpgradeHeroTipsClick()//引导到升级鸡无霸
    {
        // Marks the moment the tip popup is closed. The upgrade click method measures from this
        // moment.
        timer_upgradetipclick = Time.realtimeSinceStartup;

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("点击关闭弹窗提示", Time.realtimeSinceStartup.ToString("f0"));
        TalkingDataGA.OnEvent("时间点-升级鸡无霸时间", dic);
    }

    [SkipRename]
    public override void CustomEvent_AntiFakePlayer_UpgradeHeroUpgradeClick()//引导到升级鸡无霸
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("点击升级按钮", Time.realtimeSinceStartup.ToString("f0"));
        TalkingDataGA.OnEvent("时间点-升级鸡无霸时间", dic);

        Dictionary<string, object> dic2 = new Dictionary<string, object>();
        // The seconds between closing the tip and pressing the upgrade button.
        dic2.Add("关闭提示弹窗to点击升级按钮", (Time.realtimeSinceStartup - timer_upgradetipclick).ToString("f0"));
        TalkingDataGA.OnEvent("时间差-升级鸡无霸", dic2);
    }

    [SkipRename]
    public override void CustomEvent_AntiFakePlayer_StartTimer()
    {
        // Setting this to a nonzero value is what enables CustomEvent_AntiFakePlayer_QuitTimer to
        // report.
        timer_gamestart = Time.realtimeSinceStartup;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("进入游戏时间", Time.realtimeSinceStartup.ToString("f0"));
        TalkingDataGA.OnEvent("时间点-游戏时间", dic);
    }

    [SkipRename]
    public override void CustomEvent_AntiFakePlayer_QuitTimer()
    {
        // Skips both events while StartTimer has never run. The field is not reset here, so
        // repeated quits all measure from the latest StartTimer.
        if(timer_gamestart != 0) 
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("退出游戏时间", Time.realtimeSinceStartup.ToString("f0"));
            TalkingDataGA.OnEvent("时间点-游戏时间", dic);

            Dictionary<string, object> dic2 = new Dictionary<string, object>();
            // The session length from StartTimer to quit, in whole seconds.
            dic2.Add("进入游戏to退出游戏", (Time.realtimeSinceStartup - timer_gamestart).ToString("f0"));
            TalkingDataGA.OnEvent("时间差-游戏时间", dic2);
        }
    }

    #endregion 






}
