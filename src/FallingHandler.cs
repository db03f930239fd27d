using UnityEngine;

/// <summary>
/// Destroys itself once it has been alive longer than alpha times the ForceByGravityComp force
/// duration.
/// </summary>
public class FallingHandler : MonoBehaviour {
	public float time;
	public float alpha = 2f;
	// Use this for initialization
	void Start () {
		if (NetworkHandler.sceneIndex == 111) {
			alpha = 3f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		// For example, a 1.5 s force with alpha 2 gives a 3 s lifetime.
		if (time > GetComponent<ForceByGravityComp>().forceDuration * alpha) {
			Destroy(gameObject);
		}
	}
}
