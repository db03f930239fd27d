/// <summary>
/// Account and currency check sent and received on the HTTP account script (login answer,
/// vldcn/syncn). Every value travels as text; key is IOHelper.GetMdMdCode(uid, psw or device id).
/// </summary>
[System.Serializable]
public class ValiCurrency
{
    public string uid;
    public string email;
    public string diamond;
    public string coin;
    public string egg;
    public string key;
}
