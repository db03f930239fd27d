using System.Collections.Generic;

/// <summary>
/// The uids of the player's friends (Read/WriteFriendListInfoRsp).
/// </summary>
[System.Serializable]
public class UserFriendDto
{
    public List<string> frienduidlist;
}
