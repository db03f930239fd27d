/// <summary>
/// Title, text and extra of a public message. For the email message, extra holds contact numbers
/// separated by commas; for the important one, "T2v2..." or the newest version.
/// </summary>
[System.Serializable]
public class MessageContentBase
{
    public string title;
    public string content;
    public string extra;
}
