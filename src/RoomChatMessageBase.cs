/*
 * Serializable record of one room chat message: its sender, text and send time.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using Newtonsoft.Json;

[System.Serializable]
public class RoomChatMessageBase
{
    public string sender;
    public string message;
    public string sendtime;
}
