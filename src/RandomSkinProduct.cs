/// <summary>
/// Plain skin shop product as saved to the server (ServeData_RandomSkinProduct.randomProduct).
/// Field for field the same as AntiRandomSkinProduct.
/// </summary>
[System.Serializable]
public class RandomSkinProduct
{
    /// <summary>
    /// Outlook ID; divided by 100 it gives the hero ID.
    /// </summary>
    public int productID;
    public bool b_purchased;
}
