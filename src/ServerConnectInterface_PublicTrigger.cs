/// <summary>
/// Public trigger callbacks: one when a trigger arrives, one when there is none.
/// </summary>
public interface ServerConnectInterface_PublicTrigger{
	void OnGetPublicTrigger();
	void NoPublicTrigger();
}
