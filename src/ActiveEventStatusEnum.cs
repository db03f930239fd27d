/// <summary>
/// Compared with the int ActiveEvent.status: Reward is an event whose reward waits to be taken.
/// </summary>
public static class ActiveEventStatusEnum
{
	public const int Reward = (int)ActiveEventStatus.REACHED_BUT_NOT_GET;
}
