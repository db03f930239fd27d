using UnityEngine;

/// <summary>
/// Marks a bullet whose hits damage scene props (DamageManager), little animals and characters
/// that check for it; the damage is read from the BulletBaseManager on the same object.
/// </summary>
public class ScenePropDamage : MonoBehaviour {
}
