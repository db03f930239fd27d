// Stand-in for Apex Path / Apex Steer (not served on NuGet): SteerForPathComponent; no path is
// searched and nothing is steered.
using UnityEngine;

namespace Apex.Steering.Components
{
	public class SteerForPathComponent : MonoBehaviour
	{
		public float arrivalDistance = 0.2f;

		public void MoveTo(Vector3 position, bool append)
		{
		}

		public void Stop()
		{
		}
	}
}
