// Stand-in for Apex Path / Apex Steer (not served on NuGet): SteerForPathComponent holds the
// destination it was asked to move to; no path is searched and nothing is steered.
using UnityEngine;

namespace Apex.Steering.Components
{
	public class SteerForPathComponent : MonoBehaviour
	{
		public float arrivalDistance = 0.2f;

		private Vector3? destination;

		public void MoveTo(Vector3 position, bool append)
		{
			destination = position;
		}

		public void Stop()
		{
			destination = null;
		}
	}
}
