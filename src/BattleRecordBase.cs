using System.Collections.Generic;

/// <summary>
/// One finished match in BattleRecordSingleton.battleRecords, kept in PlayerPrefs as JSON
/// (battleRecords_0, battleRecords_1, ...).
/// </summary>
[System.Serializable]
public class BattleRecordBase
{
    public List<MultiplePlayerStatusBase> friendinfo;
    public List<MultiplePlayerStatusBase> enemyinfo;
    /// <summary>
    /// GameTimeSingleton.now() at the end of the match, as text.
    /// </summary>
    public string battleTimeValue;
    public GamePlayBase gamePlay;
    public int deltaCupNum;
    public bool b_Win;
    public bool b_FriendBattle;
    public int getStarNum;
}
