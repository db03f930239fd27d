/// <summary>
/// Saved record PlayerGameData.pValidateProduct, handed to
/// CurrencySingleton.GetDataToServe_ValidateProduct on load. No code reads any field of it.
/// </summary>
[System.Serializable]
public class ServeData_ValidateProduct
{
}
