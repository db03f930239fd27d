/// <summary>
/// Compared with the ObscuredInt sttlmtch as ints: 1 while the placement matches run, 2 once they
/// are over (the numbers GamePlayManagerSummary and UIPanel_CupMatch use).
/// </summary>
public static class SettlementMatchState
{
	public const int Pending = 1;
	public const int Finish = 2;
}
