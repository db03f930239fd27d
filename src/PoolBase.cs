/// <summary>
/// Object pool sizes of one level (handed to the game manager; no file reads them).
/// </summary>
[System.Serializable]
public class PoolBase
{
}
