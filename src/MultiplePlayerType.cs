/// <summary>
/// Sent to the room as the int "mp" and cast back. _1v1 and _1vIsOnline are the same online 1v1
/// as _1V1: they are only read, side by side with _1vAI, where _1V1 is the value set.
/// </summary>
public enum MultiplePlayerType
{
	_1P,
	_2P,
	_1V1,
	_2V2,
	_3V3,
	_1vAI,
	_1vX,
	_6VX,
	_1v1 = _1V1,
	_1vIsOnline = _1V1
}
