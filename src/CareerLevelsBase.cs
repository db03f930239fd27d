/// <summary>
/// The levels of one career chapter, in order.
/// </summary>
[System.Serializable]
public class CareerLevelsBase
{
	public CareerLevelBase[] levelbase;
}
