using UnityEngine;

/// <summary>
/// A star on the escort distance bar, lit once the escort passes it.
/// </summary>
public class UIEscortStarHandler : MonoBehaviour
{
	public GameObject img_Light;

	public void LightUp()
	{
		img_Light.SetActive(true);
	}

	public void LightDown()
	{
		img_Light.SetActive(false);
	}
}
