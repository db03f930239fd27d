using UnityEngine.UI;

/// <summary>
/// Cheat page of the cup season: this season's and last season's records.
/// </summary>
[System.Serializable]
public class CheatUICupCell
{
	public InputField input_CrrtCupInfo;
	public InputField input_LastCupInfo;
}
