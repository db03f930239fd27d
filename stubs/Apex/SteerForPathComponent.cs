// Stand-in for Apex Path / Apex Steer (not served on NuGet): SteerForPathComponent; the path to a
// point is the straight line on the ground, no path is searched. The points asked for are walked to
// one after the other, each until within arrivalDistance.
using System.Collections.Generic;
using UnityEngine;

namespace Apex.Steering.Components
{
	public class SteerForPathComponent : MonoBehaviour
	{
		public float arrivalDistance = 0.2f;

		readonly List<Vector3> points = new List<Vector3>();

		/// <summary>Walks to position; with append, after the points already asked for.</summary>
		public void MoveTo(Vector3 position, bool append)
		{
			if (!append)
				points.Clear();
			points.Add(position);
		}

		public void Stop()
		{
			points.Clear();
		}

		/// <summary>
		/// The velocity on the ground toward the current point at speed, no further than the point in
		/// one frame; zero when every point is reached.
		/// </summary>
		internal Vector3 Steer(float speed)
		{
			while (points.Count > 0)
			{
				Vector3 offset = points[0] - transform.position;
				offset.y = 0f;
				if (offset.magnitude > arrivalDistance)
					return offset.normalized * Mathf.Min(speed, offset.magnitude / Mathf.Max(Time.deltaTime, 0.0001f));
				points.RemoveAt(0);
			}
			return Vector3.zero;
		}
	}
}
