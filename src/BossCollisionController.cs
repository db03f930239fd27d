/*
 * Clears the boss's jumping flag when this trigger touches an object tagged Ground.
 */
using UnityEngine;

public class BossCollisionController : MonoBehaviour {

	private ROOTBossManager rootbossmanager;
	
	void Start () {
		// The ROOTBossManager must be on the root object.
		rootbossmanager = transform.root.GetComponent<ROOTBossManager>();
	}

	void OnTriggerEnter(Collider other) {
		
		if(other.transform.CompareTag("Ground")){
			rootbossmanager.bossstatuscontroller.b_inJumping = false;
		}
	}
}
