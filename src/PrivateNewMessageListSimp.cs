using System.Collections.Generic;

/// <summary>
/// The short copies of the public messages other than the gate message.
/// </summary>
[System.Serializable]
public class PrivateNewMessageListSimp
{
    public List<MessageNewBaseSimp> msgList;
}
