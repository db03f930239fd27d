// Stand-in for the Unity engine: colliders, Rigidbody and Physics without a physics engine: a coarse overlap test of the
// active colliders' world bounds (spheres or boxes) each fixed step calls OnTriggerEnter / OnCollisionEnter once per new
// contact; ray and sphere queries go over the same bounds; a Rigidbody only moves by its velocity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center = Vector3.zero;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_Parent)
				{
					Rigidbody rb = (Rigidbody)t.m_GameObject.Get(typeof(Rigidbody));
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal abstract Vector3 Extents { get; }
		internal virtual float SphereRadius { get { return -1f; } }

		/// <summary>
		/// Unity's bounds enclose the rotated collider; here the extents stay on the world axes
		/// whatever the rotation.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Extents * 2f); } }

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
		internal float MaxScale { get { Vector3 s = Abs(transform.lossyScale); return Math.Max(s.x, Math.Max(s.y, s.z)); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float SphereRadius { get { return radius * MaxScale; } }
		internal override Vector3 Extents { get { float r = SphereRadius; return new Vector3(r, r, r); } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override Vector3 Extents
		{
			get
			{
				Vector3 s = Abs(transform.lossyScale);
				// The radius always takes the x and z scales and the height the y scale, whatever
				// the direction; Unity scales the height along the direction axis and the radius
				// by the other two.
				float r = radius * Math.Max(s.x, s.z);
				float h = Math.Max(height * s.y * 0.5f, r);
				if (direction == 0) return new Vector3(h, r, r);
				if (direction == 2) return new Vector3(r, r, h);
				return new Vector3(r, h, r);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public bool isKinematic;
		bool m_Sleeping;

		public void AddForce(Vector3 force)
		{
			// The velocity changes at once here, while Unity applies an added force during the
			// next physics step.
			velocity += force / mass * Time.fixedDeltaTime;
			m_Sleeping = false;
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			// Unity treats the explosion as centred upwardsModifier units lower when finding the
			// direction; here a tenth of the modifier is added upward to the normalized direction
			// instead.
			Vector3 dir = (d.normalized + Vector3.up * upwardsModifier * 0.1f).normalized;
			AddForce(dir * explosionForce * falloff);
		}

		public bool IsSleeping() { return m_Sleeping; }
		public void Sleep() { m_Sleeping = true; velocity = Vector3.zero; }
		public void WakeUp() { m_Sleeping = false; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Transform transform { get { Rigidbody rb = rigidbody; return rb != null ? rb.transform : collider.transform; } }
		public GameObject gameObject { get { return transform.gameObject; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform { get { if (collider == null) return null; Rigidbody rb = rigidbody; return rb != null ? rb.transform : collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		internal static HashSet<long> s_Contacts = new HashSet<long>();

		static List<Collider> Active()
		{
			List<Collider> r = new List<Collider>();
			foreach (Object o in EngineHost.FindLive(typeof(Collider)))
				if (((Collider)o).enabled) r.Add((Collider)o);
			return r;
		}

		static bool Overlap(Collider a, Collider b)
		{
			float ra = a.SphereRadius, rb = b.SphereRadius;
			if (ra >= 0f && rb >= 0f)
				return Vector3.Distance(a.transform.TransformPoint(a.center), b.transform.TransformPoint(b.center)) <= ra + rb;
			return a.bounds.Intersects(b.bounds);
		}

		internal static void Simulate(float dt)
		{
			foreach (Object o in EngineHost.FindLive(typeof(Rigidbody)))
			{
				Rigidbody rb = (Rigidbody)o;
				if (rb.isKinematic || rb.IsSleeping() || rb.velocity == Vector3.zero) continue;
				rb.transform.position += rb.velocity * dt;
				if (rb.drag > 0f) rb.velocity *= Math.Max(0f, 1f - rb.drag * dt);
			}
			List<Collider> cols = Active();
			HashSet<long> now = new HashSet<long>();
			List<Collider[]> fresh = new List<Collider[]>();
			for (int i = 0; i < cols.Count; i++)
			{
				Collider a = cols[i];
				Rigidbody ra = a.attachedRigidbody;
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider b = cols[j];
					Rigidbody rb = b.attachedRigidbody;
					if (a.gameObject == b.gameObject || (ra != null && ra == rb)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (trigger ? (ra == null && rb == null) : !((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))) continue;
					if (!Overlap(a, b)) continue;
					long key = ((long)Math.Min(a.GetInstanceID(), b.GetInstanceID()) << 32) | (uint)Math.Max(a.GetInstanceID(), b.GetInstanceID());
					now.Add(key);
					if (!s_Contacts.Contains(key)) fresh.Add(new Collider[] { a, b });
				}
			}
			s_Contacts = now;
			foreach (Collider[] p in fresh)
			{
				Notify(p[0], p[1]);
				Notify(p[1], p[0]);
			}
		}

		static void Notify(Collider self, Collider other)
		{
			if (!self || !other) return;
			bool trigger = self.isTrigger || other.isTrigger;
			List<GameObject> targets = new List<GameObject> { self.gameObject };
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
			foreach (GameObject go in targets)
			{
				if (trigger) go.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
				else go.SendMessage("OnCollisionEnter", new Collision { collider = other }, SendMessageOptions.DontRequireReceiver);
			}
		}

		static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float t)
		{
			float tmin = 0f, tmax = float.MaxValue;
			Vector3 mn = b.min, mx = b.max;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
				float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float lo = i == 0 ? mn.x : i == 1 ? mn.y : mn.z;
				float hi = i == 0 ? mx.x : i == 1 ? mx.y : mx.z;
				if (Math.Abs(di) < 1e-8f)
				{
					if (oi < lo || oi > hi) { t = 0f; return false; }
					continue;
				}
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) { t = 0f; return false; }
			}
			t = tmin;
			return tmin > 0f;   // nor a box it starts inside
		}

		static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
		{
			Vector3 m = o - c;
			float b = Vector3.Dot(m, d), cc = Vector3.Dot(m, m) - r * r;
			t = 0f;
			if (cc <= 0f || b > 0f) return false;   // a ray starting inside a collider does not hit it (as in the engine)
			float disc = b * b - cc;
			if (disc < 0f) return false;
			t = Math.Max(0f, -b - (float)Math.Sqrt(disc));
			return true;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Active())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t;
				bool hit = c.SphereRadius >= 0f ? RaySphere(origin, d, c.transform.TransformPoint(c.center), c.SphereRadius, out t) : RayBox(origin, d, c.bounds, out t);
				if (!hit || t > maxDistance || t >= best) continue;
				best = t;
				hitInfo.collider = c;
				hitInfo.point = origin + d * t;
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) { return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask); }

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> r = new List<Collider>();
			foreach (Collider c in Active())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float sr = c.SphereRadius;
				bool hit = sr >= 0f ? Vector3.Distance(c.transform.TransformPoint(c.center), position) <= sr + radius
					: Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius;
				if (hit) r.Add(c);
			}
			return r.ToArray();
		}

	}
}
