// Stand-in for the Unity engine's physics: plain axis-aligned boxes, no rotation and no solver. Colliders, CharacterController.Move, Rigidbody motion, trigger and collision events, and Physics.Raycast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }
		/// <summary>
		/// These bounds ignore the transform's rotation, so a rotated collider keeps its unrotated
		/// box. Unity's world bounds enclose the rotated collider instead.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
				return new Bounds(transform.position + Vector3.Scale(transform.lossyScale, LocalCenter), Vector3.Scale(s, LocalSize));
			}
		}
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; !ReferenceEquals(t, null); t = t.parent)
				{
					var r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
		internal bool Solid { get { return Live && !isTrigger; } }
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		/// <summary>
		/// Under non-uniform scale the sphere becomes a stretched box here. For example, scale
		/// (2,1,1) with radius 0.5 gives bounds of 2×1×1, while Unity scales the radius by the
		/// largest axis and gives 2×2×2.
		/// </summary>
		internal override Vector3 LocalSize { get { return Vector3.one * radius * 2; } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
		internal override Vector3 LocalCenter { get { return center; } }
		/// <summary>
		/// The height here always runs along y, while Unity's capsule can lie along x, y or z
		/// through its direction setting.
		/// </summary>
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }
	}

	/// <summary>Its mesh is taken as the unit cube under the transform's scale.</summary>
	public class MeshCollider : Collider { }

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
		[NonSerialized] private bool grounded;
		[NonSerialized] private CollisionFlags flags;
		[NonSerialized] private Vector3 lastVelocity;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }

		public bool isGrounded { get { return grounded; } }
		public CollisionFlags collisionFlags { get { return flags; } }
		public Vector3 velocity { get { return lastVelocity; } }

		/// <summary>Moves by the motion, one axis at a time, and stops flush against solid boxes.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			var hits = new List<Collider>();
			flags = CollisionFlags.None;
			// There is no stepOffset, slopeLimit or sliding along surfaces here. A ledge of any
			// height stops the move, whereas Unity's controller climbs steps and slides along
			// walls.
			for (int axis = 0; axis < 3; axis++)
			{
				if (motion[axis] == 0) continue;
				Collider hit;
				float moved = PhysicsWorld.Sweep(this, axis, motion[axis], out hit);
				Vector3 step = Vector3.zero;
				step[axis] = moved;
				transform.position += step;
				if (hit == null) continue;
				if (!hits.Contains(hit)) hits.Add(hit);
				flags |= axis != 1 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
			}
			grounded = (flags & CollisionFlags.Below) != 0;
			lastVelocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			foreach (var c in hits)
			{
				if (destroyed) break;
				var b = bounds;
				Engine.Event(gameObject, "OnControllerColliderHit", new ControllerColliderHit
				{
					controller = this, collider = c, moveDirection = motion.normalized,
					point = c.bounds.center + Vector3.Scale(Sign(b.center - c.bounds.center), c.bounds.extents),
					normal = Sign(b.center - c.bounds.center)
				});
			}
			return flags;
		}
		/// <summary>
		/// Only x or y is ever chosen here, so a hit straight along z gives a zero normal. For
		/// example, (0,0,5) ties at 0 ≥ 0, picks x, and Math.Sign(0) gives 0. Unity reports the
		/// surface normal at the contact.
		/// </summary>
		static Vector3 Sign(Vector3 v)
		{
			int axis = Math.Abs(v.x) >= Math.Abs(v.y) ? 0 : 1;
			var n = Vector3.zero;
			n[axis] = Math.Sign(v[axis]);
			return n;
		}
	}

	/// <summary>
	/// Only velocity, gravity and the kinematic switch are kept here, with no mass, drag, forces or
	/// rotation.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public Vector3 point, normal, moveDirection;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	/// <summary>
	/// Only the other collider is carried here, with no contacts or relativeVelocity as in Unity's
	/// Collision.
	/// </summary>
	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Transform transform { get { var r = rigidbody; return r != null ? r.transform : collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (ignore) PhysicsWorld.ignoredPairs.Add(PhysicsWorld.Pair(a, b)); else PhysicsWorld.ignoredPairs.Remove(PhysicsWorld.Pair(a, b));
		}
		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			var key = layer1 < layer2 ? (layer1, layer2) : (layer2, layer1);
			if (ignore) PhysicsWorld.ignoredLayers.Add(key); else PhysicsWorld.ignoredLayers.Remove(key);
		}

		/// <summary>
		/// Only this overload is public here, while Unity also offers public overloads taking a
		/// maximum distance and a layer mask.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}
		/// <summary>The nearest box that the ray enters within the distance; a box holding the origin is not hit.</summary>
		static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (var c in PhysicsWorld.Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				var b = c.bounds;
				float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
				int nearAxis = 0;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(d[i]) < 1e-8f) { miss = origin[i] <= b.min[i] || origin[i] >= b.max[i]; continue; }
					float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					if (t1 > tNear) { tNear = t1; nearAxis = i; }
					tFar = Math.Min(tFar, t2);
					miss = tNear > tFar;
				}
				if (miss || tNear < 0 || tNear > best) continue;
				best = tNear;
				found = true;
				var n = Vector3.zero;
				n[nearAxis] = -Math.Sign(d[nearAxis]);
				hitInfo = new RaycastHit { collider = c, distance = tNear, point = origin + d * tNear, normal = n };
			}
			return found;
		}
	}

	/// <summary>The stand-in's physics step: rigidbody motion, collision contacts and trigger overlaps.</summary>
	internal static class PhysicsWorld
	{
		const float Skin = 0.001f;
		internal static readonly HashSet<(Collider, Collider)> ignoredPairs = new HashSet<(Collider, Collider)>();
		internal static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
		static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> contactPairs = new HashSet<(Collider, Collider)>();

		internal static (Collider, Collider) Pair(Collider a, Collider b)
		{
			return a.GetHashCode() <= b.GetHashCode() ? (a, b) : (b, a);
		}

		internal static void Reset()
		{
			ignoredPairs.Clear(); ignoredLayers.Clear(); triggerPairs.Clear(); contactPairs.Clear();
		}

		internal static void Forget(Component c)
		{
			if (!(c is Collider col)) return;
			triggerPairs.RemoveWhere(p => p.Item1 == (object)col || p.Item2 == (object)col);
			contactPairs.RemoveWhere(p => p.Item1 == (object)col || p.Item2 == (object)col);
		}

		internal static List<Collider> Colliders()
		{
			return Engine.LiveObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();
		}

		static bool Ignored(Collider a, Collider b)
		{
			int la = a.gameObject.layer, lb = b.gameObject.layer;
			return ignoredPairs.Contains(Pair(a, b)) || ignoredLayers.Contains(la < lb ? (la, lb) : (lb, la));
		}

		static bool Overlap(Bounds a, Bounds b, int skipAxis, float shrink)
		{
			for (int i = 0; i < 3; i++)
			{
				if (i == skipAxis) continue;
				if (a.min[i] >= b.max[i] - shrink || b.min[i] >= a.max[i] - shrink) return false;
			}
			return true;
		}

		static bool SameBody(Collider a, Collider b)
		{
			var ra = a.attachedRigidbody;
			return ra != null && ra == b.attachedRigidbody;
		}

		/// <summary>How far a collider can go along one axis before it meets a solid box, and which box it meets.</summary>
		internal static float Sweep(Collider mover, int axis, float distance, out Collider hit)
		{
			hit = null;
			Bounds m = mover.bounds;
			float allowed = distance;
			foreach (var c in Colliders())
			{
				if (c == mover || !c.Solid || Ignored(mover, c) || SameBody(mover, c)) continue;
				if (c.transform.IsChildOf(mover.transform)) continue;
				Bounds b = c.bounds;
				if (!Overlap(m, b, axis, Skin)) continue;
				float gap = distance > 0 ? b.min[axis] - m.max[axis] : m.min[axis] - b.max[axis];
				if (gap < -Skin) continue;
				gap = Math.Max(gap, 0);
				if (gap < Math.Abs(allowed)) { allowed = Math.Sign(distance) * gap; hit = c; }
				else if (gap <= Math.Abs(distance) && hit == null) hit = c;
			}
			return allowed;
		}

		internal static void Step(float dt)
		{
			foreach (var body in Engine.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
			{
				if (body.destroyed || body.isKinematic) continue;
				if (body.useGravity) body.velocity += Physics.gravity * dt;
				var col = body.gameObject.GetComponent<Collider>();
				Vector3 motion = body.velocity * dt;
				for (int axis = 0; axis < 3; axis++)
				{
					if (motion[axis] == 0) continue;
					Collider hit = null;
					float moved = col != null && col.Solid ? Sweep(col, axis, motion[axis], out hit) : motion[axis];
					Vector3 step = Vector3.zero;
					step[axis] = moved;
					body.transform.position += step;
					if (hit == null) continue;
					// A blocked axis just loses its velocity, with no friction or bounce from a
					// physics material.
					Vector3 v = body.velocity;
					v[axis] = 0;
					body.velocity = v;
				}
			}
			var colliders = Colliders();
			var triggersNow = new HashSet<(Collider, Collider)>();
			var contactsNow = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (Ignored(a, b) || SameBody(a, b)) continue;
					bool aMoves = a.attachedRigidbody != null || a is CharacterController;
					bool bMoves = b.attachedRigidbody != null || b is CharacterController;
					if (!aMoves && !bMoves) continue;
					if (a.isTrigger || b.isTrigger)
					{
						if (Overlap(a.bounds, b.bounds, -1, 0)) triggersNow.Add(Pair(a, b));
					}
					else if ((a.attachedRigidbody != null || b.attachedRigidbody != null) && Overlap(a.bounds, b.bounds, -1, -Skin * 2))
						contactsNow.Add(Pair(a, b));
				}
			foreach (var p in triggersNow) Send(p, triggerPairs.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter", false);
			foreach (var p in triggerPairs.Where(p => !triggersNow.Contains(p)).ToList())
				if (p.Item1.Live && p.Item2.Live) Send(p, "OnTriggerExit", false);
			triggerPairs = triggersNow;
			// Only OnCollisionEnter is sent here. Unity also sends OnCollisionStay and
			// OnCollisionExit.
			foreach (var p in contactsNow.Where(p => !contactPairs.Contains(p)).ToList()) Send(p, "OnCollisionEnter", true);
			contactPairs = contactsNow;
		}

		static void Send((Collider, Collider) p, string message, bool collision)
		{
			Deliver(p.Item1, p.Item2, message, collision);
			Deliver(p.Item2, p.Item1, message, collision);
		}

		static void Deliver(Collider to, Collider other, string message, bool collision)
		{
			if (to.destroyed || other.destroyed) return;
			object arg = collision ? new Collision { collider = other } : (object)other;
			Engine.Event(to.gameObject, message, arg);
			var body = to.attachedRigidbody;
			if (body != null && body.gameObject != to.gameObject) Engine.Event(body.gameObject, message, arg);
		}
	}
}
