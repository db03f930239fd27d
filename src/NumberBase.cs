/// <summary>
/// A number of one item.
/// </summary>
[System.Serializable]
public class NumberBase
{
	public int ID;
	public int Num;
}
