/*
 * Keeps the current battle's records in a shared static list and persists them to PlayerPrefs as
 * one JSON string per record plus a count. GetMustInfo or GetBattleRecord loads them,
 * SetBattleRecord saves them, and DeleteBattleRecord removes the keys.
 */
using System.Collections.Generic;
using UnityEngine;

///<summary>
///每场战斗的战斗记录	战斗结束重置
///</summary>
public class BattleRecordSingleton {

    //每场战斗的战斗记录	战斗结束重置
    public static List<BattleRecordBase> battleRecords = new List<BattleRecordBase>();

    //保存battleRecords得信息
    public static void SetBattleRecord() {
        // GetBattleRecord relies on this count to know how many indexed keys to read; with three
        // records the keys are battleRecords_0 to battleRecords_2.
        PlayerPrefs.SetInt("battleRecordNum", battleRecords.Count);
        for (int i = 0; i < battleRecords.Count; i++) {
            string strRecords=JsonUtility.ToJson(battleRecords[i]);
            PlayerPrefs.SetString("battleRecords_"+i.ToString(),strRecords);
        }
    }

    //获取battleRecords得信息
    public static void GetBattleRecord() {
        int num=PlayerPrefs.GetInt("battleRecordNum");
        // A new list replaces the old one, so any unsaved in-memory records are discarded; a
        // missing count reads as 0 and leaves the list empty.
        battleRecords = new List<BattleRecordBase>();
        if (num != 0) {
            for (int i = 0; i < num; i++) {
                string strRecords=PlayerPrefs.GetString("battleRecords_"+i.ToString());
                BattleRecordBase battleRecordBase=JsonUtility.FromJson<BattleRecordBase>(strRecords);
                battleRecords.Add(battleRecordBase);
            }
        }
    }

    //删除battleRecords得信息
    public static void DeleteBattleRecord() {
        PlayerPrefs.DeleteKey("battleRecordNum");
        // Only indices of the list currently in memory are removed, so keys beyond its count stay
        // stored.
        for (int i = 0; i < battleRecords.Count; i++) {
            string strRecords = JsonUtility.ToJson(battleRecords[i]);
            PlayerPrefs.DeleteKey("battleRecords_" + i.ToString());
        }
    }
    

    public static void GetMustInfo() {
        GetBattleRecord();
    }
}
