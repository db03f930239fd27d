/// <summary>
/// State of the move joystick, held beside FireHandler in CharacterHandlerBase.moveHandler; None is
/// 0, so an unset handler reads as None.
/// </summary>
public enum MoveHandler
{
	None,
	JyostickPressing
}
