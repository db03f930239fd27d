/// <summary>
/// Server switch value: OPEN is 1, any other value closed.
/// </summary>
public enum WorldChatEnum
{
	OPEN = 1
}
