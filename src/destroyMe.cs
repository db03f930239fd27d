using UnityEngine;

public class destroyMe : MonoBehaviour {

	private float timer;

	public float deathtimer = 10.0f;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		timer += Time.deltaTime;
		
		// Counts scaled time, so with timeScale at zero it is never removed.
		if (timer >= deathtimer)
		{
			Destroy(gameObject);
		}
	
	}

}
