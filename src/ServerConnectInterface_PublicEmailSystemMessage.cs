/// <summary>
/// Public email message callbacks: one when messages arrive, one when there are none.
/// </summary>
public interface ServerConnectInterface_PublicEmailSystemMessage{
	void OnGetPublicEmailSystemMessage();
	void NoPublicEmailSystemMessage();
}
