// Stand-in for Apex Path / Apex Steer (not served on NuGet): SteerableUnitComponent holds the
// unit's velocity; as nothing is steered here, it stays at rest.
using UnityEngine;

namespace Apex.Steering
{
	public class SteerableUnitComponent : MonoBehaviour
	{
		public Vector3 actualVelocity { get; private set; }

		public void Stop()
		{
			actualVelocity = Vector3.zero;
		}
	}
}
