/// <summary>
/// Success and failure callbacks for the PlayerActiveRefresh request.
/// </summary>
public interface ServerConnectInterface_PlayerActive{
	void OnGetPlayerActiveRefresh();
	void OnGetPlayerActiveRefreshFailed();
}
