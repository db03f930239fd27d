/*
 * Stores nine fields as a plain record and as an obscured twin with the same names and order. Each
 * int maps to ObscuredInt, and endtimestamp, the only long, maps to ObscuredLong, which keeps its
 * value encoded in memory.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class ServeData_UserGameplaydata
{
    public int playdayid;
    public int btlnum;
    public int winnum;
    public int continuelosenum;
    public int crrttier;
    public int doublecardnum;
    public int triplecardnum;
    public int crrtmultiple;
    public long endtimestamp;
}
[Serializable]
public class ServeData_AntiUserGameplaydata
{
    public ObscuredInt playdayid;
    public ObscuredInt btlnum;
    public ObscuredInt winnum;
    public ObscuredInt continuelosenum;
    public ObscuredInt crrttier;
    public ObscuredInt doublecardnum;
    public ObscuredInt triplecardnum;

    public ObscuredInt crrtmultiple;

    public ObscuredLong endtimestamp;
}
