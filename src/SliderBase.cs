using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One attribute bar of the hero and weapon screens: the slider, its value text and the bar's
/// rectangle, whose width the screens scale to the attribute.
/// </summary>
[System.Serializable]
public class SliderBase
{
	public Slider slider;
	public Text status;
	public RectTransform sliderRect;
}
