/// <summary>
/// The same keys as ReadUserBaseInfoDto, with every number optional: a value left null is one the
/// update does not change.
/// </summary>
[System.Serializable]
public class UserBaseInfoDto
{
    public long uid;
    public string uun;
    public string nickname;
    public string deviceid;
    public int? aid;
    public int? plvl;
    public int? vlvl;
    public int? exp;
    public int? cup;
    public int? cptier;
    public int? maxcup;
    public int? maxstar;
    public int? maxwin;
    public int? hbywpn;
    public int? hbyhero;
    public int? arnwin;
    public int? arnmax;
    public int? diamond;
    public int? coin;
    public int? star;
    public int? egg;
    public int? btlpwr;
    public int? fstchrgd;
    public int? nychrd;
    public int? guide;
    public int? dropeggtimes;
    public int? killheronum;
    public int? chargetimes;
    public int? chargefee;
    public long? onlinetime;
    public int? diamondcostnum;
    public long? lastlogintime;
}
