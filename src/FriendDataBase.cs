/// <summary>
/// One friend in SocialSingleton._friendList: the friend's base data and what the chat and
/// battle lists show about them. b_online and friendstatus are set from chat presence messages.
/// </summary>
[System.Serializable]
public class FriendDataBase
{
    public ServeData_PlayerBase friendBaseData;
    public FriendStatusEnum friendstatus;
    /// <summary>
    /// An unread chat message is waiting.
    /// </summary>
    public bool b_newMsg;
    public bool b_online;
}
