/// <summary>
/// Success and failure callbacks for the UpdateGuest operation.
/// </summary>
public interface ServerConnectInterface_GuestToFormal{
	void OnUpdateGuest();
	void OnUpdateGuestFailed();
}
