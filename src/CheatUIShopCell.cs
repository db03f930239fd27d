/// <summary>
/// Cheat page of the shop; it holds no widgets.
/// </summary>
[System.Serializable]
public class CheatUIShopCell
{
}
