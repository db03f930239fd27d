using UnityEngine;

namespace CydaLin
{
	/// <summary>
	/// A cardinal (Catmull-Rom) spline that passes through every node; the end nodes stand in for
	/// their missing neighbours.
	/// </summary>
	public class CardinalPath : BasePath
	{
		public void SetNodes(Vector3[] points)
		{
			nodes = points;
		}

		protected override Vector3 LocalPoint(float u)
		{
			int last = nodes.Length - 1;
			int i = Mathf.Min((int)u, last - 1);
			float t = u - i;
			Vector3 p0 = nodes[Mathf.Max(i - 1, 0)];
			Vector3 p1 = nodes[i];
			Vector3 p2 = nodes[i + 1];
			Vector3 p3 = nodes[Mathf.Min(i + 2, last)];
			return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t * t + (3f * p1 - p0 - 3f * p2 + p3) * t * t * t);
		}
	}
}
