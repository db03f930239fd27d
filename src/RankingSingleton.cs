/*
 * Caches ranking data in static fields and persists the four arena anti-ranking lists to
 * ObscuredPrefs as JsonUtility JSON, each under a key equal to its field name. Each Set writes the
 * current field, each Get replaces the field only when stored text exists, and GetMustInfo loads
 * all four. The Serializable classes below are the shapes ranking data is held in, with string
 * fields for the plain lists and ObscuredInt fields for the cached anti lists.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class RankingSingleton
{
    /// <summary>
    /// Values are fixed explicitly, so reordering members does not change them.
    /// </summary>
    public enum RankType { JJC_1v2 = 1, JJC_2v2 = 2, JJC_BOSS = 3, JJC_1v1 = 4 }
    public static List<ServeData_PlayerBase> myRankingList;
    public static RankingListBase worldRankingList = null;
    public static RankingListBase friendRankingList = null;

    public static PlayerBaseInfoBase getUserBaseInfoList = null;

    public static AntiJJCRankingBase antiRanking_JJC2v2 = null;
    public static AntiJJCRankingBase antiRanking_JJC1v2 = null;
    public static AntiJJCRankingBase antiRanking_JJC1v1 = null;
    public static AntiJJCRankingBase antiRanking_JJCBoss = null;

    public static void SetAntiRankingJJC2v2()
    {
        string data = JsonUtility.ToJson(antiRanking_JJC2v2);
        ObscuredPrefs.SetString("antiRanking_JJC2v2", data);
    }

    public static void GetAntiRankingJJC2v2()
    {
        string data = ObscuredPrefs.GetString("antiRanking_JJC2v2");
        // With nothing stored the field keeps its current value, which may still be null; the
        // other three Get methods behave the same.
        if (!string.IsNullOrEmpty(data))
        {
            antiRanking_JJC2v2 = JsonUtility.FromJson<AntiJJCRankingBase>(data);
        }
    }

    public static void SetAntiRankingJJC1v2()
    {
        string data = JsonUtility.ToJson(antiRanking_JJC1v2);
        ObscuredPrefs.SetString("antiRanking_JJC1v2", data);
    }

    public static void GetAntiRankingJJC1v2()
    {
        string data = ObscuredPrefs.GetString("antiRanking_JJC1v2");
        if (!string.IsNullOrEmpty(data))
        {
            antiRanking_JJC1v2 = JsonUtility.FromJson<AntiJJCRankingBase>(data);
        }
    }

    public static void SetAntiRankingJJC1v1()
    {
        string data = JsonUtility.ToJson(antiRanking_JJC1v1);
        ObscuredPrefs.SetString("antiRanking_JJC1v1", data);
    }

    public static void GetAntiRankingJJC1v1()
    {
        string data = ObscuredPrefs.GetString("antiRanking_JJC1v1");
        if (!string.IsNullOrEmpty(data))
        {
            antiRanking_JJC1v1 = JsonUtility.FromJson<AntiJJCRankingBase>(data);
        }
    }

    public static void SetAntiRankingJJCBoss()
    {
        string data = JsonUtility.ToJson(antiRanking_JJCBoss);
        ObscuredPrefs.SetString("antiRanking_JJCBoss", data);
    }

    public static void GetAntiRankingJJCBoss()
    {
        string data = ObscuredPrefs.GetString("antiRanking_JJCBoss");
        if (!string.IsNullOrEmpty(data))
        {
            antiRanking_JJCBoss = JsonUtility.FromJson<AntiJJCRankingBase>(data);
        }
    }

    /// <summary>
    /// Call before reading the anti-ranking fields so they hold the saved lists rather than
    /// whatever was assigned before.
    /// </summary>
    public static void GetMustInfo()
    {
        GetAntiRankingJJC1v2();
        GetAntiRankingJJC2v2();
        GetAntiRankingJJC1v1();
        GetAntiRankingJJCBoss();
    }
}  

[Serializable]
public class PlayerBaseInfoBase
{
    public List<ServeData_PlayerBase> baseinfolist;
}

[Serializable]
public class RankingListBase
{
    public List<ServeData_PlayerBase> list;
}

[Serializable]
public class JJCRankingData
{
    public List<RankingPlayerData> list;
}

[Serializable]
public class RankingPlayerData
{
    /// <summary>
    /// Every stat is carried as a string, so numeric use needs parsing.
    /// </summary>
    public string uid;
    public string uun;
    public string aid;
    public string win;
    public string lose;
    public string tie;
    public string kill;
    public string death;
    public string suicide;
    public string num;

    public string type;
    public string grade;
    public string rankSeqId;
}

[Serializable]
public class JJCRankingBase
{
    public List<RankingPlayerBase> list;
}

[Serializable]
public class RankingPlayerBase
{
    public string uid;
    public string uun;

    public string type;
    public string grade;
    public string rankSeqId;

    public string win;
    public string lose;
    public string tie;
    public string kill;
    public string death;
    public string suicide;
    public string num;
    public string aid;

    public string ply;
}

[Serializable]
public class AntiJJCRankingBase
{
    public List<AntiRankingPlayerBase> list;
}

[Serializable]
public class AntiRankingPlayerBase
{
    /// <summary>
    /// ObscuredInt and ObscuredLong are the anti-cheat library's in-memory encrypted types and
    /// convert implicitly to int and long.
    /// </summary>
    public ObscuredInt rankid;
    public ObscuredLong uid;
    public string uun;

    public ObscuredInt aid;
    public ObscuredInt win;
    public ObscuredInt lose;
    public ObscuredInt tie;
    public ObscuredInt kill;
    public ObscuredInt death;
    public ObscuredInt suicide;
    public ObscuredInt num;
    public ObscuredInt score;

    public ObscuredInt ply;
}

[Serializable]
public class JJCRankingPlayerBase
{
    /// <summary>
    /// Plain-int counterpart of AntiJJCRankingPlayerBase, with an added key string.
    /// </summary>
    public int uid;
    public int win;
    public int lose;
    public int tie;
    public int kill;
    public int death;
    public int suicide;
    public int num;
    public string key;
}

[Serializable]
public class AntiJJCRankingPlayerBase
{
    public ObscuredInt uid;
    public ObscuredInt win;
    public ObscuredInt lose;
    public ObscuredInt tie;
    public ObscuredInt kill;
    public ObscuredInt death;
    public ObscuredInt suicide;
    public ObscuredInt num;
}
