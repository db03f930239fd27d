using UnityEngine;
using UnityEngine.UI;

public class ColorSwapper : MonoBehaviour {
	/// <summary>Color used if the toggle is on.</summary>
	public Color enabledColor;

	/// <summary>Color used if the toggle is off.</summary>
	public Color disabledColor;

	private Image m_image;
	/// <summary>
	/// This starts true, so the first SwapColor shows disabledColor. The image's starting colour
	/// should match enabledColor.
	/// </summary>
	private bool m_swapped = true;

	private void Awake()
	{
		m_image = GetComponent<Image>();
	}

	/// <summary>
	/// Swaps the color between enabled color and disabled color.
	/// </summary>
	public void SwapColor()
	{
		if (m_swapped)
		{
			// Toggle has been turned off.
			m_swapped = false;
			m_image.color = disabledColor;
		}
		else
		{
			// Toggle has been turned on.
			m_swapped = true;
			m_image.color = enabledColor;
		}
	}
}
