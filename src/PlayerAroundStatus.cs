/// <summary>
/// Who stands around the escorted thing.
/// </summary>
public enum PlayerAroundStatus
{
	NoPlayer,
	Both,
	Friend,
	Enemy
}
