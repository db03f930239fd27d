// Stand-in for the Unity engine's UI graphics (UI stand-in: no rendering, no sound, state only):
// Graphic, MaskableGraphic, Text and Image hold what the scripts set on them; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] private Color m_Color = Color.white;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public RectTransform rectTransform
		{
			get { return GetComponent<RectTransform>(); }
		}
	}

	public abstract class MaskableGraphic : Graphic {}

	public class Text : MaskableGraphic
	{
		[SerializeField] private Font m_Font;
		[SerializeField] protected string m_Text = string.Empty;

		public Font font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		// 0..1, as Unity clamps it.
		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}
}
