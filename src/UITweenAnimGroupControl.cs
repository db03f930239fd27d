using UnityEngine;

/// <summary>
/// A gain animation played over a whole area (the diamonds of a purchase raining over the
/// screen): it is placed at the centre of the area and removed after duration seconds unless
/// stay is set.
/// </summary>
public class UITweenAnimGroupControl : MonoBehaviour
{
	public float duration = 1.5f;

	private bool b_stay;
	private float timer;

	public void Initial(RectTransform area, bool stay)
	{
		transform.position = area.position;
		b_stay = stay;
		timer = 0;
	}

	void Update()
	{
		timer += Time.deltaTime;
		if (!b_stay && timer >= duration)
		{
			Destroy(gameObject);
		}
	}
}
