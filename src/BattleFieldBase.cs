/// <summary>
/// The maps of each mode, the career chapters and the levels set for the arena modes.
/// </summary>
[System.Serializable]
public class BattleFieldBase
{
	public GamePlayHeroLevelBase gamePlayHeroLevel;
	public CareerLevelsBase careerlevels_100;
	public CareerLevelsBase careerlevels_200;
	public CareerLevelsBase careerlevels_300;
	public BattleMapBase Battle_RENBEVIA;
	public BattleMapBase Battle_RENBEVIA_2V2;
	public BattleMapBase Battle_RENBEVIA_3V3;
	public BattleMapBase Battle_Escort;
	public BattleMapBase Battle_Escort_2V2;
	public BattleMapBase Battle_Escort_3V3;
	public BattleMapBase Battle_Pennon;
	public BattleMapBase Battle_Pennon_2V2;
	public BattleMapBase Battle_Pennon_3V3;
	public BattleMapBase Battle_Arena_1v1;
	public BattleMapBase Battle_Arena_Landlords1v2;
	public BattleMapBase Battle_Arena_Team2v2;
	public BattleMapBase Battle_Arena_SingleBoss;
	public BattleMapBase Battle_Escape;
	public BattleMapBase Battle_Training;
}
