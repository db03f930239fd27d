/*
 * Plain data records for rooms, chat messages and upgrade values, with public fields and no
 * methods; the Serializable ones can be stored by Unity and edited in the inspector.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class RoomDataBase
{
    public string roomname;
    public string roomowneruun;
    public string roomowneruid;
}

public class ChatMessageBase
{
    public string senderuid;
    public string sendername;
    public string senderdeviceid;

    public string receiveruid;
    public string receivername;
    public string receiverdeviceid;
    public string message;
    public float cellSize;
}

[System.Serializable]
public class Upgrade
{
    /// <summary>
    /// Obscured types keep the value masked in memory, which makes cost and fragment counts harder
    /// to edit directly.
    /// </summary>
    public ObscuredInt cost;
    public ObscuredInt fragmentNum;
}

[System.Serializable]
public class CharacterUpgrade
{
    public ObscuredFloat HP;
    public ObscuredFloat MoveSpeed;
    public ObscuredInt SkillBasePoint;
}
