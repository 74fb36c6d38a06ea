// Stand-in for Unity's physics, kept plain: colliders as world-aligned boxes, trigger messages from their
// overlap (OnTriggerEnter / Stay / Exit), CharacterController.Move stopping at solid colliders, and
// IgnoreCollision / IgnoreLayerCollision. No forces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public enum RigidbodyInterpolation { Interpolate = 1}

	public class Collider : Component
	{
		bool enabledFlag = true;
		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal bool Live { get { return !destroyed && enabledFlag && gameObject != null && gameObject.activeInHierarchy; } }
		protected Bounds Box(Vector3 center, Vector3 size)
		{
			Vector3 s = transform.lossyScale;
			return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
		}
		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Bounds b = bounds;
			return Vector3.Max(b.min, Vector3.Min(b.max, p));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return Box(center, size); } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public bool detectCollisions = true;
		public CollisionFlags collisionFlags { get; private set; }
		public bool isGrounded { get { return (collisionFlags & CollisionFlags.Below) != 0; } }
		public Vector3 velocity { get; private set; }
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
				return new Bounds(transform.TransformPoint(center), new Vector3(r * 2f, Mathf.Max(height * Mathf.Abs(s.y), r * 2f), r * 2f));
			}
		}

		/// <summary>
		/// Unlike Unity's capsule sweep, this moves along x, then y, then z separately against box
		/// bounds, with no slope limit, step offset or skin width. A diagonal move into a wall
		/// slides along it, but a low ledge blocks instead of being stepped onto.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			CollisionFlags flags = CollisionFlags.None;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			for (int axis = 0; axis < 3; axis++)
			{
				float d = motion[axis];
				if (d == 0f) continue;
				float reach = Mathf.Abs(d);
				Collider hitCollider = null;
				Bounds cur = bounds;
				foreach (Collider other in Physics.Solids(this))
				{
					Bounds ob = other.bounds;
					if (!Physics.OverlapOther(cur, ob, axis)) continue;
					// Only what lies ahead in the direction of travel blocks; what already overlaps does not.
					float gap = d > 0 ? ob.min[axis] - cur.max[axis] : cur.min[axis] - ob.max[axis];
					if (gap < -1e-4f || gap > reach + 1e-6f) continue;
					reach = Mathf.Max(gap, 0f);
					hitCollider = other;
				}
				float allowed = d > 0 ? reach : -reach;
				Vector3 p = transform.position; p[axis] += allowed; transform.position = p;
				if (hitCollider != null)
				{
					if (axis == 1) flags |= d < 0 ? CollisionFlags.Below : CollisionFlags.Above; else flags |= CollisionFlags.Sides;
					Vector3 normal = Vector3.zero; normal[axis] = d > 0 ? -1f : 1f;
					hits.Add(new ControllerColliderHit(this, hitCollider, transform.position, normal, motion.normalized, motion.magnitude));
				}
			}
			collisionFlags = flags;
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			foreach (ControllerColliderHit h in hits) gameObject.SendMessage("OnControllerColliderHit", h, SendMessageOptions.DontRequireReceiver);
			return flags;
		}
	}

	public class ControllerColliderHit
	{
		internal ControllerColliderHit(CharacterController c, Collider other, Vector3 point, Vector3 normal, Vector3 dir, float length)
		{
			controller = c; collider = other; this.point = point; this.normal = normal; moveDirection = dir; moveLength = length;
		}
		public CharacterController controller { get; private set; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Vector3 point { get; private set; }
		public Vector3 normal { get; private set; }
		public Vector3 moveDirection { get; private set; }
		public float moveLength { get; private set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyInterpolation interpolation;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		static readonly HashSet<long> ignoredPairs = new HashSet<long>();
		static readonly HashSet<long> ignoredLayers = new HashSet<long>();
		static Dictionary<long, KeyValuePair<Collider, Collider>> touching = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		static long Key(Object a, Object b)
		{
			int x = Math.Min(a.instanceId, b.instanceId), y = Math.Max(a.instanceId, b.instanceId);
			return ((long)x << 32) | (uint)y;
		}
		static long LayerKey(int a, int b) { return ((long)Math.Min(a, b) << 32) | (uint)Math.Max(a, b); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (Object.IsNull(a) || Object.IsNull(b)) return;
			if (ignore) ignoredPairs.Add(Key(a, b)); else ignoredPairs.Remove(Key(a, b));
		}

		static bool Ignored(Collider a, Collider b)
		{
			return ignoredPairs.Contains(Key(a, b)) || ignoredLayers.Contains(LayerKey(a.gameObject.layer, b.gameObject.layer));
		}

		static IEnumerable<Collider> All()
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).Live) yield return (Collider)c;
		}

		// What a moving controller stops at: live solid colliders of other objects, not ignored; a
		// controller whose detectCollisions is off is passed through.
		internal static IEnumerable<Collider> Solids(CharacterController self)
		{
			foreach (Collider c in All())
				if (!c.isTrigger && c.gameObject != self.gameObject && !Ignored(self, c)
					&& !(c is CharacterController && !((CharacterController)c).detectCollisions)) yield return c;
		}

		// Overlap on the two axes other than the one moved along (touching faces do not count).
		internal static bool OverlapOther(Bounds a, Bounds b, int axis)
		{
			for (int i = 0; i < 3; i++)
			{
				if (i == axis) continue;
				float eps = a.size[i] == 0f || b.size[i] == 0f ? -1e-4f : 1e-4f;
				if (a.max[i] <= b.min[i] + eps || a.min[i] >= b.max[i] - eps) return false;
			}
			return true;
		}

		/// <summary>One physics step: trigger messages for pairs that began, stay in or ended overlap.</summary>
		internal static void Step()
		{
			Collider[] cs = All().ToArray();
			Dictionary<long, KeyValuePair<Collider, Collider>> now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++)
				{
					Collider a = cs[i], b = cs[j];
					// Unity sends trigger messages only when one of the pair has a Rigidbody or is
					// a CharacterController. Here any overlapping pair that includes a trigger
					// qualifies, even two colliders with no Rigidbody.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (a.gameObject == b.gameObject || Ignored(a, b)) continue;
					if (!a.bounds.Intersects(b.bounds)) continue;
					now[Key(a, b)] = new KeyValuePair<Collider, Collider>(a, b);
				}
			Dictionary<long, KeyValuePair<Collider, Collider>> before = touching;
			touching = now;
			foreach (var p in now)
			{
				string msg = before.ContainsKey(p.Key) ? "OnTriggerStay" : "OnTriggerEnter";
				Deliver(p.Value.Key, p.Value.Value, msg);
			}
			foreach (var p in before)
				if (!now.ContainsKey(p.Key) && p.Value.Key.Live && p.Value.Value.Live)
					Deliver(p.Value.Key, p.Value.Value, "OnTriggerExit");
		}

		static void Deliver(Collider a, Collider b, string msg)
		{
			if (a.Live && b.Live) Messages.Send(a.gameObject, msg, b);
			if (a.Live && b.Live) Messages.Send(b.gameObject, msg, a);
		}
		/// <summary>
		/// Unlike Unity, which skips a collider that contains the ray's origin, this hits it at
		/// distance 0 because tmin starts at 0. Each collider is tested as its axis-aligned bounds,
		/// not its true shape.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int mask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Collider c in All())
			{
				if ((mask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float tmin = 0f, tmax = best;
				int hitAxis = -1;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Mathf.Abs(d[i]) < 1e-8f) { if (origin[i] < b.min[i] || origin[i] > b.max[i]) miss = true; continue; }
					float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > tmin) { tmin = t1; hitAxis = i; }
					tmax = Mathf.Min(tmax, t2);
					if (tmin > tmax) miss = true;
				}
				if (miss || tmin > best) continue;
				Vector3 n = Vector3.zero; if (hitAxis >= 0) n[hitAxis] = -Mathf.Sign(d[hitAxis]);
				hit = new RaycastHit { point = origin + d * tmin, normal = n, distance = tmin, collider = c };
				best = tmin; found = true;
			}
			return found;
		}

		internal static void Reset() { ignoredPairs.Clear(); ignoredLayers.Clear(); touching.Clear(); }
	}
}
