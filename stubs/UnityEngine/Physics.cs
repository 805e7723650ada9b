// Engine stand-in: plain physics (rigidbodies moved by velocity, box colliders as world boxes, raycasts, enter messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Contains(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}
		public bool Intersects(Bounds o)
		{
			Vector3 a = min, b = max, c = o.min, d = o.max;
			// The comparisons are strict, so boxes that only touch at a face do not intersect
			// here. Unity's Bounds.Intersects counts touching as intersecting.
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentT)
				{
					Rigidbody r = t.go.rigidbody;
					if (r != null) return r;
				}
				return null;
			}
		}
		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Bounds b = bounds;
			Vector3 a = b.min, c = b.max;
			return new Vector3(Math.Clamp(position.x, a.x, c.x), Math.Clamp(position.y, a.y, c.y), Math.Clamp(position.z, a.z, c.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		// The world-space box around the 8 transformed corners: centre moved, half size through |rotation matrix|.
		public override Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 s = t.lossyScale, p = t.position;
				Quaternion q = t.rotation;
				Vector3 half = new Vector3(s.x * size.x * 0.5f, s.y * size.y * 0.5f, s.z * size.z * 0.5f), c = new Vector3(s.x * center.x, s.y * center.y, s.z * center.z);
				if (q.x == 0f && q.y == 0f && q.z == 0f)
					return new Bounds(new Vector3(p.x + c.x, p.y + c.y, p.z + c.z), new Vector3(Math.Abs(half.x) * 2f, Math.Abs(half.y) * 2f, Math.Abs(half.z) * 2f));
				Vector3 ax = q * new Vector3(half.x, 0f, 0f), ay = q * new Vector3(0f, half.y, 0f), az = q * new Vector3(0f, 0f, half.z);
				return new Bounds(p + q * c, (Abs(ax) + Abs(ay) + Abs(az)) * 2f);
			}
		}
		static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>
		/// Gravity is fixed here. In Unity, Physics.gravity can be read and set.
		/// </summary>
		static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static HashSet<long> touching = new HashSet<long>();

		static bool Active(Collider c) { return !c.destroyed && c.enabled && World.Live(c.go); }

		internal static void Reset() { colliders.Clear(); bodies.Clear(); touching.Clear(); }

		/// <summary>
		/// Bodies move only by their velocity and are never pushed apart, and only enter messages
		/// are sent. Unity also resolves contacts and sends stay and exit messages.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in bodies.ToArray())
			{
				if (rb.destroyed || rb.isKinematic || !World.Live(rb.go)) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				rb.transform.position += rb.velocity * dt;
			}
			var active = colliders.FindAll(Active);
			var boxes = new Bounds[active.Count];
			var body = new Rigidbody[active.Count];
			bool anyBody = false;
			for (int i = 0; i < active.Count; i++)
			{
				body[i] = active[i].attachedRigidbody;
				anyBody |= body[i] != null;
			}
			if (!anyBody) { touching.Clear(); return; }
			for (int i = 0; i < active.Count; i++) boxes[i] = active[i].bounds;
			var now = new HashSet<long>();
			var enters = new List<(Collider, Collider)>();
			for (int i = 0; i < active.Count; i++)
			{
				if (body[i] == null) continue;
				for (int j = 0; j < active.Count; j++)
				{
					if (j == i || (body[j] != null && j < i) || active[i].go == active[j].go || body[i] == body[j]) continue;
					if (!boxes[i].Intersects(boxes[j])) continue;
					int a = active[i].id, b = active[j].id;
					long key = ((long)Math.Min(a, b) << 32) | (uint)Math.Max(a, b);
					now.Add(key);
					if (!touching.Contains(key)) enters.Add((active[i], active[j]));
				}
			}
			touching = now;
			foreach (var (a, b) in enters)
			{
				if (a.isTrigger || b.isTrigger)
				{
					World.SendMessage(a.go, "OnTriggerEnter", b, false);
					World.SendMessage(b.go, "OnTriggerEnter", a, false);
				}
				else
				{
					// This is also sent when the only body in the pair is kinematic. Unity sends
					// no collision message for a kinematic body against a collider that has no
					// body.
					World.SendMessage(a.go, "OnCollisionEnter", new Collision { collider = b }, false);
					World.SendMessage(b.go, "OnCollisionEnter", new Collision { collider = a }, false);
				}
			}
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in colliders)
			{
				if (!Active(c)) continue;
				Bounds b = c.bounds;
				float cx = b.center.x, cy = b.center.y, cz = b.center.z, ex = b.size.x * 0.5f, ey = b.size.y * 0.5f, ez = b.size.z * 0.5f;
				if (Math.Abs(origin.x - cx) <= ex && Math.Abs(origin.y - cy) <= ey && Math.Abs(origin.z - cz) <= ez) continue;
				float enter = 0f, exit = float.PositiveInfinity;
				if (!Slab(origin.x, dir.x, cx - ex, cx + ex, ref enter, ref exit)
					|| !Slab(origin.y, dir.y, cy - ey, cy + ey, ref enter, ref exit)
					|| !Slab(origin.z, dir.z, cz - ez, cz + ez, ref enter, ref exit)
					|| enter > maxDistance || enter >= best) continue;
				best = enter;
				hitInfo = new RaycastHit { collider = c, point = origin + dir * enter };
			}
			return hitInfo.collider != null;
		}
		// One axis of the ray/box test: narrows [enter, exit]; false when the ray misses.
		static bool Slab(float o, float d, float lo, float hi, ref float enter, ref float exit)
		{
			if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			if (t1 > t2) (t1, t2) = (t2, t1);
			if (t1 > enter) enter = t1;
			if (t2 < exit) exit = t2;
			return enter <= exit;
		}
	}
}
