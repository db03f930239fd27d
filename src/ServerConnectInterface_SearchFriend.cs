/// <summary>
/// Friend search callbacks: one when a friend is found, one on failure.
/// </summary>
public interface ServerConnectInterface_SearchFriend{
	void OnSearchedFriend();
	void OnSearchedFriendFailed();
}
