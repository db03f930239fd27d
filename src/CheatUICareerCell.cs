using UnityEngine.UI;

/// <summary>
/// Cheat page of one career level: the level id and its unlock state and stars.
/// </summary>
[System.Serializable]
public class CheatUICareerCell
{
	public int crrtId;
	public InputField input_Id;
	public Text txt_Unlock;
	public Text txt_StarNum;
}
