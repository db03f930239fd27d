// Stand-in for the Unity engine: Rect, RectOffset, LayerMask and Bounds as plain values.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public override string ToString() { return "(x:" + x.ToString("F2") + ", y:" + y.ToString("F2") + ", width:" + width.ToString("F2") + ", height:" + height.ToString("F2") + ")"; }
	}

	[Serializable]
	public class RectOffset
	{
		public int top;
		public int bottom;
	}

	[Serializable]
	public struct LayerMask
	{
		/// <summary>
		/// This field is public here, whereas Unity's is private and read through a value property.
		/// </summary>
		public int m_Mask;

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }
	}

	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }

		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }

		public bool Intersects(Bounds b)
		{
			Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
			return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
		}

		public Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 a0 = min, a1 = max;
			return new Vector3(Mathf.Clamp(p.x, a0.x, a1.x), Mathf.Clamp(p.y, a0.y, a1.y), Mathf.Clamp(p.z, a0.z, a1.z));
		}
	}
}
