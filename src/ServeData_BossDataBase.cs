/*
 * Pairs a plain serializable record with an obscured twin that declares the same eight fields in
 * the same order, with each int becoming ObscuredInt and the long endtimestamp becoming
 * ObscuredLong, both of which convert implicitly to and from plain values.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class ServeData_BossDataBase 
{
    public int dayid;
    public int btlnum;
    public int losenum;
    public int crrttier;
    
    public int doublecardnum;
    public int triplecardnum;
    public int crrtmultiple;
    public long endtimestamp;
}
[Serializable]
public class ServeData_AntiBossDataBase
{
    public ObscuredInt dayid;
    public ObscuredInt btlnum;
    public ObscuredInt losenum;
    public ObscuredInt crrttier;
    
    public ObscuredInt doublecardnum;
    public ObscuredInt triplecardnum;

    public ObscuredInt crrtmultiple;

    public ObscuredLong endtimestamp;
}
