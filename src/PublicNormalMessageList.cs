using System.Collections.Generic;

/// <summary>
/// The public messages kept for this platform.
/// </summary>
[System.Serializable]
public class PublicNormalMessageList
{
    public List<MessageNewBase> msgList;
}
