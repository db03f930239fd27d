/// <summary>
/// A skin's unlock cost in diamonds, or in its fragments.
/// </summary>
[System.Serializable]
public class OutlookUnlockCostBase
{
	public int diamondCost;
	public int fragmentCost;
}
