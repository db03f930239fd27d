/// <summary>
/// A failing return code is cast to this only to be printed; no code has a name, so it prints as
/// its number.
/// </summary>
public enum LoginReturnEnum
{
}
