using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Plain daily event reward state. When dayid equals today's day id, today's gift was already
/// given.
/// </summary>
[System.Serializable]
public class ServeData_EventRewardBase
{
    /// <summary>
    /// 是否已领取
    /// </summary>
    public int got;
    /// <summary>
    /// 领取日期，如果今天已赠送过当天日期会和dayid一致。
    /// </summary>
    public int dayid;
}

/// <summary>
/// Obscured copy of ServeData_EventRewardBase, with the same fields.
/// </summary>
[System.Serializable]
public class ServeData_AntiEventRewardBase
{
    /// <summary>
    /// 是否已领取
    /// </summary>
    public ObscuredInt got;
    /// <summary>
    /// 领取日期，如果今天已赠送过当天日期会和dayid一致。
    /// </summary>
    public ObscuredInt dayid;
}
