/// <summary>
/// Arena type sent to the ranking server: J_Boss is 3, as JJCType.JJCBoss and
/// RankingSingleton.RankType.JJC_BOSS.
/// </summary>
public enum ARENAType
{
	J_Boss = 3
}
