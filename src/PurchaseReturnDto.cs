/// <summary>
/// The server's answer to a payment callback: result 0 means paid, localseq names the order.
/// </summary>
[System.Serializable]
public class PurchaseReturnDto
{
    public int result;
    public int localseq;
}
