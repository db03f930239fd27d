/// <summary>
/// The boss skill picked: status group (attack or crazy), distance entry, random group in it, and
/// the skill reached in that group.
/// </summary>
[System.Serializable]
public class SkillSelectBase
{
	public int statusType;
	public int distanceIndex;
	public int randomIndex;
	public int crrtSkillIndex;
}
