using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One attribute row of the weapon detail page: the current level's bar, the next level's bar
/// behind it and the value at the top level.
/// </summary>
public class UIItem_WeaponBaseAttribute : MonoBehaviour
{
	public SliderBase slider;
	public SliderBase slider_UP;
	public Text txt_Max;
}
