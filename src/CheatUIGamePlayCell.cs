using UnityEngine.UI;

/// <summary>
/// Cheat page of the game-mode records: boss, landlord, pennon and tug.
/// </summary>
[System.Serializable]
public class CheatUIGamePlayCell
{
	public InputField input_BossInfo;
	public InputField input_LandlordInfo;
	public InputField input_PennonInfo;
	public InputField input_TugInfo;
}
