using UnityEngine;

namespace CydaLin
{
	/// <summary>
	/// Carries this transform along a path at speed units per second. Setting distance places it at
	/// that distance from the path's start, facing along the path; it stops at either end.
	/// </summary>
	public class MoveAlongPath : MonoBehaviour
	{
		public BasePath path;
		public float speed;
		[SerializeField] float m_distance;

		public float distance
		{
			get { return m_distance; }
			set
			{
				m_distance = value;
				if (path)
				{
					Vector3 direction;
					transform.position = path.PointAtDistance(value, out direction);
					transform.rotation = Quaternion.LookRotation(direction);
				}
			}
		}

		void Update()
		{
			if (path)
				distance = Mathf.Clamp(m_distance + speed * Time.deltaTime, 0f, path.length);
		}
	}
}
