/// <summary>
/// One cup season record as the server keeps it; the local copy is ServeData_CupSeasonDataBase,
/// where skingotstatus and dmndgotstatus are named skingot and dmndgot.
/// </summary>
[System.Serializable]
public class UserCupDto
{
    public int seasonid;
    public int maxcuptier;
    public int btlnum;
    public int winnum;
    public int fvrthero;
    public int fvrtwp;
    public int skingotstatus;
    public int dmndgotstatus;
    public int sttlmtch;
    public int? doublecardnum;
    public int? triplecardnum;
    public int? crrtmultiple;
    public int? endtimestamp;
}
