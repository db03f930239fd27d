using UnityEngine;

namespace CydaLin
{
	/// <summary>
	/// A path through its nodes, given in the space of its transform. It is measured along 16
	/// straight steps between each pair of nodes, so distances follow the curve closely.
	/// </summary>
	public abstract class BasePath : MonoBehaviour
	{
		const int stepsPerNode = 16;

		public Vector3[] nodes = new Vector3[0];

		/// <summary>
		/// Point at u, in the transform's space; u runs from 0 at the first node to
		/// nodes.Length - 1 at the last.
		/// </summary>
		protected abstract Vector3 LocalPoint(float u);

		public float length
		{
			get
			{
				float sum = 0f;
				Vector3 end = WorldPoint(0f);
				for (int i = 1; i <= (nodes.Length - 1) * stepsPerNode; i++)
				{
					Vector3 next = WorldPoint((float)i / stepsPerNode);
					sum += Vector3.Distance(end, next);
					end = next;
				}
				return sum;
			}
		}

		/// <summary>
		/// World point at the given distance from the first node, held at the ends, and the
		/// direction of travel there.
		/// </summary>
		public Vector3 PointAtDistance(float distance, out Vector3 direction)
		{
			Vector3 end = WorldPoint(0f);
			direction = Vector3.forward;
			for (int i = 1; i <= (nodes.Length - 1) * stepsPerNode; i++)
			{
				Vector3 next = WorldPoint((float)i / stepsPerNode);
				float step = Vector3.Distance(end, next);
				if (step > 0f)
					direction = (next - end) / step;
				if (distance <= step)
					return end + direction * Mathf.Max(distance, 0f);
				distance -= step;
				end = next;
			}
			return end;
		}

		Vector3 WorldPoint(float u)
		{
			return transform.TransformPoint(LocalPoint(u));
		}
	}
}
