/// <summary>
/// Arena types. The number is the arena type sent to the ranking server, the same as
/// RankingSingleton.RankType and the literals in Manager_JJCRanking_1v2 (1), _2v2 (2), _Boss (3)
/// and _1v1 (4).
/// </summary>
public enum JJCType
{
	JJC1v2 = 1,
	JJC2v2 = 2,
	JJCBoss = 3,
	JJC1v1 = 4,
	JJCCup = 5
}
