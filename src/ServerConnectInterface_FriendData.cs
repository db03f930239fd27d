/// <summary>
/// Callbacks for friend data arriving, one friend or all; there is no failure callback.
/// </summary>
public interface ServerConnectInterface_FriendData{
	void OnGetSingleFriendData();
	void OnGetAllFriendData();
}
