/// <summary>
/// One slot of the random shop: what kind of card it sells and how many.
/// </summary>
[System.Serializable]
public class RandomShopProductBase
{
	public DropType productType;
	public int maxNum;
}
