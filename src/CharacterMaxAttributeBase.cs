/// <summary>
/// The top hero stats, against which the hero screen scales its stat bars.
/// </summary>
[System.Serializable]
public class CharacterMaxAttributeBase
{
	public int maxHP;
	public int maxMoveSpeed;
	public int minSkillBasePoint;
}
