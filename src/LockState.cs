/// <summary>
/// lkd of a skin: 0 still locked, any other value unlocked, so Unlock is 1.
/// </summary>
public enum LockState
{
	Unlock = 1
}
