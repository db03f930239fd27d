using UnityEngine;
using UnityEngine.UI;

public class SpriteSwapper : MonoBehaviour {

	/// <summary>Sprite used if the button is on.</summary>
	public Sprite enabledSprite;

	/// <summary>Sprite used if the button is off.</summary>
	public Sprite disabledSprite;


	private Image m_image;
	/// <summary>
	/// This starts true, so the first SwapSprite shows disabledSprite. The image's starting sprite
	/// should be enabledSprite.
	/// </summary>
	private bool m_swapped = true;

	public void Awake()
	{
		m_image = GetComponent<Image>();
	}

	/// <summary>
	/// Swaps the image between enabled sprite and disabled sprite.
	/// </summary>
	public void SwapSprite()
	{
		if (m_swapped) 
		{
			m_swapped = false;
			m_image.sprite = disabledSprite;
		}
		else 
		{
			m_swapped = true;
			m_image.sprite = enabledSprite;
		}
	}
}
