/// <summary>
/// A hero's stats at one level. MoveSpeed is in tenths (35 moves at 3.5).
/// </summary>
[System.Serializable]
public class CharacterLevelBase
{
	public int HP;
	public int MoveSpeed;
	public int SkillBasePoint;
}
