// Stand-in for Apex Path / Apex Steer (not served on NuGet): HumanoidSpeedComponent holds the
// walk and run speeds and the speed the unit is asked to walk at.
using UnityEngine;

namespace Apex.Steering.Components
{
	public class HumanoidSpeedComponent : MonoBehaviour
	{
		public float walkSpeed = 3f;
		public float runSpeed = 6f;
		float preferredSpeed;

		public void SetPreferredSpeed(float speed)
		{
			preferredSpeed = speed;
		}

		/// <summary>The preferred speed, or the run speed while none was asked for.</summary>
		internal float speed
		{
			get { return preferredSpeed > 0f ? preferredSpeed : runSpeed; }
		}
	}
}
