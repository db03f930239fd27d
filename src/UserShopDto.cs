/// <summary>
/// One random-shop record (Read/WriteUserShopInfoRsp); CurrencySingleton reads it. shoptype 1 is the
/// random card shop, 2 the random skin shop; content is that shop as JSON (JsonUtility of
/// ServeData_RandomProduct / ServeData_RandomSkinProduct).
/// </summary>
[System.Serializable]
public class UserShopDto
{
    public int shoptype;
    public string content;
}
