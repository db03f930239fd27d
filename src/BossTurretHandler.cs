using UnityEngine;

public class BossTurretHandler : BaseTurretHandler
{
	public override void Inherit_FixedUpdate ()
	{
		if (baseRootManager && follow) {
			// The follow target's local position is added to its world position, together with the
			// offset turned into its rotation.
			Vector3 followup = follow.transform.localPosition + follow.transform.TransformDirection (offset);	 
			transform.position = follow.transform.position + followup;
		}
	}
}
