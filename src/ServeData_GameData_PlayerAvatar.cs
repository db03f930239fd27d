/*
 * Wraps avatar unlock flags in a list where each element holds one lckd value: a plain int in
 * PlayerAvatarInfoBase and an ObscuredInt in AntiPlayerAvatarInfoBase. Each outer class carries
 * its matching element type.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


[System.Serializable]
public class ServeData_GameData_PlayerAvatar
{
    public List<PlayerAvatarInfoBase> ava;
}

[System.Serializable]
public class ServeData_AntiGameData_PlayerAvatar
{
    public List<AntiPlayerAvatarInfoBase> ava;
}

[System.Serializable]
public class PlayerAvatarInfoBase
{
    /// <summary>
    /// [0]  整数（0=未解锁,1=已解锁）
    /// </summary>
    public int lckd;

}

[System.Serializable]
public class AntiPlayerAvatarInfoBase
{
    /// <summary>
    /// [0]  整数（0=未解锁,1=已解锁）
    /// </summary>
    public ObscuredInt lckd;

}
