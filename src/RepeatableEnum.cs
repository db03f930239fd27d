/// <summary>
/// ActiveEvent.repeatable: 0 once only, TODAY (1) again each day.
/// </summary>
public enum RepeatableEnum
{
	TODAY = 1
}
