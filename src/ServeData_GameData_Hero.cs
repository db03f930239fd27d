using System.Collections.Generic;

/// <summary>
/// 服务器的英雄数据
/// </summary>
[System.Serializable]
public class ServeData_GameData_Hero
{
    /// <summary>
    /// 当前英雄数据,存储的英雄index与服务器保持一致。
    /// </summary>
    public List<CurrentInfo> hInfo;
}

/// <summary>
/// 反作弊的英雄数据
/// </summary>
public class AntiCurrentInfo_Hero
{
    /// <summary>
    /// 当前英雄数据,存储的英雄index与服务器保持一致。
    /// </summary>
    public List<AntiCurrentInfo> hInfo;

}

/// <summary>
/// 服务器的武器数据
/// </summary>
[System.Serializable]
public class ServeData_GameData_Weapon
{
    /// <summary>
    /// 当前武器数据
    /// </summary>
    public List<CurrentInfo> wInfo;
}
