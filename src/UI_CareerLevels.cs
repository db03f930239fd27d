using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The widgets of one level button of UIPanel_CareerLevel, found by name under the button: three
/// star images, the lock and the level name.
/// </summary>
[System.Serializable]
public class UI_CareerLevels
{
	public Image img_LevelLocked;
	public Image[] img_Stars = new Image[3];
	public Text txt_LevelName;
}
