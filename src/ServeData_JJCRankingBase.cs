using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// Plain ranked-statistics record. Each field pairs by name with ServeData_AntiJJCRankingBase, so
/// renaming or adding a field here needs the same change there. win, lose, tie and num are counted
/// within the same pool, so num should equal win + lose + tie for that pool. type takes only 1 or 2
/// as listed.
/// </summary>
[System.Serializable]
public class ServeData_JJCRankingBase 
{
    /// <summary>
    /// [0]  排位数据内部ID
    /// </summary>
    public int rkid;


    /// <summary>
    /// [0]  赢局对局数量（在指定 POOL 计算）
    /// </summary>
    public int win;


    /// <summary>
    /// [0]  输局对局数量（在指定 POOL 计算）
    /// </summary>
    public int lose;


    /// <summary>
    /// [0]  平局对局数量（在指定 POOL 计算）
    /// </summary>
    public int tie;


    /// <summary>
    /// [0]  击败敌对英雄数量	
    /// </summary>
    public int kill;


    /// <summary>
    /// [0]  死亡场次数
    /// </summary>
    public int death;

    /// <summary>
    /// [0]  自杀场次数
    /// </summary>
    public int suicide;


    /// <summary>
    /// [0]  当前对局总次数（在指定 POOL 计算）
    /// </summary>
    public int num;


    /// <summary>
    /// [0]  本次对局获得的少年碎片数量
    /// </summary>
    public int got;


    /// <summary>
    /// [0]  段位rank_tier表
    /// </summary>
    public int tierId;

    /// <summary>
    /// [0]  队伍归属参数枚举
    /// 1，个人赛
    /// 2，竞技场
    /// </summary>
    public int type;

    /// <summary>
    /// [0]  是否开通
    /// </summary>
    public int open;

    /// <summary>
    /// [0]  开通魔卡获赠体力
    /// </summary>
    public int stmp;

    /// <summary>
    /// [0]  恢复体力上限
    /// </summary>
    public int rfstm;

    /// <summary>
    /// [0]  经典排位历史最高段位ID
    /// </summary>
    public int maxtier;

    /// <summary>
    /// [0]  超1%选手对局段位门槛
    /// </summary>
    public int mtkt;

}

/// <summary>
/// Tamper-protected copy of ServeData_JJCRankingBase. Every field is an ObscuredInt, so values are
/// held encoded in memory and still read and write as ints. Keep the field list identical to the
/// plain record.
/// </summary>
[System.Serializable]
public class ServeData_AntiJJCRankingBase
{
    /// <summary>
    /// [0]  排位数据内部ID
    /// </summary>
    public ObscuredInt rkid;


    /// <summary>
    /// [0]  赢局对局数量（在指定 POOL 计算）
    /// </summary>
    public ObscuredInt win;


    /// <summary>
    /// [0]  输局对局数量（在指定 POOL 计算）
    /// </summary>
    public ObscuredInt lose;


    /// <summary>
    /// [0]  平局对局数量（在指定 POOL 计算）
    /// </summary>
    public ObscuredInt tie;


    /// <summary>
    /// [0]  击败敌对英雄数量	
    /// </summary>
    public ObscuredInt kill;


    /// <summary>
    /// [0]  死亡场次数
    /// </summary>
    public ObscuredInt death;

    /// <summary>
    /// [0]  自杀场次数
    /// </summary>
    public ObscuredInt suicide;


    /// <summary>
    /// [0]  当前对局总次数（在指定 POOL 计算）
    /// </summary>
    public ObscuredInt num;


    /// <summary>
    /// [0]  本次对局获得的少年碎片数量
    /// </summary>
    public ObscuredInt got;


    /// <summary>
    /// [0]  段位rank_tier表
    /// </summary>
    public ObscuredInt tierId;

    /// <summary>
    /// [0]  队伍归属参数枚举
    /// 1，个人赛
    /// 2，竞技场
    /// </summary>
    public ObscuredInt type;

    /// <summary>
    /// [0]  是否开通
    /// </summary>
    public ObscuredInt open;

    /// <summary>
    /// [0]  开通魔卡获赠体力
    /// </summary>
    public ObscuredInt stmp;

    /// <summary>
    /// [0]  恢复体力上限
    /// </summary>
    public ObscuredInt rfstm;

    /// <summary>
    /// [0]  经典排位历史最高段位ID
    /// </summary>
    public ObscuredInt maxtier;

    /// <summary>
    /// [0]  超1%选手对局段位门槛
    /// </summary>
    public ObscuredInt mtkt;

}
