using UnityEngine;

public class BossTurretHandler : BaseTurretHandler
{
	public override void Inherit_FixedUpdate ()
	{
		if (baseRootManager && follow) {
			// The offset, turned into the follow target's rotation, is added to its world position.
			Vector3 followup = follow.transform.TransformDirection (offset);	 
			transform.position = follow.transform.position + followup;
		}
	}
}
