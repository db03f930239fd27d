using UnityEngine.UI;

/// <summary>
/// Cheat page of one hero, weapon or skin: the id typed in, the entry shown (crrtId, and its
/// index in the player's data list, crrtIndex) and its name, level and fragments.
/// </summary>
[System.Serializable]
public class CheatUIBaseCell
{
	public int crrtId;
	public int crrtIndex;
	public int crrtListIndex;
	public InputField input_Id;
	public Text txt_Name;
	public Text txt_CrrtLevel;
	public Text txt_CrrtFragment;
}
