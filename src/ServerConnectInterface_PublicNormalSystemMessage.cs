/// <summary>
/// Normal message list callbacks: one when a list arrives, one when there is none.
/// </summary>
public interface ServerConnectInterface_PublicNormalSystemMessage{
	void OnGetPublicNormalSystemMessageList();
	void NoPublicNormalSystemMessageList();
}
