/// <summary>
/// A product of the currency shop: its store id, price and what it gives.
/// </summary>
[System.Serializable]
public class CurrencyShopExchangeBase
{
	public string uniqueID;
	public int costNum;
	public int getNum;
}
