/// <summary>
/// A message between players (chat, echo, invitation, world chat, logout notice), carried as the
/// content of an RMQ push. uid, deviceid and nickname are the sender's; aid is the sender's
/// avatar id.
/// </summary>
[System.Serializable]
public class UserInteractionDto
{
    public long uid;
    public string deviceid;
    public string nickname;
    public int aid;
    public int cuptier;
    public int battlenametype;
    public string content;
    public string subcontent;
}
