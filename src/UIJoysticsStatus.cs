/// <summary>
/// Values of the int ControllerSingleton.currentUIJoysticsOpen, which starts at 1 (open).
/// </summary>
public static class UIJoysticsStatus
{
	public const int Close = 0;
	public const int Open = 1;
}
