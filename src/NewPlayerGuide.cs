/// <summary>
/// Steps in the order they are reached, compared with &lt;; Guide0_NULL is 0, so an unset step
/// reads as not started.
/// </summary>
public enum NewPlayerGuide
{
	Guide0_NULL,
	Guide1_Freshman,
	Guide1_GrantHeroTutor,
	Guide3_EnterCouResult,
	Guide4_Upgrade,
	Guide5_Finished
}
