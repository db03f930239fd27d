// Stand-in for Apex Path / Apex Steer (not served on NuGet): HumanoidSpeedComponent holds the
// walk and run speeds.
using UnityEngine;

namespace Apex.Steering.Components
{
	public class HumanoidSpeedComponent : MonoBehaviour
	{
		public float walkSpeed = 3f;
		public float runSpeed = 6f;

		// Nothing walks here, so the speed asked for is not kept.
		public void SetPreferredSpeed(float speed)
		{
		}
	}
}
