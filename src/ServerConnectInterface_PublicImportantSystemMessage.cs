/// <summary>
/// Important message callbacks with three outcomes: found, none, or an error.
/// </summary>
public interface ServerConnectInterface_PublicImportantSystemMessage{
	void OnGetPublicImportantSystemMessage();
	void NoPublicImportantSystemMessage();
	void OnGetPublicImportantSystemMessageError();
}
