/// <summary>
/// What unlocking a skin of one rarity costs.
/// </summary>
[System.Serializable]
public class OutlookListBase
{
	public OutlookRarity outlookRarity;
	public OutlookUnlockCostBase unlockCost;
}
