/// <summary>
/// What unlocking an item or raising it one level costs: fragments of it and coins.
/// </summary>
[System.Serializable]
public class UpgradeCostBase
{
	public int fragmentNum;
	public int cost;
}
