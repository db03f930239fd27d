/// <summary>
/// One purchase order as the server keeps it. fee is in cents and may be absent, as may
/// purchasenum and lastupdatetime.
/// </summary>
[System.Serializable]
public class UserPurchaseDto
{
    public long uid;
    public int localseq;
    public string cbi;
    public string productid;
    public int paychannel;
    public int? fee;
    public int? purchasenum;
    public int status;
    public bool sandbox;
    public long? lastupdatetime;
}
