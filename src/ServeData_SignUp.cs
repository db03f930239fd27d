using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 服务器的签到数据
/// </summary>
[System.Serializable]
public class ServeData_SignUp
{
    /// <summary>
    /// 已签到天数/距离 上一次签到后(int)1.5天，即1天后。
    /// </summary>
    public int days;
    /// <summary>
    /// 上一次签到时间
    /// </summary>
    public string date;
    /// <summary>
    /// 是否已签到
    /// </summary>
    public int got;

    /// <summary>
    /// 玩家定义的特殊签到配置id，与配置表Data中的Id参数对应
    /// </summary>
    public int freeId;
    /// <summary>
    /// 当前自由签到礼包是否已被获得
    /// </summary>
    public int frskngot;
    /// <summary>
    /// Sign-in entries. Each id pairs with the num for that configured day.
    /// </summary>
    public List<SignUpData> sign;

}



/// <summary>
/// One configured sign-in day. id and num belong together and must not be split.
/// </summary>
[System.Serializable]
public class SignUpData
{
    //id和num由一一对应的，是配置表上第几天的签到即为num数量。
    public int id;

    /// <summary>
    /// Amount granted for this day, taken from the config row for id.
    /// </summary>
    public int num;
}

/// <summary>
/// Obscured claim summary. It mirrors NormalizedUserClaimInfo field for field, so the two must
/// change together.
/// </summary>
[System.Serializable]
public class AntiUserClaimInfo
{
    /// <summary>
    /// 玩家定义的特殊签到配置id，与its_reward_item 表Data中的Id参数对应
    /// </summary>
    public ObscuredInt freeId;
    /// <summary>
    /// 已领取奖励次数,重置
    /// </summary>
    public ObscuredInt days;
    /// <summary>
    /// 距离 上一次签到后(int)该不该给奖励
    /// </summary>
    public ObscuredInt deltaDaysFromFirstSign;
    /// <summary>
    /// 是否已领取
    /// </summary>
    public ObscuredInt got;

    /// <summary>
    /// Claim records. Each rewardstatus is 0 (unclaimed) or 1 (claimed).
    /// </summary>
    public List<AntiUserClaimDto> claims;
}

[System.Serializable]
public class AntiUserClaimDto
{
    /// <summary>
    /// 领取记录Id
    /// </summary>
    public ObscuredInt claimid;
    /// <summary>
    /// 奖励物品表Id
    /// </summary>
    public ObscuredInt rewardid;
    /// <summary>
    /// 奖励数量
    /// </summary>
    public ObscuredInt rewardnum;
    /// <summary>
    /// 领取状态：0未领取，1已领取
    /// </summary>
    public ObscuredInt rewardstatus;
    /// <summary>
    /// 领取日[年 * 1000 + 天]如当前2023 - 300   2023*1000 + 300共[2023300]
    /// </summary>
    public ObscuredInt claimdayofyear;
}

/// <summary>
/// Plain counterpart of AntiUserClaimInfo, with matching names and order.
/// </summary>
[System.Serializable]
public class NormalizedUserClaimInfo
{
    /// <summary>
    /// 玩家定义的特殊签到配置id，与its_reward_item 表Data中的Id参数对应
    /// </summary>
    public int freeId;
    /// <summary>
    /// 已领取奖励次数,重置
    /// </summary>
    public int days;
    /// <summary>
    /// 距离 上一次签到后(int)该不该给奖励
    /// </summary>
    public int deltaDaysFromFirstSign;
    /// <summary>
    /// 是否已领取
    /// </summary>
    public int got;

    public List<NormalizedUserClaimDto> claims;
}

[System.Serializable]
public class NormalizedUserClaimDto
{
    /// <summary>
    /// 领取记录Id
    /// </summary>
    public int claimid;
    /// <summary>
    /// 奖励物品表Id
    /// </summary>
    public int rewardid;
    /// <summary>
    /// 奖励数量
    /// </summary>
    public int rewardnum;
    /// <summary>
    /// 领取状态：0未领取，1已领取
    /// </summary>
    public int rewardstatus;
    /// <summary>
    /// 领取日[年 * 1000 + 天]如当前2023 - 300   2023*1000 + 300共[2023300]
    /// </summary>
    public int claimdayofyear;
}

/// <summary>
/// Obscured sign-in state. It also carries deltaDaysFromFirstSign, which the plain ServeData_SignUp
/// lacks, so a plain-to-obscured copy leaves it at its default.
/// </summary>
[System.Serializable]
public class ServeData_AntiSignUp
{
    /// <summary>
    /// 已签到天数/距离 上一次签到后(int)1.5天，即1天后。
    /// </summary>
    public ObscuredInt days;
    /// <summary>
    /// 上一次签到时间
    /// </summary>
    public ObscuredString date;
    /// <summary>
    /// 是否已签到
    /// </summary>
    public ObscuredInt got;

    /// <summary>
    /// 玩家定义的特殊签到配置id，与配置表Data中的Id参数对应
    /// </summary>
    public ObscuredInt freeId;
    /// <summary>
    /// 当前自由签到礼包是否已被获得
    /// </summary>
    public ObscuredInt frskngot;
    /// <summary>
    /// sign stays as plain SignUpData and is not obscured.
    /// </summary>
    public  List<SignUpData> sign;

    /// <summary>
    /// 距离 上一次签到后(int)该不该给奖励
    /// </summary>
    public ObscuredInt deltaDaysFromFirstSign;
}
