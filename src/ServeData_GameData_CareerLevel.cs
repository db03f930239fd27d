/*
 * Describes career unlock state as a single ulcklvl marker plus a list of per-career entries. The
 * plain and Anti classes differ only in ulcklvl, which is int in one and ObscuredInt in the other.
 * Both hold lvl as List<CareerLevelDataBase>, whose careerid, unlocked and frgmget values are
 * plain ints and whose strget flags are a List<int>.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class ServeData_GameData_CareerLevel
{
    /// <summary>
    /// 注意这个值的意义，这个值在生涯班级界面待解锁班级可以领取的情况下取大于已解锁班级中的最大值。负责刷新待解锁班级领取状态
    /// |----------------------------------|----------------------------------|-|
    /// |............已解锁可领取................|..............待解锁可领取.........||
    /// |――――――――――――――――――011111111111111111111――――――――――――――――|2222222222222222222222222222222222|3|
    /// 
    /// </summary>
    //[0] 是 数据整数（锁定/解锁）/0=未解锁/1=已解锁 
    public int ulcklvl;

    public List<CareerLevelDataBase> lvl;
}

[System.Serializable]
public class ServeData_AntiGameData_CareerLevel
{
    /// <summary>
    /// 注意这个值的意义，这个值在生涯班级界面待解锁班级可以领取的情况下取大于已解锁班级中的最大值。负责刷新待解锁班级领取状态
    /// |----------------------------------|----------------------------------|-|
    /// |............已解锁可领取................|..............待解锁可领取.........||
    /// |――――――――――――――――――011111111111111111111――――――――――――――――|2222222222222222222222222222222222|3|
    /// 
    /// </summary>
    //[0] 是 数据整数（锁定/解锁）/0=未解锁/1=已解锁 
    public ObscuredInt ulcklvl;

    public List<CareerLevelDataBase> lvl;
}

/// <summary>
/// Shared element type for lvl in both outer classes, so a change to its fields affects the plain
/// and obscured forms alike.
/// </summary>
[System.Serializable]
public class CareerLevelDataBase
{
    //[0] 是 数据整数（生涯内部ID） 
    public int careerid;

    //[0] 是 数据整数（状态）/0 = 未解锁/1 = 已解锁   
    public int unlocked;

    //[0] 是 数据整数（获得碎片数量） 
    public int frgmget;

    //[0] 是 数据数组（已领取档次状态）/下标顺序/1=已经领取 
    public List<int> strget;
}
