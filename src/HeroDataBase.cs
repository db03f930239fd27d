/// <summary>
/// Base of HeroDataStatus.
/// </summary>
[System.Serializable]
public class HeroDataBase {
}
