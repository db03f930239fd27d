/// <summary>
/// Paired success and failure callbacks for SendValidCode and for NewPsw.
/// </summary>
public interface ServerConnectInterface_SendValidationCode{
	void OnSendValidCode();
	void OnSendValidCodeFailed();
	void OnNewPsw();
	void OnNewPswFailed();
}
