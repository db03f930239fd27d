/// <summary>
/// Success and failure callbacks for the SetPlayerData operation.
/// </summary>
public interface ServerConnectInterface_SetPlayerData{
	void OnSetPlayerData();
	void OnSetPlayerDataFailed();
}
