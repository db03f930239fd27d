/// <summary>
/// Boss skills for a distance range: one of the groups is picked at random when the target stands
/// between minDistance and maxDistance, and its skills run in order.
/// </summary>
[System.Serializable]
public class BossSkillHandlerBase
{
	[System.Serializable]
	public class AttackGroup
	{
		public BossAttackBase[] Skills;
	}

	public float minDistance;
	public float maxDistance;
	public AttackGroup[] attackGroup;
}
