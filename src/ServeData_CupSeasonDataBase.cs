/*
 * Carries thirteen season fields twice, once as plain int and long values and once as ObscuredInt
 * and ObscuredLong with identical names and order. Obscured types keep their value encoded in
 * memory and convert implicitly, so values can be assigned field by field between the two classes.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class ServeData_CupSeasonDataBase
{
    public int seasonid;
    public int maxcuptier;
    public int btlnum;
    public int winnum;
    public int fvrthero;
    public int fvrtwp;
    public int skingot;
    public int dmndgot;
    public int sttlmtch;
    public int doublecardnum;
    public int triplecardnum;
    public int crrtmultiple;
    public long endtimestamp;

}
[Serializable]
public class ServeData_AntiCupSeasonDataBase
{
    public ObscuredInt seasonid;
    public ObscuredInt maxcuptier;
    public ObscuredInt btlnum;
    public ObscuredInt winnum;
    public ObscuredInt fvrthero;
    public ObscuredInt fvrtwp;
    public ObscuredInt skingot;
    public ObscuredInt dmndgot;
    public ObscuredInt sttlmtch;
    public ObscuredInt doublecardnum;
    public ObscuredInt triplecardnum;

    public ObscuredInt crrtmultiple;

    public ObscuredLong endtimestamp;
}
