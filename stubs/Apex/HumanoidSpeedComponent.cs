// Stand-in for Apex Path / Apex Steer (not served on NuGet): HumanoidSpeedComponent holds the
// walk, run and preferred speeds.
using UnityEngine;

namespace Apex.Steering.Components
{
	public class HumanoidSpeedComponent : MonoBehaviour
	{
		public float walkSpeed = 3f;
		public float runSpeed = 6f;

		private float preferredSpeed;

		public void SetPreferredSpeed(float speed)
		{
			preferredSpeed = speed;
		}
	}
}
