/// <summary>
/// A whole-number range, min &lt;= value &lt; max; the int sibling of FloatRange (Information.cs).
/// </summary>
[System.Serializable]
public class LevelRange
{
	public int min = 0;
	public int max = 0;
}
