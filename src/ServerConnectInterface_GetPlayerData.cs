/// <summary>
/// Success and failure callbacks for fetching player data.
/// </summary>
public interface ServerConnectInterface_GetPlayerData{
	void OnGetPlayerData();
	void OnGetPlayerDataFailed();
}
