/// <summary>
/// The cup gain of a match: K is the most a win gives; a loss takes the rest of K times XIfLose.
/// </summary>
[System.Serializable]
public class EloBase
{
	public int K;
	public float XIfLose;
}
