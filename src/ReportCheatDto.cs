/// <summary>
/// The server's answer to a cheat report (ReportCheatRsp); only its return code is used.
/// </summary>
[System.Serializable]
public class ReportCheatDto
{
}
