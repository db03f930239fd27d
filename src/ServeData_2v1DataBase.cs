/*
 * Holds one record in two forms: ServeData_2v1DataBase with plain int and long fields, and
 * ServeData_Anti2v1DataBase with the same eight names as ObscuredInt and ObscuredLong, which keep
 * their values encoded in memory.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;

[Serializable]
public class ServeData_2v1DataBase
{
    public int dayid;
    public int btlnum;
    public int winnum;
    public int robnum;
    
    public int doublecardnum;
    public int triplecardnum;
    public int crrtmultiple;
    public long endtimestamp;
}
[Serializable]
public class ServeData_Anti2v1DataBase
{
    public ObscuredInt dayid;
    public ObscuredInt btlnum;
    public ObscuredInt winnum;
    public ObscuredInt robnum;
    
    public ObscuredInt doublecardnum;
    public ObscuredInt triplecardnum;

    public ObscuredInt crrtmultiple;

    public ObscuredLong endtimestamp;
}
