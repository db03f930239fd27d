/// <summary>
/// Sent as an int; the receivers treat 1 as forced invisible, so NORMAL is 0.
/// </summary>
public enum InvisiableStatus
{
	NORMAL = 0
}
