/*
 * Spins two transforms at 60 degrees per second and shows the per-frame step and a status label,
 * which OnSpeedHackDetected overwrites.
 */
using UnityEngine;

public class AIButtonTest : MonoBehaviour {
	public Transform t1;
	public Transform t2;
	private float speed;
	private string detector = "detecting";
	
	// Update is called once per frame
	void Update () {
		t1.Rotate(Vector3.up, 60f * Time.deltaTime);
		// At 60 fps this step is 1 degree.
		speed = 60f * Time.deltaTime;

		t2.Rotate(Vector3.up, speed);
	}
	void OnGUI(){
		GUI.Label (new Rect (100, 100, 100, 100), speed.ToString ());
		GUI.Label (new Rect (300, 100, 100, 100), detector.ToString ());
	}
	public void OnSpeedHackDetected(){
		detector = "OnSpeedHackDetected";
	}
}
