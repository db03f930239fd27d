using UnityEngine.UI;

/// <summary>
/// Cheat page field that shows one whole record as text.
/// </summary>
[System.Serializable]
public class CheatUIBaseInfoCell
{
	public InputField input_BaseInfo;
}
