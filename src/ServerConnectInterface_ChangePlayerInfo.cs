/// <summary>
/// Paired success and failure callbacks for the Uun, Psw and Email changes.
/// </summary>
public interface ServerConnectInterface_ChangePlayerInfo{
	void OnChangeUun();
	void OnChangeUunFailed();
	void OnChangePsw();
	void OnChangePswFailed();
	void OnChangeEmail();
	void OnChangeEmailFailed();
}
