/// <summary>
/// ServerConnectManager keeps a listener of this kind (serverlistener_friendlist) but calls nothing on it.
/// </summary>
public interface ServerConnectInterface_FriendList{
}
