/// <summary>
/// An attacker and the damage it has dealt so far.
/// </summary>
[System.Serializable]
public class WhoAttackMe
{
	public BaseRootManager baseRoot;
	public int ownerId;
	public int damageHP;
}
