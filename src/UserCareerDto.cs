/// <summary>
/// One career level record; careerid / 100 is the chapter (1, 2 or 3), starstatus the stars won.
/// </summary>
[System.Serializable]
public class UserCareerDto
{
    public int careerid;
    public int starstatus;
    public int unlocked;
    public int rewardstatus;
}
