using UnityEngine;

/// <summary>
/// How long a falling object is pushed by gravity; FallingHandler removes the object after a
/// multiple of forceDuration.
/// </summary>
public class ForceByGravityComp : MonoBehaviour {
	public float forceDuration = 1f;
}
