/// <summary>
/// Saved record PlayerGameData.pPPData, handed to CurrencySingleton.GetPurchasePendingData on
/// load. No code reads any field of it.
/// </summary>
[System.Serializable]
public class PurchasePendingData
{
}
