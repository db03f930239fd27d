/// <summary>
/// Paired success and failure callbacks for PlayerLogin, GuestLoginOrSign and PlayerSignup.
/// </summary>
public interface ServerConnectInterface_Account{
	void OnPlayerLogin();
	void OnPlayerLoginFailed();
	void OnGuestLoginOrSign();
	void OnGuestLoginOrSignFailed();
	void OnPlayerSignup();
	void OnPlayerSignupFailed();
}
