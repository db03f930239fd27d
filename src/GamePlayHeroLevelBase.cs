/// <summary>
/// Hero (_hl) and weapon (_wl) levels that the arena modes play at, one-based.
/// </summary>
[System.Serializable]
public class GamePlayHeroLevelBase
{
	public int J1v1_hl;
	public int J1v1_wl;
	public int J2v2_wl;
	public int J1v2_1_wl;
	public int J1v2_2_hl;
	public int Pennon_hl;
	public int Pennon_wl;
	public int Tug_hl;
	public int Tug_wl;
}
