/// <summary>
/// Public system message callbacks: one when a message is found, one when there is none.
/// </summary>
public interface ServerConnectInterface_PublicSystemMessage{
	void OnGetPublicSystemMessage();
	void NoPublicSystemMessage();
}
