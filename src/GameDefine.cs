using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Player is 0, so an unset ControlType reads as Player.
/// </summary>
public enum ControlType
{
	Player,Robot,Remote,User = Player
}

/// <summary>
/// 账号类型
/// </summary>
public enum AccountType
{
    ANONYMOUS = 0,//匿名
    REGISTERED = 1,//已注册
    SINA_WEIBO = 2,//微薄微
    QQ = 3,//qq
    QQ_WEIBO = 4,//qq微薄
    /// <summary>
    /// ND91 has no value of its own, so it is 5, one more than QQ_WEIBO.
    /// </summary>
    ND91,
    HaoXin = 11,//好信
    m4399 = 12,//4399
    TapTap = 13,
    AppStore = 14,
    TYPE5 = 15,
    TYPE6 = 16,
    TYPE7 = 17,
    TYPE8 = 18,
    TYPE9 = 19, //微信
    /// <summary>
    /// TYPE10 has no value, so it is 20, one more than TYPE9.
    /// </summary>
    TYPE10,

    InnerTest = 99
}

public enum GoodAtDistance
{
	VERY_NEAR = 0, // 近中
	NEAR = 1, // 近
	MIDDLE = 2,	// 中
	FAR = 3, // 远
	VERY_FAR = 4 // 远中
}

/// <summary>
/// 角色关键词
/// </summary>
public enum HeroKeyWords{
	逃生, 收割, 新手, 脆皮
}

public enum FriendStatusEnum{
	Inidle = 0,
	InBattle = 1,
	InRoom = 2,
	Invited = 3,
	Rejected = 4, 在线 = Inidle, 匹配中 = InBattle
}

/// <summary>
/// 主题
/// </summary>
public enum GameTheme
{
	/// <summary>
	/// 默认
	/// </summary>
	Default,
	/// <summary>
	/// 新年 --->已移除主题
	/// </summary>
	NewYear,
	/// <summary>
	/// 多人3v3模式
	/// </summary>
	Multi_3v3
}

public enum BaseGuideType{
	我要变强,
    我要金币 ,     
    我要英雄 ,       
    我要武器 ,      
    我要皮肤 ,      
    我看故事
}

//任务类型
[Serializable]
public enum ActiveEventTypeEnum
{
    NOTICE = 0,
    EXCITING = 1,
    DAILY = 2,
    TOTALRECHARGE = 3,
    BEGINNER = 4,
    RETURN = 5,
    EMail = 6,
	IMPORTANT = 7,
	ROLLMessage = 8,
    DISCOUNT = 9
}

[Serializable]
public enum ActiveActionEnum
{
	none = 0,
    logout = 1,
    relogin = 2,
    popup = 3,
    update = 4,
}

[Serializable]
public enum ActiveEventPropertyEnum
{
    NA = 0,
    news = 1,
    hot = 2,
    notice = 3,
    timelimit = 4,
    match = 5,
    selling = 6,
}

[Serializable]
public enum ActiveEventConditionEnum
{
    chargetimes = 0,
    chargefee = 1,
    onlinetime = 2,
    claimtimes = 3,
    logintime = 4,
    cupWins = 5,
    landlordWins = 6,
    bossWins = 7,
    pennonWins = 8,
    tugWins = 9,
    cuptier = 10,
    unlockheronum = 11,
    unlockweaponnum = 12,
    unlockskinnum = 13,
    diamondcostnum = 14,
    dropeggtimes = 15,
    killheronum = 16,
    costDiamond = 17,
    costCoin = 18,

    /// <summary>
    /// No member uses 19; the daily conditions start at 20.
    /// </summary>
    dailychargetimes = 20,
    dailychargefee = 21,
    dailydiamondcostnum = 22,

    cupTimes = 23,
    landlordTimes = 24,
    bossTimes = 25,
    pennonTimes = 26,
    tugTimes = 27,
    changeNickName = 28,
    friendBattle=29,
    free = 666
}

/// <summary>
/// Members count from 0 in order, so SLEEP is 5 here but 0 in BossStatus; map between them by name.
/// </summary>
public enum FightingCharacterStatus
{
    NOT_Start,      //未开始战斗
    SUPER,          //+
    NORMAL,         //-
    JUST_Revived,   //刚刚复活
    DEAD,           //死亡
    SLEEP,          //沉睡
    AWAKE,          //惊醒
    FIGHTING,       //游走
    CRAZY,          //壮烈
    BREAKING        //破防
}
public enum FightingGameStatus
{
    PRE_Start,  //还未开始
    CountDown,          //尝试开始
    Fighting,           //战斗中
    Finished,           //结束战斗
    PRE_Overtime,       //临近加时
    OVERTIME,           //处于加时阶段
    NONE = PRE_Start, None = PRE_Start, Wait = PRE_Start, Waiting = PRE_Start, WAITING = PRE_Start, WaitingForDraftPick = PRE_Start, ReadyToStart = PRE_Start, NonMultiple = PRE_Start, MULTIPLAYER_SINGLE = PRE_Start,
}

/// <summary>
/// 基础盒子
/// </summary>
public enum ChestRarity {
	Egg_A = 0,
	Egg_B = 1,
	Egg_C = 2,
	Egg_D = 3,
	Egg_E = 4,
    Egg_A_P = 5,
    Egg_A_J = 6,
    Egg_B_J = 7,
    Egg_C_J = 8
}

public enum CurrencyType {
	Coin = 0,
	Diamond = 1,
	HeroFragment = 2,
	WeaponFragment = 3,
    MONEY = 4,
    HeroOutlookFragment = 5
}

/// <summary>
/// 掉落品类型枚举
/// </summary>
public enum DropType
{
	/// <summary>
	/// Values are not in numeric order, and COIN is 0, so an unset DropType reads as COIN.
	/// </summary>
	HERO = 1000,    //1000开头
    WEAPON = 10000, //10000开头
    COIN = 0,
	HERO_OUTLOOK = 100000, //100000开头
	WEAPON_OUTLOOK = 1000000, //1000000开头
	DIAMOND = 1,
	EGG = 100,	        
    RandomEGG=900,//随机蛋类
    RandomHERO=11,//随机英雄
    RandomWEAPON=12,//随机武器
    RandomSKIN = 13, //随机皮肤

    EXP = 2,
	Activity = 3, SCROLL = COIN
}

public enum GamePlayType{
	/// <summary>
	/// Starts at 1, so an unset GamePlayType, which is 0, matches no member.
	/// </summary>
	LANDLORD = 1,
	BOSS = 2,
	ESCAPE = 3,
	PENNON = 4,
	TUG = 5,
	CAREER = 6,
	TRAINING = 7,
    RENBEVIA = 8
}

/// <summary>
/// Each run of three covers 1v1, 2v2 and 3v3 with consecutive values. Numbers differ from
/// BattleNameType, e.g. RENBEVIA_AI is 13 but Cup_AI is 3, so a cast between them does not map modes.
/// </summary>
public enum BattleType{
    //联赛自动匹配+好友手动匹配
    RENBEVIA_1V1 = 0,
    RENBEVIA_2V2 = 1,
    RENBEVIA_3V3 = 2,
    //联赛自动匹配+好友手动匹配
    ESCORT_1V1 = 3,
    ESCORT_2V2 = 4,
    ESCORT_3V3 = 5,
    //联赛自动匹配+好友手动匹配
    PENNON_1V1 = 6,
    PENNON_2V2 = 7,
    PENNON_3V3 = 8,

	BOSS = 9,
	SINGLEBOSS = 10,
	CAREER = 11,
	TRAINING = 12,
    //联赛人机对战
    RENBEVIA_AI = 13,
    //新竞技模式
    JJC_2v2 = 14,
    JJC_1v2 = 15
}
public enum BattleNameType
{
    Cup_1v1 = 0,
    Cup_2v2 = 1,
    Cup_3v3 = 2,
    Cup_AI = 3,

    Friend_1v1 = 4,
    Friend_2v2 = 5,
    Friend_3v3 = 6,

    Casual_Career = 7,
    Casual_Training = 8,
    Casual_BOSS_1P = 9,
    Casual_BOSS_2P = 10,

    Arena_Team_2v2 = 11,
    Arena_Landlords_1v2 = 12,
    Arena_1v1 = 13,
    Arena_Boss_1P = 14,
    Arena_Boss_2P = 15,

    Escape_ChickenDinner = 16,

    Tug_1v1 = 17,
    Tug_2v2 = 18,
    Tug_3v3 = 19,

    Pennon_1v1 = 20,
    Pennon_2v2 = 21,
    Pennon_3v3 = 22,
}

/// <summary>
/// Declared in level order, so 占旗 is 0 and 全杀 is 1.
/// </summary>
public enum CareerLevelType{
	占旗, // 第一关为占领旗
	全杀,	// 第二关为击杀
	BigBoss
}

public enum DamageType{
	bullet, // 子弹导致的伤害
	skill,	// 技能导致的伤害
	oilbucket	// 油桶造成的伤害
}

/// <summary>
/// None is 0, so an unset FireHandler reads as None.
/// </summary>
public enum FireHandler
{
	None,
	ManualControlling,
	AutoFiring
}

/// <summary>
/// Disconnected is 0, so an unset ConnectionState reads as Disconnected.
/// </summary>
public enum ConnectionState{
	Disconnected,
	Connecting,
	Connected,
	Disconnecting,
	InitializingApplication,
}

public enum FadeInOutStatus
{
	In,
	Out,
	InOut,
	In_OutAfterCollision,
	InAfterCollision,
	OutAfterCollision,
	InOutAfterCollision
}

public interface ICheckUid{
    void OnPlayerCheckUid();
    void OnPlayerCheckUidFailed();
}


public enum CheatAction
{
    Cheater = 0,
    Cheating = 1,
    SpeedHack = 2,
    Injection = 3,
    ReportRun = 4,
    ReportCheat=5
}

/// <summary>
/// 认证模式选项
/// </summary>
public enum AuthModeOption
{
    /// <summary>
    /// 重新连接获取Ticket认证
    /// </summary>
    Auth,
    /// <summary>
    /// 使用长轮询连接认证，断开连接
    /// </summary>
    AuthOnce,
    /// <summary>
    /// 使用长连接认证，不自动断开连接。
    /// </summary>
    AuthOnceWss
}

/// <summary>
/// No explicit values: each member is its position from 0, so adding one in the middle renumbers
/// those after it.
/// </summary>
public enum GameProductId
{
    Purchase_Egg_80,
    Purchase_Egg_130,
    Purchase_Egg_699,
    TigerMachine,          //抓娃娃
    GamePlay_2v1,
    RefreshRandomShop_Card, //卡牌刷新
    RefreshRandomShop_Skin, // 皮肤刷新
    PurchaseCoin, //60-钻石兑换
    Purchase_Skin_,//皮肤购买
    Purchase_Card_,			//武器和英雄购买
    Upgrade_Hero_, //英雄升级
    Upgarde_Weapon_,   //武器升级

    RentHeroWeapon_         //租英雄和武器
}

/// <summary>
/// BOSS战法师移动方式
/// </summary>
[Serializable]
public enum BossMoveType
{
    Run = 0,
    Jump = 1,
    Fly = 2, Rush = 3, MoveTo = Rush
}

/// <summary>
/// 自定义Button交互按钮类型
/// </summary>
public enum ButtonTypes {NotDefined, Previous, Next}


/// <summary>
/// 战斗结束方式
/// </summary>
public enum BattleFinishType
{
	normal,
	someonedisconnect
}

/// <summary>
/// Only 0 and 10 are defined; any other number cast to this enum matches no member.
/// </summary>
public enum EncryptionMode {
    PayloadEncryption = 0,
    DatagramEncryption = 10
}

public static class EncryptionDataParameters {
    public const byte Mode = 0;
    public const byte Secret1 = 1;
    public const byte Secret2 = 2;
}

/// <summary>
/// Same names as some FightingCharacterStatus members, but numbered from SLEEP = 0.
/// </summary>
public enum BossStatus
{
	SLEEP,
	AWAKE,
	FIGHTING,
	CRAZY,
	BREAKING,
	DEAD
}

public enum Gender{
	/// <summary>
	/// UNKNOW is 0, so an unset Gender reads as UNKNOW; MALE is 1 and FEMALE 2.
	/// </summary>
	UNKNOW = 0,
	MALE,
	FEMALE
}

/// <summary>
/// 文件类型
/// </summary>
public enum FileType{
	/// <summary>
	/// Only Common has a value; the rest follow in order, so Language is 2 and PurchaseText 8.
	/// </summary>
	Common = 0,     //common.txt
	HeroIntro,      //英雄基础介绍 HeroIntro.txt
    Language,       //语言version+number.txt
    WeaponIntro,    //武器
	IntroText, //介绍文本
	LevelText, //关卡说明
	AchievementText, // 成就
	ActiveEventText, // 活动
	PurchaseText //商城
}

public interface IReadMissionSummary{
	void OnMissionSummary_Success();
	bool OnMissionSummary_Failed();
}

public interface IUpdateBaseInfo{
	void OnUpdateBaseInfo_Success();
	bool OnUpdateBaseInfo_Failed();
}

public interface IReadUserArenaInfo
{
	void OnReadUserArenaInfo_Success();
	void OnReadUserArenaInfo_Failed();
}

public interface IStartUserSort
{
	void OnStartUserSort_Success();
    void OnStartUserSort_Failed();

}
public interface IReadUserSortInfo
{
	void OnReadUserSortInfo_Success();
    void OnReadUserSortInfo_Failed();
}
public interface IReadPlayerBaseInfo
{
	void OnReadPlayerBaseInfoSuccess(ReadUserBaseInfoDto baseinfo);
	void OnReadPlayerBaseInfoFailed();
    void OnMessageSendSuccess();
    void OnMessageSendFailed();
}

public interface IReadActivityInfo{
	void OnReadActivityInfo_Success();
	void OnReadActivityInfo_Failed();
}

public interface IPurchaseValidate{
	void OnPurchaseValideSuccess(PurchaseReturnDto purchaseinfo);
	void OnPurchaseValideFailed();
    void OnRequestPurchaseValideSuccess();
    void OnRequestPurchaseValideError();
}

public interface IReadPurchaseInfo{
	void OnReadPurchaseInfo(List<UserPurchaseDto> purchaseinfolist);
}
public interface IGetChatMessage{
    void OnGetChatMessage(UserInteractionDto dto,bool b_newmsg);
}
public interface IGetWorldChatMessage
{
    void OnGetWorldChatMessage(UserInteractionDto dto);
}
public interface IGetWorldChatMessageTip
{
    void OnGetWorldChatMessageTip(UserInteractionDto dto);
}
public interface IRegisterLogin	{
	void OnRegisterLoginSuccess(ActionEnum action,string result);
	void OnRegisterLoginFailed(ActionEnum action,int code);
	void OnSubscribeSuccess_InitialUserGamedata();
}

/// <summary>
/// No explicit values: Register is 0, Login 1, and each later member one more, so inserting or
/// moving a member renumbers all that follow.
/// </summary>
public enum ActionEnum
{
	/// <summary>
	/// 用户注册
	/// </summary>
    Register, 
	/// <summary>
	/// 用户登录
	/// </summary>
    Login, 
	ChkUun,

	/// <summary>
	/// 用户成就任务信息
	/// </summary>
	ReadMissionInfo, 
	WriteMissionInfo,

	/// <summary>
	/// 用户成就任务总表
	/// </summary>
	ReadMissionSummary,
	WriteMissionSummary,

	/// <summary>
	/// 用户成就信息
	/// </summary>
	ReadArchievementInfo,
	WriteArchievementInfo,

	/// <summary>
	/// 用户签到信息
	/// </summary>
	ReadClaimInfo, 
	WriteClaimInfo,

	/// <summary>
	/// 用户生涯模式战斗信息
	/// </summary>
	ReadCareerInfo, 
	WriteCareerInfo,

	ReadCupInfo,
	WriteCupInfo,
	
	ReadGamePlayInfo,
	WriteGamePlayInfo,

	/// <summary>
	/// 好友列表信息
	/// </summary>
	ReadFriendListInfo, 
	WriteFriendListInfo,
	ReadFriendListWithBaseInfo,


	/// <summary>
	/// 商店信息
	/// </summary>
    ReadUserShopInfo, 
	WriteUserShopInfo,

	/// <summary>
	/// 用户活动列表信息
	/// </summary>
	ReadActivityInfo,
	/// <summary>
	/// 写入新领取的活动信息
	/// </summary>
	WriteActivityEventsInfo,
	
	/// <summary>
	/// 广播消息
	/// </summary>
	BroadCastMsg,
	//推送个人消息结果
	PubPersonMsgRes,
	/// <summary>
	/// 玩家信息
	/// </summary>
	ReadBaseInfo,
	WriteBaseInfo,
	/// <summary>
	/// 玩家基本信息更改(昵称、头像等)
	/// </summary>
	UpdateBaseInfo,

	/// <summary>
	/// 英雄信息
	/// </summary>
    ReadHeroInfo, 
	WriteHeroInfo,
	/// <summary>
	/// 武器信息
	/// </summary>
	ReadWeaponInfo, 
	WriteWeaponInfo,
	/// <summary>
	/// 皮肤信息
	/// </summary>
	ReadSkinInfo, 
	WriteSkinInfo,

	//购买物品信息
	WriteUserPurchaseInfo,
	ReadUserPurchaseInfo,
    ReadUserPurchaseInternalInfo,
    WriteUserPurchaseInternalInfo,
	PayCallBack, //微信支付等有回调的
    IOSPayCallBack, 


    //作弊举报
	ReportCheat,
	//好友邀请
	FriendInvitation,



	//战斗竞技T
	BattleInvitation,
	UserSortStart,
	ReadUserSort,

	ReadUserArenaInfo,
	WriteUserArenaInfo,

    //用户评论
    WriteUserComments,
    ReadUserComments,

    //用户交互
    UserCommunication,
    UserEcho,

	//登出
	Logout,
    //世界聊天开通
    WorldChat,
    //device check the relogin logout
    DeviceLogout,
    GetPing
}
