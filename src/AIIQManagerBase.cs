/// <summary>
/// Robot skill levels: what each may do and its HP and weapon rates.
/// </summary>
[System.Serializable]
public class AIIQManagerBase
{
	public AIIQBase[] AI;
	public float shared_hpDecreaseBase;
	public float shared_wpDecreaseBase;
}
