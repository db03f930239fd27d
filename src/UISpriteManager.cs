using UnityEngine;

/// <summary>
/// Shared UI art of the game manager: the avatar shown for a monster in the kill messages and the
/// icon of a random egg.
/// </summary>
public class UISpriteManager : MonoBehaviour {
	public Sprite img_MonsterAvatar;
	public Sprite img_RandomEgg;
}
