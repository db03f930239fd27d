/// <summary>
/// One day's record of a play mode (playtype 1: 2v1, 2: boss, 4: pennon, 5: tug), as the server
/// keeps it.
/// </summary>
[System.Serializable]
public class UserGameplaydataDto
{
    public int playtype;
    public int playdayid;
    public int btlnum;
    public int winnum;
    public int continuelosenum;
    public int crrttier;
    public int? doublecardnum;
    public int? triplecardnum;
    public int? crrtmultiple;
    public int? endtimestamp;
}
