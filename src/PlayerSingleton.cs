using System;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Beebyte.Obfuscator;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerSingleton
{
    public static bool b_Sandbox;
    public static bool b_debugCostForSDK;
    public static bool b_useThirdSDK;
    public static PayChannel m_PayChannel;
    public static AccountType m_UserChannel;
    public static SignType m_SignType;

    public static bool b_SaveOnLocal;//是否离线存储配置
    public static bool b_SaveOnServer;

    public static string player_Token;
    public static string player_DeviceID;
    public static long player_UID;
    public static string player_NickName;
    public static string player_UUN;
    public static string player_PSW;
    public static string player_Email;
    public static PlayerPlatform player_Platform;


    public static ObscuredInt battleWin;
    public static ServeData_PlayerBase pPlayerBase;
    public static AntiCheat_PlayerBase antiplayerbasedata;
    public static ServeData_PlayerBackconsole pBck;

    
    public static string GetPlayerShowingName()
    {
        if (!string.IsNullOrEmpty(player_NickName))
            return (player_NickName);
        else if (player_UID != 0)
            return (player_UID.ToString());
        else if (!string.IsNullOrEmpty(player_DeviceID))
            return (player_DeviceID);
        else
            return "默认";
    }
    public static string GetShortName(string name)
    {
        return name.Length > 16 ? "***" + name.Substring(name.Length - 13) : name;
    }


    public static void SetPlayer_Token()
    {
        SetObscuredString("player_Token", player_Token);
    }
    public static void GetPlayer_Token()
    {
        player_Token = GetObscuredString("player_Token", player_Token);
    }
    public static void GetPlayer_DeviceID()
    {
        player_DeviceID = SystemInfo.deviceUniqueIdentifier;
    }
    public static void SetPlayer_UID()
    {
        PlayerPrefs.SetString("player_UID", player_UID.ToString());
    }
    public static void GetPlayer_UID()
    {
        player_UID = long.Parse(PlayerPrefs.GetString("player_UID", player_UID.ToString()));
    }
    public static void SetPlayer_NickName()
    {
        PlayerPrefs.SetString("player_NickName", player_NickName);
    }
    public static void GetPlayer_NickName()
    {
        player_NickName = PlayerPrefs.GetString("player_NickName", player_NickName);
    }

    public static void SetPlayer_UUN()
    {
        PlayerPrefs.SetString("player_UUN", player_UUN);
    }
    public static void GetPlayer_UUN()
    {
        player_UUN = PlayerPrefs.GetString("player_UUN", player_UUN);
    }


    public static void SetPlayer_PSW()
    {
        SetObscuredString("player_PSW", player_PSW);
    }
    public static void GetPlayer_PSW()
    {
        player_PSW = GetObscuredString("player_PSW", player_PSW);
    }

    private static void SetObscuredString(string key, string value)
    {
        ObscuredPrefs.SetString(key, value ?? string.Empty);
        if (PlayerPrefs.HasKey(key))
            PlayerPrefs.DeleteKey(key);
    }
    private static string GetObscuredString(string key, string defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string value = PlayerPrefs.GetString(key, defaultValue);
            SetObscuredString(key, value);
            return value;
        }
        return ObscuredPrefs.GetString(key, defaultValue);
    }

    public static string player_ShowingUserName = "默认";
    public static void GetPlatform()
    {
        player_Platform = PlayerPlatform.unityeditor;
#if UNITY_ANDROID
        player_Platform = PlayerPlatform.android;
#endif
#if UNITY_IPHONE
        player_Platform = PlayerPlatform.ios;
#endif
    }



    public static void SetBattleWinNum()
    {
        ObscuredPrefs.SetInt("BattleWinNum", battleWin);
    }
    public static void GetBattleWinNum()
    {
        battleWin = ObscuredPrefs.GetInt("BattleWinNum");
    }
    public static void SetPlayerExp()
    {
        if (!b_SaveOnLocal) return;
        PlayerPrefs.SetInt("playerExp", (int)antiplayerbasedata.crrtexp);
    }
    public static void GetPlayerExp()
    {
        antiplayerbasedata.crrtexp = PlayerPrefs.GetInt("playerExp");
    }
    public static void SetPlayerLevel()
    {
        if (!b_SaveOnLocal) return;
        PlayerPrefs.SetInt("playerLevel", (int)antiplayerbasedata.plevel);
    }
    public static void GetPlayerLevel()
    {
        antiplayerbasedata.plevel = PlayerPrefs.GetInt("playerLevel");
    }
    public static void SetPlayerVIPLevel()
    {
        if (!b_SaveOnLocal) return;
        PlayerPrefs.SetInt("playerVIPLevel", (int)antiplayerbasedata.viplevel);
    }
    public static void GetPlayerVIPLevel()
    {
        antiplayerbasedata.viplevel = PlayerPrefs.GetInt("playerVIPLevel");
    }
    public static void SetPlayerAvatarIconID()
    {
        if (!b_SaveOnLocal) return;
        PlayerPrefs.SetInt("playerAvatarIconID", pPlayerBase.avatarid);
    }
    public static void GetPlayerAvatarIconID()
    {
        pPlayerBase.avatarid = PlayerPrefs.GetInt("playerAvatarIconID", 101);
    }
    public static void SetPlayerCupTie()
    {
        if (!b_SaveOnLocal) return;
        PlayerPrefs.SetInt("playerCupTie", (int)antiplayerbasedata.crrtcuptie);
    }
    public static void GetPlayerCupTie()
    {
        antiplayerbasedata.crrtcuptie = PlayerPrefs.GetInt("playerCupTie");
    }
    public static void GetAll()
    {
        PlayerSingleton.Initial();
        PlayerSingleton.GetPlayerExp();
        PlayerSingleton.GetPlayerLevel();
        PlayerSingleton.GetPlayerVIPLevel();
        PlayerSingleton.GetPlayerAvatarIconID();
        PlayerSingleton.GetPlayerCupTie();
    }
    public static void GetPlayerNameInfo()
    {
        PlayerSingleton.GetPlayer_UID();
        PlayerSingleton.GetPlayer_UUN();
        PlayerSingleton.GetPlayer_Token();
        PlayerSingleton.GetPlayer_DeviceID();
        PlayerSingleton.GetPlayer_NickName();
        PlayerSingleton.GetPlayer_PSW();
        PlayerSingleton.GetPlatform();
        PlayerSingleton.player_ShowingUserName = PlayerSingleton.GetPlayerShowingName();
    }
    public static void Initial()
    {
        antiplayerbasedata = new AntiCheat_PlayerBase();
        pPlayerBase = new ServeData_PlayerBase();
        pPlayerBase.avatarid = 101;
        antiplayerbasedata.crrtexp = 5;
        pBck = new ServeData_PlayerBackconsole();
        pBck.rt = GameTimeSingleton.now().ToString();
        pBck.lstlgdt = GameTimeSingleton.today().ToString();
        pBck.lgd = 1;
        pBck.dc = 0;
        pBck.cc = 0;
        PlayerSingleton.GetBattleWinNum();
    }

    public static ServeData_PlayerBase PlayerBaseInfoDto_To_ServeDataPlayerBase(ReadUserBaseInfoDto baseinfo)
    {
        ServeData_PlayerBase spb = new ServeData_PlayerBase()
        {
            uid = baseinfo.uid,
            uun = baseinfo.uun,
            nickname = baseinfo.nickname,
            deviceid=baseinfo.deviceid,
            avatarid = baseinfo.aid.ToString().Length == 3 ? 100101 : baseinfo.aid,
            plevel = baseinfo.plvl,
            viplevel = baseinfo.vlvl,
            crrtexp = baseinfo.exp,
            crrtcup = baseinfo.cup,
            crrtcuptie = baseinfo.cptier,
            maxcup = baseinfo.maxcup,
            maxstar = baseinfo.maxstar,
            maxwin = baseinfo.maxwin,
            hbbywpn=baseinfo.hbywpn,
            hbbyhero=baseinfo.hbyhero,
            arnwin=baseinfo.arnwin,
            arnmax=baseinfo.arnmax,
            egg = baseinfo.egg,
            btpwr = baseinfo.btlpwr,
            guide = baseinfo.guide,

            dropeggtimes = baseinfo.dropeggtimes,
            killheronum = baseinfo.killheronum,
            chargetimes = baseinfo.chargetimes,
            chargefee = baseinfo.chargefee,
            onlinetime = baseinfo.onlinetime,
            diamondcostnum = baseinfo.diamondcostnum

        };
        return spb;
    }
    public static void RefreshServeDataFromUserDto_PlayerBaseDto(ReadUserBaseInfoDto baseinfo)
    {
        PlayerSingleton.originalPlayerBaseInfo = new UserBaseInfoDto()
        {
            uid=baseinfo.uid,
            uun=baseinfo.uun,
            nickname=baseinfo.nickname,
            deviceid=baseinfo.deviceid,
            aid=baseinfo.aid,
            plvl=baseinfo.plvl,
            vlvl=baseinfo.vlvl,
            exp= baseinfo.exp,
            cup=baseinfo.cup,
            cptier=baseinfo.cptier,
            maxcup=baseinfo.maxcup,
            maxstar=baseinfo.maxstar,
            maxwin=baseinfo.maxwin,
            hbywpn= baseinfo.hbywpn,
            hbyhero= baseinfo.hbyhero,
            arnwin= baseinfo.arnwin,
            arnmax= baseinfo.arnmax,
            diamond=baseinfo.diamond,
            coin=baseinfo.coin,
            star=baseinfo.star,
            egg=baseinfo.egg,
            btlpwr=baseinfo.btlpwr,
            fstchrgd=baseinfo.fstchrgd,
            nychrd=baseinfo.nychrd,
            guide=baseinfo.guide,
            
            dropeggtimes = baseinfo.dropeggtimes,
            killheronum = baseinfo.killheronum,
            chargetimes = baseinfo.chargetimes,
            chargefee = baseinfo.chargefee,
            onlinetime = baseinfo.onlinetime,
            diamondcostnum = baseinfo.diamondcostnum,

            lastlogintime=baseinfo.lastlogintime 
    };
    }
    public static void RefreshServeDataFromUserDto_PlayerBase()
    {
        if (PlayerSingleton.player_NickName != PlayerSingleton.originalPlayerBaseInfo.nickname)
        {
            PlayerSingleton.player_NickName = PlayerSingleton.originalPlayerBaseInfo.nickname;
            PlayerSingleton.SetPlayer_NickName();
            PlayerSingleton.GetPlayerNameInfo();
        }
        ServeData_PlayerBase pb = new ServeData_PlayerBase()
        {
            uid = PlayerSingleton.originalPlayerBaseInfo.uid,
            uun = PlayerSingleton.originalPlayerBaseInfo.uun,
            nickname = PlayerSingleton.originalPlayerBaseInfo.nickname,
            deviceid = PlayerSingleton.originalPlayerBaseInfo.deviceid,
            avatarid = PlayerSingleton.originalPlayerBaseInfo.aid == null || PlayerSingleton.originalPlayerBaseInfo.aid.ToString().Length == 3 ? 100101 : (int)PlayerSingleton.originalPlayerBaseInfo.aid,
            egg = PlayerSingleton.originalPlayerBaseInfo.egg == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.egg,
            plevel = PlayerSingleton.originalPlayerBaseInfo.plvl == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.plvl,
            viplevel = PlayerSingleton.originalPlayerBaseInfo.vlvl == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.vlvl,
            crrtexp = PlayerSingleton.originalPlayerBaseInfo.exp == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.exp,
            crrtcup = PlayerSingleton.originalPlayerBaseInfo.cup == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.cup,
            crrtcuptie = PlayerSingleton.originalPlayerBaseInfo.cptier == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.cptier,
            crrtstar = PlayerSingleton.originalPlayerBaseInfo.star == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.star,
            maxwin = PlayerSingleton.originalPlayerBaseInfo.maxwin == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.maxwin,
            guide=PlayerSingleton.originalPlayerBaseInfo.guide==null? 0: (int)PlayerSingleton.originalPlayerBaseInfo.guide,
            maxcup = PlayerSingleton.originalPlayerBaseInfo.maxcup == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.maxcup,
            maxstar = PlayerSingleton.originalPlayerBaseInfo.maxstar == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.maxstar,
            hbbyhero=PlayerSingleton.originalPlayerBaseInfo.hbyhero==null? 0: (int)PlayerSingleton.originalPlayerBaseInfo.hbyhero,
            hbbywpn=PlayerSingleton.originalPlayerBaseInfo.hbywpn==null? 0: (int)PlayerSingleton.originalPlayerBaseInfo.hbywpn,
            arnmax=PlayerSingleton.originalPlayerBaseInfo.arnmax==null? 0: (int)PlayerSingleton.originalPlayerBaseInfo.arnmax,
            arnwin=PlayerSingleton.originalPlayerBaseInfo.arnwin==null? 0: (int)PlayerSingleton.originalPlayerBaseInfo.arnwin,
            btpwr = PlayerSingleton.originalPlayerBaseInfo.btlpwr == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.btlpwr,

            dropeggtimes = PlayerSingleton.originalPlayerBaseInfo.dropeggtimes == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.dropeggtimes,
            killheronum = PlayerSingleton.originalPlayerBaseInfo.killheronum == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.killheronum,
            chargetimes = PlayerSingleton.originalPlayerBaseInfo.chargetimes == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.chargetimes,
            chargefee = PlayerSingleton.originalPlayerBaseInfo.chargefee == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.chargefee,
            onlinetime = PlayerSingleton.originalPlayerBaseInfo.onlinetime == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.onlinetime,
            diamondcostnum = PlayerSingleton.originalPlayerBaseInfo.diamondcostnum == null ? 0 : (int)PlayerSingleton.originalPlayerBaseInfo.diamondcostnum,
        };
        PlayerSingleton.pPlayerBase=pb;
        PlayerSingleton.GetDataToServe_PlayerBase(PlayerSingleton.pPlayerBase);
    }

    public static UserBaseInfoDto originalPlayerBaseInfo;
    public static UserBaseInfoDto destPlayerBaseInfo;
    public static void GetDataToServe_PlayerBase(ServeData_PlayerBase playerbasedata)
    {
        PlayerSingleton.pPlayerBase = playerbasedata;
        PlayerSingleton.antiplayerbasedata = new AntiCheat_PlayerBase();
        if (PlayerSingleton.pPlayerBase.avatarid == 0)
        {
            PlayerSingleton.pPlayerBase.avatarid = 101;
        }
        PlayerSingleton.antiplayerbasedata.crrtcup = PlayerSingleton.pPlayerBase.crrtcup;
        PlayerSingleton.antiplayerbasedata.crrtcuptie = PlayerSingleton.pPlayerBase.crrtcuptie;
        PlayerSingleton.antiplayerbasedata.btpwr = PlayerSingleton.pPlayerBase.btpwr;
        PlayerSingleton.antiplayerbasedata.crrtexp = PlayerSingleton.pPlayerBase.crrtexp;
        PlayerSingleton.antiplayerbasedata.egg = PlayerSingleton.pPlayerBase.egg;
        PlayerSingleton.antiplayerbasedata.plevel = PlayerSingleton.pPlayerBase.plevel;
        PlayerSingleton.antiplayerbasedata.viplevel = PlayerSingleton.pPlayerBase.viplevel;
        PlayerSingleton.antiplayerbasedata.crrtstar = PlayerSingleton.pPlayerBase.crrtstar;
        PlayerSingleton.antiplayerbasedata.maxwin = PlayerSingleton.pPlayerBase.maxwin;
        PlayerSingleton.antiplayerbasedata.maxcup = PlayerSingleton.pPlayerBase.maxcup;
        PlayerSingleton.antiplayerbasedata.maxstar = PlayerSingleton.pPlayerBase.maxstar;
        PlayerSingleton.antiplayerbasedata.arnmax = PlayerSingleton.pPlayerBase.arnmax;
        PlayerSingleton.antiplayerbasedata.arnwin = PlayerSingleton.pPlayerBase.arnwin;

        PlayerSingleton.antiplayerbasedata.dropeggtimes = PlayerSingleton.pPlayerBase.dropeggtimes;
        PlayerSingleton.antiplayerbasedata.killheronum = PlayerSingleton.pPlayerBase.killheronum;
        PlayerSingleton.antiplayerbasedata.chargetimes = PlayerSingleton.pPlayerBase.chargetimes;
        PlayerSingleton.antiplayerbasedata.chargefee = PlayerSingleton.pPlayerBase.chargefee;
        PlayerSingleton.antiplayerbasedata.onlinetime = PlayerSingleton.pPlayerBase.onlinetime;
        PlayerSingleton.antiplayerbasedata.diamondcostnum = PlayerSingleton.pPlayerBase.diamondcostnum;
    }
    public static ServeData_PlayerBase SetDataToServe_PlayerBase()
    {
        if (PlayerSingleton.antiplayerbasedata != null)
        {
            PlayerSingleton.pPlayerBase.crrtcup = PlayerSingleton.antiplayerbasedata.crrtcup;
            PlayerSingleton.pPlayerBase.crrtcuptie = PlayerSingleton.antiplayerbasedata.crrtcuptie;
            PlayerSingleton.pPlayerBase.btpwr = PlayerSingleton.antiplayerbasedata.btpwr;
            PlayerSingleton.pPlayerBase.crrtexp = PlayerSingleton.antiplayerbasedata.crrtexp;
            PlayerSingleton.pPlayerBase.egg = PlayerSingleton.antiplayerbasedata.egg;
            PlayerSingleton.pPlayerBase.plevel = PlayerSingleton.antiplayerbasedata.plevel;
            PlayerSingleton.pPlayerBase.viplevel = PlayerSingleton.antiplayerbasedata.viplevel;
            PlayerSingleton.pPlayerBase.maxwin = PlayerSingleton.antiplayerbasedata.maxwin;
            PlayerSingleton.pPlayerBase.crrtstar = PlayerSingleton.antiplayerbasedata.crrtstar;
            PlayerSingleton.pPlayerBase.maxcup = PlayerSingleton.antiplayerbasedata.maxcup;
            PlayerSingleton.pPlayerBase.maxstar = PlayerSingleton.antiplayerbasedata.maxstar;
            PlayerSingleton.pPlayerBase.arnmax = PlayerSingleton.antiplayerbasedata.arnmax;
            PlayerSingleton.pPlayerBase.arnwin = PlayerSingleton.antiplayerbasedata.arnwin;

            PlayerSingleton.pPlayerBase.dropeggtimes = PlayerSingleton.antiplayerbasedata.dropeggtimes;
            PlayerSingleton.pPlayerBase.killheronum = PlayerSingleton.antiplayerbasedata.killheronum;
        }
        return PlayerSingleton.pPlayerBase;
    }
    public static void GetDataToServe_PlayerBackconsole(ServeData_PlayerBackconsole backconsole)
    {
        PlayerSingleton.pBck = backconsole;
        if (string.IsNullOrEmpty(PlayerSingleton.pBck.rt))
        {
            PlayerSingleton.pBck.rt = GameTimeSingleton.now().ToString();
        }
        if (string.IsNullOrEmpty(PlayerSingleton.pBck.lstlgdt))
        {
            PlayerSingleton.pBck.lstlgdt = GameTimeSingleton.today().ToString();
            PlayerSingleton.pBck.lgd = 1;
        }
        if (!string.IsNullOrEmpty(PlayerSingleton.pBck.lstlgdt))
        {
            DateTime datetime = DateTime.Parse(PlayerSingleton.pBck.lstlgdt);
            if (datetime != GameTimeSingleton.today())
            {
                PlayerSingleton.pBck.lgd = PlayerSingleton.pBck.lgd + 1;
                PlayerSingleton.pBck.lstlgdt = GameTimeSingleton.today().ToString();
            }
        }
    }
    public static ServeData_PlayerBackconsole SetDataToServe_PlayerBackconsole()
    {
        return PlayerSingleton.pBck;
    }

    public static bool b_CountPlayerCup = true;
}

public class PlayerGameData
{
    public ServeData_PlayerBackconsole pBck;
    public ServeData_Currency pCurrency;
    public ServeData_ValidatedProduct pValidatedProduct;
    public ServeData_ValidateProduct pValidateProduct;
    public ServeData_PlayerBase pPlayerBase;
    public ServeData_GameData_Hero pHeroInfo;
    public ServeData_GameData_Weapon pWeaponInfo;
    public ServeData_GameData_HeroOutlook pHeroOutlookInfo;
    public ServeData_GameData_PlayerAvatar pAvatar;

    public ServeData_GameData_CareerLevel pCareer_100;
    public ServeData_GameData_CareerLevel pCareer_200;
    public ServeData_GameData_CareerLevel pCareer_300;

    public ServeData_GameData_AchievementStatus pAchievement;
    public ServeData_GameData_DailyMissionStatus pDailyMission;

    public ServeData_JJCRankingBase pJJC2v2Ranking;//jjc排行
    public ServeData_JJCRankingBase pJJC1v2Ranking;//jjc排行
    public ServeData_JJCRankingBase plastJJC2v2Ranking;//上周jjc排行
    public ServeData_JJCRankingBase plastJJC1v2Ranking;//上周jjc排行
    public ServeData_JJCRankingBase pJJC1v1Ranking;
    public ServeData_JJCRankingBase pJJCBossRanking;
    public ServeData_JJCRankingBase plastJJC1v1Ranking;
    public ServeData_JJCRankingBase plastJJCBossRanking;


    public ServeData_RandomProduct pRandomProduct;
    public ServeData_EventRewardBase pReward_XiuXian;
    public ServeData_EventRewardBase pReward_Cup;
    public ServeData_EventRewardBase pReward_JJC;

    public ServeData_SignUp pSignUp;
    public ServeData_CupSeasonDataBase pCupSeason;
    public ServeData_CupSeasonDataBase plastCupSeason;
    public ServeData_2v1DataBase p2v1Match;
    public ServeData_BossDataBase pBossMatch;

    public ServeData_RandomSkinProduct pRandomSkinProduct;

    public ServeData_DiamondPromotion pDiamondPromotion;

    public PurchasePendingData pPPData;

    [SkipRename]
    public string[] pFriendUidList;
    [SkipRename]
    public string[] pResponedMsg;

}
///玩家信息
[System.Serializable]
public class ServeData_PlayerBase
{
    public long uid;//uuid
    public string uun;//username

    public string nickname;//显示名字
    public string deviceid;//设备编号

    public int avatarid;//ico
    public int egg;
    public int plevel;//等级
    public int viplevel;//vip等级
    public int crrtexp;//exp
    public int crrtcup;
    public int crrtcuptie;//目前大段位
    public int btpwr;//战斗力


    public int maxwin;//最高连杀
    public int crrtstar;//当前星星数
    public int maxcup;//最高奖杯数
    public int maxstar;//最高星星数
    public int maxtierj1;
    public int maxtierj2;
    public int maxtierj3;
    public int maxtierj4;
    public int hbbyhero;
    public int hbbywpn;

    public int arnmax;//Arean
    public int arnwin;

    public int dropeggtimes;//开蛋次数
    public int killheronum;//击杀英雄数
    public int chargetimes;//充值次数
    public int chargefee;//充值金额
    public long onlinetime;//在线时间
    public int diamondcostnum;//钻石消耗数量

    public int ctrl = 1;//updateData
    public int guide;//是否开启guide
}
public class AntiCheat_PlayerBase
{
    public ObscuredInt egg;
    public ObscuredInt plevel;
    public ObscuredInt viplevel;
    public ObscuredInt crrtstar;
    public ObscuredInt crrtexp;
    public ObscuredInt crrtcup;
    public ObscuredInt crrtcuptie;
    public ObscuredInt btpwr;
    public ObscuredInt maxwin;
    public ObscuredInt maxcup;
    public ObscuredInt maxstar;
    public ObscuredInt arnmax;
    public ObscuredInt arnwin;

    public ObscuredInt dropeggtimes;//开蛋次数
    public ObscuredInt killheronum;//击杀英雄数
    public ObscuredInt chargetimes;//充值次数
    public ObscuredInt chargefee;//充值金额
    public ObscuredLong onlinetime;//在线时间
    public ObscuredInt diamondcostnum;//钻石消耗数量
}
[Serializable]
public class ServeData_PlayerBackconsole
{
    public string rt;//注册时间
    public string lstlgdt;//最后一次登陆
    public int lgd;//登陆天数
    public int dc;//钻石消费
    public int dg;//金币消费
    public int cc;//累计充值
    public int cg;
}
