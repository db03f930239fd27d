/// <summary>
/// Random egg drop numbers set on List_Top (handed to the game manager; no file reads them).
/// </summary>
[System.Serializable]
public class RandomEggDropNum
{
}
