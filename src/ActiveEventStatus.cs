/// <summary>
/// ActiveEvent.status: 0 not reached, 1 reached and not taken, 2 taken, 3 out of the time range
/// (the server's order, as for achievements).
/// </summary>
public enum ActiveEventStatus
{
	NOT_TRIGGERED = 0,
	REACHED_BUT_NOT_GET = 1,
	REACHED_LIMIT_HAS_GOT = 2,
	OUT_OF_TIMERANGE = 3
}
