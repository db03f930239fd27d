using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A gain animation: an icon with "+num" flies from one place to another (or stays where it
/// starts when there is no destination) and is removed after duration seconds. The kind picks the
/// icon when none is given: 1 coin, 2 diamond, 3 experience, 6 card.
/// </summary>
public class UITweenAnimControl : MonoBehaviour
{
	public Image img_Icon;
	public Text txt_Num;
	public Sprite[] sprites_Kind;
	public float duration = 1f;

	private Vector3 m_fromPos;
	private Transform m_to;
	private float timer;

	public void Initial(Transform from, Transform to, Sprite icon, int num)
	{
		img_Icon.sprite = icon;
		Play(from, to, num);
	}

	public void Initial(Transform from, Transform to, int kind, int num, Sprite icon = null)
	{
		if (icon != null)
		{
			img_Icon.sprite = icon;
		}
		else if (kind < sprites_Kind.Length)
		{
			img_Icon.sprite = sprites_Kind[kind];
		}
		Play(from, to, num);
	}

	void Play(Transform from, Transform to, int num)
	{
		// A count of 0 shows no number (the experience animation).
		txt_Num.text = num > 0 ? "+" + num : string.Empty;
		m_fromPos = from.position;
		m_to = to;
		transform.position = m_fromPos;
		timer = 0;
	}

	void Update()
	{
		timer += Time.deltaTime;
		if (m_to)
		{
			transform.position = Vector3.Lerp(m_fromPos, m_to.position, Mathf.Clamp01(timer / duration));
		}
		if (timer >= duration)
		{
			Destroy(gameObject);
		}
	}
}
