using UnityEngine;

/// <summary>
/// The touch area of CardScroll: deltaPos is the finger's position that CardScroll reads on press,
/// drag and release.
/// </summary>
public class UIButtonMixEvent : MonoBehaviour
{
	public Vector2 deltaPos;
}
