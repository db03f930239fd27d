using UnityEngine.UI;

/// <summary>
/// Cheat page of the friend list: the friend uids and their base info.
/// </summary>
[System.Serializable]
public class CheatUIFriendCell
{
	public InputField input_friendUidList;
	public Text txt_FriendBaseInfo;
}
