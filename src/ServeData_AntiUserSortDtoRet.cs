using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

/// <summary>
/// Leaderboard entry. Only sortdate, m_rank and the value counters are obscured; uid, groupid and
/// sequenceid stay plain.
/// </summary>
[Serializable]
public class ServeData_AntiUserSortDtoRet
{
    /// <summary>
    /// USER_ID
    /// </summary>
    public long uid;

    /// <summary>
    /// Obscured, unlike groupid and sequenceid next to it.
    /// </summary>
    public ObscuredInt sortdate;

    public int groupid;

    public int sequenceid;

    /// <summary>
    /// Rank position within the group, stored obscured.
    /// </summary>
    public ObscuredInt m_rank;

    /// <summary>
    /// Per-player details and counters for this entry.
    /// </summary>
    public ServeData_AntiUserSortValueDto value;
}



/// <summary>
/// deviceid, nickname, avatarid and countdowntimer are plain. countdowntimer is in minutes.
/// rewardsstatus moves 0, then 1 when the bar is full, then 2 once claimed.
/// </summary>
[Serializable]
public class ServeData_AntiUserSortValueDto
{
    /// <summary>
    /// USER_BASICINFO自己玩家的设备ID
    /// </summary>
    public string deviceid;

    /// <summary>
    /// USER_BASICINFO自己玩家的昵称	
    /// </summary>
    public string nickname;

    /// <summary>
    /// USER_BASICINFO自己玩家的头像ID
    /// </summary>
    public int avatarid;
    /// <summary>
    /// 竞技场倒数计时器（单位分钟）
    /// </summary>
    public long countdowntimer;

    /// <summary>
    /// 对局次数
    /// </summary>
    public ObscuredInt battletimes;

    /// <summary>
    /// 胜利次数
    /// </summary>
    public ObscuredInt wintimes;

    /// <summary>
    /// 击杀次数
    /// </summary>
    public ObscuredInt killherotimes;
    /// <summary>
    /// 助攻次数
    /// </summary>
    public ObscuredInt assistanttimes;
    /// <summary>
    /// 死亡次数
    /// </summary>
    public ObscuredInt diedtimes;

    /// <summary>
    /// 占旗次数
    /// </summary>
    public ObscuredInt winflagtimes;

    /// <summary>
    /// 领取状态(0默认，待进度条满时领取状态1，已领取状态2)
    /// </summary>
    public ObscuredInt rewardsstatus;

    /// <summary>
    /// 竞技场段位Id
    /// </summary>
    public ObscuredInt arenatier;
}
