/// <summary>
/// The reward of one day of the sign-in: its kind and number (the egg id for an egg).
/// </summary>
[System.Serializable]
public class SignUpBase
{
	public DropType dropType;
	public int num;
}
