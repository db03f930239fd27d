/// <summary>
/// One possible content of a random egg: productid, num of it, and loot, its chance in percent.
/// </summary>
[System.Serializable]
public class RandomEggLoot
{
    public int productid;
    public int loot;
    public int num;
}
