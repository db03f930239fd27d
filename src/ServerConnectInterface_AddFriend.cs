/// <summary>
/// Friend request callbacks: success carries a result string, failure carries nothing.
/// </summary>
public interface ServerConnectInterface_AddFriend{
	void OnSendAskRequest(string result);
	void OnAskRequestFriendFailed();
}
