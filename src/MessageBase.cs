/// <summary>
/// A public message read with JsonUtility (important and email messages). b_ForbitContine blocks
/// the login.
/// </summary>
[System.Serializable]
public class MessageBase
{
    public MessageContentBase msgContent;
    public bool b_ForbitContine;
}
