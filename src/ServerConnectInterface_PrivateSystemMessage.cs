/// <summary>
/// Private message callbacks: messages found, none found, or THEPrivateMessage received.
/// </summary>
public interface ServerConnectInterface_PrivateSystemMessage{
	void OnGetPrivateSystemMessage();
	void NoPrivateSystemMessage();
	void OnGetTHEPrivateMessage();
}
