using UnityEngine;

namespace CydaLin
{
	/// <summary>
	/// One Bezier curve with the nodes as its control points: it starts at the first node, ends at
	/// the last, and is drawn toward the ones between.
	/// </summary>
	public class BezierPath : BasePath
	{
		protected override Vector3 LocalPoint(float u)
		{
			float t = u / (nodes.Length - 1);
			Vector3[] points = (Vector3[])nodes.Clone();
			for (int n = points.Length - 1; n > 0; n--)
				for (int i = 0; i < n; i++)
					points[i] = Vector3.Lerp(points[i], points[i + 1], t);
			return points[0];
		}
	}
}
