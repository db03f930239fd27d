/// <summary>
/// Saved record PlayerGameData.pValidatedProduct, handed to
/// CurrencySingleton.GetDataToServe_ValidatedProduct on load. No code reads any field of it.
/// </summary>
[System.Serializable]
public class ServeData_ValidatedProduct
{
}
