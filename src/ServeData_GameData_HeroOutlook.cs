using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 服务器的英雄外观数据
/// </summary>
[System.Serializable]
public class ServeData_GameData_HeroOutlook
{
    /// <summary>
    /// 当前英雄外观数据,存储的英雄index与服务器保持一致。
    /// </summary>
    public List<CurrentOutlookInfo> hOInf;
}

/// <summary>
/// 反作弊的英雄外观数据
/// </summary>
public class AntiCurrentInfo_HeroOutlook
{
    /// <summary>
    /// 当前英雄数据,存储的英雄index与服务器保持一致。
    /// </summary>
    public  List<AntiCurrentOutlookInfo> hOInf;
}
